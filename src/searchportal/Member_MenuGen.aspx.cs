using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    /// <summary>
    /// 菜单生成
    /// </summary>
    public partial class Member_MenuGen : MemberPage
    {
        public int _id = 0;
        public string _username = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsManager())
            {
                Response.Redirect("login.aspx");
            }

            // Everything happens on load: fetch a token, build the menu JSON, send it, then report
            // the result. If uid is 0 or unknown, nothing is sent.
            _id = RequestUtil.getInt(Request, "uid");
            if (_id > 0)
            {
                var entity = ObjectFactory.Instance.GetMemberDao.Get(_id);
                if (entity != null)
                {
                    this._username = entity.GetString("UserName");
                    string appid = entity.GetString("AppId");
                    string appsecret = entity.GetString("AppSecret");
                    string result;
                    string at = WeiXinUtil.GetToken(appid, appsecret);
                    //菜单生成
                    result = GetButton(_username);
                    string ret = WeiXinUtil.MenuCreate(result, at);

                    // Only the exact string "0" counts as success. Any other reply shows the error
                    // alert.
                    if (ret.Equals("0"))
                    {
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "member_menugen", "alert('成功生成微信自定义菜单，建议取消关注再添加关注查看效果。');history.back();", true);
                    }
                    else
                    {
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "member_menugen", "alert('生成错误。');history.back();", true);
                    }
                }
            }

        }

        /// <summary>
        /// Builds {"button":[...]} from the owner's top-level items (parent 0), each followed by
        /// its children.
        /// </summary>
        public string GetButton(string userid)
        {
            System.Text.StringBuilder str = new StringBuilder();
            var list = ObjectFactory.Instance.GetMemberMenuDao.GetList(userid, 0);
            int total = list.Count;
            str.Append(" {");
            str.Append(" \"button\":[");
            // num counts from 1 so that a comma follows every item except the last. With 3 items,
            // commas follow items 1 and 2.
            int num = 1;
            foreach (var item in list)
            {
                
                str.Append("{");
                // Each value is escaped with JavaScriptStringEncode so quotes or backslashes in a
                // stored name cannot break the JSON string.
                str.Append(" \"type\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuType")) + "\",");
                str.Append(" \"name\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuName")) + "\",");
                str.Append(" \"key\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuKey")) + "\",");
                str.Append(" \"url\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuUrl")) + "\"");
                str.Append(GetChilds(userid, item.GetInt("id")));
                str.Append("}");
                if (num < total) str.Append(",");
                num++;
            }
            str.Append(" ]");
            str.Append("}");
            return str.ToString();
        }
        /// <summary>
        /// Returns "" when there are no children, so leaf items get no sub_button key. Otherwise
        /// the result starts with a comma because it follows the url field. It recurses once per
        /// level of the stored tree.
        /// </summary>
        public string GetChilds(string userid, int pid)
        {
            System.Text.StringBuilder str = new StringBuilder();
            var list = ObjectFactory.Instance.GetMemberMenuDao.GetList(userid, pid);
            int total = list.Count;
            if (total > 0)
            {
                str.Append(" ,\"sub_button\":[");
                int num = 1;
                foreach (var item in list)
                {
                    str.Append("{");
                    str.Append(" \"type\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuType")) + "\",");
                    str.Append(" \"name\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuName")) + "\",");
                    str.Append(" \"key\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuKey")) + "\",");
                    str.Append(" \"url\":\"" + HttpUtility.JavaScriptStringEncode(item.GetString("MenuUrl")) + "\"");
                    str.Append(GetChilds(userid, item.GetInt("id")));
                    str.Append("}");
                    if (num < total) str.Append(",");
                    num++;
                }
                str.Append(" ]");
            }
            return str.ToString();
        }



    }
}
