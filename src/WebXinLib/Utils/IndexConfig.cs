using System.IO;
using System.Xml.Serialization;

namespace WebXinLib.Utils
{
    /// <summary>
    /// 一张表的搜索索引配置
    /// </summary>
    public class IndexConfig
    {
        public string DbConnStr { get; set; }
        public string KeyName { get; set; }
        public string SqlStr { get; set; }
        public string Table { get; set; }
        public string Fields { get; set; }
    }

    /// <summary>
    /// 索引配置的 XML 文件读写
    /// </summary>
    public class IndexConfigUtil
    {
        /// <summary>
        /// Built once, because constructing an XmlSerializer is costly. Serialize and Deserialize
        /// calls reuse it.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(IndexConfig));

        public void Serialize(IndexConfig config, string path)
        {
            // StreamWriter overwrites an existing file at path.
            using (StreamWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, config);
            }
        }

        public IndexConfig Deserialize(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                // Throws if the file's root element is not an IndexConfig.
                return (IndexConfig)serializer.Deserialize(reader);
            }
        }
    }
}
