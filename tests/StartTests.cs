/*
 * Smoke tests for the app's entry points: the root redirect to the admin shell, CMS login,
 * attachment upload, and the separate library example program. Each test reaches the site through
 * AppFixture clients, one logged in by CmsLogin and the others anonymous.
 */
using System.Net;
using Xunit;

[Collection("app")]
public class StartTests
{
    readonly AppFixture _app;
    public StartTests(AppFixture app) { _app = app; }

    [Fact] // S1
    public async Task Index_redirects_to_the_admin_shell_which_opens()
    {
        // Redirects are not followed, so the Found status and its Location header can be checked.
        var c = _app.Client(redirects: false);
        var r = await c.GetAsync("/");
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        Assert.Equal("/dwz_jui/index.html", r.Headers.Location.OriginalString);
        var shell = await c.GetStringAsync("/dwz_jui/index.html");
        Assert.Contains("Login_LoginDone", shell);
    }

    [Fact] // C1
    public async Task Login_accepts_a_known_user_and_refuses_wrong_or_empty_input()
    {
        var logged = await _app.CmsLogin();
        // A logged-in client gets the add form instead of the timeout JSON.
        Assert.DoesNotContain("\"301\"", await logged.GetStringAsync("/基金_ItemAdd"));
        var c = _app.Client();
        var wrong = await c.PostAsync("/Login_LoginDone", AppFixture.Form(("account", "tester"), ("password", "bad")));
        Assert.Contains("\"500\"", await wrong.Content.ReadAsStringAsync());
        var empty = await c.PostAsync("/Login_LoginDone", AppFixture.Form(("account", ""), ("password", "")));
        Assert.Contains("\"500\"", await empty.Content.ReadAsStringAsync());
        // Not logged in: a CMS page answers the timeout JSON.
        Assert.Contains("\"301\"", await c.GetStringAsync("/基金_ItemAdd"));
    }

    [Fact] // C2
    public async Task Upload_saves_the_picture_and_refuses_other_files_and_anonymous_callers()
    {
        // Builds a one-byte multipart upload under the given file name.
        MultipartFormDataContent File(string name) => new() { { new ByteArrayContent("x"u8.ToArray()), "file", name } };
        // An anonymous upload answers the timeout JSON.
        Assert.Contains("\"301\"", await (await _app.Client().PostAsync("/Attachment_UploadDone", File("pic.png"))).Content.ReadAsStringAsync());
        var c = await _app.CmsLogin();
        Assert.Contains("UploadDone", await c.GetStringAsync("/Attachment_Upload"));
        var form = new MultipartFormDataContent { { new ByteArrayContent("hello"u8.ToArray()), "file", "pic.png" } };
        var json = await (await c.PostAsync("/Attachment_UploadDone", form)).Content.ReadAsStringAsync();
        var id = System.Text.Json.JsonDocument.Parse(json).RootElement.GetProperty("id").GetString();
        // The upload lands in storage/temp under the returned id, with its content unchanged.
        Assert.Equal("hello", System.IO.File.ReadAllText(Path.Combine(AppFixture.WebRoot, "App_Data", "storage", "temp", id)));
        // File names ending in .aspx or .ashx answer 500, whatever their content.
        foreach (var name in new[] { "evil.aspx", "page.ashx" })
            Assert.Contains("\"500\"", await (await c.PostAsync("/Attachment_UploadDone", File(name))).Content.ReadAsStringAsync());
    }

    [Fact] // L1
    public void Library_example_stores_and_reads_a_record()
    {
        var exe = Path.Combine(AppFixture.Root, "002_CMSWebDBCMS", "example", "bin", "Debug", "net48", "CMSWebDBCMS.Example.exe");
        // Runs the built example under mono with its standard output redirected.
        var psi = new System.Diagnostics.ProcessStartInfo("mono", exe) { RedirectStandardOutput = true };
        using var p = System.Diagnostics.Process.Start(psi);
        // Reading all the output before WaitForExit keeps the child process from blocking on a
        // full output pipe.
        var output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Contains("帳號=demo 姓名=示範帳號", output);
        Assert.Contains("rows named demo: 1", output);
    }
}
