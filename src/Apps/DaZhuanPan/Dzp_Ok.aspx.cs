using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebXinLib.Utils;
using WebXinLib.Db;

namespace WebApp.Apps.DaZhuanPan
{
  /// <summary>
  /// Saves the winner's name and phone against this player's play record.
  /// </summary>
  public class Dzp_Ok : System.Web.UI.Page
  {
    public string openid = "";
    public string weixinid = "";
    public int appid = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
      openid = Request.Form["openid"];
      weixinid = Request.Form["weixinid"];
      appid = Convert.ToInt32(Request.Form["appid"]);

      if (string.IsNullOrEmpty(openid) || string.IsNullOrEmpty(weixinid))
      {
        Response.Redirect("error.htm");
      }

      string realname = Request.Form["realname"];
      string tel = Request.Form["tel"];
      // Both values are passed through HtmlSafe before they are stored.
      realname = StringUtil.HtmlSafe(realname);
      tel = StringUtil.HtmlSafe(tel);
      ObjectFactory.Instance.GetDzpDao.Mod(weixinid, appid, openid, realname, tel);
      Response.Write("{\"success\":\"true\"}");
    }
  }
}
