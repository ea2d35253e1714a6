using System.Data;

namespace WebXinLib.Db
{
    /// <summary>
    /// 应用及会员的应用配置（uid 为会员的微信号）
    /// </summary>
    public class AppDao
    {
        public DataTable GetAppTable()
        {
            return DbHelper.GetTable("SELECT * FROM wx_app ORDER BY id");
        }

        public string GetMemberConfig(string uid, int appId)
        {
            DataField df = DbHelper.GetField("SELECT Config FROM wx_member_app WHERE Uid = @p0 AND AppId = @p1", uid, appId);
            // Gives "" both when the member has no row for this app and when Config is NULL.
            return df == null ? "" : df.GetString("Config");
        }

        public bool ExistsMemberApp(string uid, int appId)
        {
            // Callers use this to choose between Add and Mod, because the insert does not check
            // for an existing row.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_member_app WHERE Uid = @p0 AND AppId = @p1", uid, appId) > 0;
        }

        public void AddMemberApp(string uid, int appId, string config)
        {
            DbHelper.Execute("INSERT INTO wx_member_app (Uid, AppId, Config) VALUES (@p0, @p1, @p2)", uid, appId, config);
        }

        public void ModMemberApp(string uid, int appId, string config)
        {
            // Placeholders are numbered by argument order, not by where they appear in the SQL, so
            // @p2 is config here.
            DbHelper.Execute("UPDATE wx_member_app SET Config = @p2 WHERE Uid = @p0 AND AppId = @p1", uid, appId, config);
        }
    }
}
