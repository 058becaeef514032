/*
 * Exercises the public application form without signing in. Each test reads the form or lookup
 * pages, takes the captcha code from the captcha endpoint, posts a filled form, and then checks
 * the stored ADMISSION row through sqlite3, the .eml files in the mail folder, and the pages that
 * follow. Form builds one complete valid PT1 application, and each case changes only the fields it
 * is about. Every case uses its own ID_NO, so its row can be found in the shared database.
 */
using System.Net;
using Xunit;

// Issue 6: the public admission form (A1-A5) over HTTP, checked in the pages, admission.db and the
// mail pickup folder.
[Collection("app")]
public class AdmissionFormTests
{
    /// <summary>
    /// The same shared fixture as the admin tests, so both classes write to one admission.db.
    /// </summary>
    readonly AppFixture _app;
    public AdmissionFormTests(AppFixture app) { _app = app; }

    static string Db(string sql) => AppFixture.Sql("admission", sql);

    /// <summary>A complete PT1 application (block D01, policy 04, area KV2NT), with changes.</summary>
    static Dictionary<string, string> Form(string idNo, params (string, string)[] changes)
    {
        var f = new Dictionary<string, string>
        {
            ["ADMISSION.FULL_NAME"] = "Nguyễn Văn Đức", ["ADMISSION.DAY_OF_BIRTH"] = "5/9/2006", ["ADMISSION.ID_NO"] = idNo,
            ["ADMISSION.PHONENUMBER"] = "0901234567", ["ADMISSION.EMAIL"] = idNo + "@example.com",
            ["ADMISSION.TRAINING_LEVEL_ID"] = "ĐHCQ", ["ADMISSION.BRANCH_OF_LEARNING_ID"] = "7340101",
            ["ADMISSION.BRANCH_OF_LEARNING"] = "Quản trị kinh doanh", ["ADMISSION.BLOCK_ID"] = "D01",
            ["ADMISSION.ADMISSION_FORM_ID"] = "PT1", ["ADMISSION.POLICY_ID"] = "04", ["ADMISSION.AREA_ID"] = "KV2NT",
            ["LINK"] = "/Admission/getAdmissionSuccess", ["btnSubmit"] = "btnSendAdmission",
        };
        string[] scores = { "8", "7", "9", "6", "8", "7" };
        // Index i maps to subject i / 2 + 1 and term i % 2 + 1. For example, i = 0 is subject 1
        // HK1 = 8 and i = 5 is subject 3 HK2 = 7. The six scores sum to 45, which A1 expects as 45
        // / 6 = 7.5.
        for (int i = 0; i < 6; i++) f[$"ADMISSION.SUBJECT{i / 2 + 1}_SCORE_GRADE12_HK{i % 2 + 1}_STRVAL"] = scores[i];
        // Changes are applied last, so they override the defaults. An empty value keeps the key
        // with "" rather than removing it.
        foreach (var (k, v) in changes) f[k] = v;
        return f;
    }

    /// <summary>Posts the form with the captcha the stand-in handler shows (unless the form sets CAPCHA).</summary>
    static async Task<HttpResponseMessage> Send(HttpClient c, Dictionary<string, string> form)
    {
        // The endpoint's body is taken as the code, and it is fetched with the same client that
        // posts the form.
        string captcha = await c.GetStringAsync("/Captcha/Admission");
        // TryAdd keeps a CAPCHA the case already set, which is how the empty and "wrong" captcha
        // cases get through.
        form.TryAdd("CAPCHA", captcha);
        return await c.PostAsync("/Admission/GetAdmission", new FormUrlEncodedContent(form));
    }

    static async Task<string> Text(HttpResponseMessage r) => WebUtility.HtmlDecode(await r.Content.ReadAsStringAsync());

    /// <summary>
    /// Posts with no body and reads the answer as text. Unwrap flattens the nested task that the
    /// read inside ContinueWith produces.
    /// </summary>
    static Task<string> Lookup(HttpClient c, string url) =>
        c.PostAsync(url, null).ContinueWith(t => t.Result.Content.ReadAsStringAsync()).Unwrap();

    [Fact] // A1
    public async Task Complete_application_is_stored_mailed_and_lands_on_the_success_page()
    {
        var c = _app.Client(redirects: false);
        string page = WebUtility.HtmlDecode(await c.GetStringAsync("/Admission/GetAdmission"));
        Assert.Contains("<option value=\"ĐHCQ\">Đại học chính quy</option>", page);
        Assert.Contains("<option value=\"KV2NT\">", page);
        Assert.Contains("name=\"ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL\"", page);

        var r = await Send(c, Form("A1-001"));
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        // The redirect target is the form's LINK field.
        Assert.Equal("/Admission/getAdmissionSuccess", r.Headers.Location.OriginalString);
        // Status 10, the name without accents, the birth date as yyyyMMdd, subjects in the block's
        // order (TO;VA;AV, though VA and AV come first in the table), 45/6, policy 04 -> 1, KV2NT -> 1.
        Assert.Equal("10|Nguyen Van Duc|20060905|TO|VA|AV|Toán|7.5|1|1|1|1|" + DateTime.Now.ToString("yyyyMMdd"),
            Db("SELECT STATUS, FULL_NAME_NOSIGN, DAY_OF_BIRTH, SUBJECT1_CODE, SUBJECT2_CODE, SUBJECT3_CODE, SUBJECT_EXAM_NAME1, " +
               "TOTAL_SCORE_METHOD1, PRIORITIZE_SCORE, PRIORITIZE_AREA, ADMISSION_ID = ID, PERIOD_ID IS NULL, substr(CREATE_DATE, 1, 8) " +
               "FROM ADMISSION WHERE ID_NO = 'A1-001'"));
        // Any .eml file in the pickup folder addressed to this applicant passes.
        var mails = Directory.GetFiles(Path.Combine(AppFixture.WebRoot, "App_Data", "mail"), "*.eml");
        Assert.Contains(mails, m => File.ReadAllText(m).Contains("To: A1-001@example.com"));

        // The same client is used so the success page finds this application, shown with the birth
        // date as dd/MM/yyyy.
        string success = await Text(await c.GetAsync("/Admission/getAdmissionSuccess"));
        Assert.Contains("Nguyễn Văn Đức", success);
        Assert.Contains("05/09/2006", success);
    }

    [Fact] // A2
    public async Task Lookups_answer_the_branches_of_a_level_the_blocks_of_a_branch_and_one_block()
    {
        var c = _app.Client();
        // The level id is escaped because it holds the non-ASCII "Đ".
        string branches = await Lookup(c, "/Admission/GetListBrandOfLearning/" + Uri.EscapeDataString("ĐHCQ"));
        Assert.Contains("\"VALUE\":\"7340101\"", branches);
        Assert.DoesNotContain("6340404", branches);
        string blocks = await Lookup(c, "/Admission/GetListBlocks/7340101");
        // The block values must come back in exactly this order.
        Assert.Equal(new[] { "A00", "A01", "D01" }, System.Text.Json.JsonDocument.Parse(blocks).RootElement
            .EnumerateArray().Select(b => b.GetProperty("VALUE").GetString()));
        Assert.Contains("\"VALUE_1\":\"TO;VA;AV\"", await Lookup(c, "/Admission/GetBlocksById/D01"));
        // An unknown block answers an empty body.
        Assert.Equal("", await Lookup(c, "/Admission/GetBlocksById/NONE"));
    }

    [Fact] // A3
    public async Task Score_inputs_follow_the_method()
    {
        var c = _app.Client();
        string pt1 = await c.GetStringAsync("/Admission/ViewByTypeAdmission?type=PT1");
        Assert.Contains("SUBJECT3_SCORE_GRADE12_HK2_STRVAL", pt1);
        Assert.DoesNotContain("GRADE11", pt1);
        string pt2 = await c.GetStringAsync("/Admission/ViewByTypeAdmission?type=PT2");
        Assert.Contains("SUBJECT3_SCORE_GRADE11_HK2_STRVAL", pt2);
        Assert.DoesNotContain("GRADE12_HK2", pt2);
    }

    [Fact] // A4
    public async Task Module_partials_answer_get_and_post()
    {
        var c = _app.Client();
        // The action names are spelled as the routes spell them.
        foreach (var (action, link) in new[] { ("menu_adminssion", "/Admission/GetAdmission"), ("menu_admission_success", "/Admission/getAdmissionSuccess") })
        {
            Assert.Contains(link, await c.GetStringAsync("/Admission/" + action));
            var post = await c.PostAsync("/Admission/" + action, AppFixture.Form(("LINK", "x")));
            // Posting LINK "x" still returns the fixed link, so the answer does not come from the
            // posted LINK.
            Assert.Contains(link, await post.Content.ReadAsStringAsync());
        }
    }

    [Fact] // A5
    public async Task Success_page_without_an_application_in_the_session_redirects()
    {
        // A fresh client has no application in its session.
        var r = await _app.Client(redirects: false).GetAsync("/Admission/getAdmissionSuccess");
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        Assert.Equal("/a0-xet-tuyen-truc-tuyen.html", r.Headers.Location.OriginalString);
    }

    [Theory] // A1 rules: each error shows its message and stores nothing.
    [InlineData("ADMISSION.FULL_NAME", "", "Bạn phải nhập họ và tên?")]
    [InlineData("ADMISSION.DAY_OF_BIRTH", "31/2/2006", "Ngày sinh không hợp lệ?")]
    [InlineData("ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL", "10.5", "Điểm trung bình môn thành phần lớn hơn 10?")]
    [InlineData("ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL", "", "Bạn phải nhập điểm môn 3 HK 2 lớp 12?")]
    [InlineData("CAPCHA", "", "Bạn phải nhập mã xác nhận?")]
    [InlineData("CAPCHA", "wrong", "Mã xác nhận không đúng?")]
    public async Task Invalid_application_is_shown_again_with_its_message(string field, string value, string message)
    {
        // Eight hex characters of a new GUID give each case and each run its own ID_NO.
        string idNo = "R-" + Guid.NewGuid().ToString("N")[..8];
        var r = await Send(_app.Client(redirects: false), Form(idNo, (field, value)));
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        string page = await Text(r);
        // The error class must come before the field's name attribute within the same tag.
        Assert.Matches("class=\"input-validation-error\"[^>]* name=\"" + field + "\"", page);
        Assert.Contains("<span class=\"field-validation-error\">" + message + "</span>", page);
        Assert.Equal("0", Db($"SELECT count(*) FROM ADMISSION WHERE ID_NO = '{idNo}'"));
    }

    [Theory] // A1 rules: the method's totals and the priority points.
    [InlineData("PT2", "8", "", "PT2|0|8|0|2|1.5", "01", "KV1")]
    [InlineData("", "", "7", "PT3|0|0|21|1|0", "07", "KV3")]
    [InlineData("", "", "7", "PT3|0|0|21|0|0", "", "KV3")]
    public async Task Totals_follow_the_method_and_points_the_policy_and_area(string method, string profile, string exam, string expected, string policy, string area)
    {
        string idNo = "T-" + Guid.NewGuid().ToString("N")[..8];
        var form = Form(idNo, ("ADMISSION.ADMISSION_FORM_ID", method), ("ADMISSION.POLICY_ID", policy), ("ADMISSION.AREA_ID", area));
        // Removes every score field, including the grade-12 ones, before the method's own fields
        // are set.
        foreach (var k in form.Keys.Where(k => k.EndsWith("_STRVAL")).ToList()) form.Remove(k);
        foreach (var s in new[] { "1", "2", "3" })
        {
            // For the PT3 rows, profile is "", so the transcript fields are posted empty.
            foreach (var t in new[] { "GRADE11_HK1", "GRADE11_HK2", "GRADE12_HK1" }) form[$"ADMISSION.SUBJECT{s}_SCORE_{t}_STRVAL"] = profile;
            form[$"ADMISSION.SUBJECT_EXAM{s}_SCORE_STRVAL"] = exam;
        }
        Assert.Equal(HttpStatusCode.Found, (await Send(_app.Client(redirects: false), form)).StatusCode);
        // For the PT2 row, the transcript scores are all 8 and give TOTAL_SCORE_METHOD2 8, policy
        // 01 gives 2 and KV1 gives 1.5. For the PT3 rows, an empty method is stored as PT3, three
        // exam scores of 7 give 21, policy 07 gives 1 and an empty policy 0, and KV3 gives 0.
        Assert.Equal(expected, Db("SELECT ADMISSION_FORM_ID, TOTAL_SCORE_METHOD1, TOTAL_SCORE_METHOD2, TOTAL_SCORE_EXAM, PRIORITIZE_SCORE, PRIORITIZE_AREA " +
                                  $"FROM ADMISSION WHERE ID_NO = '{idNo}'"));
    }

    [Fact] // A1: a post without the send button redisplays the form with the lists of the choices.
    public async Task Other_post_redisplays_with_cascaded_lists()
    {
        // Any btnSubmit other than the send value redisplays the form instead of saving it.
        var form = Form("C-001", ("btnSubmit", ""), ("ADMISSION.ADMISSION_FORM_ID", "PT2"));
        string page = await Text(await Send(_app.Client(), form));
        Assert.Contains("<option selected=\"selected\" value=\"7340101\">Quản trị kinh doanh</option>", page);
        Assert.Contains("<option selected=\"selected\" value=\"D01\">Khối D01</option>", page);
        Assert.Contains("Toán, Ngữ văn, Tiếng Anh", page);
        Assert.Contains("SUBJECT1_SCORE_GRADE11_HK1_STRVAL", page);
        // No validation message appears even though PT2's grade-11 scores are missing, and no row
        // is stored.
        Assert.DoesNotContain("<span class=\"field-validation-error\">", page);
        Assert.Equal("0", Db("SELECT count(*) FROM ADMISSION WHERE ID_NO = 'C-001'"));
    }
}
