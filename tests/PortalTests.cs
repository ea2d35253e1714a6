using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using WebApp.searchportal;
using WebXinLib.Db;
using WebXinLib.Utils;
using Xunit;

namespace WebApp.Tests
{
    public class PortalTests
    {
        private static readonly MemberDao Members = ObjectFactory.Instance.GetMemberDao;

        [Fact]
        public void PortalPageWithoutLoginGoesToLogin()
        {
            HttpResponseMessage response = Site.Http.GetAsync("searchportal/Members.aspx").Result;
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/searchportal/login.aspx", response.Headers.Location.ToString());
        }

        [Fact]
        public void LoginWithWrongCaptchaIsRefused()
        {
            string page = Site.Get("searchportal/Login.aspx");
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            form["tbUser"] = Config.ManageUserName;
            form["tbPass"] = Config.ManagePassword;
            form["CheckCode"] = "wrong";
            form["btnLogin"] = "登录";
            HttpResponseMessage response = Site.Http.PostAsync("searchportal/Login.aspx", new FormUrlEncodedContent(form)).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("验证码错误", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void MemberCapCountsEveryMemberLockedOrNot()
        {
            int before = Members.GetCount(-1, null);
            using (new Site(isLock: 1))
            {
                Assert.Equal(before + 1, Members.GetCount(-1, null));
            }
            Assert.Equal(before, Members.GetCount(-1, null));
        }

        [Fact]
        public void DuplicateChecksAreByNameAndPerMember()
        {
            using (Site site = new Site())
            using (Site other = new Site())
            {
                Assert.True(Members.ExitsUser(site.UserName));
                Assert.False(Members.ExitsUser(site.UserName + "x"));
                ObjectFactory.Instance.GetMemberKeysDao.Add(site.UserName, "k", "text", "");
                ObjectFactory.Instance.GetMemberMenuDao.Add(site.UserName, 0, "m", "click", "K", "", "text", "");
                Assert.False(ObjectFactory.Instance.GetMemberKeysDao.ExitsKey(other.UserName, "k"));
                Assert.False(ObjectFactory.Instance.GetMemberMenuDao.ExitsKey(other.UserName, "K"));
            }
        }

        [Fact]
        public void EditedMemberKeepsItsRepliesAndIsFoundByItsNewWxid()
        {
            using (Site site = new Site())
            {
                ObjectFactory.Instance.GetMemberKeysDao.Add(site.UserName, "k", "text", "<Content>v</Content>");
                Members.Mod(site.Id, site.UserName + "n", "站", "", "", "", "tok", "", "", site.Wxid + "n");
                Assert.Equal(site.UserName + "n", Members.GetUserName(site.Id));
                Assert.NotNull(ObjectFactory.Instance.GetMemberKeysDao.Get(site.Wxid + "n", "k"));
                Assert.NotNull(ObjectFactory.Instance.GetMemberConfDao.Get(site.UserName + "n"));
            }
        }

        [Fact]
        public void KeywordsAreEditedListedSearchedPagedAndDeleted()
        {
            using (Site site = new Site())
            {
                MemberKeysDao keys = ObjectFactory.Instance.GetMemberKeysDao;
                foreach (string key in new[] { "apple", "banana", "apricot" })
                {
                    keys.Add(site.UserName, key, "text", "<Content>" + key + "</Content>");
                }
                Assert.Equal(2, keys.GetCount(site.UserName, "ap"));
                Assert.Equal("apricot", keys.GetDataTable(site.UserName, "ap", 2, 1).Rows[0]["KeyText"]);
                int id = keys.Get(site.Wxid, "banana").GetInt("id");
                keys.Mod(id, "cherry", "news", "<Articles/>");
                Assert.Null(keys.Get(site.Wxid, "banana"));
                Assert.Equal("news", keys.Get(site.Wxid, "cherry").GetString("SendMsgType"));
                keys.Delete(id);
                Assert.Equal(2, keys.GetCount(site.UserName, ""));
            }
        }

        [Fact]
        public void MenuTreeBuildsNestedButtonsAndDeletingAParentDropsItsChildren()
        {
            using (Site site = new Site())
            {
                MemberMenuDao menus = ObjectFactory.Instance.GetMemberMenuDao;
                menus.Add(site.UserName, 0, "Top", "click", "TOP", "", "text", "");
                int top = menus.Get(site.Wxid, "TOP").GetInt("id");
                menus.Add(site.UserName, top, "Sub", "view", "SUB", "http://x/", "text", "");
                menus.Add(site.UserName, 0, "Other", "click", "OTHER", "", "text", "");
                Assert.Equal(new[] { "Top", "Other" }, menus.GetList(site.UserName, 0).Select(m => m.GetString("MenuName")));
                Assert.Equal("Sub", menus.GetList(site.UserName, top).Single().GetString("MenuName"));

                string json = Regex.Replace(new Member_MenuGen().GetButton(site.UserName), "\\s", "");
                Assert.Equal("{\"button\":[{\"type\":\"click\",\"name\":\"Top\",\"key\":\"TOP\",\"url\":\"\",\"sub_button\":[{\"type\":\"view\","
                    + "\"name\":\"Sub\",\"key\":\"SUB\",\"url\":\"http://x/\"}]},{\"type\":\"click\",\"name\":\"Other\",\"key\":\"OTHER\",\"url\":\"\"}]}", json);

                menus.Delete(top);
                Assert.False(menus.ExitsKey(site.UserName, "SUB"));
                Assert.True(menus.ExitsKey(site.UserName, "OTHER"));
            }
        }

        [Fact]
        public void IndexConfigurationIsSavedAndReadBack()
        {
            string path = Path.GetTempFileName();
            IndexConfigUtil util = new IndexConfigUtil();
            util.Serialize(new IndexConfig { DbConnStr = "Server=db", KeyName = "id", SqlStr = "SELECT * FROM t WHERE a < 1", Table = "t", Fields = "a,b" }, path);
            IndexConfig read = util.Deserialize(path);
            File.Delete(path);
            Assert.Equal("SELECT * FROM t WHERE a < 1", read.SqlStr);
            Assert.Equal("a,b", read.Fields);
        }
    }
}
