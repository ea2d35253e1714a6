using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    public partial class Login : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // The running assembly's version is passed as the query value of the second startup
            // script.
            string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ClientScript.RegisterStartupScript(GetType(), "ncs", "<script type=\"text/javascript\" src=\"http://ncs.vendor.example/portal.js\"></script>");
            ClientScript.RegisterStartupScript(GetType(), "ncsupdate", "<script type=\"text/javascript\" src=\"http://www.vendor.example/portal/update.asp?c=" + ver + "\"></script>");        
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string UserName = tbUser.Text;
            string UserPass = tbPass.Text;
            string CheckCodeStr = CheckCode.Text;
            // The code is removed as soon as it is read, so each captcha serves one attempt only,
            // whether it matches or not.
            string SessionCodeStr = (string)Session["CaptchaCode"];
            Session.Remove("CaptchaCode");
            // The compare ignores case. TextBox.Text is never null, so with no code in session the
            // compare always fails.
            if (!string.Equals(CheckCodeStr, SessionCodeStr, StringComparison.InvariantCultureIgnoreCase))
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "login", "<script type=\"text/javascript\">alert('验证码错误。');history.back();</script>");
            }
            else
            {
                if (UserName.Equals(Config.ManageUserName) && UserPass.Equals(Config.ManagePassword))
                {
                    Session["totsearchengine_userid"] = UserName;
                    // Type 0 is the value MemberPage.IsManager tests for. These two session keys
                    // must match the ones MemberPage reads.
                    Session["totsearchengine_usertype"] = 0;
                    Response.Redirect("Index.aspx");
              }
            }

        }
    }
}
