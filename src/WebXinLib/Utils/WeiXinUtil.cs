using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;

namespace WebXinLib.Utils
{
    /// <summary>
    /// 微信接口（weixin.api）与地图接口（map.api）
    /// </summary>
    public static class WeiXinUtil
    {
        /// <summary>
        /// 验证服务器签名：token、timestamp、nonce 排序拼接后的 SHA-1
        /// </summary>
        public static bool CheckSignature(string token, string signature, string timestamp, string nonce)
        {
            // Nulls become "", so a missing parameter fails the compare instead of throwing.
            string[] arr = { token ?? "", timestamp ?? "", nonce ?? "" };
            // Ordinal sort, then the values are joined with no separator before hashing.
            Array.Sort(arr, string.CompareOrdinal);
            using (SHA1 sha1 = SHA1.Create())
            {
                string hash = StringUtil.HexString(sha1.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(arr))));
                // Hex case is ignored. A null signature gives false.
                return hash.Equals(signature, StringComparison.OrdinalIgnoreCase);
            }
        }

        public static int ConvertDateTimeInt(DateTime time)
        {
            // Unix seconds, with fractions cut off: 1970-01-01 00:01:00 UTC gives 60.
            return (int)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        public static string GetToken(string appId, string secret)
        {
            string json = Client().DownloadString(Config.Get("weixin.api") + "/cgi-bin/token?grant_type=client_credential&appid="
                + Uri.EscapeDataString(appId) + "&secret=" + Uri.EscapeDataString(secret));
            // Gives "" when the reply has no access_token.
            return Convert.ToString(Value(json, "access_token"));
        }

        /// <summary>
        /// 创建自定义菜单，返回 errcode，成功为 "0"
        /// </summary>
        public static string MenuCreate(string json, string token)
        {
            string result = Client().UploadString(Config.Get("weixin.api") + "/cgi-bin/menu/create?access_token="
                + Uri.EscapeDataString(token ?? ""), json);
            // Gives "" when the reply has no errcode.
            return Convert.ToString(Value(result, "errcode"));
        }

        /// <summary>
        /// 纬度 x、经度 y 的地址
        /// </summary>
        public static string GetMapInfo(string x, string y)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs in the reply are not fetched.
            doc.XmlResolver = null;
            // Latitude and longitude are joined with a comma and escaped as one value.
            doc.LoadXml(Client().DownloadString(Config.Get("map.api") + "?latlng=" + Uri.EscapeDataString(x + "," + y)
                + "&sensor=false&language=zh-CN"));
            XmlNode node = doc.SelectSingleNode("/GeocodeResponse/result/formatted_address");
            // Only the first formatted_address is used. Gives "" when there is none.
            return node == null ? "" : node.InnerText;
        }

        private static WebClient Client()
        {
            // A new client per call, and replies are decoded as UTF-8.
            return new WebClient { Encoding = Encoding.UTF8 };
        }

        private static object Value(string json, string name)
        {
            // Only top-level keys are read. A reply that is not JSON throws.
            Dictionary<string, object> dict = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
            object value;
            return dict.TryGetValue(name, out value) ? value : null;
        }
    }
}
