namespace WebApp.searchportal.Module.Dzp
{
    public partial class Conf
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbNum;
        protected global::System.Web.UI.WebControls.TextBox tbPer;
        protected global::System.Web.UI.WebControls.TextBox tbP1;
        protected global::System.Web.UI.WebControls.TextBox tbPn1;
        protected global::System.Web.UI.WebControls.TextBox tbP2;
        protected global::System.Web.UI.WebControls.TextBox tbPn2;
        protected global::System.Web.UI.WebControls.TextBox tbP3;
        protected global::System.Web.UI.WebControls.TextBox tbPn3;
        protected global::System.Web.UI.WebControls.Literal liUrls;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
