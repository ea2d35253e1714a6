namespace WebApp.searchportal
{
    public partial class Member_Add
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbUserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox tbWxid;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox tbPassWord;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox tbPassConfirm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox tbSiteName;
        protected global::System.Web.UI.WebControls.TextBox tbContact;
        protected global::System.Web.UI.WebControls.TextBox tbEmail;
        protected global::System.Web.UI.WebControls.TextBox tbMobile;
        protected global::System.Web.UI.WebControls.TextBox tbToken;
        protected global::System.Web.UI.WebControls.TextBox tbAppId;
        protected global::System.Web.UI.WebControls.TextBox tbAppSecret;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
