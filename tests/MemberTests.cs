/*
 * Checks that Project_Menber.aspx lists each name in a project's comma-separated Leader and
 * WebCoding columns with its role. It also checks that deleting names rewrites those columns, and
 * that only the project's creator may delete.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class MemberTests
{
    private const string Path = "MIS/Project_Menber.aspx?ID=1";
    private readonly Site site;

    public MemberTests(Site site)
    {
        this.site = site;
        site.Reset();
        // Project 1 belongs to user 1 and has two leaders and two participants; project 2 has an
        // empty Leader and a NULL WebCoding.
        site.Sql("INSERT INTO Projects (ID, Name, Leader, WebCoding, UserID) VALUES (1, 'P', '张三,李四', '王五,赵六', 1), (2, 'Q', '', NULL, 0)");
    }

    /// <summary>
    /// Yields "role name" for each member row, in page order.
    /// </summary>
    private static string[] Members(string html) =>
        Regex.Matches(html, "<td>(负责人|参与人)</td>\\s*<td>([^<]*)</td>").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();

    [Fact]
    public void The_leaders_and_participants_are_listed_with_their_roles()
    {
        Assert.Equal(new[] { "负责人 张三", "负责人 李四", "参与人 王五", "参与人 赵六" }, Members(site.User.Get(Path)));
        // An empty list and a NULL list both produce no rows.
        Assert.Empty(Members(site.User.Get("MIS/Project_Menber.aspx?ID=2")));
    }

    [Fact]
    public void Deleting_a_leader_and_a_participant_keeps_the_others_on_the_creators_project_alone()
    {
        // The project briefly belongs to user 2 so that the deletion is refused.
        site.Sql("UPDATE Projects SET UserID=2 WHERE ID=1");
        Assert.Contains("只能修改自己添加的项目", site.User.Click(Path, site.User.Get(Path), "<td>张三</td>"));
        site.Sql("UPDATE Projects SET UserID=1 WHERE ID=1");
        string html = site.User.Click(Path, site.User.Get(Path), "<td>张三</td>");
        // The second click uses the HTML from the first, so it posts the updated hidden fields.
        html = site.User.Click(Path, html, "<td>赵六</td>");
        Assert.Equal(new[] { "负责人 李四", "参与人 王五" }, Members(html));
        // The stored lists are rewritten without the removed names, e.g. "张三,李四" becomes "李四".
        Assert.Equal("李四|王五", site.Sql("SELECT Leader, WebCoding FROM Projects WHERE ID=1"));
    }
}
