using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebXinLib.Utils;
using WebXinLib.Db;
using log4net;

namespace WebApp.searchportal
{
  /// <summary>
  /// Lists all apps from the app table.
  /// </summary>
  public class Apps : MemberPage
  {
    public string _uid = "";
    protected Repeater RepeatList;
    protected void Page_Load(object sender, EventArgs e)
    {
      _uid = RequestUtil.getString(Request,"uid");

      // Data is bound only on first load. Postbacks rely on the repeater's view state.
      if (!IsPostBack)
      {
        BindData();
      }

    }


    private void BindData()
    {
      RepeatList.DataSource = ObjectFactory.Instance.GetAppDao.GetAppTable();
      RepeatList.DataBind();
    }
}
}
