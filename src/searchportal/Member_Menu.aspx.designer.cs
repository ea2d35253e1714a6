namespace WebApp.searchportal
{
    public partial class Member_Menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal liLists;
    }
}
