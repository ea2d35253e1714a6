using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using WebXinLib.Db;
using WebXinLib.Utils;
using Xunit;

namespace WebApp.Tests
{
    /// <summary>
    /// Each job of the portal through the page that the manager works, logged in through the captcha.
    /// </summary>
    public class PortalTests
    {
        /// <summary>
        /// One DAO instance is shared by all tests, to check and clean up what the pages write.
        /// </summary>
        private static readonly MemberDao Members = ObjectFactory.Instance.GetMemberDao;
        /// <summary>
        /// A subscribe event with an empty EventKey, which should get the member's welcome reply.
        /// </summary>
        private const string Subscribe = "<Event><![CDATA[subscribe]]></Event><EventKey><![CDATA[]]></EventKey>";

        /// <summary>
        /// Runs a test that saves a file of src/ through a page, and puts the file back as it was.
        /// </summary>
        private static void Restoring(string file, Action test)
        {
            // Climbs four folders from the test output to the site's src folder, so it depends on
            // how deep the build output sits.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", file);
            // The bytes are read before the test runs, so the finally block can put them back even
            // when an assertion throws.
            byte[] before = File.ReadAllBytes(path);
            try
            {
                test();
            }
            finally
            {
                File.WriteAllBytes(path, before);
            }
        }

        [Fact]
        public void LoginAsksForTheCaptchaShownAndPagesWithoutLoginEndAtTheLoginPage()
        {
            Portal visitor = new Portal();
            // The third argument makes the comparison ignore case.
            Assert.Equal("/searchportal/Login.aspx", visitor.Get("searchportal/Members.aspx").Url.AbsolutePath, true);
            Assert.Equal("/searchportal/Login.aspx", visitor.Get("searchportal/Module/Dzp/Prizes.aspx?uid=x&appid=1").Url.AbsolutePath);
            Assert.Equal("/searchportal/Login.aspx", visitor.Get("searchportal/Index_Config.aspx?tbname=article").Url.AbsolutePath, true);
            Assert.Contains("alert('验证码错误。')", visitor.LogIn("wrong").Html);

            Portal.Page login = visitor.Get("searchportal/Login.aspx");
            // One captcha is fetched and used for two submits.
            string code = visitor.Captcha();
            // With the right captcha but a wrong password, no alert is shown.
            Assert.DoesNotContain("alert(", login.Submit(null, "tbUser", Config.ManageUserName, "tbPass", "wrong", "CheckCode", code, "btnLogin", "登录").Html);
            // The same code with the right password is now refused, so a captcha is used up by one
            // try, even a failed one.
            Assert.Contains("alert('验证码错误。')", login.Submit(null, "tbUser", Config.ManageUserName, "tbPass", Config.ManagePassword,
                "CheckCode", code, "btnLogin", "登录").Html);
            Assert.Equal("/searchportal/Members.aspx", visitor.LogIn().Url.AbsolutePath);
        }

        [Fact]
        public void MemberAddSavesAMemberAndRefusesMismatchedPasswordsATakenNameAndTheMemberPastTheCap()
        {
            // A fresh random name on each run, so earlier runs can't make it taken.
            string name = "a" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Portal.Page form = Portal.Manager.Get("searchportal/Member_Add.aspx");
            // Every call posts the same form page, fetched once.
            Func<string, string, string> add = (userName, confirm) => form.Submit(null, "tbUserName", userName, "tbWxid", "gh_" + userName,
                "tbPassWord", "pw", "tbPassConfirm", confirm, "Button1", "保存").Html;

            Assert.Contains("alert('两次输入密码不同!')", add(name, "other"));
            // The mismatched submit must save nothing.
            Assert.False(Members.ExistsUser(name));
            Assert.Contains("window.parent.Refresh();", add(name, "pw"));
            // The stored password must differ from that plain hash.
            Assert.NotEqual("8f455db12bc0344f63fdd22900915534", Members.Get("gh_" + name).GetString("PassWord")); // MD5 of "pw"
            // Member_Add also writes the default welcome reply, the same text Site writes.
            Assert.Contains("<Content><![CDATA[感谢您的关注!]]></Content>", Site.Message("gh_" + name, "o", "event", Subscribe));
            // The second save uses a name that is now taken.
            Assert.Contains("alert('该帐号已存在!')", add(name, "pw"));

            List<Site> sites = new List<Site>();
            // GetCount(-1, …) counts members whatever their lock state. This adds locked members
            // until there are five; if there are already five or more, it adds none. Locked
            // members count toward the cap too.
            while (Members.GetCount(-1, null) < 5)
            {
                sites.Add(new Site(isLock: 1));
            }
            // The name is new, so only the cap can refuse it.
            Assert.Contains("alert('用户数已超出范围!')", add(name + "x", "pw"));
            Assert.False(Members.ExistsUser(name + "x"));
            sites.ForEach(site => site.Dispose());
            // The member saved through the form is found by its wxid and removed.
            Members.Delete(Members.Get("gh_" + name).GetInt("id"));
        }

        [Fact]
        public void MembersAreSearchedFilteredByLockLockedAndUnlockedTogetherAndDeleted()
        {
            // The tag goes into all three site names, so a search on it lists only these three.
            string tag = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Site a = new Site(siteName: tag + "甲"))
            using (Site b = new Site(siteName: tag + "乙", isLock: 1))
            using (new Site(siteName: tag + "丙"))
            {
                Portal.Page list = Portal.Manager.Get("searchportal/Members.aspx").Submit(null, "tbKey", tag, "Button2", "查询");
                Assert.Contains("共 3 条", list.Html);
                Portal.Page locked = Portal.Manager.Get("searchportal/Members.aspx?islock=1").Submit(null, "tbKey", tag, "Button2", "查询");
                Assert.Contains(b.UserName, locked.Html);
                Assert.DoesNotContain(a.UserName, locked.Html);

                // The toggle checks every row. Exactly three checked="checked" means nothing else
                // on the page is checked.
                list = list.Submit(null, "BtnSelect", "全选/反选");
                Assert.Equal(3, Regex.Matches(list.Html, "checked=\"checked\"").Count);
                // Batch actions apply to the checked rows only.
                list.Submit(null, "BatRunType", "lock", "BtnRun", "执行");
                Assert.Equal(3, Members.GetCount(1, tag));
                list.Submit(null, "BatRunType", "unlock", "BtnRun", "执行");
                Assert.Equal(3, Members.GetCount(0, tag));

                // One member is deleted. The using blocks still dispose all three sites, including
                // the one already gone.
                Assert.Contains("共 2 条", list.Submit("Delete").Html);
                Assert.Equal(2, Members.GetCount(-1, tag));
            }
        }

        [Fact]
        public void MemberEditRenamesTheMemberWithItsRepliesAndWeChatAnswersOnTheNewWxid()
        {
            using (Site site = new Site())
            {
                // The keyword is stored under the old user name. A reply on the new wxid shows
                // that renaming carries the keywords along.
                ObjectFactory.Instance.GetMemberKeysDao.Add(site.UserName, "k", "text", "<Content><![CDATA[v]]></Content>");
                Portal.Page form = Portal.Manager.Get("searchportal/Member_Edit.aspx?id=" + site.Id);
                Assert.Contains("value=\"" + site.Wxid + "\"", form.Html);
                // Wxid is updated before submitting, so the message below goes to the new id.
                // Dispose works by Id and is unaffected.
                site.Wxid += "n";
                Assert.Contains("window.parent.Refresh();",
                    form.Submit(null, "tbUserName", site.UserName + "n", "tbWxid", site.Wxid, "Button1", "保存").Html);
                Assert.Contains("<Content><![CDATA[v]]></Content>", Site.Message(site.Wxid, "o", "text", "<Content><![CDATA[k]]></Content>"));
            }
        }

        [Fact]
        public void KeywordsAreSavedOncePerMemberEditedSearchedPagedAndDeleted()
        {
            using (Site site = new Site())
            using (Site other = new Site())
            {
                MemberKeysDao keys = ObjectFactory.Instance.GetMemberKeysDao;
                // The other member owns the same keyword, so the first save passing shows the
                // duplicate check works per member.
                keys.Add(other.UserName, "apple", "text", "");
                string edit = "searchportal/Member_KeysEdit.aspx?uid=" + site.Id;
                Func<string> save = () => Portal.Manager.Get(edit).Submit(null, "tbKey", "apple", "ddMsgType", "text",
                    "textContent", "<Content><![CDATA[红]]></Content>", "Button1", "保存").Html;
                Assert.Contains("window.parent.Refresh();", save());
                Assert.Contains("alert('该关键字已存在!')", save());
                Assert.Contains("<Content><![CDATA[红]]></Content>", Site.Message(site.Wxid, "o", "text", "<Content><![CDATA[apple]]></Content>"));

                // kid opens the saved keyword. The submit below renames it and switches its type
                // to news.
                Portal.Page form = Portal.Manager.Get(edit + "&kid=" + keys.Get(site.Wxid, "apple").GetInt("id"));
                Assert.Contains("value=\"apple\"", form.Html);
                Assert.Contains("onchange=\"ShowContent(this.options[this.selectedIndex].value)\"", form.Html);
                form.Submit(null, "tbKey", "cherry", "ddMsgType", "news", "Button1", "保存");
                Assert.Equal("news", keys.Get(site.Wxid, "cherry").GetString("SendMsgType"));

                // Ten more keywords make eleven in all.
                for (int i = 0; i < 10; i++)
                {
                    keys.Add(site.UserName, "k" + i, "text", "");
                }
                Portal.Page list = Portal.Manager.Get("searchportal/Member_Keys.aspx?uid=" + site.Id);
                Assert.Contains("共 11 条", list.Html);
                // Posts back the pager with "2" as its event argument.
                Portal.Page page2 = list.Submit("Pager1", "__EVENTARGUMENT", "2");
                // Page 2 holds k9 but not cherry, the keyword saved first.
                Assert.Contains("<td>k9</td>", page2.Html);
                Assert.DoesNotContain("<td>cherry</td>", page2.Html);
                // A partial key finds the row.
                Portal.Page found = list.Submit(null, "tbKey", "cher", "Button2", "查询");
                Assert.Contains("共 1 条", found.Html);
                Assert.Contains("共 0 条", found.Submit("Delete").Html);
                Assert.Null(keys.Get(site.Wxid, "cherry"));
            }
        }

        [Fact]
        public void MenusAreSavedAsATreeWithEachKeyOnceAndDeletedWithTheirChildren()
        {
            using (Site site = new Site())
            using (Site other = new Site())
            {
                // The other member already uses TOP, which this member's save of TOP must not
                // collide with.
                ObjectFactory.Instance.GetMemberMenuDao.Add(other.UserName, 0, "m", "click", "TOP", "", "text", "");
                string edit = "searchportal/Member_MenuEdit.aspx?uid=" + site.Id;
                Func<string, string, string, string, string> save = (pid, name, type, key) => Portal.Manager.Get(edit).Submit(null,
                    "ddPid", pid, "tbName", name, "ddType", type, "tbKey", key, "tbUrl", "http://x/", "Button1", "保存").Html;
                save("0", "顶", "click", "TOP");
                string form = Portal.Manager.Get(edit).Html;
                Assert.Contains("onchange=\"ShowContent(this.options[this.selectedIndex].value)\"", form);
                // Reads the new top menu's id from the parent dropdown.
                string top = Regex.Match(form, "<option value=\"(\\d+)\">顶</option>").Groups[1].Value;
                save(top, "子", "click", "SUB");
                // Two view menus with empty keys are both saved, and angle brackets in names must
                // come out HTML-encoded.
                save(top, "官网<新>", "view", "");
                save("0", "<帮助>", "view", "");
                // SUB is already taken by this member's own child menu.
                Assert.Contains("alert('KEY已存在!请更换一个。')", save("0", "重", "click", "SUB"));

                string tree = Portal.Manager.Get("searchportal/Member_Menu.aspx?uid=" + site.Id).Html;
                // Newlines are stripped so ".*" spans rows. 10px marks top-level rows and 20px
                // marks children, listed under their parent.
                Assert.Matches("10px;\">顶</td>.*20px;\">子</td>.*20px;\">官网&lt;新&gt;</td>.*10px;\">&lt;帮助&gt;</td>", tree.Replace("\n", ""));
                Assert.DoesNotContain(">重</td>", tree);
                // Deleting the top menu also removes its child.
                tree = Portal.Manager.Get("searchportal/Member_Menu.aspx?act=del&uid=" + site.Id + "&kid=" + top).Html;
                Assert.DoesNotContain(">子</td>", tree);
                Assert.Contains(">&lt;帮助&gt;</td>", tree);
            }
        }

        [Fact]
        public void MenuGenPushesTheMenuWithTheMembersAppIdAndSecretAndReportsAWrongSecret()
        {
            // Both members share the appid, so the outcome depends on the secret alone.
            using (Site site = new Site(appId: "wx_test_appid", appSecret: "wx_test_secret"))
            using (Site wrong = new Site(appId: "wx_test_appid", appSecret: "wrong"))
            {
                MemberMenuDao menus = ObjectFactory.Instance.GetMemberMenuDao;
                foreach (Site member in new[] { site, wrong })
                {
                    menus.Add(member.UserName, 0, "\"菜单\"", "click", "TOP", "", "text", "");
                    menus.Add(member.UserName, menus.Get(member.Wxid, "TOP").GetInt("id"), "官网", "view", "", "http://x/", "text", "");
                }
                Assert.Contains("alert('成功生成微信自定义菜单", Portal.Manager.Get("searchportal/Member_MenuGen.aspx?uid=" + site.Id).Html);
                Assert.Contains("alert('生成错误。')", Portal.Manager.Get("searchportal/Member_MenuGen.aspx?uid=" + wrong.Id).Html);
            }
        }

        [Fact]
        public void WelcomeNewsIsSavedShownAgainAndAnsweredOnSubscribe()
        {
            using (Site site = new Site())
            {
                string conf = "searchportal/member_conf.aspx?uid=" + site.Id;
                // The fields numbered 1 describe the first news article.
                Assert.Contains("window.parent.CloseFrame();", Portal.Manager.Get(conf).Submit(null, "ddMsgType", "news", "newsTitle1", "欢迎",
                    "newsDesc1", "说明", "newsImg1", "http://x/a.png", "newsLink1", "http://x/", "Button1", "保存").Html);
                string shown = Portal.Manager.Get(conf).Html;
                Assert.Contains("<option selected=\"selected\" value=\"news\">", shown);
                Assert.Contains("value=\"http://x/a.png\"", shown);
                Assert.Contains("onchange=\"ShowContent(this.options[this.selectedIndex].value)\"", shown);
                string reply = Site.Message(site.Wxid, "o", "event", Subscribe);
                Assert.Contains("<MsgType><![CDATA[news]]></MsgType><ArticleCount>1</ArticleCount>", reply);
                Assert.Contains("<Title><![CDATA[欢迎]]></Title>", reply);
            }
        }

        [Fact]
        public void UploadSavesAPictureAtTheUrlItReturnsAndRefusesAWrongFileType()
        {
            FileInfo picture = new FileInfo(Path.Combine(Path.GetTempPath(), "a.png"));
            FileInfo program = new FileInfo(Path.Combine(Path.GetTempPath(), "a.exe"));
            File.WriteAllBytes(picture.FullName, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 1, 2, 3 });
            File.WriteAllBytes(program.FullName, new byte[] { 77, 90 });
            Portal.Page form = Portal.Manager.Get("searchportal/Upload.aspx?rid=newsImg1");
            string saved = form.Submit(null, "FileUpload1", picture, "Button1", "上传").Html;
            // The page returns the saved URL by writing it into the field named by rid.
            string url = Regex.Match(saved, "getElementById\\('newsImg1'\\).value='([^']+)'").Groups[1].Value;
            // The file fetched back must match the upload byte for byte.
            Assert.Equal(File.ReadAllBytes(picture.FullName), Site.Http.GetByteArrayAsync(url).Result);
            Assert.Contains("请选择正确的文件类型！", form.Submit(null, "FileUpload1", program, "Button1", "上传").Html);
        }

        [Fact]
        public void SiteSettingsAreSavedAndShownAgain()
        {
            // Saving rewrites src/app.config, so it is restored afterwards.
            Restoring("app.config", () =>
            {
                Assert.Contains("成功修改配置参数",
                    Portal.Manager.Get("searchportal/appConfig.aspx").Submit(null, "tbSiteName", "测试站点", "Button1", "保存").Html);
                Assert.Contains("value=\"测试站点\"", Portal.Manager.Get("searchportal/appConfig.aspx").Html);
            });
        }

        [Fact]
        public void IndexConfigurationOpenedFromTablesIsSavedAndShownAgain()
        {
            Restoring("searchportal/Config/article.xml", () =>
            {
                // The link is taken from the Tables page, so the test also checks that Tables
                // links to this form.
                string link = Regex.Match(Portal.Manager.Get("searchportal/Tables.aspx").Html, "href=\"(Index_Config.aspx\\?tbname=article)\"").Groups[1].Value;
                Portal.Page form = Portal.Manager.Get("searchportal/" + link);
                Assert.Contains("value=\"id\"", form.Html);
                Assert.Contains("alert('成功更改配置!')", form.Submit(null, "tbSqlStr", "SELECT id FROM t WHERE a < 1", "Button1", "保存").Html);
                // The "<" is saved and shown back encoded.
                Assert.Contains("value=\"SELECT id FROM t WHERE a &lt; 1\"", Portal.Manager.Get("searchportal/" + link).Html);
            });
        }
    }
}
