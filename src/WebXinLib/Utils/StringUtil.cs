using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace WebXinLib.Utils
{
    public static class StringUtil
    {
        private static readonly Random random = new Random();

        public static string Replace(string source, string oldValue, string newValue)
        {
            return source.Replace(oldValue, newValue);
        }

        /// <summary>
        /// MD5，小写十六进制
        /// </summary>
        public static string getMd5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                return HexString(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }

        public static string HexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string HtmlSafe(string input)
        {
            return HttpUtility.HtmlEncode(input);
        }

        /// <summary>
        /// min 到 max 之间的随机数，含两端
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (random)
            {
                return random.Next(min, max + 1);
            }
        }
    }
}
