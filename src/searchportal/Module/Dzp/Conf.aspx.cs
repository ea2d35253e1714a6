using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using WebXinLib.Utils;

namespace WebApp.searchportal.Module.Dzp
{
    /// <summary>
    /// 大转盘配置
    /// </summary>
    public partial class Conf : MemberPage
    {
        private string _uid = "";
        private int _appid = 0;
        private bool _exists = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Buffer = true;
            Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.AppendHeader("Pragma", "No-Cache");
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }

            // Here uid is kept as a string, and together with appid it identifies one member's
            // configuration.
            this._uid = RequestUtil.getString(Request, "uid");
            this._appid = RequestUtil.getInt(Request, "appid");
            // The _exists flag decides both whether stored values are loaded and whether saving
            // updates or inserts.
            this._exists = ObjectFactory.Instance.GetAppDao.ExistsMemberApp(_uid, _appid);
            // The &amp; separators are written because the link goes into a Literal as HTML.
            // @GuestOpenId stays as literal text.
            string url = HttpContext.Current.Request.Url.Host + HttpContext.Current.Request.ApplicationPath + "/Apps/DaZhuanPan/?openid=@GuestOpenId&amp;weixinid=" + HttpUtility.UrlEncode(this._uid) + "&amp;appid=" + this._appid;
            url = url.Replace("//", "/");
            liUrls.Text = "http://" + url;

            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            if (_exists)
            {
                string appcfg = ObjectFactory.Instance.GetAppDao.GetMemberConfig(_uid, _appid);
                if (!string.IsNullOrEmpty(appcfg))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external DTDs and entities are not fetched while the
                    // stored configuration is parsed.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(appcfg);
                    XmlElement root = xmlDoc.DocumentElement;
                    // Every element must be present. SelectSingleNode returns null for a missing
                    // one, and reading InnerText on null throws.
                    tbNum.Text = root.SelectSingleNode("pnum").InnerText;
                    tbPer.Text = root.SelectSingleNode("percent").InnerText;
                    tbP1.Text = root.SelectSingleNode("ponetitle").InnerText;
                    tbPn1.Text = root.SelectSingleNode("ponenum").InnerText;
                    tbP2.Text = root.SelectSingleNode("psndtitle").InnerText;
                    tbPn2.Text = root.SelectSingleNode("psndnum").InnerText;
                    tbP3.Text = root.SelectSingleNode("pthdtitle").InnerText;
                    tbPn3.Text = root.SelectSingleNode("pthdnum").InnerText;
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new StringBuilder();
            sb.AppendLine("<dzp>");
            // The first two values are escaped as XML text. The rest are wrapped in CDATA.
            sb.Append("<pnum>").Append(SecurityElement.Escape(tbNum.Text)).Append("</pnum>");
            sb.Append("<percent>").Append(SecurityElement.Escape(tbPer.Text)).Append("</percent>");
            // A "]]>" inside the text is split across two CDATA sections. For example, "a]]>b"
            // becomes "a]]]]><![CDATA[>b", which reads back as "a]]>b".
            sb.Append("<ponetitle><![CDATA[").Append(tbP1.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></ponetitle>");
            sb.Append("<ponenum><![CDATA[").Append(tbPn1.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></ponenum>");
            sb.Append("<psndtitle><![CDATA[").Append(tbP2.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></psndtitle>");
            sb.Append("<psndnum><![CDATA[").Append(tbPn2.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></psndnum>");
            sb.Append("<pthdtitle><![CDATA[").Append(tbP3.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></pthdtitle>");
            sb.Append("<pthdnum><![CDATA[").Append(tbPn3.Text.Replace("]]>", "]]]]><![CDATA[>")).Append("]]></pthdnum>");
            sb.AppendLine("</dzp>");

            // This updates the existing record or inserts a new one, as decided on load.
            if (_exists)
            {
                ObjectFactory.Instance.GetAppDao.ModMemberApp(_uid, _appid, sb.ToString());
            }
            else
            {
                ObjectFactory.Instance.GetAppDao.AddMemberApp(_uid, _appid, sb.ToString());
            }
            ClientScript.RegisterClientScriptBlock(this.GetType(), "dzp_conf", "window.parent.CloseFrame();", true);

        }
 



    }
}
