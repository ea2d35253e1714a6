using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebXinLib.Utils;
using WebXinLib.Db;
using System.Text;
using System.Collections.Generic;

namespace WebApp.searchportal
{
    public partial class Member_Menu : MemberPage
    {
        public int _id = 0;
        public string _username = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }
            // uid is the numeric member id. The username resolved from it scopes the menu lists.
            _id = RequestUtil.getInt(Request, "uid");
            _username = ObjectFactory.Instance.GetMemberDao.GetUserName(_id);
            string act = RequestUtil.getString(Request, "act");

            // Delete arrives as a plain GET link, so it runs before binding and the list shows the
            // result. IsPostBack is false on that request.
            if (act != null && act.Equals("del"))
            {
                int kid = RequestUtil.getInt(Request, "kid");
                ObjectFactory.Instance.GetMemberMenuDao.Delete(kid);
            }

            if (!IsPostBack)
            {
                BindList();
            }
        }

        /// <summary>
        /// Shows two levels: top items with parent 0, then each item's children. Each top item
        /// costs one more GetList query.
        /// </summary>
        public void BindList()
        {

            StringBuilder sb = new StringBuilder();
            List<DataField> menulist = ObjectFactory.Instance.GetMemberMenuDao.GetList(_username, 0);
            foreach (DataField df in menulist)
            {
                sb.Append("<tr class=\"lines\">");
                // Text fields are HTML-encoded. The numeric id and uid go into the links
                // unencoded.
                sb.Append("   <td style=\"text-align:left; padding-left:10px;\">").Append(HttpUtility.HtmlEncode(df.GetString("MenuName"))).Append("</td>");
                sb.Append(" <td>").Append(HttpUtility.HtmlEncode(df.GetString("MenuType"))).Append("</td>");
                sb.Append(" <td>").Append(HttpUtility.HtmlEncode(df.GetString("MenuKey"))).Append("</td>");
                sb.Append(" <td>");
                sb.Append(" <a href='javascript:Menu_Edit(" + _id + "," + df.GetString("id") + ")'>编辑</a>");
                sb.Append(" |");
                sb.Append("<a href='?act=del&uid=" + _id + "&kid=" + df.GetString("id") + "' onclick=\"return confirm('确认删除？');\">删除</a>");
                sb.Append("</td>");
                sb.Append("</tr> ");
                sb.Append(GetChilds(df.GetInt("id")));
            }
            this.liLists.Text = sb.ToString();

        }


        /// <summary>
        /// Children are indented 20px against 10px for top items. It does not recurse, so deeper
        /// levels are not listed.
        /// </summary>
        public string GetChilds(int pid)
        {
            StringBuilder sb = new StringBuilder();

            List<DataField> submenulist = ObjectFactory.Instance.GetMemberMenuDao.GetList(_username, pid);
            foreach (DataField df in submenulist)
            {
                sb.Append("<tr class=\"lines\">");
                sb.Append("   <td style=\"text-align:left; padding-left:20px;\">").Append(HttpUtility.HtmlEncode(df.GetString("MenuName"))).Append("</td>");
                sb.Append(" <td>").Append(HttpUtility.HtmlEncode(df.GetString("MenuType"))).Append("</td>");
                sb.Append(" <td>").Append(HttpUtility.HtmlEncode(df.GetString("MenuKey"))).Append("</td>");
                sb.Append(" <td>");
                sb.Append(" <a href='javascript:Menu_Edit(" + _id + "," + df.GetString("id") + ")'>编辑</a>");
                sb.Append(" |");
                sb.Append("<a href='?act=del&uid=" + _id + "&kid=" + df.GetString("id") + "' onclick=\"return confirm('确认删除？');\">删除</a>");
                sb.Append("</td>");
                sb.Append("</tr> ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds a confirm prompt to a LinkButton's client click, so returning false cancels the
        /// postback.
        /// </summary>
        protected void Delete_Load(object sender, System.EventArgs e)
        {
            ((LinkButton)sender).Attributes["onclick"] = "return confirm('确定删除吗?')";
        }     


    }
}
