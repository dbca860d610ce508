/*
 * Shows one project, given by the ID query value, as read-only labels for a logged-in user. The
 * record is loaded through SelectByType on the first GET only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.Model;
using ZoomLa.Common;

public partial class MIS_ProjectView : System.Web.UI.Page
{
    M_Projects model = new M_Projects();
    B_Projects bll = new B_Projects();
    DataTable dt = new DataTable();
    B_User buser = new B_User();

    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin("/MIS/ProjectView.aspx"); 
        buser.GetLogin();

        if (!IsPostBack && Request.QueryString["ID"] != null)
        {
            int id = DataConverter.CLng(Request.QueryString["ID"]);
            model = bll.SelectByType(id);
            // Free-text fields are HTML-encoded before display. Numeric and date fields use
            // ToString with the server's default format.
            lblProName.Text = HttpUtility.HtmlEncode(model.Name);
            lblLeader.Text = HttpUtility.HtmlEncode(model.Leader);
            lblLevel.Text = model.ProjectLevel.ToString();
            lblRating.Text = model.Rating.ToString();
            lblProStatus.Text = model.ProStatus.ToString();
            lblBeginTime.Text = model.BeginTime.ToString();
            lblCompletionTime.Text = model.CompletionTime.ToString();
            lblRequirements.Text = HttpUtility.HtmlEncode(model.Requirements);
        }
    }
}
