namespace WebApp.searchportal
{
    public partial class Member_MenuGen
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
