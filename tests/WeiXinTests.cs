using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using WebXinLib.Utils;
using Xunit;

namespace WebApp.Tests
{
    public class WeiXinTests
    {
        /// <summary>
        /// Sorts the parts ordinally, concatenates them and returns the SHA-1 as lowercase hex. A
        /// culture-aware sort could order them differently.
        /// </summary>
        private static string Sign(params string[] parts)
        {
            Array.Sort(parts, string.CompareOrdinal);
            using (SHA1 sha1 = SHA1.Create())
            {
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(parts))).Select(b => b.ToString("x2")));
            }
        }

        [Fact]
        public void SignedGetAnswersEchostrAndWrongSignatureAnswersError()
        {
            using (Site site = new Site("mytoken"))
            {
                string url = "WeiXin.aspx?wxid=" + site.Wxid + "&timestamp=1380000000&nonce=42&echostr=hello&signature=";
                // The parts are token, timestamp and nonce.
                Assert.Equal("hello", Site.Get(url + Sign("mytoken", "1380000000", "42")));
                Assert.Equal("error", Site.Get(url + Sign("other", "1380000000", "42")));
                // For an unknown wxid, even a signature made with an empty token is refused.
                Assert.Equal("error", Site.Get(url.Replace(site.Wxid, "none") + Sign("", "1380000000", "42")));
            }
        }

        [Fact]
        public void TextMessageAnswersTheKeywordReplyOfTheMemberWhoseWxidIsToUserName()
        {
            using (Site site = new Site())
            using (Site other = new Site())
            {
                ObjectFactory.Instance.GetMemberKeysDao.Add(site.UserName, "价格", "text", "<Content><![CDATA[十元]]></Content>");
                // The same keyword with a different reply, to show the reply follows ToUserName.
                ObjectFactory.Instance.GetMemberKeysDao.Add(other.UserName, "价格", "text", "<Content><![CDATA[五元]]></Content>");
                string reply = Site.Message(site.Wxid, "openid1", "text", "<Content><![CDATA[价格]]></Content>");
                // The reply is addressed back to the sender.
                Assert.Contains("<ToUserName><![CDATA[openid1]]></ToUserName>", reply);
                Assert.Contains("<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[十元]]></Content></xml>", reply);
                // An unknown keyword gets an empty body.
                Assert.Equal("", Site.Message(site.Wxid, "openid1", "text", "<Content><![CDATA[没有]]></Content>"));
            }
        }

        [Fact]
        public void MenuClickAnswersThatMenusReplyWithFollowerAndAccountFilledIn()
        {
            using (Site site = new Site())
            {
                ObjectFactory.Instance.GetMemberMenuDao.Add(site.UserName, 0, "抽奖", "click", "DZP", "", "text",
                    "<Content><![CDATA[openid=@GuestOpenId&weixinid=@WeiXinId]]></Content>");
                string reply = Site.Message(site.Wxid, "o3", "event", "<Event><![CDATA[CLICK]]></Event><EventKey><![CDATA[DZP]]></EventKey>");
                Assert.Contains("<Content><![CDATA[openid=o3&weixinid=" + site.Wxid + "]]></Content>", reply);
            }
        }

        [Fact]
        public void LocationMessageAnswersTheNearestPlace()
        {
            using (Site site = new Site())
            {
                string reply = Site.Message(site.Wxid, "o1", "location",
                    "<Location_X>31.23</Location_X><Location_Y>121.47</Location_Y><Scale>20</Scale><Label><![CDATA[]]></Label>");
                Assert.Contains("<Content><![CDATA[您所在位置：上海市黄浦区中山东一路外滩]]></Content>", reply);
                // A LOCATION event gets no answer.
                Assert.Equal("", Site.Message(site.Wxid, "o1", "event", "<Event><![CDATA[LOCATION]]></Event><Latitude>31.23</Latitude><Longitude>121.47</Longitude>"));
            }
        }
    }
}
