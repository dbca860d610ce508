/*
 * Finds the signed-in user through forms authentication and sends anonymous requests to the login
 * page. GetLogin turns the authenticated identity name into an integer user ID and loads that
 * user's ID and name from Users. CheckIsLogin redirects whenever GetLogin gives null, putting the
 * URL-encoded return address in the ReturnUrl query value.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using ZoomLa.Common;
using ZoomLa.Model;
using ZoomLa.SQLDAL;

namespace ZoomLa.BLL
{
    public class B_User
    {
        /// <summary>未登录时转到登录页，登录后回到当前页</summary>
        public void CheckIsLogin()
        {
            // RawUrl keeps the path and the query string, so the user comes back to the same page
            // with the same parameters; "/MIS/Project.aspx" is encoded as "%2fMIS%2fProject.aspx".
            CheckIsLogin(HttpContext.Current.Request.RawUrl);
        }

        /// <summary>未登录时转到登录页，登录后回到 url</summary>
        public void CheckIsLogin(string url)
        {
            // Response.Redirect with one argument ends the response, so the page's code after this
            // call does not run for anonymous visitors.
            if (GetLogin() == null)
                HttpContext.Current.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(url));
        }

        /// <summary>当前登录的用户，未登录时为 null</summary>
        public M_UserInfo GetLogin()
        {
            HttpContext context = HttpContext.Current;
            if (!context.Request.IsAuthenticated)
                return null;
            // The identity name must be the numeric user ID; CLng turns a non-numeric name into 0,
            // which is then looked up like any other ID.
            return SeachByID(DataConverter.CLng(context.User.Identity.Name));
        }

        public M_UserInfo SeachByID(int id)
        {
            // Only UserID and UserName are selected, so the returned M_UserInfo carries just those
            // two values.
            DataTable dt = SqlHelper.ExecuteTable("SELECT UserID, UserName FROM Users WHERE UserID=@UserID", new SqlParameter("UserID", id));
            if (dt.Rows.Count == 0)
                return null;
            M_UserInfo mu = new M_UserInfo();
            mu.UserID = System.Convert.ToInt32(dt.Rows[0]["UserID"]);
            mu.UserName = dt.Rows[0]["UserName"].ToString();
            return mu;
        }
    }
}
