using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    public partial class Member_Add : MemberPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response by default, so nothing below runs for non-managers.
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            string username = tbUserName.Text;
            string password = tbPassWord.Text;
            string confirm = tbPassConfirm.Text;
            // The plain passwords are compared before hashing, because the hash replaces the value
            // below.
            if (!password.Equals(confirm))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_add", "alert('两次输入密码不同!');history.back();", true);
                return;
            }
            password = StringUtil.getPasswordHash(password);
            string sitename = tbSiteName.Text;
            string contact = tbContact.Text;
            string email = tbEmail.Text;
            string mobile = tbMobile.Text;
            DateTime createtime = DateTime.Now;
           
            string token = tbToken.Text;
            string appId = tbAppId.Text;
            string appSecret = tbAppSecret.Text;
            string wxid = tbWxid.Text;

            bool exists = ObjectFactory.Instance.GetMemberDao.ExistsUser(username);
            if (exists)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_add", "alert('该帐号已存在!');history.back();", true);
            }
            else
            {
                // GetCount(-1, null) is used as the total member count. With 5 members already
                // stored, the sixth add is refused.
                int count = ObjectFactory.Instance.GetMemberDao.GetCount(-1, null);
                if (count >= 5)
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_add", "alert('用户数已超出范围!');history.back();", true);
                }
                else
                {
                    ObjectFactory.Instance.GetMemberDao.Add(username, password, sitename, contact, email, mobile, 0, createtime, token, appId, appSecret, wxid);           
                    // Seeds the reply that WeiXin sends on a subscribe event. Its text is an XML
                    // fragment, not plain content.
                    ObjectFactory.Instance.GetMemberConfDao.Add(username, "text", "<Content><![CDATA[感谢您的关注!]]></Content>");
                    // Assumes the page sits in a frame whose parent defines Refresh.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_add", "window.parent.Refresh();", true);
                }
            }
        }
    }
}
