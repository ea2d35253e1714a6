using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using WebXinLib.Db;
using WebXinLib.Utils;
using Xunit;

namespace WebApp.Tests
{
    public class DzpTests
    {
        private static readonly DzpDao Draws = ObjectFactory.Instance.GetDzpDao;

        private static void Configure(Site site, int draws, int percent, int first, int second)
        {
            ObjectFactory.Instance.GetAppDao.AddMemberApp(site.Wxid, 1, "<dzp><pnum>" + draws + "</pnum><percent>" + percent
                + "</percent><ponetitle><![CDATA[iPad]]></ponetitle><ponenum><![CDATA[" + first + "]]></ponenum><psndtitle><![CDATA[U盘]]></psndtitle>"
                + "<psndnum><![CDATA[" + second + "]]></psndnum><pthdtitle><![CDATA[贴纸]]></pthdtitle><pthdnum><![CDATA[0]]></pthdnum></dzp>");
        }

        private static string Post(string page, Site site, string openid, string more = "")
        {
            return Site.Post("Apps/DaZhuanPan/" + page, "openid=" + openid + "&weixinid=" + site.Wxid + "&appid=1" + more,
                "application/x-www-form-urlencoded");
        }

        [Fact]
        public void GamePageCarriesTheSavedSettingsAndNeedsAnOpenid()
        {
            using (Site site = new Site())
            {
                Configure(site, 3, 50, 2, 1);
                string page = Site.Get("Apps/DaZhuanPan/?openid=fan&weixinid=" + site.Wxid + "&appid=1");
                Assert.Contains("var p_num=3;", page);
                Assert.Contains("var p_t1='iPad';", page);
                Assert.Contains("var p_t2='U盘';", page);
                HttpResponseMessage noOpenid = Site.Http.GetAsync("Apps/DaZhuanPan/?weixinid=" + site.Wxid + "&appid=1").Result;
                Assert.Equal(HttpStatusCode.Found, noOpenid.StatusCode);
                Assert.EndsWith("/Apps/DaZhuanPan/error.htm", noOpenid.Headers.Location.ToString());
            }
        }

        [Fact]
        public void DrawIsRecordedAndCountedAgainstTheFollowersLimit()
        {
            using (Site site = new Site())
            {
                Configure(site, 2, 100, 5, 0);
                Assert.Matches("^\\{\"error\":\"\",\"success\":\"true\",\"prizetype\":1,\"sn\":\\d{15}\\}$", Post("DoIt.aspx", site, "fan"));
                Assert.Equal(1, Draws.GetPrizeCount(site.Wxid, 1, "fan"));
                Assert.Contains("\"success\":\"true\"", Post("DoIt.aspx", site, "fan"));
                Assert.Equal("{\"error\":\"invalid\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}", Post("DoIt.aspx", site, "fan"));
                Assert.Equal(2, Draws.GetPrizeCount(site.Wxid, 1, 1));
            }
        }

        [Fact]
        public void DrawWithEveryPrizeGivenOutAnswersNoone()
        {
            using (Site site = new Site())
            {
                Configure(site, 5, 100, 1, 0);
                Assert.Contains("\"prizetype\":1", Post("DoIt.aspx", site, "fan1"));
                Assert.Equal("{\"error\":\"noone\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}", Post("DoIt.aspx", site, "fan2"));
            }
        }

        [Fact]
        public void WinnersNameAndPhoneAreStoredAndThePrizeListFiltersBySnAndPhone()
        {
            using (Site site = new Site())
            {
                Configure(site, 1, 100, 1, 1);
                string sn = Regex.Match(Post("DoIt.aspx", site, "fan1"), "\"sn\":(\\d+)").Groups[1].Value;
                Post("DoIt.aspx", site, "fan2");
                Assert.Equal("{\"success\":\"true\"}", Post("Dzp_Ok.aspx", site, "fan1", "&realname=%E5%BC%A0%E4%B8%89&tel=13800000000"));

                DataTable bySn = Draws.GetDataTable(site.Wxid, 1, sn, "", 1, 10);
                Assert.Equal("张三", bySn.Rows[0]["RealName"]);
                Assert.Equal("13800000000", bySn.Rows[0]["Tel"]);
                Assert.Equal(1, Draws.GetCount(site.Wxid, 1, "", "13800000000"));
                Assert.Equal(2, Draws.GetCount(site.Wxid, 1, "", ""));
                Assert.Equal(0, Draws.GetCount(site.Wxid, 1, sn, "13900000000"));
            }
        }
    }
}
