/*
 * Defines a page class whose load handler does nothing, so the page only renders its markup and
 * form. Its two helper properties cast the current request's profile and application objects to
 * their concrete types for use by the page markup.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ZoomLa.BLL;
    using ZoomLa.Common;
    using ZoomLa.Components;
    using ZoomLa.Model;
    using ZoomLa.SQLDAL;
    using System.Web.UI.WebControls.WebParts;

    public class MIS_Project_AddMenber : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Casts the request context's profile to DefaultProfile, so the cast fails if another
        /// profile type is configured.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
