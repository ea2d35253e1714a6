using System.Collections.Generic;
using System.Data;

namespace WebXinLib.Db
{
    /// <summary>
    /// 会员的自定义菜单
    /// </summary>
    public class MemberMenuDao
    {
        /// <summary>
        /// Used by both GetList and GetDataTable, so both return a parent's children in the same id
        /// order.
        /// </summary>
        private const string ByParent = "SELECT * FROM wx_member_menu WHERE UserName = @p0 AND Pid = @p1 ORDER BY id";

        public DataField Get(int id)
        {
            return DbHelper.GetField("SELECT * FROM wx_member_menu WHERE id = @p0", id);
        }

        /// <summary>
        /// 按微信号（ToUserName）和菜单 KEY 查找
        /// </summary>
        public DataField Get(string wxid, string menuKey)
        {
            // Finds a menu item by its KEY for the member whose Wxid received the event.
            return DbHelper.GetField("SELECT n.* FROM wx_member_menu n JOIN wx_member m ON m.UserName = n.UserName"
                + " WHERE m.Wxid = @p0 AND n.MenuKey = @p1", wxid, menuKey);
        }

        public List<DataField> GetList(string userName, int pid)
        {
            return DbHelper.GetList(ByParent, userName, pid);
        }

        public DataTable GetDataTable(string userName, int pid)
        {
            return DbHelper.GetTable(ByParent, userName, pid);
        }

        public bool ExistsKey(string userName, string key)
        {
            // An empty key never counts as existing, so many items may have no KEY.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_member_menu WHERE UserName = @p0 AND MenuKey = @p1 AND MenuKey <> ''", userName, key) > 0;
        }

        public void Add(string userName, int pid, string name, string type, string key, string url, string msgType, string msgText)
        {
            DbHelper.Execute("INSERT INTO wx_member_menu (UserName, Pid, MenuName, MenuType, MenuKey, MenuUrl, SendMsgType, SendMsgText)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", userName, pid, name, type, key, url, msgType, msgText);
        }

        public void Mod(int id, int pid, string name, string type, string key, string url, string msgType, string msgText)
        {
            DbHelper.Execute("UPDATE wx_member_menu SET Pid = @p1, MenuName = @p2, MenuType = @p3, MenuKey = @p4, MenuUrl = @p5,"
                + " SendMsgType = @p6, SendMsgText = @p7 WHERE id = @p0", id, pid, name, type, key, url, msgType, msgText);
        }

        public void Delete(int id)
        {
            // Removes the item and its direct children only. Deeper items are not reached.
            DbHelper.Execute("DELETE FROM wx_member_menu WHERE id = @p0 OR Pid = @p0", id);
        }
    }
}
