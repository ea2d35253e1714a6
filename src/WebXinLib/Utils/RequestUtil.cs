using System.Web;

namespace WebXinLib.Utils
{
    /// <summary>
    /// 读取请求参数（查询字符串或表单）
    /// </summary>
    public static class RequestUtil
    {
        public static string getString(HttpRequest request, string name)
        {
            // The query string wins over the form. A missing name gives "".
            return request.QueryString[name] ?? request.Form[name] ?? "";
        }

        public static int getInt(HttpRequest request, string name)
        {
            int value;
            // A missing or non-numeric value gives 0.
            return int.TryParse(getString(request, name), out value) ? value : 0;
        }
    }
}
