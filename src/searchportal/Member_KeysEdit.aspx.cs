using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebXinLib.Utils;
using WebXinLib.Db;

namespace WebApp.searchportal
{
    public partial class Member_KeysEdit : MemberPage
    {
        private string _username = "";
        private int _id = 0;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            // Disables caching so a reopened edit form shows the current row, not a stale copy.
            Response.Buffer = true;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.AppendHeader("Pragma", "No-Cache"); 
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }
            int uid = RequestUtil.getInt(Request, "uid");
            // A kid above 0 edits that row. Any other value adds a new keyword.
            _id = RequestUtil.getInt(Request, "kid");
            _username = ObjectFactory.Instance.GetMemberDao.GetUserName(uid);
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {
            if (_id > 0)
            {
                DataField df = ObjectFactory.Instance.GetMemberKeysDao.Get(_id);
                if (df != null)
                {
                    tbKey.Text = df.GetString("KeyText");
                    string msgtype = df.GetString("SendMsgType");
                    string msgtext = df.GetString("SendMsgText");
                    textContent.Text = msgtext;
                    ListItem tempItem = ddMsgType.Items.FindByValue(msgtype);
                    if (tempItem != null) tempItem.Selected = true;
                    // A startup script runs after the form renders, so ShowContent finds the
                    // dropdown and content box already in the page.
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "member_conf", "ShowContent('" + msgtype + "');", true);
                }
            }
        }




        protected void Button1_Click(object sender, EventArgs e)
        {

            string key = tbKey.Text;
            string msgtype = ddMsgType.SelectedValue;
            string content = textContent.Text;

            if (_id > 0)
            {
                // Editing skips the duplicate check, so a key can be renamed to one that already
                // exists.
                ObjectFactory.Instance.GetMemberKeysDao.Mod(_id, key, msgtype, content);
            }
            else
            {
                // Only a new keyword is checked for duplicates within the member's keys.
                bool exists = ObjectFactory.Instance.GetMemberKeysDao.ExistsKey(_username, key);
                if (exists)
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_keys", "alert('该关键字已存在!');history.back();", true);
                }
                else
                    ObjectFactory.Instance.GetMemberKeysDao.Add(_username, key, msgtype, content);
            }
            // This uses the same type and key as the alert above, so on a duplicate the second
            // registration is ignored and only the alert runs.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_keys", "window.parent.Refresh();", true);
        }

        /// <summary>
        /// Set at render time so the attribute is present on every postback as well.
        /// </summary>
        protected void ddMsgType_PreRender(object sender, EventArgs e)
        {
            ((DropDownList)sender).Attributes["onchange"] = "ShowContent(this.options[this.selectedIndex].value)";
        }


    }
}
