/*
 * Shows all projects whose IsSystem is 0, newest ID first, 15 per page, to logged-in users.
 * Page_Load reads the optional Mid value into id and queries the rows. Page_list then binds the
 * repeater and builds paging links that carry Mid forward. GetUName turns a stored user ID into a
 * display name for the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ZoomLa.Model;
using ZoomLa.BLL;
using ZoomLa.Common;


public partial class MIS_Project : System.Web.UI.Page
{
    B_User buser = new B_User();
    /// <summary>
    /// Taken from the Mid request value. It is 0 when that value is absent, and it is only echoed
    /// into the paging links.
    /// </summary>
    int id;
    B_Projects bll = new B_Projects();
    DataTable dt = new DataTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin(this.Request.Url.LocalPath);
        if (!IsPostBack)
        {

            if (!String.IsNullOrEmpty(this.Request["Mid"]))
            {
                this.id = DataConverter.CLng(this.Request["Mid"]);
            }
            // Only non-system projects are listed, in descending ID order.
            dt = bll.Sel("IsSystem=0", "ID desc");
            // With no rows, Page_list is skipped, so the repeater stays empty and the paging
            // labels keep their markup defaults.
            if (dt.Rows.Count > 0 && dt != null)
            {
                this.Page_list(dt);
            }
        }
    }
    /// <summary>
    /// 页面加载方法
    /// </summary>
    /// <param name="table"></param>
    public void Page_list(DataTable table)
    {
        int pageindex;
        if (Request.Form["DropDownList1"] != null)
        {
            pageindex = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            pageindex = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        // A missing page number or Currentpage=0 maps to page 1. Example: page 2 sets
        // CurrentPageIndex to 1.
        if (pageindex <= 0)
            pageindex = 1;
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = table.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 15;
        pds.CurrentPageIndex = pageindex - 1;
        Repeater1.DataSource = pds;
        Repeater1.DataBind();
        //----------------------------------------------------------------分页开始
        Allnum.Text = Convert.ToString(table.DefaultView.Count);
        int pageCount = pds.PageCount;
        int Prev = pageindex - 1;
        int Next = pageindex + 1;
        int LastPage = pageCount;
        // Example: 20 rows give 2 pages. On page 2, Next stays 2 and the next link is disabled.
        if (pageCount <= pageindex)
        {
            Next = pageCount;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        if (Prev <= 0)
        {
            Prev = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        //分页类标签
        Toppage.Text = "<a href=?Currentpage=0&Mid=" + id + ">首页</a>";
        // Every paging link repeats Mid, so it survives moving between pages.
        Nextpage.Text = "<a href=?Mid=" + id + "&Currentpage=" + (Prev).ToString() + ">上一页</a>";
        Downpage.Text = "<a href=?Mid=" + id + "&Currentpage=" + (Next).ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?Mid=" + id + "&Currentpage=" + (LastPage).ToString() + ">尾页</a>";
        Nowpage.Text = pageindex.ToString();
        PageSize.Text = pageCount.ToString();
        pagess.Text = pds.PageSize.ToString();
        //结束---------------------------------------------------------------分页
        if (!this.Page.IsPostBack)
        {
            for (int i = 1; i <= pageCount; i++)
            {
                this.DropDownList1.Items.Add(i.ToString());
            }
        }
    }
    /// <summary>
    /// Falls back to "匿" when no user is found or the user has no name.
    /// </summary>
    protected string GetUName(int uid)
    {
        M_UserInfo mu = buser.SeachByID(uid);
        if (mu != null && mu.UserName != null)
            return mu.UserName;
        return "匿";
    }
}
