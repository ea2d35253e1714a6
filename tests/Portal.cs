using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using WebXinLib.Utils;

namespace WebApp.Tests
{
    /// <summary>
    /// A browser's cookie session on the started site: it logs in as the login page asks, reading the captcha from its
    /// image, and posts Web Forms pages back with their fields as a browser does.
    /// </summary>
    public class Portal
    {
        private static Portal manager;

        private readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = Site.Http.BaseAddress
        };

        /// <summary>
        /// The manager of src/app.config, logged in once for all tests.
        /// </summary>
        public static Portal Manager
        {
            get
            {
                if (manager == null)
                {
                    manager = new Portal();
                    manager.LogIn();
                }
                return manager;
            }
        }

        public Page LogIn(string checkCode = null)
        {
            Page login = Get("searchportal/Login.aspx");
            return login.Submit(null, "tbUser", Config.ManageUserName, "tbPass", Config.ManagePassword,
                "CheckCode", checkCode ?? Captcha(), "btnLogin", "登录");
        }

        /// <summary>
        /// Fetches a new captcha for this session, and reads it.
        /// </summary>
        public string Captcha()
        {
            using (Stream png = http.GetStreamAsync("searchportal/Captcha.aspx").Result)
            using (Bitmap captcha = new Bitmap(png))
            {
                return ReadCaptcha(captcha);
            }
        }

        /// <summary>
        /// Finds each of the four digits by drawing 0 to 9 in its place, in the captcha's font, size and place, and
        /// keeping the digit whose drawing differs least from the image.
        /// </summary>
        private static string ReadCaptcha(Bitmap captcha)
        {
            char[] code = "0000".ToCharArray();
            for (int place = 0; place < code.Length; place++)
            {
                long least = long.MaxValue;
                char found = '0';
                foreach (char digit in "0123456789")
                {
                    code[place] = digit;
                    long difference = Difference(captcha, new string(code));
                    if (difference < least)
                    {
                        least = difference;
                        found = digit;
                    }
                }
                code[place] = found;
            }
            return new string(code);
        }

        private static long Difference(Bitmap captcha, string code)
        {
            using (Bitmap drawn = new Bitmap(captcha.Width, captcha.Height))
            using (Graphics g = Graphics.FromImage(drawn))
            using (Font font = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold))
            {
                g.Clear(Color.White);
                g.DrawString(code, font, Brushes.DarkBlue, 4, 3);
                long difference = 0;
                for (int x = 0; x < drawn.Width; x++)
                {
                    for (int y = 0; y < drawn.Height; y++)
                    {
                        Color a = captcha.GetPixel(x, y), b = drawn.GetPixel(x, y);
                        difference += Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B);
                    }
                }
                return difference;
            }
        }

        public Page Get(string url)
        {
            return Send(http.GetAsync(url).Result);
        }

        private Page Send(HttpResponseMessage response)
        {
            return new Page(this, response.RequestMessage.RequestUri, response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// A page as the browser holds it: its address, its HTML and the values of its form.
        /// </summary>
        public class Page
        {
            private readonly Portal portal;
            public readonly Uri Url;
            public readonly string Html;

            public Page(Portal portal, Uri url, string html)
            {
                this.portal = portal;
                Url = url;
                Html = html;
            }

            /// <summary>
            /// Posts the form back with its current values and the named controls set, by ID or by name; a file is
            /// given as a FileInfo. <paramref name="eventTarget"/> names the link button or pager that a click posts.
            /// </summary>
            public Page Submit(string eventTarget, params object[] namesAndValues)
            {
                Dictionary<string, object> form = new Dictionary<string, object>();
                foreach (Match input in Regex.Matches(Html, "<input ([^>]*)>"))
                {
                    string type = Attribute(input.Value, "type");
                    if (type != "submit" && type != "file" && (type != "checkbox" || input.Value.Contains("checked=")))
                    {
                        form[Attribute(input.Value, "name")] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : ""));
                    }
                }
                foreach (Match area in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>\\r?\\n?(.*?)</textarea>", RegexOptions.Singleline))
                {
                    form[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value);
                }
                foreach (Match select in Regex.Matches(Html, "<select [^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                {
                    Match option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                    form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Success ? option.Groups[1].Value
                        : Regex.Match(select.Groups[2].Value, "value=\"([^\"]*)\"").Groups[1].Value);
                }
                if (eventTarget != null)
                {
                    form["__EVENTTARGET"] = Regex.Match(Html, "__doPostBack\\((?:'|&#39;)((?:[^'&]*\\$)?" + Regex.Escape(eventTarget) + ")(?:'|&#39;)").Groups[1].Value;
                }
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    string id = (string)namesAndValues[i];
                    Match named = Regex.Match(Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"");
                    form[named.Success ? named.Groups[1].Value : id] = namesAndValues[i + 1];
                }
                FileInfo file = form.Values.OfType<FileInfo>().SingleOrDefault();
                if (file == null)
                {
                    return portal.Send(portal.http.PostAsync(Url, new FormUrlEncodedContent(form.ToDictionary(f => f.Key, f => (string)f.Value))).Result);
                }
                MultipartFormDataContent multipart = new MultipartFormDataContent();
                foreach (KeyValuePair<string, object> field in form)
                {
                    if (field.Value == file)
                    {
                        multipart.Add(new ByteArrayContent(File.ReadAllBytes(file.FullName)), "\"" + field.Key + "\"", "\"" + file.Name + "\"");
                    }
                    else
                    {
                        multipart.Add(new StringContent((string)field.Value), "\"" + field.Key + "\"");
                    }
                }
                return portal.Send(portal.http.PostAsync(Url, multipart).Result);
            }

            private static string Attribute(string tag, string name)
            {
                Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
                return m.Success ? m.Groups[1].Value : null;
            }
        }
    }
}
