/*
 * Writes an inline script into the response that shows an alert and then navigates to a URL, with
 * both texts escaped for JavaScript strings.
 */
using System.Web;

namespace ZoomLa.Common
{
    public static class function
    {
        /// <summary>弹出提示，然后转到 url</summary>
        public static void JsAlert(string message, string url)
        {
            HttpContext.Current.Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(message) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
        }
    }
}
