/*
 * Collects a reward-point rule from the form, validates it, and builds an SQL INSERT for the
 * rewardpointsetting table. The statement is not run here: it is stored in Session along with the
 * new ID and the reward type, and the user is redirected to RewardManagementAdd.aspx. Page_Load
 * opens the database connection on every request, and OnUnload closes it. The dropdowns and
 * default values are filled only on the first GET, so the user's choices survive a postback. On
 * submit, checkText runs first, then getMaxRewardID, then the SQL is assembled.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using POSMySQL;
using MySql.Data;
using MySql.Data.MySqlClient;

public class Reward_RewardEdit : System.Web.UI.Page
{
    protected Label Label1;
    protected Label lbHeader;
    protected Label Label2;
    protected TextBox txtName;
    protected Label Label3;
    protected TextBox TxtStartDate;
    protected ImageButton ImgBtnStart;
    protected AjaxControlToolkit.CalendarExtender CalendarStart;
    protected Label Label4;
    protected TextBox txtEndDate;
    protected ImageButton ImgBtnEnd;
    protected AjaxControlToolkit.CalendarExtender CalendarEnd;
    protected Label Label5;
    protected DropDownList DdlReward;
    protected Label Label6;
    protected TextBox txtPerPrice;
    protected Label Label7;
    protected TextBox txtPoint;
    protected Label Label8;
    protected TextBox txtStartPrice;
    protected Label Label9;
    protected DropDownList DdlRoundingUp;
    protected Label Label10;
    protected TextBox txtNote;
    protected Label Label11;
    protected Label Label12;
    protected Label Label13;
    protected Button bntSubmit;

    /// <summary>
    /// Shared by the helpers. getDdlRewardType and getMaxRewardID query through objConn, so they
    /// work only after Page_Load has assigned the opened connection.
    /// </summary>
    POSMySQL.POSControl.CDBUtil objDB = new POSMySQL.POSControl.CDBUtil();
    MySqlConnection objConn = new MySqlConnection();
    /// <summary>
    /// Holds the alert JavaScript that bntSubmit_Click sets when validation fails. checkText also
    /// assigns it directly for the numeric checks.
    /// </summary>
    public string script = "";
    public string scriptRadio = "";
    public string keyID = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["LangID"] == null)
        {
            // Defaults the language to 2, so every later read of Session["LangID"] in this page
            // sees the same value.
            Session["LangID"] = 2;
        }
        int lang = Convert.ToInt32(Session["LangID"]);

        // Opened on postbacks too, because the submit handler needs it for getMaxRewardID.
        objConn = objDB.EstablishConnection();

        // Skipping this on postback keeps the posted selections and text from being overwritten by
        // the defaults.
        if (!IsPostBack)
        {
            setLbTheme(lang);
            getDdlRewardType();
            getDdlRoundingUpType();
            // Formats 1 with group separators, which yields "1", so the point field starts at one.
            txtPoint.Text = String.Format("{0:#,##0}", 1);
            // Two-digit day and month, which the d/M/yyyy parse in bntSubmit_Click also accepts.
            TxtStartDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
        
    }
    /// <summary>
    /// Language 2 selects the first caption set and any other value selects English. txtName also
    /// gets a default name, so the empty-name check passes unless the user clears the field.
    /// </summary>
    protected void setLbTheme(int lang)
    {
        if (lang == 2)
        {
            this.txtName.Text = "ชื่อ Reward";
            this.lbHeader.Text = "กำหนดรายการ การให้แต้มสะสม";
            this.Label2.Text = "ชื่อรายการ";
            this.Label3.Text = "เริ่ม วันที่";
            this.Label4.Text = "สิ้นสุด วันที่";
            this.Label5.Text = "ประเภทแลกแต้ม";
            this.Label6.Text = "ต่อราคา";
            this.Label7.Text = "ต่อคะแนน";
            this.Label8.Text = "ราคาเริ่มคำนวน";
            this.Label9.Text = "การปัดทศนิยม";
            this.Label10.Text = "หมายเหตุ";
            this.Label11.Text = "กำหนดสถานะ";
            this.Label12.Text = "ใช้งาน";
            this.Label13.Text = "ยกเลิก";

        }
        else
        {
            this.txtName.Text = "Reward Name";
            this.lbHeader.Text = "Reward Setting";
            this.Label2.Text = "Reward Name";
            this.Label3.Text = "Start Date";
            this.Label4.Text = "End Date";
            this.Label5.Text = "Reward Type";
            this.Label6.Text = "Per Price";
            this.Label7.Text = "Per Point";
            this.Label8.Text = "Start Calculate Price";
            this.Label9.Text = "Rounding Type";
            this.Label10.Text = "Note";
            this.Label11.Text = "Status";
            this.Label12.Text = "Enable";
            this.Label13.Text = "Disable";
 
        }

    }
    /// <summary>
    /// No data source is assigned here. The three items are inserted by hand: -1 is the placeholder
    /// that checkText rejects, and 0 and 1 become the IsPointRoundingUp value in the INSERT.
    /// </summary>
    private void getDdlRoundingUpType()
    {
        int lang = Convert.ToInt32(Session["LangID"]);
            this.DdlRoundingUp.DataValueField = "RoundID";
            this.DdlRoundingUp.DataTextField = "Description";
            this.DdlRoundingUp.DataBind();
            if (lang == 2)
            {
                this.DdlRoundingUp.Items.Insert(0, "-- กรุณาเลือกประเภท  การปัดทศนิยม --");
                this.DdlRoundingUp.Items[0].Value = "-1";
                this.DdlRoundingUp.Items.Insert(1, "ปัดทศนิยมลง");
                this.DdlRoundingUp.Items[1].Value = "0";
                this.DdlRoundingUp.Items.Insert(2, "ปัดทศนิยมขึ้น");
                this.DdlRoundingUp.Items[2].Value = "1";
             }
            else
            {
                this.DdlRoundingUp.Items.Insert(0, "-- Select Rounding Type --");
                this.DdlRoundingUp.Items[0].Value = "-1";
                this.DdlRoundingUp.Items.Insert(1, "Round Down");
                this.DdlRoundingUp.Items[1].Value = "0";
                this.DdlRoundingUp.Items.Insert(2, "Round Up");
                this.DdlRoundingUp.Items[2].Value = "1";
            }
    }
    private void getDdlRewardType()
    {
        int lang = Convert.ToInt32(Session["LangID"]);
        // The database rows are bound first. The placeholder inserted at index 0 then shifts them
        // down by one.
        DdlReward.DataSource = objDB.List("select BaseOnID,Description from rewardpointbaseon",objConn);
        this.DdlReward.DataTextField = "Description";
        this.DdlReward.DataValueField = "BaseOnID";
        this.DdlReward.DataBind();
        if (lang == 2)
        {
            this.DdlReward.Items.Insert(0, "-- กรุณาเลือกประเภท Reward --");
            this.DdlReward.Items[0].Value = "-1";
        }
        else
        {
            this.DdlReward.Items.Insert(0, "-- Select Reward Type --");
            this.DdlReward.Items[0].Value = "-1";
        }
    }
    /// <summary>
    /// Returns max+1 as text. An empty table gives ifnull(null,0)+1 = "1", and a table whose
    /// highest ID is 7 gives "8".
    /// </summary>
    private string getMaxRewardID()
    {
        DataTable dt = objDB.List("select ifnull(max(RewardSettingID),0)+1 id from rewardpointsetting", objConn);
        return dt.Rows[0]["id"].ToString();
    }
    /// <summary>
    /// Returns the first failing alert script, or "" when every check passes. The checks run in
    /// this order: name, point, per price, start price, start date, reward type, rounding type.
    /// </summary>
    private string checkText()
    {
        string key = "";
        int lang = Convert.ToInt32(Session["LangID"]);

        if (txtName.Text == "")
        {
            if (lang == 2)
            {
                return key = "alert('กรุณากำหนด ชื่อ Reward');";
            }
            else
            {
                return key = "alert('Please insert Reward Name.');";
            }
        }
        try
        {
            double obj = Convert.ToDouble(txtPoint.Text);
            if (obj <= 0)
            {
                if (lang == 2)
                {
                    return script = "alert('กรุณากำหนด คะแนนมากกว่า ศูนย์');";
                }
                else
                {
                    return script = "alert('Please insert point more than 0.');";
                }
            }
            // A zero or negative per-price returns the same alert text as the point check.
            obj = Convert.ToDouble(txtPerPrice.Text);
            if (obj <= 0)
            {
                if (lang == 2)
                {
                    return script = "alert('กรุณากำหนด คะแนนมากกว่า ศูนย์');";
                }
                else
                {
                    return script = "alert('Please insert point more than 0.');";
                }
            }
            obj = Convert.ToDouble(txtStartPrice.Text);
            if (obj <= 0)
            {
                if (lang == 2)
                {
                    return script = "alert('กรุณากำหนด คะแนนมากกว่า ศูนย์');";
                }
                else
                {
                    return script = "alert('Please insert point more than 0.');";
                }
            }

        }
        catch (Exception)
        {
            if (lang == 2)
            {
                return script = "alert('กรุณากำหนด คะแนนให้ถูกต้อง');";
            }
            else
            {
                return script = "alert('Invalid point');";
            }
        }
        // Only emptiness is checked here. A malformed date is found only when bntSubmit_Click
        // parses it with ParseExact, which throws FormatException.
        if (TxtStartDate.Text == "")
        {
            if (lang == 2)
            {
                return key = "alert('กรุณากำหนด วันเริ่ม Reward');";
            }
            else
            {
                return key = "alert('Please insert reward start date.');";
            }
        }
        // -1 is the placeholder inserted by getDdlRewardType.
        if (DdlReward.SelectedItem.Value == "-1")
        {
            if (lang == 2)
            {
                return key = "alert('กรุณากำหนด ประเภท Reward');";
            }
            else
            {
                return key = "alert('Please select reward type.');";
            }
        }

        if (DdlRoundingUp.SelectedItem.Value == "-1")
        {
            if (lang == 2)
            {
                return key = "alert('กรุณากำหนด ประเภท การปัดทศนิยม');";
            }
            else
            {
                return key = "alert('Please select rounding type.');";
            }
        }
        return key;
    }
    /// <summary>
    /// On a failed check, script is set and the method returns, so the page re-renders with the
    /// alert. Otherwise the new ID and the reward type are stored in Session before the INSERT text
    /// is built.
    /// </summary>
    protected void bntSubmit_Click(object sender, EventArgs e)
    {
        string key = checkText();
        if (key != "")
        {
            script = key;
            return;
        }
        Session["typeReward"] = DdlReward.SelectedItem.Value;
        Session["RewardID"] = getMaxRewardID();
        string sql = " insert into  rewardpointsetting (RewardName,RewardSettingID,StartPointTime,EndPointTime,Activated  \r\n";
        sql +=" ,CalculatePrice,PerPoint,StartPriceForCalculatePoint,IsPointRoundingUp \r\n";
        sql +=" ,PointBaseOn,CalculateIncludeServiceCharge,Description,UpdateBy,UpdateDate,Deleted ) \r\n";
        sql +=" value( \r\n";
        // Backslashes are doubled before quotes, so the doubled quotes are not escaped again. For
        // example, it's becomes 'it''s'.
        sql += "'" + txtName.Text.Replace("\\", "\\\\").Replace("'", "''") + "',";    
        sql += "'" + Session["RewardID"].ToString() + "',";
        // Uses the ODBC { d 'yyyy-MM-dd' } date literal. The d/M/yyyy pattern accepts one- or
        // two-digit day and month.
        sql += "{ d '" + DateTime.ParseExact(TxtStartDate.Text, "d/M/yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd") + "'},";       
        if (txtEndDate.Text != "")
        {
            sql += "{ d '" + DateTime.ParseExact(txtEndDate.Text, "d/M/yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd") + "'},";           
        }
        else
        {
            // An empty end date is stored as null.
            sql += "null ,";
        }
        // Reads the posted radio value directly. "Y" stores Activated as '1' and anything else as
        // '0'. If the field is absent, ToString on null throws.
        if (Request.Form["ckRdoActive"].ToString() == "Y")
        {
            sql += "'1',";
        }
        else
        {
            sql += "'0',";
        }
        // The three numbers are inserted as typed and map in order to CalculatePrice, PerPoint and
        // StartPriceForCalculatePoint.
        sql += "'" + txtPerPrice.Text + "',";
        sql += "'" + txtPoint.Text + "',";
        sql += "'" + txtStartPrice.Text + "',";
        sql += "'" + DdlRoundingUp.SelectedItem.Value + "',";
        sql += "'" + Session["typeReward"].ToString() + "',";         
        // CalculateIncludeServiceCharge is always '0' from this page.
        sql += "'0',";
        // An empty note is stored as null.
        if (txtNote.Text.Replace("'", "''") != "")
        {
            sql += "'" + txtNote.Text.Replace("\\", "\\\\").Replace("'", "''") + "',";
        }
        else
        {
            sql += " null ,";
        }
        // Requires Session["StaffID"] to be set before submit, otherwise this line throws.
        sql += "'" + Session["StaffID"].ToString() + "',";  
        sql += "now()," ;
        // Deleted is 0 for new rows.
        sql +="0" ;
        sql += ");";
        // The finished statement is only kept in Session. This page never executes it.
        Session["sql"] = sql;
        Response.Redirect("RewardManagementAdd.aspx?New=1");
    }
    /// <summary>
    /// Closes the connection that Page_Load opened, after the page has finished rendering.
    /// </summary>
    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        objConn.Close();
    }
}
