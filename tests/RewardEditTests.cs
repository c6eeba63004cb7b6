using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Talks to the site that run.sh serves, as a browser does, and reads the database where a saved reward lands.
public class RewardEditTests
{
    const string Site = "http://127.0.0.1:8080/";

    static string Sql(string query)
    {
        var mysql = Process.Start(new ProcessStartInfo("mysql", new[] { "-upos", "-ppos", "-h127.0.0.1", "pos", "-NBe", query }) { RedirectStandardOutput = true })!;
        string rows = mysql.StandardOutput.ReadToEnd();
        mysql.WaitForExit();
        return rows.Trim();
    }

    static string[] Options(string page, string select) =>
        Regex.Matches(Regex.Match(page, $"<select name=\"{select}\".*?</select>", RegexOptions.Singleline).Value, "value=\"([^\"]*)\">([^<]*)<")
            .Select(option => option.Groups[1].Value + " " + option.Groups[2].Value).ToArray();

    static string Value(string page, string name) => Regex.Match(page, $"value=\"([^\"]*)\" name=\"{name}\"").Groups[1].Value;

    [Fact]
    public async Task OpenTheForm()
    {
        string thai = await new HttpClient().GetStringAsync(Site + "RewardEdit.aspx");
        Assert.Contains(">กำหนดรายการ การให้แต้มสะสม<", thai);
        Assert.Contains(">ประเภทแลกแต้ม<", thai);
        string page = await new HttpClient().GetStringAsync(Site + "RewardEdit.aspx?LangID=1");
        Assert.Contains(">Reward Setting<", page);
        Assert.Contains(">Reward Type<", page);
        var types = Sql("select BaseOnID, Description from rewardpointbaseon").Split('\n').Select(row => row.Replace('\t', ' '));
        Assert.Equal(new[] { "-1 -- Select Reward Type --" }.Concat(types), Options(page, "DdlReward"));
        Assert.Equal(new[] { "-1 -- Select Rounding Type --", "0 Round Down", "1 Round Up" }, Options(page, "DdlRoundingUp"));
        Assert.Equal("1", Value(page, "txtPoint"));
        Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), Value(page, "TxtStartDate"));
    }
}
