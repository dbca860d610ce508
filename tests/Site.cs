/*
 * Starts the site under test once for the xUnit collection "site" and gives tests a signed-in
 * browser and direct SQL access. Site copies src into a temporary folder, leaving out database
 * files and UploadFiles. It then picks a free port and runs stubs/start.sh with ROOT and PORT. It
 * polls the login page until the server answers, then signs in as admin. Sql runs sqlite3 on the
 * copy's App_Data/project.db. Browser keeps cookies and follows redirects, and it sends a page's
 * hidden fields back with each post. Dispose stops the server and deletes the copy.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The site, started by stubs/start.sh on a port of its own, from a copy of src/ with a fresh database.</summary>
public sealed class Site : IDisposable
{
    /// <summary>
    /// Each fixture gets its own temporary folder.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
    public readonly string BaseUrl;
    public readonly Browser User;
    private readonly Process server;

    public Site()
    {
        string repo = AppContext.BaseDirectory;
        // Walks up from the test binaries' folder to the folder that holds ZoomLa.csproj.
        while (!File.Exists(Path.Combine(repo, "ZoomLa.csproj")))
            repo = Path.GetDirectoryName(repo);
        Copy(Path.Combine(repo, "src"), Root);
        // Port 0 lets the operating system choose a free port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The listener is stopped so that the server can bind the same port.
        listener.Stop();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        // Output is redirected and read asynchronously below, so a full pipe cannot stall the
        // server.
        var start = new ProcessStartInfo("bash", Path.Combine(repo, "stubs", "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["ROOT"] = Root;
        start.Environment["PORT"] = port.ToString();
        server = Process.Start(start);
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        User = new Browser(BaseUrl);
        // Retries up to 600 times, 200 ms apart (about two minutes), while the server is still
        // running; after that, or once it exits, the error propagates.
        for (int i = 0; ; i++)
        {
            try { User.Get("User/Login.aspx"); break; }
            catch (Exception) when (i < 600 && !server.HasExited) { Thread.Sleep(200); }
        }
        // The sign-in cookie stays in User for every test in the collection.
        User.SignIn("admin", "admin");
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        // Database files are skipped, so the copy does not reuse the source's data.
        foreach (string file in Directory.GetFiles(from))
            if (!file.EndsWith(".db"))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        // UploadFiles is skipped, so uploads start out absent.
        foreach (string dir in Directory.GetDirectories(from))
            if (Path.GetFileName(dir) != "UploadFiles")
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    /// <summary>Runs SQL on the site's database; returns the rows, columns split by '|'.</summary>
    public string Sql(string sql)
    {
        // The SQL is passed as a separate argument, so no shell quoting is involved; sqlite3
        // separates columns with "|" and rows with newlines.
        var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(Root, "App_Data", "project.db"), sql }) { RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd().Trim();
        // Output is read before waiting, so a full pipe cannot deadlock the wait.
        p.WaitForExit();
        return output;
    }

    /// <summary>Empties the tables but for the user to sign in with.</summary>
    public void Reset() => Sql("DELETE FROM Projects; DELETE FROM MisInfo; DELETE FROM Users WHERE UserName<>'admin';");

    public void Dispose()
    {
        // Kills the process that was started, which runs start.sh, then waits for it to end before
        // deleting the copied site.
        Process.Start("kill", server.Id.ToString()).WaitForExit();
        server.WaitForExit();
        Directory.Delete(Root, true);
    }
}

/// <summary>
/// Every class marked [Collection("site")] shares one Site, and xUnit runs the tests of one
/// collection one at a time.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>A browser's side: cookies, redirects, and forms posted with their hidden fields.</summary>
public sealed class Browser
{
    private readonly HttpClient client;

    public Browser(string baseUrl)
    {
        // The cookie container keeps the sign-in cookie, redirects are followed by default, and
        // the long timeout allows slow first page loads.
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromMinutes(5) };
    }

    /// <summary>
    /// The path and query of the last response, after any redirects.
    /// </summary>
    public string Url { get; private set; }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    /// <summary>Posts the form of page html back to path, with its hidden fields and the given fields.</summary>
    public string Post(string path, string html, Dictionary<string, string> fields, string fileName = null, byte[] file = null)
    {
        var form = new MultipartFormDataContent();
        // Hidden inputs are matched only when type="hidden" comes first and attributes use double
        // quotes.
        foreach (Match m in Regex.Matches(html, "<input type=\"hidden\"[^>]*>"))
        {
            string name = Regex.Match(m.Value, "name=\"([^\"]+)\"").Groups[1].Value;
            // A hidden field that the caller also supplies is sent once, with the caller's value.
            if (!fields.ContainsKey(name))
                form.Add(new StringContent(WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value)), name);
        }
        foreach (var field in fields)
            form.Add(new StringContent(field.Value), field.Key);
        if (file != null)
            form.Add(new ByteArrayContent(file), "Files", fileName);
        return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = form });
    }

    /// <summary>Clicks the LinkButton that follows text in page html.</summary>
    public string Click(string path, string html, string text)
    {
        // Finds the first __doPostBack after text, where &#39; is the encoded quote, and takes its
        // target control name.
        string target = Regex.Match(html, Regex.Escape(text) + "[\\s\\S]*?__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value;
        // Posting __EVENTTARGET makes the page raise that LinkButton's click on the server.
        return Post(path, html, new Dictionary<string, string> { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = "" });
    }

    public string SignIn(string name, string password)
    {
        // Always posts with the Project.aspx ReturnUrl, so a successful sign-in ends on that page.
        string path = "User/Login.aspx?ReturnUrl=%2fMIS%2fProject.aspx";
        return Post(path, Get(path), new Dictionary<string, string> { ["TxtUserName"] = name, ["TxtPassword"] = password, ["BtnLogin"] = "登录" });
    }

    private string Send(HttpRequestMessage request)
    {
        HttpResponseMessage response = client.Send(request);
        // After redirects, RequestMessage is the last request sent, so Url shows where the browser
        // ended up.
        Url = response.RequestMessage.RequestUri.PathAndQuery;
        string html = response.Content.ReadAsStringAsync().Result;
        // Any status outside 2xx fails the test, with the body as its message.
        Assert.True(response.IsSuccessStatusCode, html);
        return html;
    }
}
