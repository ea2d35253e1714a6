using System.Data;

namespace WebXinLib.Db
{
    /// <summary>
    /// 会员的关键字回复
    /// </summary>
    public class MemberKeysDao
    {
        private const string Filter = " WHERE UserName = @p0 AND (@p1 = '' OR KeyText LIKE @p2)";

        public DataField Get(int id)
        {
            return DbHelper.GetField("SELECT * FROM wx_member_keys WHERE id = @p0", id);
        }

        /// <summary>
        /// 按微信号（ToUserName）和关键字查找
        /// </summary>
        public DataField Get(string wxid, string key)
        {
            // KeyText must match exactly. If several rows match, GetField returns only one, with
            // no defined order.
            return DbHelper.GetField("SELECT k.* FROM wx_member_keys k JOIN wx_member m ON m.UserName = k.UserName"
                + " WHERE m.Wxid = @p0 AND k.KeyText = @p1", wxid, key);
        }

        public DataTable GetDataTable(string userName, string key, int page, int pageSize)
        {
            key = key ?? "";
            // page starts at 1: OFFSET = (page - 1) * pageSize.
            return DbHelper.GetTable("SELECT * FROM wx_member_keys" + Filter + " ORDER BY id LIMIT @p3 OFFSET @p4",
                userName, key, "%" + key + "%", pageSize, (page - 1) * pageSize);
        }

        public int GetCount(string userName, string key)
        {
            key = key ?? "";
            // Same filter without paging, giving the pager its total.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_member_keys" + Filter, userName, key, "%" + key + "%");
        }

        public bool ExistsKey(string userName, string key)
        {
            // Exact match, used to reject duplicate keys. Add itself does not check for
            // duplicates.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_member_keys WHERE UserName = @p0 AND KeyText = @p1", userName, key) > 0;
        }

        public void Add(string userName, string key, string msgType, string msgText)
        {
            DbHelper.Execute("INSERT INTO wx_member_keys (UserName, KeyText, SendMsgType, SendMsgText) VALUES (@p0, @p1, @p2, @p3)",
                userName, key, msgType, msgText);
        }

        public void Mod(int id, string key, string msgType, string msgText)
        {
            // UserName is not changed, so a key never moves to another member.
            DbHelper.Execute("UPDATE wx_member_keys SET KeyText = @p1, SendMsgType = @p2, SendMsgText = @p3 WHERE id = @p0",
                id, key, msgType, msgText);
        }

        public void Delete(int id)
        {
            DbHelper.Execute("DELETE FROM wx_member_keys WHERE id = @p0", id);
        }
    }
}
