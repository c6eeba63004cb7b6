/*
 * Drives the reward edit form over HTTP the way a browser does. It scrapes the hidden ASP.NET
 * state fields and the option lists with regular expressions, posts filled-in fields back, and
 * checks the alert or confirmation text that comes back. Database state is checked through the
 * mysql command-line client. SaveAReward asserts IDs 1 and 2 and exactly two rows, so the settings
 * table must start empty.
 */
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
        // -N drops column headers and -B prints tab-separated rows, one per line, which is the
        // text the assertions compare against.
        var mysql = Process.Start(new ProcessStartInfo("mysql", new[] { "-upos", "-ppos", "-h127.0.0.1", "pos", "-NBe", query }) { RedirectStandardOutput = true })!;
        string rows = mysql.StandardOutput.ReadToEnd();
        mysql.WaitForExit();
        // Trim drops the trailing newline, so a count compares as plain text such as "3".
        return rows.Trim();
    }

    /// <summary>
    /// The lazy .*? with Singleline stops at the first closing select tag, so a later dropdown is
    /// not swallowed. Each option comes back as "value text", for example "1 Round Up".
    /// </summary>
    static string[] Options(string page, string select) =>
        Regex.Matches(Regex.Match(page, $"<select name=\"{select}\".*?</select>", RegexOptions.Singleline).Value, "value=\"([^\"]*)\">([^<]*)<")
            .Select(option => option.Groups[1].Value + " " + option.Groups[2].Value).ToArray();

    /// <summary>
    /// This needs value to come before name in the rendered input tag. When nothing matches, the
    /// result is an empty string.
    /// </summary>
    static string Value(string page, string name) => Regex.Match(page, $"value=\"([^\"]*)\" name=\"{name}\"").Groups[1].Value;

    // Opens the form, fills in a valid reward with the given fields changed and submits it; returns the page that follows.
    static async Task<string> Submit(HttpClient browser, string query, params (string name, string value)[] changes)
    {
        string form = await browser.GetStringAsync(Site + "RewardEdit.aspx" + query);
        // The hidden fields whose names start with two underscores carry the page state. Their
        // HTML-decoded values are posted back along with the form.
        var fields = Regex.Matches(form, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(hidden => hidden.Groups[1].Value, hidden => WebUtility.HtmlDecode(hidden.Groups[2].Value));
        fields["txtName"] = "Gold Card"; fields["TxtStartDate"] = "01/12/2026"; fields["txtEndDate"] = "31/12/2026";
        fields["DdlReward"] = "2"; fields["txtPerPrice"] = "100"; fields["txtPoint"] = "2"; fields["txtStartPrice"] = "50";
        fields["DdlRoundingUp"] = "1"; fields["txtNote"] = "it's gold"; fields["ckRdoActive"] = "Y"; fields["bntSubmit"] = "Submit";
        // The changes are applied after the valid defaults, so a change such as ("txtName", "")
        // blanks just that one field.
        foreach (var (name, value) in changes) fields[name] = value;
        var response = await browser.PostAsync(Site + "RewardEdit.aspx" + query, new FormUrlEncodedContent(fields));
        return await response.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task OpenTheForm()
    {
        // Without LangID the labels come out in Thai, and LangID=1 gives English.
        string thai = await new HttpClient().GetStringAsync(Site + "RewardEdit.aspx");
        Assert.Contains(">กำหนดรายการ การให้แต้มสะสม<", thai);
        Assert.Contains(">ประเภทแลกแต้ม<", thai);
        string page = await new HttpClient().GetStringAsync(Site + "RewardEdit.aspx?LangID=1");
        Assert.Contains(">Reward Setting<", page);
        Assert.Contains(">Reward Type<", page);
        // Tabs are replaced by spaces so the rows match the "value text" format that Options
        // produces.
        var types = Sql("select BaseOnID, Description from rewardpointbaseon").Split('\n').Select(row => row.Replace('\t', ' '));
        Assert.Equal(new[] { "-1 -- Select Reward Type --" }.Concat(types), Options(page, "DdlReward"));
        Assert.Equal(new[] { "-1 -- Select Rounding Type --", "0 Round Down", "1 Round Up" }, Options(page, "DdlRoundingUp"));
        Assert.Equal("1", Value(page, "txtPoint"));
        Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), Value(page, "TxtStartDate"));
    }

    [Fact]
    public async Task CheckTheInput()
    {
        string saved = Sql("select count(*) from rewardpointsetting");
        var browser = new HttpClient();
        // Each case breaks one field and leaves the rest valid. A zero gives "more than 0", while
        // the non-numeric "two" gives "Invalid point".
        foreach (var (field, value, alert) in new[] {
            ("txtName", "", "Please insert Reward Name."),
            ("txtPoint", "0", "Please insert point more than 0."),
            ("txtPerPrice", "0", "Please insert point more than 0."),
            ("txtStartPrice", "0", "Please insert point more than 0."),
            ("txtPoint", "two", "Invalid point"),
            ("TxtStartDate", "", "Please insert reward start date."),
            ("DdlReward", "-1", "Please select reward type."),
            ("DdlRoundingUp", "-1", "Please select rounding type.") })
        {
            Assert.Contains($"alert('{alert}');", await Submit(browser, "?StaffID=7&LangID=1", (field, value)));
        }
        Assert.Contains("alert('กรุณากำหนด ชื่อ Reward');", await Submit(new HttpClient(), "?StaffID=7", ("txtName", "")));
        // An unchanged count shows that no rejected post saved a row.
        Assert.Equal(saved, Sql("select count(*) from rewardpointsetting"));
    }

    [Fact]
    public async Task SaveAReward()
    {
        var browser = new HttpClient();
        // Reusing one HttpClient keeps its session cookie, so both saves and the later
        // confirmation request share one session.
        Assert.Contains("Reward saved, ID 1", await Submit(browser, "?StaffID=7&LangID=1"));
        Assert.Contains("Reward saved, ID 2", await Submit(browser, "?StaffID=7&LangID=1", ("txtName", "Silver"), ("txtEndDate", ""),
            ("txtNote", ""), ("ckRdoActive", "N"), ("DdlReward", "1"), ("DdlRoundingUp", "0")));
        // Loading the confirmation page with New=1 runs the session's pending statement.
        await browser.GetStringAsync(Site + "RewardManagementAdd.aspx?New=1");
        // An empty end date and note are stored as NULL, ckRdoActive "N" gives Activated 0,
        // DdlRoundingUp "0" gives IsPointRoundingUp 0, and StaffID 7 becomes UpdateBy.
        Assert.Equal("1\tGold Card\t2026-12-01\t2026-12-31\t1\t100.00\t2.00\t50.00\t1\t2\t0\tit's gold\t7\t0\n"
            + "2\tSilver\t2026-12-01\tNULL\t0\t100.00\t2.00\t50.00\t0\t1\t0\tNULL\t7\t0",
            Sql("select RewardSettingID, RewardName, StartPointTime, EndPointTime, Activated, CalculatePrice, PerPoint, StartPriceForCalculatePoint,"
                + " IsPointRoundingUp, PointBaseOn, CalculateIncludeServiceCharge, Description, UpdateBy, Deleted from rewardpointsetting order by RewardSettingID"));
    }
}
