using System;
using System.Data;
using System.Linq;
using WebXinLib.Db;
using WebXinLib.Utils;
using Xunit;

namespace WebApp.Tests
{
    public class DaoTests
    {
        private static readonly MemberDao Members = ObjectFactory.Instance.GetMemberDao;

        [Fact]
        public void MembersFilterByLockAndKeyAndPage()
        {
            string tag = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Site a = new Site(siteName: tag + "甲"))
            using (Site b = new Site(siteName: tag + "乙", isLock: 1))
            using (Site c = new Site(siteName: tag + "丙"))
            {
                Assert.Equal(3, Members.GetCount(-1, tag));
                Assert.Equal(1, Members.GetCount(1, tag));
                Assert.Equal(2, Members.GetCount(0, tag));
                Assert.Equal(1, Members.GetCount(-1, b.UserName));
                Assert.True(Members.GetCount(-1, "") >= 3);
                Assert.Equal(Members.GetCount(-1, ""), Members.GetCount(-1, null));

                DataTable page2 = Members.GetDataTable(-1, tag, 2, 2);
                Assert.Equal(c.UserName, page2.Rows.Cast<DataRow>().Single()["UserName"]);
                Assert.Equal(2, Members.GetDataTable(-1, tag, 1, 2).Rows.Count);

                Members.LockSet(a.Id, 1);
                Assert.Equal(2, Members.GetCount(1, tag));
            }
        }

        [Fact]
        public void KeysAndMenusAreFoundByUserNameOnThePortalAndByWxidOnWeChat()
        {
            using (Site site = new Site())
            {
                MemberKeysDao keys = ObjectFactory.Instance.GetMemberKeysDao;
                MemberMenuDao menus = ObjectFactory.Instance.GetMemberMenuDao;
                keys.Add(site.UserName, "hello", "text", "<Content>hi</Content>");
                menus.Add(site.UserName, 0, "Menu", "click", "K1", "", "text", "<Content>m</Content>");

                Assert.True(keys.ExitsKey(site.UserName, "hello"));
                Assert.Equal(1, keys.GetCount(site.UserName, "ell"));
                Assert.Equal("hello", keys.Get(site.Wxid, "hello").GetString("KeyText"));
                Assert.Null(keys.Get(site.UserName, "hello"));

                Assert.True(menus.ExitsKey(site.UserName, "K1"));
                Assert.Equal("Menu", menus.Get(site.Wxid, "K1").GetString("MenuName"));
                Assert.Null(menus.Get(site.UserName, "K1"));

                Assert.Equal(site.UserName, ObjectFactory.Instance.GetMemberConfDao.Get(site.Wxid).GetString("UserName"));
                Assert.Equal(site.UserName, ObjectFactory.Instance.GetMemberConfDao.Get(site.UserName).GetString("UserName"));
            }
        }
    }
}
