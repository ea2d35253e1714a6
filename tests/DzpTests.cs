using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebApp.Tests
{
    public class DzpTests
    {
        /// <summary>
        /// Exact reply for a lost draw.
        /// </summary>
        private const string Loss = "{\"error\":\"\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}";

        /// <summary>
        /// Saves the wheel's settings for the member through Module/Dzp/Conf.aspx, and answers the page shown again.
        /// </summary>
        private static string Configure(Site site, int draws, int percent, int first, int second)
        {
            // draws goes to tbNum, percent to tbPer, first to tbPn1 (iPad) and second to tbPn2
            // (U盘). The third prize always has 0.
            string conf = "searchportal/Module/Dzp/Conf.aspx?uid=" + site.Wxid + "&appid=1";
            // A successful save closes the edit frame. Loading the page again shows the stored
            // values.
            Assert.Contains("window.parent.CloseFrame();", Portal.Manager.Get(conf).Submit(null, "tbNum", draws.ToString(), "tbPer", percent.ToString(),
                "tbP1", "iPad", "tbPn1", first.ToString(), "tbP2", "U盘", "tbPn2", second.ToString(), "tbP3", "贴纸", "tbPn3", "0", "Button1", "保存").Html);
            return Portal.Manager.Get(conf).Html;
        }

        private static string Post(string page, Site site, string openid, string more = "")
        {
            // more is appended raw, so it must start with "&" and already be URL-encoded.
            return Site.Post("Apps/DaZhuanPan/" + page, "openid=" + openid + "&weixinid=" + site.Wxid + "&appid=1" + more,
                "application/x-www-form-urlencoded");
        }

        [Fact]
        public void WheelSettingsAreSavedShownAgainAndCarriedByTheGamePageWhichNeedsAnOpenid()
        {
            using (Site site = new Site())
            {
                // 3 draws per fan, 50 percent odds, 2 iPads and 1 U盘.
                string shown = Configure(site, 3, 50, 2, 1);
                Assert.Contains("value=\"iPad\"", shown);
                Assert.Contains("value=\"50\"", shown);
                string page = Site.Get("Apps/DaZhuanPan/?openid=fan&weixinid=" + site.Wxid + "&appid=1");
                Assert.Contains("var p_num=3;", page);
                Assert.Contains("var p_t1='iPad';", page);
                Assert.Contains("var p_t2='U盘';", page);
                // Without an openid the game page redirects to the error page.
                HttpResponseMessage noOpenid = Site.Http.GetAsync("Apps/DaZhuanPan/?weixinid=" + site.Wxid + "&appid=1").Result;
                Assert.Equal(HttpStatusCode.Found, noOpenid.StatusCode);
                Assert.EndsWith("/Apps/DaZhuanPan/error.htm", noOpenid.Headers.Location.ToString());
            }
        }

        [Fact]
        public void DrawIsCountedAgainstTheFollowersLimit()
        {
            using (Site site = new Site())
            {
                // 2 draws per fan, 100 percent odds, 5 first prizes and no second.
                Configure(site, 2, 100, 5, 0);
                // A win carries a 15-digit SN, the length GetDateNumString produces.
                Assert.Matches("^\\{\"error\":\"\",\"success\":\"true\",\"prizetype\":1,\"sn\":\\d{15}\\}$", Post("DoIt.aspx", site, "fan"));
                Assert.Contains("\"success\":\"true\"", Post("DoIt.aspx", site, "fan"));
                // The third draw is over this fan's limit of 2 and gets "invalid". Another fan can
                // still draw.
                Assert.Equal("{\"error\":\"invalid\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}", Post("DoIt.aspx", site, "fan"));
                Assert.Contains("\"success\":\"true\"", Post("DoIt.aspx", site, "fan2"));
            }
        }

        [Fact]
        public void DrawAnswersALossByTheOddsAndNooneWithEveryPrizeGivenOut()
        {
            using (Site site = new Site())
            using (Site other = new Site())
            {
                // At 1 percent odds, at least one of the two draws must come back as a loss.
                Configure(site, 2, 1, 2, 0);
                Assert.Contains(Loss, new[] { Post("DoIt.aspx", site, "fan1"), Post("DoIt.aspx", site, "fan1") });
                // A separate site, so the earlier draws do not count. Its single prize goes to the
                // first fan, and the next fan gets "noone".
                Configure(other, 5, 100, 1, 0);
                Assert.Contains("\"prizetype\":1", Post("DoIt.aspx", other, "fan1"));
                Assert.Equal("{\"error\":\"noone\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}", Post("DoIt.aspx", other, "fan2"));
            }
        }

        [Fact]
        public void WinnersNameAndPhoneAreStoredAndThePrizeListFiltersBySnAndPhone()
        {
            using (Site site = new Site())
            {
                // One draw each and one first and one second prize at 100 percent, so both fans
                // win.
                Configure(site, 1, 100, 1, 1);
                string sn = Regex.Match(Post("DoIt.aspx", site, "fan1"), "\"sn\":(\\d+)").Groups[1].Value;
                Post("DoIt.aspx", site, "fan2");
                // The encoded realname is the name the filtered list shows below.
                Assert.Equal("{\"success\":\"true\"}", Post("Dzp_Ok.aspx", site, "fan1", "&realname=%E5%BC%A0%E4%B8%89&tel=13800000000"));

                Portal.Page list = Portal.Manager.Get("searchportal/Module/Dzp/Prizes.aspx?uid=" + site.Wxid + "&appid=1");
                // Both winners are listed before any filter.
                Assert.Contains("共 2 条", list.Html);
                Portal.Page bySn = list.Submit(null, "tbSn", sn, "Button2", "查询");
                Assert.Contains("共 1 条", bySn.Html);
                Assert.Contains("<td>张三</td>", bySn.Html);
                Assert.Contains("共 1 条", list.Submit(null, "tbPhone", "13800000000", "Button2", "查询").Html);
                // SN and phone filters combine, so a wrong phone with the right SN matches
                // nothing.
                Assert.Contains("共 0 条", list.Submit(null, "tbSn", sn, "tbPhone", "13900000000", "Button2", "查询").Html);
            }
        }
    }
}
