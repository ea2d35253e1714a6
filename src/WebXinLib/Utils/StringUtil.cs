using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace WebXinLib.Utils
{
    public static class StringUtil
    {
        /// <summary>
        /// System.Random is not thread-safe, so every use takes a lock on it.
        /// </summary>
        private static readonly Random random = new Random();

        public static string Replace(string source, string oldValue, string newValue)
        {
            return source.Replace(oldValue, newValue);
        }

        /// <summary>
        /// 加盐的 PBKDF2 密码散列：16 字节盐与 32 字节散列的 Base64
        /// </summary>
        public static string getPasswordHash(string input)
        {
            // 16-byte random salt and 10000 iterations. To verify, split off the first 16 bytes as
            // salt and rerun with the same count.
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(input, 16, 10000))
            {
                // 16 + 32 = 48 bytes, which is 64 Base64 characters.
                return Convert.ToBase64String(pbkdf2.Salt.Concat(pbkdf2.GetBytes(32)).ToArray());
            }
        }

        public static string HexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                // Two lowercase hex digits per byte: 0x0A gives "0a".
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
                // Next excludes its upper bound, hence + 1. max must therefore be below
                // int.MaxValue.
                return random.Next(min, max + 1);
            }
        }
    }
}
