/*
 * Builds a navigation tree of projects under a fixed root, with each node linking to
 * ProjectView.aspx for its ID in the main frame. SetTree runs one query per level for rows whose
 * ParentID matches and recurses into each row to add its children, depth first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZoomLa.Model;
using ZoomLa.BLL;
using ZoomLa.Common;

public partial class MIS_Project_Pro_left : System.Web.UI.Page
{
    B_Projects bll = new B_Projects();
    M_Projects mt = new M_Projects();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The tree is rebuilt on every request, including postbacks.
        this.BindTree();
    }
    protected void BindTree()
    {
        TreeNode tn = new TreeNode();
        tn.Value = "0";
        tn.Text = "项目列表";
        tn.Target = "mainFrame";
        tn.ToolTip = "项目列表";
        // Top-level projects have ParentID 0. No extra filter and the ProjectView link prefix are
        // passed down.
        this.SetTree(tn.ChildNodes, 0, 0, "","ProjectView.aspx?ID=");
        this.TreeView1.Nodes.Add(tn);
        this.TreeView1.ExpandDepth = 1;
    }
    private void SetTree(TreeNodeCollection Nds, int ParentID, int t,string strWhere,string url)
    {
        TreeNode NewNd;
        // strWhere is placed directly before " ParentID=", so a non-empty filter must end with its
        // own connective.
        DataTable dt = bll.Sel(strWhere+" ParentID=" + ParentID, "");
        foreach (DataRow r in dt.Rows)
        {
            mt = bll.SelectByType(DataConverter.CLng(r["ID"].ToString()));
            NewNd = new TreeNode();
            NewNd.Value = r["ID"].ToString();
            NewNd.Text = "<span>" + HttpUtility.HtmlEncode(r["Name"].ToString()) + "</span>";
            NewNd.NavigateUrl=url+r["ID"].ToString();
            Nds.Add(NewNd);
            // Recursion stops at rows that have no children. The same filter and URL prefix are
            // passed to every level.
            SetTree(NewNd.ChildNodes, DataConverter.CLng(NewNd.Value), t, strWhere,url);
        }
    }
}
