using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace WebXinLib.Utils
{
    /// <summary>
    /// 站点配置，每次读取应用根目录下的 app.config
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 一次读出全部配置项
        /// </summary>
        public static Dictionary<string, string> Load()
        {
            XmlDocument doc = new XmlDocument();
            // The file is read on every call, so edits apply without a restart. A missing file
            // throws.
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.config"));
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (XmlElement xe in doc.DocumentElement.SelectNodes("add"))
            {
                // If a key repeats, the later entry wins. A missing attribute reads as "".
                settings[xe.GetAttribute("key")] = xe.GetAttribute("value");
            }
            return settings;
        }

        public static string Get(string key)
        {
            string value;
            // An unknown key gives "".
            return Load().TryGetValue(key, out value) ? value : "";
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
