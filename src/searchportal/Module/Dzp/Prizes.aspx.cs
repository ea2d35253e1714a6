using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebXinLib.Utils;

namespace WebApp.searchportal.Module.Dzp
{
    public partial class Prizes : MemberPage
    {
        private string _uid = "";
        private int _appid = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Disables caching so the prize list reflects the latest data after paging.
            Response.Buffer = true;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.AppendHeader("Pragma", "No-Cache"); 
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }
            _uid = RequestUtil.getString(Request, "uid");
            _appid = RequestUtil.getInt(Request, "appid");
            if (!IsPostBack)
            {
                BindList();
            }
        }

        public void BindList()
        {
            // The query page is clamped to at least 1. A pager index above 0 wins, e.g.
            // CurrentPage=0 with CurrentIndex 3 gives page 3.
            int currentPage = RequestUtil.getInt(Request, "CurrentPage");

            string phone = tbPhone.Text;
            string sn = tbSn.Text;
            currentPage = currentPage < 1 ? 1 : currentPage;
            if(Pager1.CurrentIndex>0)
            currentPage = Pager1.CurrentIndex;
            int pageSize = Pager1.PageSize;
            this.RepeatList.DataSource = ObjectFactory.Instance.GetDzpDao.GetDataTable(_uid, _appid, sn, phone, currentPage, pageSize);
            // The count uses the same filters as the data, so the pager's page total matches the
            // rows shown.
            this.Pager1.ItemCount = ObjectFactory.Instance.GetDzpDao.GetCount(_uid, _appid, sn, phone);
            this.RepeatList.DataBind();
        }

        public void pager_Command(Object sender, CommandEventArgs e)
        {
            // CommandArgument carries the target page number. A non-numeric value throws in
            // ToInt32.
            int currentPageIndex = Convert.ToInt32(e.CommandArgument);
            this.Pager1.CurrentIndex = currentPageIndex;
            BindList();
        }
        /// <summary>
        /// Rebinds with the new filters but keeps Pager1.CurrentIndex, so a search made from page 3
        /// still asks for page 3.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            BindList();
        }
    }
}
