using System;
using System.Text;
using System.Web;
using System.Xml;
using WebXinLib.Utils;

namespace WebApp.Apps.DaZhuanPan
{
    /// <summary>
    /// Renders the wheel page. It turns the member's stored XML config into JavaScript variable
    /// declarations kept in zp_conf.
    /// </summary>
    public class Default : System.Web.UI.Page
    {
        public string openid = "";
        public string weixinid = "";
        public int appid = 0;
        public string zp_conf = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            openid = RequestUtil.getString(Request, "openid");
            weixinid = RequestUtil.getString(Request, "weixinid");
            appid = RequestUtil.getInt(Request, "appid");

            // Both ids are needed to look up the config. Response.Redirect ends the request here,
            // so the lookup never runs without them.
            if (string.IsNullOrEmpty(openid) || string.IsNullOrEmpty(weixinid))
            {
                Response.Redirect("error.htm");
            }
            string config = ObjectFactory.Instance.GetAppDao.GetMemberConfig(weixinid,appid);
            if (!string.IsNullOrEmpty(config))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(config);
                XmlElement xe = xmldoc.DocumentElement;
                StringBuilder sb = new StringBuilder();
                // The config must have every node read here, or SelectSingleNode returns null and
                // InnerText throws. Counts go in as bare numbers and titles in single quotes, e.g.
                // pnum 3 gives "var p_num=3;".
                sb.Append("var p_num="+xe.SelectSingleNode("pnum").InnerText+";\n");

                sb.Append("var p_t1='"+xe.SelectSingleNode("ponetitle").InnerText+"';\n");
                sb.Append("var p_n1=" + xe.SelectSingleNode("ponenum").InnerText + "\n");

                sb.Append("var p_t2='" + xe.SelectSingleNode("psndtitle").InnerText + "';\n");
                sb.Append("var p_n2=" + xe.SelectSingleNode("psndnum").InnerText + "\n");

                sb.Append("var p_t3='" + xe.SelectSingleNode("pthdtitle").InnerText + "';\n");
                sb.Append("var p_n3=" + xe.SelectSingleNode("pthdnum").InnerText + ";\n");
                zp_conf = sb.ToString();
            }
        }


    }
}
