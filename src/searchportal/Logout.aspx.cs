using System;
using System.Web.UI.HtmlControls;

namespace WebApp.searchportal
{
  public class Logout : System.Web.UI.Page
  {
      protected HtmlForm form1;

      protected void Page_Load(object sender, EventArgs e)
      {
          // Clearing both session keys logs the user out before returning to the login page.
          Session["totsearchengine_userid"] = null;
          Session["totsearchengine_usertype"] = null; //清空对话
          Response.Redirect("Login.aspx");
      }

  }
}
