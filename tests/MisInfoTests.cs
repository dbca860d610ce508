/*
 * Checks that MisInfo.aspx lists a project's notes of type 5 with their status, and that each
 * note's link switches its Status between 0 and 1.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class MisInfoTests
{
    private const string Path = "MIS/MisInfo.aspx?ProID=1";
    private readonly Site site;

    public MisInfoTests(Site site)
    {
        this.site = site;
        site.Reset();
        // Only rows 1 and 2 have ProID 1 and Type 5; row 3 differs by type and row 4 by project.
        site.Sql("INSERT INTO MisInfo (ID, ProID, Type, Status, Title) VALUES (1, 1, 5, 0, '开着的'), (2, 1, 5, 1, '结束的'), (3, 1, 3, 0, '别的类型'), (4, 2, 5, 0, '别的项目')");
    }

    /// <summary>Each row: its title, its status and the text of its link.</summary>
    private static string[] Notes(string html) =>
        Regex.Matches(html, "<td>([^<]*)</td>\\s*<td>([^<]*)</td>\\s*<td><a [^>]*>([^<]*)</a>").Select(m => $"{m.Groups[1]} {m.Groups[2]} {m.Groups[3]}").ToArray();

    [Fact]
    public void The_projects_notes_of_type_5_are_listed_with_their_status()
    {
        // Status 0 shows "未结束" with the link "结束"; Status 1 shows "结束" with the link "重新激活".
        Assert.Equal(new[] { "开着的 未结束 结束", "结束的 结束 重新激活" }, Notes(site.User.Get(Path)));
    }

    [Fact]
    public void An_open_note_can_be_ended_and_an_ended_one_reopened()
    {
        string html = site.User.Click(Path, site.User.Get(Path), "开着的");
        Assert.Equal(new[] { "开着的 结束 重新激活", "结束的 结束 重新激活" }, Notes(html));
        html = site.User.Click(Path, html, "结束的");
        Assert.Equal(new[] { "开着的 结束 重新激活", "结束的 未结束 结束" }, Notes(html));
        // sqlite3 puts each row on its own line: row 1 is now 1 and row 2 is now 0.
        Assert.Equal("1\n0", site.Sql("SELECT Status FROM MisInfo WHERE ID IN (1, 2) ORDER BY ID"));
    }
}
