/*
 * Drives MIS/AddProject.aspx through the shared site's signed-in browser and checks the stored
 * rows with sqlite3. The tests cover a new project's stored fields, refusal of a duplicate or
 * blank name, editing with an ownership check, and attachment upload limits. Every post is
 * preceded by a GET of the same page, so the post carries that page's hidden fields.
 */
using System.Text;
using Xunit;

[Collection("site")]
public class AddProjectTests
{
    private readonly Site site;

    public AddProjectTests(Site site)
    {
        this.site = site;
        // The constructor runs before each test, so every test starts with empty Projects and
        // MisInfo tables and only the admin user.
        site.Reset();
    }

    /// <summary>
    /// Keys are the page's control names; the BtnSave entry makes the post act as a click on the
    /// save button.
    /// </summary>
    private static Dictionary<string, string> Form(string name) => new()
    {
        ["TextProName"] = name, ["TextProContent"] = "需求", ["TextStartDate"] = "2026-01-02", ["TextEndDate"] = "2026-03-04",
        ["TextInputer"] = "张三", ["TextJoiner"] = "李四,王五", ["DrProLevel"] = "2", ["DrProRate"] = "4", ["BtnSave"] = "保存"
    };

    [Fact]
    public void Adding_a_project_stores_its_fields_with_the_signed_in_user()
    {
        // The GET result supplies the hidden fields, such as view state, that the post must send
        // back.
        string html = site.User.Post("MIS/AddProject.aspx", site.User.Get("MIS/AddProject.aspx"), Form("新项目"));
        Assert.Contains("alert('添加成功！！！');location.href='Default.aspx'", html);
        // The signed-in admin is expected as UserID 1, IsSystem as 0, and ApplicationTime in the
        // current UTC year.
        Assert.Equal("新项目|需求|2026-01-02|2026-03-04|张三|李四,王五|2|4|1|0|" + DateTime.UtcNow.ToString("yyyy"),
            site.Sql("SELECT Name, Requirements, date(BeginTime), date(CompletionTime), Leader, WebCoding, ProjectLevel, Rating, UserID, IsSystem, strftime('%Y', ApplicationTime) FROM Projects"));
    }

    [Fact]
    public void An_existing_or_empty_name_is_refused_with_its_message()
    {
        site.Sql("INSERT INTO Projects (Name) VALUES ('旧项目')");
        string page = site.User.Get("MIS/AddProject.aspx");
        Assert.Contains("此项目名称已存在", site.User.Post("MIS/AddProject.aspx", page, Form("旧项目")));
        // A name of a single space counts as empty.
        Assert.Contains("请输入项目名称", site.User.Post("MIS/AddProject.aspx", page, Form(" ")));
        // The count stays at 1: neither refused post inserted a row.
        Assert.Equal("1", site.Sql("SELECT COUNT(*) FROM Projects"));
    }

    [Fact]
    public void Editing_shows_the_project_and_saves_the_changes_of_its_creator_alone()
    {
        // Project 5 belongs to user 1, the signed-in admin, and project 6 to user 2.
        site.Sql("INSERT INTO Projects (ID, Name, Requirements, Leader, UserID) VALUES (5, '旧名', '旧需求', '赵六', 1), (6, '别人的', '', '', 2)");
        string page = site.User.Get("MIS/AddProject.aspx?ID=5");
        Assert.Contains("value=\"旧名\"", page);
        Assert.Contains("旧需求</textarea>", page);
        Assert.Contains("value=\"赵六\" name=\"TextInputer\"", page);
        // Saving project 6 is refused because the signed-in user did not create it, and its row
        // stays unchanged.
        Assert.Contains("只能修改自己添加的项目", site.User.Post("MIS/AddProject.aspx?ID=6", site.User.Get("MIS/AddProject.aspx?ID=6"), Form("改名")));
        Assert.Equal("别人的|2", site.Sql("SELECT Name, UserID FROM Projects WHERE ID=6"));
        // The page fetched for ID=5 earlier is reused for its hidden fields.
        Assert.Contains("alert('修改成功！');location.href='Default.aspx'", site.User.Post("MIS/AddProject.aspx?ID=5", page, Form("新名")));
        // The ID stays 5, so the edit updates the row in place instead of inserting a new one.
        Assert.Equal("5|新名|需求|张三|李四,王五|2", site.Sql("SELECT ID, Name, Requirements, Leader, WebCoding, ProjectLevel FROM Projects WHERE ID=5"));
    }

    [Fact]
    public void An_attachment_of_an_allowed_type_and_size_is_saved_and_any_other_refused()
    {
        string page = site.User.Get("MIS/AddProject.aspx");
        string folder = Path.Combine(site.Root, "UploadFiles", "MIS");
        // The file is sent in the multipart part named "Files".
        site.User.Post("MIS/AddProject.aspx", page, Form("带附件"), "notes.txt", Encoding.UTF8.GetBytes("hello"));
        Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "notes.txt")));

        Assert.Contains("该类型文件不能上传", site.User.Post("MIS/AddProject.aspx", page, Form(""), "run.exe", new byte[10]));
        // 600 × 1024 = 614400 bytes is refused, so the size limit lies between 5 and 614400 bytes.
        Assert.Contains("你的文件过大", site.User.Post("MIS/AddProject.aspx", page, Form(""), "big.txt", new byte[600 * 1024]));
        // Only the accepted file is on disk; neither refused upload was written.
        Assert.Equal(new[] { "notes.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName));
    }
}
