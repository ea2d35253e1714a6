using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebApp.searchportal
{
    public partial class Member : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Left empty: the master page has no load-time logic.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
