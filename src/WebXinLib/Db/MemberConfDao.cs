namespace WebXinLib.Db
{
    /// <summary>
    /// 会员的关注回复
    /// </summary>
    public class MemberConfDao
    {
        public void Add(string userName, string msgType, string msgText)
        {
            DbHelper.Execute("INSERT INTO wx_member_conf (UserName, Subscribe_SendMsgType, Subscribe_SendMsgText) VALUES (@p0, @p1, @p2)",
                userName, msgType, msgText);
        }

        public void Mod(string userName, string msgType, string msgText)
        {
            // Keyed by UserName. If no row exists nothing changes, so a row must be added first.
            DbHelper.Execute("UPDATE wx_member_conf SET Subscribe_SendMsgType = @p1, Subscribe_SendMsgText = @p2 WHERE UserName = @p0",
                userName, msgType, msgText);
        }

        /// <summary>
        /// 按会员帐号或微信号查找
        /// </summary>
        public DataField Get(string userNameOrWxid)
        {
            // The single argument is compared with both UserName and Wxid. A conf row without a
            // matching member is not found.
            return DbHelper.GetField("SELECT c.* FROM wx_member_conf c JOIN wx_member m ON m.UserName = c.UserName"
                + " WHERE m.UserName = @p0 OR m.Wxid = @p0", userNameOrWxid);
        }
    }
}
