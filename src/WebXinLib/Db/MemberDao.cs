using System;
using System.Data;

namespace WebXinLib.Db
{
    /// <summary>
    /// 会员（公众帐号）
    /// </summary>
    public class MemberDao
    {
        private const string Filter = " WHERE (@p0 = -1 OR IsLock = @p0) AND (@p1 = '' OR UserName LIKE @p2 OR SiteName LIKE @p2)";

        public DataField Get(int id)
        {
            // Gives null when no member has this id.
            return DbHelper.GetField("SELECT * FROM wx_member WHERE id = @p0", id);
        }

        /// <summary>
        /// 按微信号（ToUserName）查找
        /// </summary>
        public DataField Get(string wxid)
        {
            // Gives null when no member has this Wxid.
            return DbHelper.GetField("SELECT * FROM wx_member WHERE Wxid = @p0", wxid);
        }

        public string GetUserName(int id)
        {
            DataField df = Get(id);
            // Gives "" when the member does not exist.
            return df == null ? "" : df.GetString("UserName");
        }

        public bool ExistsUser(string userName)
        {
            return DbHelper.Count("SELECT COUNT(*) FROM wx_member WHERE UserName = @p0", userName) > 0;
        }

        public int GetCount(int isLock, string key)
        {
            key = key ?? "";
            // A null key means no filter. Key "abc" becomes the pattern "%abc%", matched against
            // UserName and SiteName.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_member" + Filter, isLock, key, "%" + key + "%");
        }

        public DataTable GetDataTable(int isLock, string key, int page, int pageSize)
        {
            key = key ?? "";
            // page starts at 1. Ordering by id keeps pages stable between requests.
            return DbHelper.GetTable("SELECT * FROM wx_member" + Filter + " ORDER BY id LIMIT @p3 OFFSET @p4",
                isLock, key, "%" + key + "%", pageSize, (page - 1) * pageSize);
        }

        public void Add(string userName, string passWord, string siteName, string contact, string email, string mobile,
            int isLock, DateTime createTime, string token, string appId, string appSecret, string wxid)
        {
            // passWord is stored exactly as passed in.
            DbHelper.Execute("INSERT INTO wx_member (UserName, PassWord, SiteName, Contact, Email, Mobile, IsLock, CreateTime, Token, AppId, AppSecret, Wxid)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                userName, passWord, siteName, contact, email, mobile, isLock, createTime, token, appId, appSecret, wxid);
        }

        public void Mod(int id, string userName, string siteName, string contact, string email, string mobile,
            string token, string appId, string appSecret, string wxid)
        {
            // PassWord and IsLock are not changed here. IsLock is changed through LockSet.
            DbHelper.Execute("UPDATE wx_member SET UserName = @p1, SiteName = @p2, Contact = @p3, Email = @p4, Mobile = @p5,"
                + " Token = @p6, AppId = @p7, AppSecret = @p8, Wxid = @p9 WHERE id = @p0",
                id, userName, siteName, contact, email, mobile, token, appId, appSecret, wxid);
        }

        public void Delete(int id)
        {
            // Removes only the wx_member row. Rows in other tables keyed by UserName are left as
            // they are.
            DbHelper.Execute("DELETE FROM wx_member WHERE id = @p0", id);
        }

        public void LockSet(int id, int isLock)
        {
            DbHelper.Execute("UPDATE wx_member SET IsLock = @p1 WHERE id = @p0", id, isLock);
        }
    }
}
