// Stand-in for the back office sign-in, which is not here: puts StaffID and LangID from the
// request's query string (RewardEdit.aspx?StaffID=1&LangID=1) into the session, and does nothing else.
using System.Web;

public class SignInModule : IHttpModule
{
    public void Init(HttpApplication app)
    {
        app.PostAcquireRequestState += delegate
        {
            foreach (string key in new string[] { "StaffID", "LangID" })
            {
                if (app.Request.QueryString[key] != null && app.Context.Session != null)
                {
                    app.Session[key] = app.Request.QueryString[key];
                }
            }
        };
    }
    public void Dispose() { }
}
