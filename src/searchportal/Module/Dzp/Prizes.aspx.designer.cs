namespace WebApp.searchportal.Module.Dzp
{
    public partial class Prizes
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbSn;
        protected global::System.Web.UI.WebControls.TextBox tbPhone;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Repeater RepeatList;
        protected global::SearchControls.Pager Pager1;
    }
}
