/*
 * Lists a project's members, taken from its comma-separated Leader and WebCoding fields, and lets
 * the owner remove one. AddRow splits both fields into an in-memory table. Each row gets a
 * "leader|name" or "join|name" value that identifies it, and Bind shows that table in the
 * repeater. Repeater1_ItemCommand checks ownership, removes the matching name from the chosen
 * field and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using ZoomLa.BLL;
using ZoomLa.Model;
using ZoomLa.Common;

public partial class MIS_Project_Menber : System.Web.UI.Page
{
    B_Projects bll = new B_Projects();
    M_Projects model = new M_Projects();
    B_User buser = new B_User();

    protected void Page_Load(object sender, EventArgs e)
    { 
        // The login check redirects back to the project path rather than to this page.
        buser.CheckIsLogin("/Mis/Project/"); 

        if (!IsPostBack)
        {
            this.Bind();
        }
    }
    //绑定列表
    protected void Bind()
    {
        DataTable dt = AddRow();
        Repeater1.DataSource = dt;
        Repeater1.DataBind();
    }
    #region 增加行
    /// <summary>
    /// The table's columns are ID, role label (joke), member name, the "role|name" key (val) and
    /// the project name.
    /// </summary>
    protected DataTable AddRow()
    {
        DataTable dt = new DataTable("NodeTree");
        DataColumn dc = new DataColumn();

        dc.DataType = Type.GetType("System.Int32");
        dc.ColumnName = "ID";
        dt.Columns.Add(dc);

        dc = new DataColumn();
        dc.DataType = Type.GetType("System.String");
        dc.ColumnName = "joke";
        dt.Columns.Add(dc);

        dc = new DataColumn();
        dc.DataType = Type.GetType("System.String");
        dc.ColumnName = "name";
        dt.Columns.Add(dc);

        dc = new DataColumn();
        dc.DataType = Type.GetType("System.String");
        dc.ColumnName = "val";
        dt.Columns.Add(dc);

        dc = new DataColumn();
        dc.DataType = Type.GetType("System.String");
        dc.ColumnName = "Proname";
        dt.Columns.Add(dc);
        // Without an ID, the table has columns but no rows, and the repeater renders empty.
        if (!string.IsNullOrEmpty(Request["ID"]))
        {
            DataRow dr;
            int id = Convert.ToInt32(Request["ID"]);
            model = bll.SelectByType(id);
            if (model != null)
            {
                string Leaders = model.Leader;
                string webCode = model.WebCoding;
                // Example: "a,b" splits to two names, each getting its own row. Splitting "" gives
                // one empty string.
                string[] LarrLeaders = Leaders.Split(',');
                string[] LarrWebCode = webCode.Split(',');
                if (LarrLeaders.Length > 1)
                {
                    for (int i = 0; i < LarrLeaders.Length; i++)
                    {
                        dr = dt.NewRow();
                        dr["ID"] = 1;
                        dr["joke"] = "负责人";
                        dr["name"] = LarrLeaders[i];
                        dr["val"] = "leader|" + LarrLeaders[i];
                        dr["Proname"] = model.Name;
                        dt.Rows.Add(dr);
                    }
                }
                else if (Leaders != "")
                {
                    // Reached for a single leader. An empty Leader gives a one-element split and
                    // fails this check, so no row is added.
                    dr = dt.NewRow();
                    dr["ID"] = 1;
                    dr["joke"] = "负责人";
                    dr["name"] = Leaders;
                    dr["val"] = "leader|" + Leaders;
                    dr["Proname"] = model.Name;
                    dt.Rows.Add(dr);
                }
                if (LarrWebCode.Length > 1)
                {
                    for (int i = 0; i < LarrWebCode.Length; i++)
                    {
                        dr = dt.NewRow();
                        // Leader rows all use ID 1, and participant IDs start after the leader
                        // count. Example: Leader "a,b" and WebCoding "c,d" give IDs 1, 1, 2, 3.
                        dr["ID"] = LarrLeaders.Length + i;
                        dr["joke"] = "参与人";
                        dr["name"] = LarrWebCode[i];
                        dr["val"] = "join|" + LarrWebCode[i];
                        dr["Proname"] = model.Name;
                        dt.Rows.Add(dr);
                    }
                }
                else if (webCode != "")
                {
                    dr = dt.NewRow();
                    // Example: Leader "a" and WebCoding "c" give participant ID 2.
                    dr["ID"] = LarrLeaders.Length + 1;
                    dr["joke"] = "参与人";
                    dr["name"] = webCode;
                    dr["val"] = "join|" + webCode;
                    dr["Proname"] = model.Name;
                    dt.Rows.Add(dr);
                }
            }
        }
        return dt;
    }
    #endregion

    protected void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            HiddenField val = (HiddenField)e.Item.FindControl("val");
            // Any row whose key contains "leader" gets this label text on its action.
            if (val.Value.IndexOf("leader") > -1)
            {
                ((Label)e.Item.FindControl("wdo")).Text = "删除参与人";
            }
        }
    }
    protected void Repeater1_ItemCommand(object sender, RepeaterCommandEventArgs e)
    {

        string str = e.CommandArgument.ToString();
        // The ID must be numeric, because Convert.ToInt32 throws otherwise.
        if (e.CommandName == "Del" && !String.IsNullOrEmpty(Request["ID"]))
        {
            int id = Convert.ToInt32(Request["ID"]);
            model = bll.SelectByType(id);
            // Only the user who added the project may remove members. Anyone else gets an alert
            // and nothing is changed.
            if (model.UserID != buser.GetLogin().UserID)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert('只能修改自己添加的项目！');</script>");
                return;
            }
            // Example: "join|c" gives the column WebCoding and the name c. An argument without '|'
            // does nothing.
            string[] arr = str.Split('|');
            string names = "";
            if (arr.Length > 1)
            {
                if (arr[0] == "leader")
                {
                    names = model.Leader;
                    // FindAll drops every entry equal to the name. Example: "a,b,a" minus a gives
                    // "b".
                    names = string.Join(",", Array.FindAll(names.Split(','), name => name != arr[1]));
                }
                else
                {
                    names = model.WebCoding;
                    names = string.Join(",", Array.FindAll(names.Split(','), name => name != arr[1]));
                }
                SqlParameter[] spr = { new SqlParameter("le", names) };
                // The prefix picks the column, and the new list goes in as the @le parameter. The
                // ID is a parsed integer.
                bool flag = bll.Update(arr[0] == "leader" ? "Leader=@le" : "WebCoding=@le", "ID=" + id, spr);
                if (flag)
                {
                    // Rebinding rereads the record, so the list shows the updated field.
                    this.Bind();
                }
                else
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "script", "<script>alert('删除失败！');</script>");
                }
            }
        }

    }

}
