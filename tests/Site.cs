using System;
using System.Net.Http;
using System.Text;
using WebXinLib.Db;
using WebXinLib.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebApp.Tests
{
    /// <summary>
    /// The started site (run.sh) and a member written through the DAOs as Member_Add writes one.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// A single shared client that doesn't follow redirects, so a redirect comes back as the
        /// response itself.
        /// </summary>
        public static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri("http://127.0.0.1/")
        };

        public readonly string UserName = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
        /// <summary>
        /// Not readonly, so a test can rename the wxid.
        /// </summary>
        public string Wxid = "gh_" + Guid.NewGuid().ToString("N").Substring(0, 10);
        public readonly int Id;

        public Site(string token = "tok", string appId = "", string appSecret = "", int isLock = 0, string siteName = "")
        {
            // Hashes the password with the same util the site uses.
            ObjectFactory.Instance.GetMemberDao.Add(UserName, StringUtil.getPasswordHash("pw"), siteName, "", "", "", isLock,
                DateTime.Now, token, appId, appSecret, Wxid);
            ObjectFactory.Instance.GetMemberConfDao.Add(UserName, "text", "<Content><![CDATA[感谢您的关注!]]></Content>");
            // Id is read back through the wxid just written.
            Id = ObjectFactory.Instance.GetMemberDao.Get(Wxid).GetInt("id");
        }

        public static string Get(string url)
        {
            return Http.GetStringAsync(url).Result;
        }

        public static string Post(string url, string body, string type = "text/xml")
        {
            // Returns the body whatever the status code, unlike Get, which throws on a non-success
            // status.
            return Http.PostAsync(url, new StringContent(body, Encoding.UTF8, type)).Result.Content.ReadAsStringAsync().Result;
        }

        public static string Message(string wxid, string from, string type, string fields)
        {
            // Values go into CDATA unescaped. CreateTime is a fixed number.
            return Post("WeiXin.aspx", "<xml><ToUserName><![CDATA[" + wxid + "]]></ToUserName><FromUserName><![CDATA[" + from
                + "]]></FromUserName><CreateTime>1380000000</CreateTime><MsgType><![CDATA[" + type + "]]></MsgType>" + fields + "</xml>");
        }

        public void Dispose()
        {
            // Removes the member by Id only.
            ObjectFactory.Instance.GetMemberDao.Delete(Id);
        }
    }
}
