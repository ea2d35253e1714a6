using WebApp.searchportal;
using WebXinLib.Utils;
using Xunit;

namespace WebApp.Tests
{
    public class MenuPushTests
    {
        [Fact]
        public void MenuPushSucceedsWithTheAccountsSecretAndFailsWithAWrongOne()
        {
            using (Site site = new Site())
            {
                ObjectFactory.Instance.GetMemberMenuDao.Add(site.UserName, 0, "菜单", "click", "K", "", "text", "");
                string json = new Member_MenuGen().GetButton(site.UserName);
                Assert.Equal("0", WeiXinUtil.MenuCreate(json, WeiXinUtil.GetToken("wx_test_appid", "wx_test_secret")));
                Assert.NotEqual("0", WeiXinUtil.MenuCreate(json, WeiXinUtil.GetToken("wx_test_appid", "wrong")));
            }
        }

        [Fact]
        public void LocationMessageAnswersTheNearestPlace()
        {
            using (Site site = new Site())
            {
                string reply = site.Message("o1", "location",
                    "<Location_X>31.23</Location_X><Location_Y>121.47</Location_Y><Scale>20</Scale><Label><![CDATA[]]></Label>");
                Assert.Contains("<Content><![CDATA[您所在位置：上海市黄浦区中山东一路外滩]]></Content>", reply);
            }
        }
    }
}
