using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebXinLib;
using WebXinLib.Db;
using WebXinLib.Utils;
using log4net;

namespace WebApp
{
    /// <summary>
    /// Page that answers the message server. A GET verifies the request signature and echoes
    /// echoStr back. A POST parses an incoming message and writes a passive XML reply.
    /// </summary>
    public class WeiXin : System.Web.UI.Page
    {
        /// <summary>
        /// Account key for every DAO lookup. It comes from the "wxid" query value on GET and from
        /// ToUserName on POST.
        /// </summary>
        private string _uid = "";
        #region 设置属性
        /// <summary>
        /// These stay empty unless a member row is found, and Auth treats an empty token as a
        /// failed check.
        /// </summary>
        private string token = "";
        private string appId = "";
        private string appSecret = "";
        #endregion

        private static readonly ILog LogUtil = LogManager.GetLogger(typeof(WeiXin));

        public void Page_Load(object sender, System.EventArgs e)
        {
            // Methods other than GET and POST fall through and write nothing.
            if (Request.HttpMethod.ToUpper() == "GET")
            {
                Auth();
            }
            else if (Request.HttpMethod.ToUpper() == "POST")
            {
                StreamReader reader = new StreamReader(Request.InputStream);
                String xmlStr = reader.ReadToEnd();
                processRequest(xmlStr);
            }
        }

        /// <summary>
        /// The signature is checked against the token stored for the wxid member. An unknown member
        /// or a bad signature writes "error". A valid check with no echoStr writes nothing.
        /// </summary>
        public void Auth()
        {
            _uid = RequestUtil.getString(Request, "wxid");
            DataField df = ObjectFactory.Instance.GetMemberDao.Get(_uid);
            if (df != null)
            {
                token = df.GetString("Token");
                appId = df.GetString("AppId");
                appSecret = df.GetString("AppSecret");
            }
            string echoStr = HttpContext.Current.Request.QueryString["echoStr"];
            string signature = Request.QueryString["signature"];
            string timestamp = Request.QueryString["timestamp"];
            string nonce = Request.QueryString["nonce"];
            // IsNullOrEmpty short-circuits, so an unknown wxid never reaches CheckSignature.
            if (!string.IsNullOrEmpty(token) && WeiXinUtil.CheckSignature(token, signature, timestamp, nonce))
            {
                if (!string.IsNullOrEmpty(echoStr))
                {
                    HttpContext.Current.Response.Write(echoStr);
                    // Ends the request here so no page markup follows the echoed text.
                    HttpContext.Current.Response.End();
                }
            }
            else
            {
                HttpContext.Current.Response.Write("error");
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// The required nodes ToUserName, FromUserName, CreateTime and MsgType are read without
        /// null checks. A missing one throws here, before the try block in ResponseMsg.
        /// </summary>
        public void processRequest(string postStr)
        {
            //初始化XML 
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities named in the posted XML are not
            // fetched.
            doc.XmlResolver = null;

            doc.LoadXml(postStr);

            XmlElement root = doc.DocumentElement;

            XmlNode MsgType = root.SelectSingleNode("MsgType");

            RequestXML requestXML = new RequestXML();
            // In an incoming message, ToUserName is the receiving account, so it serves as the
            // member key.
            _uid = root.SelectSingleNode("ToUserName").InnerText;

            LogUtil.Debug(_uid + ":" + root.SelectSingleNode("FromUserName").InnerText);

            DataField df = ObjectFactory.Instance.GetMemberDao.Get(_uid);
            if (df != null)
            {
                token = df.GetString("Token");
                appId = df.GetString("AppId");
                appSecret = df.GetString("AppSecret");
            }

            requestXML.ToUserName = _uid;
            requestXML.FromUserName = root.SelectSingleNode("FromUserName").InnerText;
            requestXML.CreateTime = root.SelectSingleNode("CreateTime").InnerText;
            requestXML.MsgType = MsgType.InnerText;
            // Types not listed, and voice, video and link, carry only the common fields into
            // ResponseMsg.
            switch (requestXML.MsgType)
            {
                case "text":
                    {
                        requestXML.Content = root.SelectSingleNode("Content").InnerText;
                    }
                    break;
                case "image":
                    {
                        requestXML.PicUrl = root.SelectSingleNode("PicUrl").InnerText;
                    }
                    break;
                case "voice":
                    break;
                case "video":

                    break;
                case "location":
                    requestXML.Location_X = root.SelectSingleNode("Location_X").InnerText;
                    requestXML.Location_Y = root.SelectSingleNode("Location_Y").InnerText;
                    requestXML.Scale = root.SelectSingleNode("Scale").InnerText;
                    requestXML.Label = root.SelectSingleNode("Label").InnerText;
                    break;
                case "link":

                    break;
                case "event":
                    requestXML.EventType = root.SelectSingleNode("Event").InnerText;
                    // EventKey is absent on some events and then stays null. Event has no such
                    // guard, so a missing Event node throws.
                    requestXML.EventKey = root.SelectSingleNode("EventKey")?.InnerText;
                    break;
            }
            ResponseMsg(requestXML);

        }

        /// <summary>
        /// Builds the reply with sender and receiver swapped. Any exception is only logged, and the
        /// response body is then left empty.
        /// </summary>
        private void ResponseMsg(RequestXML requestXML)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                string reply = "";

                // A type with no case, or a lookup that finds no row, leaves sb empty, and an
                // empty body is written.
                switch (requestXML.MsgType)
                {
                    case "text":
                        {
                            //寻找文字关键字。
                            DataField df = ObjectFactory.Instance.GetMemberKeysDao.Get(_uid, requestXML.Content);
                            if (df != null)
                            {
                                sb.Append("<xml>");
                                // The reply goes back to whoever sent the message, so From and To
                                // trade places.
                                sb.Append("<ToUserName><![CDATA[" + requestXML.FromUserName + "]]></ToUserName>");
                                sb.Append("<FromUserName><![CDATA[" + requestXML.ToUserName + "]]></FromUserName>");
                                sb.Append("<CreateTime>" + WeiXinUtil.ConvertDateTimeInt(DateTime.Now) + "</CreateTime>");
                                sb.Append("<MsgType><![CDATA[" + df.GetString("SendMsgType") + "]]></MsgType>");
                                // SendMsgText holds a ready XML fragment that is inserted
                                // verbatim, e.g. the default "<Content><![CDATA[...]]></Content>"
                                // added in Member_Add.
                                sb.Append(df.GetString("SendMsgText"));
                                sb.Append("</xml>");
                            }
                        }
                        break;
                    case "location":
                        {
                            string address = WeiXinUtil.GetMapInfo(requestXML.Location_X, requestXML.Location_Y);
                            LogUtil.Debug("location:x" + requestXML.Location_X + "y:" + requestXML.Location_Y+":"+address);
                            sb.Append("<xml>");
                            sb.Append("<ToUserName><![CDATA[" + requestXML.FromUserName + "]]></ToUserName>");
                            sb.Append("<FromUserName><![CDATA[" + requestXML.ToUserName + "]]></FromUserName>");
                            sb.Append("<CreateTime>" + WeiXinUtil.ConvertDateTimeInt(DateTime.Now) + "</CreateTime>");
                            sb.Append("<MsgType><![CDATA[text]]></MsgType>");
                            sb.Append("<Content><![CDATA[您所在位置：" + address + "]]></Content>");
                            sb.Append("</xml>");
                            break;
                        }
                    case "image":
                        break;
                    case "event":
                        {
                            string eventType = requestXML.EventType;
                            // The match ignores case, so "subscribe" and "SUBSCRIBE" both take
                            // this branch.
                            if (eventType.Equals("subscribe", StringComparison.InvariantCultureIgnoreCase))
                            {
                                DataField df = ObjectFactory.Instance.GetMemberConfDao.Get(_uid);
                                if (df != null)
                                {
                                    sb.Append("<xml>");
                                    sb.Append("<ToUserName><![CDATA[" + requestXML.FromUserName + "]]></ToUserName>");
                                    sb.Append("<FromUserName><![CDATA[" + requestXML.ToUserName + "]]></FromUserName>");
                                    sb.Append("<CreateTime>" + WeiXinUtil.ConvertDateTimeInt(DateTime.Now) + "</CreateTime>");
                                    sb.Append("<MsgType><![CDATA[" + df.GetString("Subscribe_SendMsgType") + "]]></MsgType>");
                                    // This comparison is case-sensitive. For "news" the count is
                                    // fixed at 1, whatever the stored fragment holds.
                                    if(df.GetString("Subscribe_SendMsgType").Equals("news"))
                                    {
                                        sb.Append("<ArticleCount>1</ArticleCount>");
                                    }
                                    sb.Append(df.GetString("Subscribe_SendMsgText"));
                                    sb.Append("</xml>");
                                    LogUtil.Debug("Event:" + requestXML.EventType + "Reply:" + reply);
                                }
                            }
                            else if (eventType.Equals("click", StringComparison.InvariantCultureIgnoreCase))
                            {
                                string menuText = requestXML.EventKey;
                                DataField df2 = ObjectFactory.Instance.GetMemberMenuDao.Get(_uid, menuText);
                                if (df2 != null)
                                {
                                    string sendmsgtext=df2.GetString("SendMsgText");
                                    // Stored menu text may carry placeholders, e.g. "@GuestOpenId"
                                    // becomes the sender's id and "@WeiXinId" the account id.
                                    sendmsgtext = StringUtil.Replace(sendmsgtext, "@GuestOpenId", requestXML.FromUserName);
                                    sendmsgtext = StringUtil.Replace(sendmsgtext, "@WeiXinId", requestXML.ToUserName);
                                    sb.Append("<xml>");
                                    sb.Append("<ToUserName><![CDATA[" + requestXML.FromUserName + "]]></ToUserName>");
                                    sb.Append("<FromUserName><![CDATA[" + requestXML.ToUserName + "]]></FromUserName>");
                                    sb.Append("<CreateTime>" + WeiXinUtil.ConvertDateTimeInt(DateTime.Now) + "</CreateTime>");
                                    sb.Append("<MsgType><![CDATA[" + df2.GetString("SendMsgType") + "]]></MsgType>");
                                    sb.Append(sendmsgtext);
                                    sb.Append("</xml>");
                                }
                                LogUtil.Debug("EventKey:" + menuText + "Reply:" + reply);
                            }
                            break;
                        }
                    default:
                        break;
                }


                HttpContext.Current.Response.Write(sb.ToString());
            }
            catch (Exception ex)
            {
                LogUtil.Debug("异常：" + ex.Message + "Struck:" + ex.StackTrace);
            }
        }


    }
}
