using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebApp.searchportal
{
    public partial class Index : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This page renders nothing itself; every visit is sent straight on to the member
            // list.
            Response.Redirect("Members.aspx");
        }
    }
}
