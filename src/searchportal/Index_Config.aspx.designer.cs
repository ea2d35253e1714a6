namespace WebApp.searchportal
{
    public partial class Index_Config
    {
        protected global::System.Web.UI.WebControls.Label lbTableName;
        protected global::System.Web.UI.WebControls.TextBox tbDbConnStr;
        protected global::System.Web.UI.WebControls.TextBox tbSqlStr;
        protected global::System.Web.UI.WebControls.TextBox tbTable;
        protected global::System.Web.UI.WebControls.TextBox tbFields;
        protected global::System.Web.UI.WebControls.TextBox tbKeyName;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
