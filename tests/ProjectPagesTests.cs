/*
 * Checks the single-project view, the paged sub-project list of one parent, and that the
 * add-member page renders its form. Values with &, < and > confirm that names and requirements are
 * HTML-encoded on output.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ProjectPagesTests
{
    private readonly Site site;

    public ProjectPagesTests(Site site)
    {
        this.site = site;
        site.Reset();
    }

    [Fact]
    public void The_view_shows_the_project()
    {
        // The name and the requirements contain &, < and > to check encoding.
        site.Sql("INSERT INTO Projects (ID, Name, Leader, ProjectLevel, Rating, ProStatus, BeginTime, CompletionTime, Requirements) " +
                 "VALUES (3, 'R&D <看板>', '张三', 2, 4, 1, '2025-01-02 00:00:00', '2027-03-04 00:00:00', '要做的事 <先后>')");
        string html = site.User.Get("MIS/ProjectView.aspx?ID=3");
        Assert.Contains("<span id=\"lblProName\">R&amp;D &lt;看板&gt;</span>", html);
        Assert.Contains("<span id=\"lblLeader\">张三</span>", html);
        Assert.Contains("<span id=\"lblLevel\">2</span>", html);
        Assert.Contains("<span id=\"lblRating\">4</span>", html);
        Assert.Contains("<span id=\"lblProStatus\">1</span>", html);
        // Only the year is checked, so the date format may vary.
        Assert.Matches("<span id=\"lblBeginTime\">[^<]*2025", html);
        Assert.Matches("<span id=\"lblCompletionTime\">[^<]*2027", html);
        Assert.Contains("<span id=\"lblRequirements\">要做的事 &lt;先后&gt;</span>", html);
    }

    [Fact]
    public void The_sub_project_list_shows_the_parents_own_children_15_a_page()
    {
        // Parent 2 has a child of its own, which must not appear in parent 1's list.
        site.Sql("INSERT INTO Projects (ID, Name) VALUES (1, '父'), (2, '别的父'); INSERT INTO Projects (ParentID, Name) VALUES (2, '别人的子')");
        // Sixteen children give a full first page of 15 and one more on page 2.
        for (int i = 1; i <= 16; i++)
            site.Sql($"INSERT INTO Projects (ParentID, Name, UserID) VALUES (1, '子{i}', 1)");

        string page1 = site.User.Get("MIS/subProject.aspx?Pid=1");
        Assert.Contains("<span id=\"Allnum\">16</span>", page1);
        Assert.Equal(15, Regex.Matches(page1, "ProjectView.aspx").Count);
        // The last child inserted is listed first, with its creator admin.
        Assert.Matches(">子16</a></td>\\s*<td>admin</td>", page1);
        Assert.DoesNotContain("别人的子", page1);
        // Page 2 holds only 子1; the "<" keeps the check from matching 子10 to 子16.
        Assert.Contains("子1<", site.User.Get("MIS/subProject.aspx?Pid=1&CurrentPage=2"));
    }

    [Fact]
    public void The_add_member_page_opens()
    {
        // The page only has to render its posting form.
        Assert.Contains("<form method=\"post\" action=\"AddMenber.aspx\"", site.User.Get("MIS/Project/AddMenber.aspx"));
    }
}
