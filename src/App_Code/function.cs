/*
 * Replaces the current page's output with an error list and an optional return link.
 */
using System.Web;

namespace EvreTix.Common
{
    public class function
    {
        /// <summary>
        /// 输出错误信息并结束页面，url不为空时给出返回链接
        /// </summary>
        public static void WriteErrMsg(string msg, string url)
        {
            HttpResponse response = HttpContext.Current.Response;
            // Clearing first drops any output already buffered.
            response.Clear();
            response.Write("<ul>" + msg + "</ul>");
            if (!string.IsNullOrEmpty(url))
            {
                response.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">返回</a>");
            }
            // End stops the request, so code after the call does not run.
            response.End();
        }
    }
}
