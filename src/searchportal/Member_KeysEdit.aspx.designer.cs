namespace WebApp.searchportal
{
    public partial class Member_KeysEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbKey;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddMsgType;
        protected global::System.Web.UI.WebControls.TextBox textContent;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
