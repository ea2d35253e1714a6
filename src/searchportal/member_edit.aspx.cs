using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebXinLib.Db;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
  /// <summary>
  /// Adds or edits a member's profile and app credentials.
  /// </summary>
  public class Member_Edit : MemberPage
  {
      protected HtmlForm form1;
      protected TextBox tbUserName;
      protected RequiredFieldValidator RequiredFieldValidator1;
      protected TextBox tbWxid;
      protected RequiredFieldValidator RequiredFieldValidator4;
      protected TextBox tbSiteName;
      protected TextBox tbContact;
      protected TextBox tbEmail;
      protected TextBox tbMobile;
      protected TextBox tbToken;
      protected TextBox tbAppId;
      protected TextBox tbAppSecret;
      protected Button Button1;

      private int _id = 0;
      

      protected void Page_Load(object sender, EventArgs e)
      {
          if (!IsManager()) Response.Redirect("login.aspx");

          // A missing or zero id leaves the form empty.
          _id = RequestUtil.getInt(Request, "id");
          // Loading only on first view keeps the user's edits on postback.
          if (!IsPostBack && _id > 0)
          {
              BindData();
          }
      }

      public void BindData()
      {
          DataField df = ObjectFactory.Instance.GetMemberDao.Get(_id);
          if (df != null)
          {
            tbUserName.Text = df.GetString("UserName");
            tbSiteName.Text = df.GetString("SiteName");
            tbContact.Text = df.GetString("Contact");
            tbEmail.Text = df.GetString("Email");
            tbMobile.Text = df.GetString("Mobile");
            tbToken.Text = df.GetString("Token");
            tbAppId.Text = df.GetString("AppId");
            tbAppSecret.Text = df.GetString("AppSecret");
            tbWxid.Text = df.GetString("Wxid");
          }
      }

      protected void Button1_Click(object sender, EventArgs e)
      {
        string username = tbUserName.Text;
        string sitename = tbSiteName.Text;
        string contact = tbContact.Text;
        string email = tbEmail.Text;
        string mobile = tbMobile.Text;
        string token = tbToken.Text;
        string appid = tbAppId.Text;
        string appsecret = tbAppSecret.Text;
        string wxid = tbWxid.Text;

        // All fields are saved together from the form, so blank boxes overwrite stored values.
        ObjectFactory.Instance.GetMemberDao.Mod(_id, username, sitename, contact, email, mobile, token, appid, appsecret,wxid);
        // Tells the parent window to refresh its list after saving.
        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "member_edit", "window.parent.Refresh();", true);
      }

  }
}
