/*
 * Lists the child projects of a parent project and pages through them 15 rows at a time in a
 * repeater. Page_Load checks the login, reads the parent ID from the query string and loads the
 * matching non-system projects, newest ID first, then hands the table to Page_list. Page_list
 * works out the current page from the drop-down post value or the query string and binds that
 * page. It then fills the navigation labels with links that carry the parent ID forward. GetUName
 * is called from the markup to show each creator's user name.
 */
namespace ASP
{
    using System;
    using System.Data;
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
    using System.Data.SqlClient;

    public class MIS_subProject : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.Repeater Repeater1;

        protected System.Web.UI.WebControls.Label Allnum;

        protected System.Web.UI.WebControls.Label Toppage;

        protected System.Web.UI.WebControls.Label Nextpage;

        protected System.Web.UI.WebControls.Label Downpage;

        protected System.Web.UI.WebControls.Label Endpage;

        protected System.Web.UI.WebControls.Label Nowpage;

        protected System.Web.UI.WebControls.Label PageSize;

        protected System.Web.UI.WebControls.Label pagess;

        protected System.Web.UI.WebControls.DropDownList DropDownList1;

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private ZoomLa.BLL.B_User buser = new ZoomLa.BLL.B_User();

        private ZoomLa.BLL.B_Projects bll = new ZoomLa.BLL.B_Projects();

        /// <summary>
        /// Holds the project rows that Page_Load fetches and passes to Page_list.
        /// </summary>
        private DataTable dt = new DataTable();

        /// <summary>
        /// Stays 0 when Pid is absent, so the query then selects projects whose ParentID is 0.
        /// </summary>
        private int id;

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
            buser.CheckIsLogin();
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["Pid"]))
                {
                    // Converting to a number keeps the value that is concatenated into the filter
                    // below numeric.
                    id = ZoomLa.Common.DataConverter.CLng(Request["Pid"]);
                }
                if (bll != null)
                {
                    dt = bll.Sel("ParentID=" + id + " And IsSystem=0", "ID desc");
                    Page_list(dt);
                }
            }
        }

        public void Page_list(DataTable table)
        {
            int nowPage;
            // A posted drop-down choice takes precedence over the CurrentPage query value;
            // Convert.ToInt32 turns a missing query value into 0.
            if (Request.Form["DropDownList1"] != null)
            {
                nowPage = System.Convert.ToInt32(Request.Form["DropDownList1"]);
            }
            else
            {
                nowPage = System.Convert.ToInt32(Request.QueryString["CurrentPage"]);
            }
            // Clamps 0 or negative input to the first page, which is why the first-page link can
            // pass Currentpage=0.
            if (nowPage <= 0)
                nowPage = 1;
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = table.DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 15;
            pds.CurrentPageIndex = nowPage - 1;
            this.Repeater1.DataSource = pds;
            this.Repeater1.DataBind();
            this.Allnum.Text = table.DefaultView.Count.ToString();
            int totalpage = pds.PageCount;
            int prevpage = nowPage - 1;
            int nextpage = nowPage + 1;
            int endpage = totalpage;
            // For example, 40 rows give 3 pages; on page 3 the next target stays 3 and Downpage is
            // disabled, while prevpage is 2, so Nextpage stays enabled.
            if (totalpage <= nowPage)
            {
                nextpage = totalpage;
                this.Downpage.Enabled = false;
            }
            else
            {
                this.Downpage.Enabled = true;
            }
            if (prevpage <= 0)
            {
                prevpage = 0;
                this.Nextpage.Enabled = false;
            }
            else
            {
                this.Nextpage.Enabled = true;
            }
            // Each link repeats Pid so the next request loads the same parent's children.
            this.Toppage.Text = "<a href=?Currentpage=0&Pid=" + id + ">首页</a>";
            this.Nextpage.Text = "<a href=?Pid=" + id + "&Currentpage=" + prevpage.ToString() + ">上一页</a>";
            this.Downpage.Text = "<a href=?Pid=" + id + "&Currentpage=" + nextpage.ToString() + ">下一页</a>";
            this.Endpage.Text = "<a href=?Pid=" + id + "&Currentpage=" + endpage.ToString() + ">尾页</a>";
            this.Nowpage.Text = nowPage.ToString();
            this.PageSize.Text = totalpage.ToString();
            this.pagess.Text = pds.PageSize.ToString();
            // Fills the page-number drop-down with 1 through totalpage only on the first load, so
            // the items are not added again.
            if (!this.Page.IsPostBack)
            {
                for (int i = 1; i <= totalpage; i++)
                {
                    this.DropDownList1.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// Looks up the user by ID and falls back to a fixed placeholder when the user or the user
        /// name is missing.
        /// </summary>
        protected string GetUName(int uid)
        {
            ZoomLa.Model.M_UserInfo mu = buser.SeachByID(uid);
            if (mu != null && mu.UserName != null)
            {
                return mu.UserName;
            }
            else
            {
                return "匿";
            }
        }
    }
}
