using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebXinLib.Utils;
using WebXinLib.Db;
using System.Xml;

namespace WebApp.Apps.DaZhuanPan
{
  /// <summary>
  /// Handles one spin. It replies with a JSON result and records the play for this openid.
  /// </summary>
  public class DoIt : System.Web.UI.Page
  {
    public string openid = "";
    public string weixinid = "";
    public int appid = 0;
    private int pnum = 0;
    private int psize = 0;
    private int p_per = 0;
    private int pz1;
    private int pz2;
    private int pz3 = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
      openid = Request.Form["openid"];
      weixinid = Request.Form["weixinid"];
      appid = Convert.ToInt32(Request.Form["appid"]);

      if (string.IsNullOrEmpty(openid) || string.IsNullOrEmpty(weixinid))
      {
        Response.Redirect("error.htm");
      }
      // With no config, pnum and psize stay 0. Any player whose play count is zero or more then
      // gets the "invalid" reply.
      string config = ObjectFactory.Instance.GetAppDao.GetMemberConfig(weixinid, appid);
      int startPos = 0;
      if (!string.IsNullOrEmpty(config))
      {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(config);
        XmlElement xe = xmldoc.DocumentElement;
        pnum = Convert.ToInt32(xe.SelectSingleNode("pnum").InnerText);
        p_per = Convert.ToInt32(xe.SelectSingleNode("percent").InnerText);
        pz1 = Convert.ToInt32(xe.SelectSingleNode("ponenum").InnerText);
        pz2 = Convert.ToInt32(xe.SelectSingleNode("psndnum").InnerText);
        pz3 = Convert.ToInt32(xe.SelectSingleNode("pthdnum").InnerText);
        // Prizes already given out are subtracted, so each pz holds what is still left of that
        // tier.
        pz1 = pz1 - ObjectFactory.Instance.GetDzpDao.GetPrizeCount(weixinid, appid, 1);
        pz2 = pz2 - ObjectFactory.Instance.GetDzpDao.GetPrizeCount(weixinid, appid, 2);
        pz3 = pz3 - ObjectFactory.Instance.GetDzpDao.GetPrizeCount(weixinid, appid, 3);
        psize = pz1 + pz2 + pz3;
        // This becomes the draw-table length, with "percent" as the win chance, which must be
        // between 1 and 100. For example, 5 prizes left at 20 gives 5 * 100 / 20 = 25 slots, 5 of
        // them winning.
        p_per = psize * 100 / p_per;
      }
      int ct = ObjectFactory.Instance.GetDzpDao.GetPrizeCount(weixinid, appid, openid);
      // pnum is the per-player limit on plays, checked against the plays already recorded for this
      // openid.
      if (ct >= pnum)
      {
        Response.Write("{\"error\":\"invalid\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}");
      }
      else
      {
        if (psize > 0)
        {
          // Slots fill in order: tier 1, then tier 2, then tier 3, then zeros for losing slots.
          // startPos ends at psize.
          int[] pertb = new int[p_per];
          int i = 0;
          if (pz1 > 0)
          {
            for (i = 1; i <= pz1; i++)
            {
              pertb[startPos] = 1;
              startPos++;
            }
          }
          if (pz2 > 0)
          {
            for (i = 1; i <= pz2; i++)
            {
              pertb[startPos] = 2;
              startPos++;
            }
          }
          if (pz3 > 0)
          {
            for (i = 1; i <= pz3; i++)
            {
              pertb[startPos] = 3;
              startPos++;
            }
          }

          for (i = startPos; i < p_per; i++)
          {
            pertb[i] = 0;
          }
          // p is used as a 1-based slot, hence the p - 1 index.
          int p = StringUtil.GetRandomNumber(1, p_per);
          int n = pertb[p - 1];
          if (n > 0)
          {
            string sn = DateUtil.GetDateNumString();
            Response.Write("{\"error\":\"\",\"success\":\"true\",\"prizetype\":" + n + ",\"sn\":" + sn + "}");
            ObjectFactory.Instance.GetDzpDao.Add(weixinid, appid, openid, n, "", sn, "", DateTime.Now);
          }
          else
          {
            // Losing plays are stored too, with prize type 0 and no serial number.
            ObjectFactory.Instance.GetDzpDao.Add(weixinid, appid, openid, n, "", "", "", DateTime.Now);
            Response.Write("{\"error\":\"\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}");
          }
        }
        else
        {
          Response.Write("{\"error\":\"noone\",\"success\":\"false\",\"prizetype\":0,\"sn\":0}");
        }
      }
    }
  }
}
