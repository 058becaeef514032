using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// Starts the real web app with start.sh on free loopback ports against fresh databases made
// from the shipped schemas, and gives each test an HttpClient with its own cookie container.
public sealed class AppFixture : IDisposable
{
    public static readonly string Root = FindRoot();
    public static readonly string WebRoot = Path.Combine(Root, "001_CMSWeb", "src", "CMSWeb");
    public readonly string BaseUrl;
    readonly Process _proc;

    public AppFixture()
    {
        foreach (var db in Directory.GetFiles(Path.Combine(WebRoot, "App_Data"), "*.db")) File.Delete(db);
        int port = FreePort(), fcgi = FreePort();
        BaseUrl = "http://127.0.0.1:" + port;
        var psi = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { UseShellExecute = false };
        psi.Environment["PORT"] = port.ToString();
        psi.Environment["FCGI_PORT"] = fcgi.ToString();
        psi.RedirectStandardOutput = psi.RedirectStandardError = true;
        _proc = Process.Start(psi);
        using var c = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        for (int i = 0; i < 120; i++)
        {
            try { if (c.GetAsync(BaseUrl + "/").Result.StatusCode == HttpStatusCode.Found) return; }
            catch (AggregateException) { }
            Thread.Sleep(500);
        }
        throw new Exception("the app did not start");
    }

    public HttpClient Client(bool redirects = true, CookieContainer cookies = null) =>
        new HttpClient(new HttpClientHandler { CookieContainer = cookies ?? new CookieContainer(), AllowAutoRedirect = redirects })
        { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(120) };

    /// <summary>Runs SQL on App_Data/{db}.db with the sqlite3 CLI and returns its output.</summary>
    public static string Sql(string db, string sql)
    {
        var psi = new ProcessStartInfo("sqlite3", new[] { Path.Combine(WebRoot, "App_Data", db + ".db"), sql })
        { RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi);
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        return output.Trim();
    }

    /// <summary>A client logged in to the CMS with a user added for it.</summary>
    public async Task<HttpClient> CmsLogin(CookieContainer cookies = null)
    {
        Sql("cms", "INSERT INTO [User](Account,Password,Name) SELECT 'tester','pw','T' WHERE NOT EXISTS (SELECT 1 FROM [User] WHERE Account='tester');");
        var c = Client(cookies: cookies);
        var r = await c.PostAsync("/Login_LoginDone", Form(("account", "tester"), ("password", "pw")));
        Assert.Contains("\"200\"", await r.Content.ReadAsStringAsync());
        return c;
    }

    /// <summary>The anti-forgery token of t's list page (which must show a row); its cookie stays in c.</summary>
    public static async Task<string> Token(HttpClient c, string t) =>
        Regex.Match(await c.GetStringAsync("/" + t + "_Table?pageNum=-1"), "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>Posts t's delete of id with the token of its list page, as the list's Delete button does.</summary>
    public static async Task<string> Delete(HttpClient c, string t, string id, string token = null)
    {
        token ??= await Token(c, t);
        var r = await c.PostAsync("/" + t + "_ItemDeleteDone", Form(("__RequestVerificationToken", token), (t + "_ID", id)));
        return await r.Content.ReadAsStringAsync();
    }

    /// <summary>A client whose CMS session has ended but that keeps the anti-forgery cookie and token
    /// of t's list page (which must show a row), as a list left open past the timeout.</summary>
    public async Task<(HttpClient, string)> EndedSession(string t)
    {
        var jar = new CookieContainer();
        string token = await Token(await CmsLogin(jar), t);
        var left = new CookieContainer();
        foreach (Cookie k in jar.GetCookies(new Uri(BaseUrl)))
            if (k.Name.StartsWith("__RequestVerificationToken")) left.Add(k);
        return (Client(cookies: left), token);
    }

    public static FormUrlEncodedContent Form(params (string, string)[] fields) =>
        new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    public void Dispose()
    {
        try { _proc.Kill(true); } catch (InvalidOperationException) { }
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    static string FindRoot()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(d.FullName, "start.sh"))) d = d.Parent;
        return d.FullName;
    }
}

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture> { }
