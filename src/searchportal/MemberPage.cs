using System;
using System.Web.UI;

namespace WebApp.searchportal
{
    /// <summary>
    /// Base class for signed-in pages. It fills userid and usertype from session before the derived
    /// page's Page_Load runs.
    /// </summary>
    public class MemberPage : Page
    {
        public string userid = string.Empty;
        public int usertype = -1;

        protected override void OnLoad(EventArgs e)
        {
            // Both session keys are required. If either is missing, the visitor goes to the login
            // page.
            if (Session["totsearchengine_userid"] != null && Session["totsearchengine_usertype"] != null)
            {
                userid = Session["totsearchengine_userid"].ToString();
                usertype = Convert.ToInt32(Session["totsearchengine_usertype"]);
            }
            else
            {
                // Response.Redirect(string) ends the request, so base.OnLoad and Page_Load are not
                // reached here.
                Response.Redirect("login.aspx");
            }
            // base.OnLoad raises Page_Load, which is why derived pages can rely on userid and
            // usertype already being set.
            base.OnLoad(e);
        }

        public bool IsManager()
        {
            // usertype stays -1 unless the session sets it, so this is false by default.
            return usertype == 0;
        }
    }
}
