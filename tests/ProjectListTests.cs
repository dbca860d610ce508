/*
 * Covers the project pages under MIS: an anonymous visitor is sent to sign in and back, and the
 * project list is paged. The home page is checked as a frameset holding the project tree and the
 * list. The list test counts 15 projects a page, expects the newest first, and checks that system
 * projects are left out and that names are HTML-encoded. The tree test checks that a child node
 * sits under its parent's node and that each link opens in the list's frame.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ProjectListTests
{
    private readonly Site site;

    public ProjectListTests(Site site)
    {
        this.site = site;
        site.Reset();
    }

    [Fact]
    public void A_visitor_is_sent_to_sign_in_and_then_back_to_the_page()
    {
        // A new Browser has no cookies, so it is anonymous.
        var visitor = new Browser(site.BaseUrl);
        visitor.Get("MIS/Project.aspx");
        // Url is the address the redirects ended on, with the return page URL-encoded.
        Assert.Equal("/User/Login.aspx?ReturnUrl=%2fMIS%2fProject.aspx", visitor.Url);
        Assert.Contains("用户名或密码错误", visitor.SignIn("admin", "wrong"));
        // A wrong password leaves the browser on the login page.
        Assert.StartsWith("/User/Login.aspx", visitor.Url);
        Assert.Contains("添加项目", visitor.SignIn("admin", "admin"));
        // After a good sign-in the browser ends up back at the ReturnUrl page.
        Assert.Equal("/MIS/Project.aspx", visitor.Url);
    }

    [Fact]
    public void The_list_shows_the_non_system_projects_newest_first_15_a_page_with_their_creators()
    {
        site.Sql("INSERT INTO Users (UserID, UserName, UserPwd) VALUES (7, 'bob', '')");
        // Project 1's creator 99 has no Users row, project 16 belongs to bob (7), and the rest
        // belong to admin (1).
        for (int i = 1; i <= 16; i++)
            site.Sql($"INSERT INTO Projects (Name, UserID) VALUES ('项目{i}', {(i == 1 ? 99 : i == 16 ? 7 : 1)})");
        // The system project must not be listed, and the angle brackets check that names are
        // HTML-encoded.
        site.Sql("INSERT INTO Projects (Name, IsSystem) VALUES ('系统项目', 1); UPDATE Projects SET Name='项目16 <新>' WHERE Name='项目16'");

        string page1 = site.User.Get("MIS/Project.aspx");
        // Only the 16 non-system projects are counted.
        Assert.Contains("<span id=\"Allnum\">16</span>", page1);
        // 16 projects at 15 a page round up to 2 pages.
        Assert.Contains("<span id=\"PageSize\">2</span>", page1);
        Assert.Contains("<option value=\"2\">2</option>", page1);
        Assert.Equal(15, Regex.Matches(page1, "ProjectView.aspx").Count);
        // The last inserted project heads the list, followed by 项目15, each with its creator's
        // name.
        Assert.Matches(">项目16 &lt;新&gt;</a></td>\\s*<td>bob</td>[\\s\\S]*>项目15</a></td>\\s*<td>admin</td>", page1);
        Assert.DoesNotContain("系统项目", page1);

        string page2 = site.User.Get("MIS/Project.aspx?CurrentPage=2");
        Assert.Single(Regex.Matches(page2, "ProjectView.aspx"));
        // A creator with no Users row is shown as "匿".
        Assert.Matches(">项目1</a></td>\\s*<td>匿</td>", page2);
    }

    [Fact]
    public void The_home_shows_the_tree_with_each_child_under_its_parent_beside_the_list()
    {
        // Project 2 is a child of project 1; project 3 is a second top-level project.
        site.Sql("INSERT INTO Projects (ID, ParentID, Name) VALUES (1, 0, '父项目'), (2, 1, '子项目 <甲>'), (3, 0, '另一项目')");
        string home = site.User.Get("MIS/Default.aspx");
        Assert.Contains("<frame src=\"Project_Pro_left.aspx\"", home);
        Assert.Contains("<frame src=\"Project.aspx\" name=\"mainFrame\"", home);

        string tree = site.User.Get("MIS/Project_Pro_left.aspx");
        // Captures the generated node id of the parent's link, so the child's id can be checked
        // against it.
        string parent = Regex.Match(tree, "id=\"(TreeView1_0_\\d+)_txt\" href=\"ProjectView.aspx\\?ID=1\" target=\"mainFrame\"").Groups[1].Value;
        Assert.NotEmpty(parent);
        // The child's id is the parent's id plus "_0", i.e. the parent's first child node, and its
        // name is HTML-encoded.
        Assert.Matches($"id=\"{parent}_0_txt\" href=\"ProjectView.aspx\\?ID=2\" target=\"mainFrame\"[^>]*><span>子项目 &lt;甲&gt;</span>", tree);
        Assert.Contains("href=\"ProjectView.aspx?ID=3\"", tree);
    }
}
