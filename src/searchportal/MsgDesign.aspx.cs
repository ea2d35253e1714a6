using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebXinLib.Utils;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace WebApp.searchportal
{
  public class MsgDesign : MemberPage
  {
    protected HtmlHead Head1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
      Response.Buffer = true;
      Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
      Response.Expires = 0;
      Response.CacheControl = "no-cache";
      Response.AppendHeader("Pragma", "No-Cache");
      // Non-managers are redirected, which ends the request.
      if (!IsManager()) Response.Redirect("login.aspx");
    }
  }
}
