/*
 * Confirms a saved reward. If the query string has New=1 and the session holds a pending SQL
 * statement, the page runs that statement on the connection opened at load. It then shows the
 * session's RewardID in Thai or English, and closes the connection on unload.
 */
using System;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;

public class Reward_RewardManagementAdd : System.Web.UI.Page
{
    protected Label lbMessage;

    POSMySQL.POSControl.CDBUtil objDB = new POSMySQL.POSControl.CDBUtil();
    MySqlConnection objConn = new MySqlConnection();

    protected void Page_Load(object sender, EventArgs e)
    {
        objConn = objDB.EstablishConnection();
        if (Request.QueryString["New"] == "1" && Session["sql"] != null)
        {
            new MySqlCommand(Session["sql"].ToString(), objConn).ExecuteNonQuery();
            // The statement is removed once run, so reloading the same URL does not run it again.
            Session.Remove("sql");
        }
        int lang = Convert.ToInt32(Session["LangID"]);
        // A missing LangID converts to 0, so only LangID 2 gives Thai and any other value gives
        // English.
        if (lang == 2)
        {
            lbMessage.Text = "บันทึก Reward แล้ว รหัส " + Session["RewardID"];
        }
        else
        {
            lbMessage.Text = "Reward saved, ID " + Session["RewardID"];
        }
    }
    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        objConn.Close();
    }
}
