using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using WebXinLib.Utils;

namespace WebApp.searchportal
{
    /// <summary>
    /// 登录验证码：存入 Session["CaptchaCode"]，输出 PNG 图片
    /// </summary>
    public class Captcha : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Four digits, from 1000 to 9999 inclusive.
            string code = StringUtil.GetRandomNumber(1000, 9999).ToString();
            // Each load replaces the previous code in the session.
            Session["CaptchaCode"] = code;
            using (Bitmap image = new Bitmap(64, 26))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawString(code, font, Brushes.DarkBlue, 4, 3);
                image.Save(ms, ImageFormat.Png);
                Response.Clear();
                Response.ContentType = "image/png";
                ms.WriteTo(Response.OutputStream);
                // Response.End stops the request by throwing. The using blocks still dispose
                // everything as that unwinds.
                Response.End();
            }
        }
    }
}
