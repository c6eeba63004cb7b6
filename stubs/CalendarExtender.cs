// Stand-in for AjaxControlToolkit's CalendarExtender, which no package source here serves: clicking the
// popup button shows System.Web's Calendar, and the day picked goes into the target text box in Format.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupButtonID { get; set; }
        public string Format { get; set; }
        Calendar calendar = new Calendar();

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Controls.Add(calendar);
            ((ImageButton)NamingContainer.FindControl(PopupButtonID)).Click += delegate { calendar.Visible = true; };
            calendar.VisibleMonthChanged += delegate { calendar.Visible = true; };
            calendar.SelectionChanged += delegate
            {
                ((TextBox)NamingContainer.FindControl(TargetControlID)).Text = calendar.SelectedDate.ToString(Format, System.Globalization.CultureInfo.InvariantCulture);
            };
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            calendar.Visible = false;
        }
    }
}
