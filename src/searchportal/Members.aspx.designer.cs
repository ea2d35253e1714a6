namespace WebApp.searchportal
{
    public partial class Members
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox tbKey;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Repeater RepeatList;
        protected global::System.Web.UI.WebControls.Button BtnSelect;
        protected global::System.Web.UI.WebControls.DropDownList BatRunType;
        protected global::System.Web.UI.WebControls.Button BtnRun;
        protected global::SearchControls.Pager Pager1;
        protected global::System.Web.UI.WebControls.Label LbUserTime;
    }
}
