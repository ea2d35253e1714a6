using System;
using System.Data;

namespace WebXinLib.Db
{
    /// <summary>
    /// 大转盘抽奖记录，每次抽奖一行，未中奖的 PrizeType 为 0
    /// </summary>
    public class DzpDao
    {
        private const string Filter = " WHERE WeiXinId = @p0 AND AppId = @p1 AND PrizeType > 0 AND (@p2 = '' OR Sn = @p2) AND (@p3 = '' OR Tel = @p3)";

        public void Add(string weixinId, int appId, string openId, int prizeType, string realName, string sn, string tel, DateTime createTime)
        {
            DbHelper.Execute("INSERT INTO wx_dzp (WeiXinId, AppId, OpenId, PrizeType, RealName, Sn, Tel, CreateTime)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", weixinId, appId, openId, prizeType, realName, sn, tel, createTime);
        }

        /// <summary>
        /// 该奖项已发出的数量
        /// </summary>
        public int GetPrizeCount(string weixinId, int appId, int prizeType)
        {
            // Counts this prize type across all fans of the app.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_dzp WHERE WeiXinId = @p0 AND AppId = @p1 AND PrizeType = @p2", weixinId, appId, prizeType);
        }

        /// <summary>
        /// 该粉丝已抽奖的次数
        /// </summary>
        public int GetPrizeCount(string weixinId, int appId, string openId)
        {
            // Counts every draw, including losses with PrizeType 0.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_dzp WHERE WeiXinId = @p0 AND AppId = @p1 AND OpenId = @p2", weixinId, appId, openId);
        }

        /// <summary>
        /// 登记中奖人的姓名和电话
        /// </summary>
        public void Mod(string weixinId, int appId, string openId, string realName, string tel)
        {
            // Updates every winning row of this fan, not one particular draw.
            DbHelper.Execute("UPDATE wx_dzp SET RealName = @p3, Tel = @p4 WHERE WeiXinId = @p0 AND AppId = @p1 AND OpenId = @p2 AND PrizeType > 0",
                weixinId, appId, openId, realName, tel);
        }

        public DataTable GetDataTable(string weixinId, int appId, string sn, string tel, int page, int pageSize)
        {
            // page starts at 1: page 3 with pageSize 10 gives OFFSET 20. A null sn or tel becomes
            // "", meaning no filter.
            return DbHelper.GetTable("SELECT * FROM wx_dzp" + Filter + " ORDER BY id DESC LIMIT @p4 OFFSET @p5",
                weixinId, appId, sn ?? "", tel ?? "", pageSize, (page - 1) * pageSize);
        }

        public int GetCount(string weixinId, int appId, string sn, string tel)
        {
            // Same filter without paging, giving the total the pager shows.
            return DbHelper.Count("SELECT COUNT(*) FROM wx_dzp" + Filter, weixinId, appId, sn ?? "", tel ?? "");
        }
    }
}
