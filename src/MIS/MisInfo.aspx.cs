/*
 * Lists the negotiation records (Type=5) of the project given by ProID, 15 per page, and lets each
 * be ended or reactivated. Page_Load queries the rows and hands them to Page_list, which binds the
 * repeater and builds the first, previous, next and last links. Repeater1_ItemBind looks up each
 * row's Status to label its button. Repeater1_ItemCommand flips that Status between 0 and 1, then
 * redirects so the list is rebuilt.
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

public partial class MIS_MisInfo : System.Web.UI.Page
{
    B_MisInfo bll = new B_MisInfo();
    M_MisInfo model = new M_MisInfo();
    DataTable dt = new DataTable();
    /// <summary>
    /// Set only in Page_Load on a first request, and embedded in every paging link so the next page
    /// shows the same project.
    /// </summary>
    int ProID;
    B_User buser = new B_User();

    protected void Page_Load(object sender, EventArgs e)
    { 
        buser.CheckIsLogin("/MIS/MisInfo.aspx"); 
        buser.GetLogin();
        if (!IsPostBack && Request.QueryString["ProID"] != null)
        {
            ProID = DataConverter.CLng(Request.QueryString["ProID"]);
            // ProID is an integer from CLng, so the filter text is always numeric.
            dt = bll.Sel("ProID=" + ProID + " And Type=5", "");
            Page_list(dt);
        }
    }
    /// <summary>
    /// 页面加载方法
    /// </summary>
    /// <param name="table"></param>
    public void Page_list(DataTable table)
    {
        // A posted DropDownList1 value takes precedence over the CurrentPage query value.
        int pageindex;
        if (Request.Form["DropDownList1"] != null)
        {
            pageindex = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            pageindex = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        // A missing or zero page (the first-page link sends Currentpage=0) becomes page 1.
        if (pageindex <= 0)
            pageindex = 1;
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = table.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 15;
        // PagedDataSource counts pages from 0, while pageindex counts from 1.
        pds.CurrentPageIndex = pageindex - 1;
        Repeater1.DataSource = pds;
        Repeater1.DataBind();
        //----------------------------------------------------------------分页开始
        Allnum.Text = Convert.ToString(table.DefaultView.Count);
        // Example: 40 rows at 15 per page give PageCount 3, so page 3 shows rows 31 to 40.
        int pageCount = pds.PageCount;
        int Prev = pageindex - 1;
        int Next = pageindex + 1;
        int LastPage = pageCount;
        // On or past the last page, Next is clamped to pageCount and the next link is disabled.
        if (pageCount <= pageindex)
        {
            Next = pageCount;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        // On page 1, Prev is 0 and the Nextpage label, which carries this previous-page link, is
        // disabled.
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
        Toppage.Text = "<a href=?Currentpage=0&ProID=" + ProID + ">首页</a>";
        // QueryString lookups ignore case, so "Currentpage" here is read back as "CurrentPage".
        Nextpage.Text = "<a href=?ProID=" + ProID + "&Currentpage=" + (Prev).ToString() + ">上一页</a>";
        Downpage.Text = "<a href=?ProID=" + ProID + "&Currentpage=" + (Next).ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?ProID=" + ProID + "&Currentpage=" + (LastPage).ToString() + ">尾页</a>";
        Nowpage.Text = pageindex.ToString();
        PageSize.Text = pageCount.ToString();
        pagess.Text = pds.PageSize.ToString();
        //结束---------------------------------------------------------------分页
        if (!this.Page.IsPostBack)
        {
            // The page-number options are added only on the first request, so postbacks do not
            // duplicate them.
            for (int i = 1; i <= pageCount; i++)
            {
                this.DropDownList1.Items.Add(i.ToString());
            }
        }
    }

    /// <summary>
    /// A status of 1 shows as ended. Any other value shows as not ended.
    /// </summary>
    protected string GetStatus(int stu)
    {
        if (stu == 1)
            return "结束";
        else
            return "未结束";
    }

    protected void Repeater1_ItemCommand(Object obj, RepeaterCommandEventArgs e)
    {
        // CommandArgument carries the record ID. Convert.ToInt32 throws if it is not numeric.
        int i = Convert.ToInt32(e.CommandArgument);
        if (e.CommandName == "chStatus")
        {
            dt = bll.Sel("ID=" + i, "");
            if (dt != null && dt.Rows.Count > 0)
            {
                // Toggle: a stored 1 becomes 0, and anything else becomes 1.
                if (dt.Rows[0]["Status"].ToString() == "1")
                {
                    bll.Update("Status=0", "ID=" + i);
                    // The redirect keeps ProID, MID and Type from the current query and ends the
                    // request, so the reloaded list shows the new status.
                    Response.Redirect("MisInfo.aspx?ProID=" + Request.QueryString["ProID"] + "&MID=" + Request.QueryString["MID"] + "&Type=" + Request.QueryString["Type"]);
                }
                else
                {
                    bll.Update("Status=1", "ID=" + i);
                    Response.Redirect("MisInfo.aspx?ProID=" + Request.QueryString["ProID"] + "&MID=" + Request.QueryString["MID"] + "&Type=" + Request.QueryString["Type"]);
                }
            }
        }
    }

    protected void Repeater1_ItemBind(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
        {
            DataRowView drv = (DataRowView)e.Item.DataItem;
            LinkButton lbt = (LinkButton)e.Item.FindControl("lbt");
            // Each bound row runs its own query by ID to read the current Status from the
            // database.
            dt = bll.Sel("ID=" + drv["ID"], "");
            if (dt.Rows[0]["Status"].ToString() == "0")
            {
                lbt.Text = "结束";
                lbt.OnClientClick = "return confirm('确定结束该协商？')";
            }
            else
            {
                lbt.Text = "重新激活";
                lbt.OnClientClick = "return confirm('确定重新激活该协商？')";
            }
        }
    }
}
