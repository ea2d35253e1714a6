using System;
using System.IO;
using System.Xml;

namespace WebXinLib.Utils
{
    /// <summary>
    /// 站点配置，每次读取应用根目录下的 app.config
    /// </summary>
    public static class Config
    {
        public static string Get(string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.config"));
            XmlElement xe = (XmlElement)doc.DocumentElement.SelectSingleNode("add[@key='" + key + "']");
            return xe == null ? "" : xe.GetAttribute("value");
        }

        public static string ManageUserName
        {
            get { return Get("manage.userid"); }
        }

        public static string ManagePassword
        {
            get { return Get("manage.password"); }
        }
    }
}
