using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    /// <summary>
    /// 菜单编辑
    /// </summary>
    public partial class Member_MenuEdit : MemberPage
    {

        private string _username = "";
        private int _id = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The past expiry date plus the no-cache headers keep the browser from showing a stale
            // edit form.
            Response.Buffer = true;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.AppendHeader("Pragma", "No-Cache");
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }

            // uid names the owning member and kid the menu item. A kid of 0 means a new item is
            // being added.
            int uid = RequestUtil.getInt(Request, "uid");
            this._id = RequestUtil.getInt(Request, "kid");
            this._username = ObjectFactory.Instance.GetMemberDao.GetUserName(uid);
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            // Only top-level items (parent 0) are offered as parents. The entry with value 0 is
            // appended last, so choosing it makes a new top-level item.
            ddPid.DataSource = ObjectFactory.Instance.GetMemberMenuDao.GetDataTable(_username,0);
            ddPid.DataTextField = "MenuName";
            ddPid.DataValueField = "id";
            ddPid.DataBind();
            ddPid.Items.Add(new ListItem("一级菜单", "0"));

            if (_id > 0)
            {
                var entity = ObjectFactory.Instance.GetMemberMenuDao.Get(_id);
                if (entity != null)
                {
                    tbName.Text = entity.GetString("MenuName");
                    tbKey.Text = entity.GetString("MenuKey");
                    tbUrl.Text = entity.GetString("MenuUrl");
                    string msgtype=entity.GetString("SendMsgType");
                    string msgtext=entity.GetString("SendMsgText");
                    textContent.Text = msgtext;

                    // FindByValue returns null for an unknown value. In that case the list keeps
                    // its default selection.
                    ListItem li3 = ddMsgType.Items.FindByValue(msgtype);
                    if (li3 != null) li3.Selected = true;

                    ListItem li = ddPid.Items.FindByValue(entity.GetString("Pid"));
                    if (li != null) li.Selected = true;

                    ListItem li2 = ddType.Items.FindByValue(entity.GetString("MenuType"));
                    if (li2 != null) li2.Selected = true;
                    // Startup scripts run after the form markup, so ShowType and ShowContent can
                    // show the fields matching the stored values. The two keys differ, so both
                    // scripts are emitted.
                    ClientScript.RegisterStartupScript(this.GetType(), "member_menut", "ShowType('" + entity.GetString("MenuType") + "');", true);
                    ClientScript.RegisterStartupScript(this.GetType(), "member_menu", "ShowContent('" + msgtype + "');", true);

                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            int pid = Convert.ToInt32(ddPid.SelectedValue);
            string name = tbName.Text;
            string type = ddType.SelectedValue;
            string key = tbKey.Text;
            string url = tbUrl.Text;
            string msgtype = ddMsgType.SelectedValue;
            string msgtext = textContent.Text;
            // Editing skips the key check. Only new items are checked against the owner's existing
            // keys.
            if (_id > 0)
            {

                ObjectFactory.Instance.GetMemberMenuDao.Mod(_id, pid, name, type, key, url, msgtype, msgtext);
            }
            else
            {
               bool exists= ObjectFactory.Instance.GetMemberMenuDao.ExistsKey(_username, key);
               if (exists)
               {
                   ClientScript.RegisterClientScriptBlock(this.GetType(), "member_menu", "alert('KEY已存在!请更换一个。');history.back();", true);
               }
               else { ObjectFactory.Instance.GetMemberMenuDao.Add(_username,pid, name, type, key, url, msgtype, msgtext); }
            }
            // This shares its type and key with the "key exists" alert. The script manager keeps
            // the first registration, so the parent is refreshed only when no alert was
            // registered.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "member_menu", "window.parent.Refresh();", true);
        }

        protected void ddMsgType_PreRender(object sender, EventArgs e)
        {
            DropDownList dd;
            dd = (DropDownList)sender;
            // The client-side handler switches the visible content fields when the message type
            // changes.
            dd.Attributes["onchange"] = "ShowContent(this.options[this.selectedIndex].value)";
        }

        protected void ddType_Load(object sender, EventArgs e)
        {
            DropDownList dd;
            dd = (DropDownList)sender;
            // The client-side handler switches the visible fields when the menu type changes.
            dd.Attributes["onchange"] = "ShowType(this.options[this.selectedIndex].value)";
        }

        

    }
}
