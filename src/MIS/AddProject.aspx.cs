/*
 * Lets a logged-in user create a project or edit one given by the ID query value, and accepts an
 * optional attachment upload. Page_Load fills the form from the stored record on the first GET.
 * Button_Click first calls getFilePath, which saves any posted file. When editing, it then refuses
 * the change unless the current user owns the record. It copies the form into the shared mps model
 * and either updates the record, or inserts a new one after checking that the name is not already
 * taken.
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
using ZoomLa.Model;
using ZoomLa.BLL;
using ZoomLa.Common;
using System.Web.Configuration;
using ZoomLa.Components;

public partial class MIS_AddProject : System.Web.UI.Page
{
    /// <summary>
    /// Shared by both handlers. On the edit path it is replaced by the stored record, so fields
    /// Button_Click never assigns (such as ApplicationTime) keep their stored values.
    /// </summary>
    M_Mis mmis = new M_Mis();
    B_User buser = new B_User();
    M_ProjectType mpt = new M_ProjectType();
    B_ProjectType bpt = new B_ProjectType();
    M_Projects mps = new M_Projects();
    B_Projects bps = new B_Projects();

    protected void Page_Load(object sender, EventArgs e)
    {
        buser.CheckIsLogin("/MIS/AddProject.aspx");
        buser.GetLogin();
        // Prefill only on the first GET. On a postback the posted values stay in the controls.
        if (!IsPostBack && Request.QueryString["ID"]!=null)
        {
            int id = DataConverter.CLng(Request.QueryString["ID"]);
            mps = bps.SelectByType(id);
            TextProName.Text = mps.Name;
            TextProContent.Text = mps.Requirements;
            // The yyyy-MM-dd format is what DataConverter.CDate reads back from these same text
            // boxes on save.
            TextStartDate.Text = mps.BeginTime.ToString("yyyy-MM-dd");
            TextEndDate.Text = mps.CompletionTime.ToString("yyyy-MM-dd");
            TextInputer.Text = mps.Leader;
            TextJoiner.Text = mps.WebCoding;
            // If no item has the stored value, FindByValue gives null and IndexOf gives -1, so
            // nothing is selected.
            DrProLevel.SelectedIndex = DrProLevel.Items.IndexOf(DrProLevel.Items.FindByValue(mps.ProjectLevel.ToString()));
            DrProRate.SelectedIndex = DrProRate.Items.IndexOf(DrProRate.Items.FindByValue(mps.Rating.ToString()));
        }
    }

    protected void Button_Click(object sender, EventArgs e)
    {
        // The attachment is saved before any project check runs, so it is written even if the save
        // is later refused.
        getFilePath();
        if (Request.QueryString["ID"] != null)
        {
            int id = DataConverter.CLng(Request.QueryString["ID"]);
            mps = bps.SelectByType(id);
            // The record's stored UserID must equal the logged-in user's ID before any field is
            // overwritten.
            if (mps.UserID != buser.GetLogin().UserID)
            {
                LblMessage.Text = "<font color=red>只能修改自己添加的项目！</font>";
                return;
            }
        }
        mps.Name = Request.Form["TextProName"];
        // TypeID and Price are always zero, and IsSystem false keeps the project in the list that
        // Project.aspx filters with IsSystem=0.
        mps.TypeID = 0;
        mps.Price = 0;
        mps.UserID = buser.GetLogin().UserID;
        mps.Requirements = Request.Form["TextProContent"];
        mps.BeginTime = DataConverter.CDate(TextStartDate.Text);
        mps.Leader = TextInputer.Text;
        mps.CompletionTime = DataConverter.CDate(TextEndDate.Text);
        mps.ProjectLevel = DataConverter.CLng(DrProLevel.SelectedValue);
        mps.AuditStatus = 1;
        mps.IsSystem = false;
        mps.UserInfo = "";
        mps.WebCoding = TextJoiner.Text;
        mps.Rating = DataConverter.CLng(DrProRate.SelectedValue);
        // The same Name parameter is used by the duplicate check and by the confirming query after
        // the insert.
        SqlParameter[] prams = {
                                       new SqlParameter("Name", TextProName.Text.Trim())
                                   };
        if (Request.QueryString["ID"] != null)
        {
            // The edit path skips the duplicate-name check, so renaming to an existing name is
            // accepted.
            bps.GetUpdate(mps);
            function.JsAlert("修改成功！", "Default.aspx");
        }
        else
        {
            if ((TextProName.Text.Trim() != null) && TextProName.Text.Trim() != "")
            {
                // A non-empty result means another project already uses the trimmed name.
                DataTable dr = bps.Sel("Name=@Name", "", prams);
                if (dr.Rows.Count > 0)
                {
                    LblMessage.Text = "<font color=red>此项目名称已存在，请重新输入！</font>";
                }
                else
                {
                    mps.Name = Request.Form["TextProName"];
                    // ApplicationTime is set only here, so it records when the project was first
                    // added.
                    mps.ApplicationTime = System.DateTime.Now;
                    int Iflag=bps.GetInsert(mps);

                    if (Iflag > 0)
                    {
                        // The row is re-queried by name, and the success alert and redirect are
                        // written only if it is found.
                        DataTable dt = bps.Sel("Name=@Name","", prams);

                        if (dt != null && dt.Rows.Count > 0)
                        {
                            Response.Write("<script>alert('添加成功！！！');location.href='Default.aspx';</script>");
                            LblMessage.Text = "";
                        }

                    }
                }
            }
            else
            {
                LblMessage.Text = "<font color=red>请输入项目名称</font>";
            }
        }
    }    

    //获取文件路径
    public string getFilePath()
    {
        bool fileok = false;
        bool tooLarge = false;
        String path = "";
        string fileExtension = "";
        string fileName = "";
        // Files go to the MIS subfolder of the configured upload directory. The returned web path
        // uses the same folder.
        string filePath = Server.MapPath("/" + ZoomLa.Components.SiteConfig.SiteOption.UploadDir + "/MIS/");
        string[] allowExtensions = ZoomLa.Components.SiteConfig.SiteOption.UploadFileExts.Split('|');
        if (Files.HasFile)
        {
            fileName = System.IO.Path.GetFileName(Files.FileName);
            // Example: "Plan.DOC" gives ".doc". With UploadFileExts "doc|zip", the loop compares
            // it with ".doc" and ".zip".
            fileExtension = System.IO.Path.GetExtension(fileName).ToLower();
            for (int j = 0; j < allowExtensions.Length; j++)
            {
                if (fileExtension == ("." + allowExtensions[j]))
                {
                    fileok = true;
                }
            }
            // 512000 bytes is 500 × 1024, which matches the 500KB in the message.
            int fileSize = 512000;
            if (Files.PostedFile.ContentLength > fileSize)
            {
                this.lbMsg.Text = "你的文件过大,单个附件小于 500KB";
                tooLarge = true;
            }
        }
        // Saving needs an allowed extension, a size within the limit and a non-empty file name.
        if (fileok && !tooLarge && fileName != "")
        {
            try
            {
                FileSystemObject.CreateFileFolder(filePath, HttpContext.Current);
                Files.PostedFile.SaveAs(System.IO.Path.Combine(filePath, fileName));
                path = "/" + ZoomLa.Components.SiteConfig.SiteOption.UploadDir + "/MIS/" + fileName;
            }
            catch (Exception ex)
            {
                lbMsg.Text = "文件不符合,只能上传 " + ZoomLa.Components.SiteConfig.SiteOption.UploadFileExts + "类型的附件"+ex.Message;
            }
        }
        else if (fileExtension != "" && !tooLarge)
        {
            // Reached for a disallowed extension. An oversized file already has its own message,
            // and when no file is posted the extension stays "", so nothing is shown.
            lbMsg.Text ="该类型文件不能上传或者该文件不可用";
        }
        // Returns the site-relative path of the saved file, or "" when nothing was saved.
        return path;
    }
}
