/*
 * Drives the running admin screens over HTTP as signed-in users, then checks the answers in the
 * HTML, in the .xls and PDF downloads, and in the admission database read through sqlite3. The
 * helpers seed users, periods and applications straight into the database with SQL. Each test then
 * posts the screens' forms and compares the page text with the rows' new state. Across the tests
 * an application's STATUS moves forward: check takes 10 to 20, saving the admission date takes 20
 * to 30, and printing takes 30 to 40. Every test shares one app and one database, so each one
 * picks its own period ids and applicant names.
 */
using System.Net;
using NPOI.HSSF.UserModel;
using UglyToad.PdfPig;
using Xunit;

// Issue 7: the admission admin screens (M1-M4, P1) over HTTP, checked in the pages, the .xls and
// PDF answers and admission.db. Periods lie in far years (none covers today, which the public
// form would take) and each test uses its own years and names.
[Collection("app")]
public class AdmissionAdminTests
{
    /// <summary>
    /// The fixture is shared by the whole "app" collection, so rows left by other tests stay in the
    /// same database.
    /// </summary>
    readonly AppFixture _app;
    public AdmissionAdminTests(AppFixture app) { _app = app; }

    /// <summary>
    /// Returns sqlite3's trimmed text output. When a query selects several columns, sqlite3's
    /// default list mode joins them with "|", which is what the multi-column asserts below expect.
    /// </summary>
    static string Db(string sql) => AppFixture.Sql("admission", sql);

    /// <summary>A client signed in as a user holding the roles (not following redirects).</summary>
    async Task<HttpClient> SignIn(string user = "admin7", string roles = "1001,1002,1003,1004")
    {
        // INSERT OR REPLACE lets SignIn be called again for the same user with different roles
        // without a key clash. The latest call sets the roles that take effect.
        Db($"INSERT OR REPLACE INTO USERS (USER_ID, PASSWORD, ROLES) VALUES ('{user}', 'pw7', '{roles}')");
        // Redirects are off so the login's 302 can be asserted, and so a refused screen shows up
        // as Found rather than as the login page.
        var c = _app.Client(redirects: false);
        var r = await c.PostAsync("/Account/Login", AppFixture.Form(("userName", user), ("password", "pw7")));
        // A good login answers 302 Found, and the client's own cookie container keeps the sign-in
        // for the later requests.
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        return c;
    }

    /// <summary>
    /// Decodes HTML entities so the Vietnamese messages and quoted attributes can be compared as
    /// plain text.
    /// </summary>
    static async Task<string> Text(HttpResponseMessage r) => WebUtility.HtmlDecode(await r.Content.ReadAsStringAsync());
    static async Task<string> Post(HttpClient c, string url, params (string, string)[] f) => await Text(await c.PostAsync(url, AppFixture.Form(f)));

    /// <summary>A period added straight to the database; answers its PERIOD_ID.</summary>
    static string Period(int periodId, string from, string to)
    {
        // Every seeded period gets STATUS 10 and the name "P" plus its id, with dates as yyyyMMdd
        // strings. The PERIOD_ID it returns is the value the screens take in form fields and in
        // Delete URLs.
        Db($"INSERT INTO ADMISSION_PERIOD (PERIOD_ID, PERIOD_NAME, TIME_FROM, TIME_TO, STATUS) VALUES ({periodId}, 'P{periodId}', '{from}', '{to}', 10)");
        return periodId.ToString();
    }

    /// <summary>An application added straight to the database; answers its ID.</summary>
    static string Application(string name, string periodId, int status, string level = "CĐCQ") =>
        Db($"INSERT INTO ADMISSION (ADMISSION_ID, PERIOD_ID, STATUS, FULL_NAME, TRAINING_LEVEL_ID, CREATE_DATE, ADMISSION_FORM_ID, " +
           $"SUBJECT1_NAME, SUBJECT2_NAME, SUBJECT3_NAME, SUBJECT1_SCORE_GRADE12_HK1, SUBJECT1_SCORE_GRADE12_HK2) VALUES " +
           $"(0, {periodId}, {status}, '{name}', '{level}', '20910101120000', 'PT1', 'Toán', 'Vật lý', 'Hóa học', 7, 8); SELECT last_insert_rowid();");

    /// <summary>
    /// Answers "" when the row no longer exists, which the delete test relies on.
    /// </summary>
    static string Status(string id) => Db($"SELECT STATUS FROM ADMISSION WHERE ID = {id}");

    [Fact] // rule: sign-in and roles
    public async Task Unsigned_or_unentitled_requests_go_to_the_login_form()
    {
        var anon = _app.Client(redirects: false);
        foreach (string url in new[] { "/AdmissionManage/Index", "/AdmissionManage/InputInfo", "/AdmissionManage/ListPrintAdmission",
                                       "/AdmissionPeriod/Index", "/AdmissionPeriod/Insert" })
        {
            var r = await anon.GetAsync(url);
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            // The Location header carries a percent-encoded ReturnUrl, so it is unescaped before
            // it is compared.
            Assert.Equal("/Account/Login?ReturnUrl=" + url, Uri.UnescapeDataString(r.Headers.Location.OriginalString));
        }
        // The user exists, so both failed logins below fail on the password alone, a wrong one and
        // an empty one, and give the same message.
        Db("INSERT OR REPLACE INTO USERS (USER_ID, PASSWORD, ROLES) VALUES ('wrong7', 'pw7', '1001')");
        string wrong = await Post(anon, "/Account/Login", ("userName", "wrong7"), ("password", "bad"));
        Assert.Contains("Sai tên đăng nhập hoặc mật khẩu", wrong);
        string empty = await Post(anon, "/Account/Login", ("userName", "wrong7"), ("password", ""));
        Assert.Contains("Sai tên đăng nhập hoặc mật khẩu", empty);

        // A user with the period role only: the period screen opens, the applications list does not.
        var periods = await SignIn("periods7", "1004");
        Assert.Equal(HttpStatusCode.OK, (await periods.GetAsync("/AdmissionPeriod/Index")).StatusCode);
        Assert.Equal(HttpStatusCode.Found, (await periods.GetAsync("/AdmissionManage/Index")).StatusCode);

        // Deleting a period takes the period role; printing notices goes through the print screen only.
        string kept = Period(7701, "20900101", "20900331");
        // The anonymous client is redirected, and the count check shows the period was not
        // deleted.
        Assert.Equal(HttpStatusCode.Found, (await anon.PostAsync("/AdmissionPeriod/Delete/" + kept, null)).StatusCode);
        Assert.Equal("1", Db("SELECT COUNT(*) FROM ADMISSION_PERIOD WHERE PERIOD_ID = " + kept));
        string notice = Application("Không Quyền", kept, 30);
        // Posting straight to ExportPdf with only role 1004 gives no PDF. The status stays 30,
        // whereas a real print moves it to 40, as the print test shows. ContentType is read
        // null-safely because a redirect may carry no body type.
        var direct = await periods.PostAsync("/AdmissionManage/ExportPdf", AppFixture.Form(("slprint", notice)));
        Assert.NotEqual("application/pdf", direct.Content.Headers.ContentType?.MediaType);
        Assert.Equal("30", Status(notice));
    }

    [Fact] // M1
    public async Task Home_menu_lists_the_screens_of_the_users_roles()
    {
        string menu = await Text(await (await SignIn()).GetAsync("/AdmissionManage/Home"));
        foreach (string link in new[] { "/AdmissionManage/Index", "/AdmissionManage/InputInfo", "/AdmissionManage/ListPrintAdmission", "/AdmissionPeriod/Index" })
            Assert.Contains("href=\"" + link + "\"", menu);
        // Because SignIn replaces the user row, this works whichever test created periods7 first.
        string limited = await Text(await (await SignIn("periods7", "1004")).GetAsync("/AdmissionManage/Home"));
        Assert.Contains("href=\"/AdmissionPeriod/Index\"", limited);
        Assert.DoesNotContain("href=\"/AdmissionManage/Index\"", limited);
    }

    [Fact] // M2
    public async Task Index_filters_by_period_and_status_and_exports_the_matching_rows()
    {
        var c = await SignIn();
        string p = Period(7101, "20950101", "20950331"), q = Period(7102, "20950401", "20950630");
        string a = Application("Export An", p, 10), b = Application("Export Bình", p, 20);
        Application("Export Cường", q, 10);

        // Period p holds An and Bình, and period q holds Cường, so the period filter alone must
        // drop Cường.
        string page = await Post(c, "/AdmissionManage/Index", ("SEARCH_PERIOD", p));
        Assert.Contains("Export An", page);
        Assert.Contains("Export Bình", page);
        Assert.DoesNotContain("Export Cường", page);
        string passed = await Post(c, "/AdmissionManage/Index", ("SEARCH_PERIOD", p), ("SEARCH_STATUS", "20"));
        Assert.Contains("Export Bình", passed);
        Assert.DoesNotContain("Export An", passed);

        // The button value "export" turns the same search into an .xls download instead of a page.
        var r = await c.PostAsync("/AdmissionManage/Index", AppFixture.Form(("SEARCH_PERIOD", p), ("btnSubmit", "export")));
        Assert.Equal("application/xls", r.Content.Headers.ContentType.MediaType);
        var sheet = new HSSFWorkbook(await r.Content.ReadAsStreamAsync()).GetSheetAt(0);
        // Row 0 is the header. LastRowNum is the zero-based index of the last row, so two data
        // rows give Range(1, 2), which covers rows 1 and 2.
        var rows = Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i)).ToList();
        // The names in column 2 are sorted before comparing, because the export order is not
        // asserted.
        Assert.Equal(new[] { "Export An", "Export Bình" }, rows.Select(x => x.GetCell(2).StringCellValue).OrderBy(n => n));
        Assert.Equal(20, rows.Single(x => x.GetCell(2).StringCellValue == "Export Bình").GetCell(11).NumericCellValue);
        // Column 12 shows CREATE_DATE "20910101120000" as 01/01/2091. Both rows share that date,
        // so rows[0] works whichever row comes first.
        Assert.Equal("01/01/2091", rows[0].GetCell(12).StringCellValue);
    }

    [Fact] // rule: delete and check touch status 10 only
    public async Task Delete_and_check_change_only_new_applications_and_name_the_others()
    {
        var c = await SignIn();
        string p = Period(7201, "20960101", "20960331");
        string fresh = Application("Check Mới", p, 10), done = Application("Check Cũ", p, 30);

        // Repeating listSelected posts several ids. The check moves the status-10 row to 20 and
        // leaves the status-30 row alone, with a message for it.
        string check = await Post(c, "/AdmissionManage/Index", ("SEARCH_PERIOD", p), ("btnSubmit", "check"), ("listSelected", fresh), ("listSelected", done));
        Assert.Contains("Đã xét tuyển xong", check);
        Assert.Contains("Bạn đã có hồ sơ.", check);
        Assert.Equal("20", Status(fresh));
        Assert.Equal("30", Status(done));

        string other = Application("Delete Mới", p, 10);
        // Here fresh is already at 20, so the delete removes only the status-10 row and refuses
        // the other.
        string delete = await Post(c, "/AdmissionManage/Index", ("SEARCH_PERIOD", p), ("btnSubmit", "delete"), ("listSelected", other), ("listSelected", fresh));
        Assert.Contains("Xóa hồ sơ thành công", delete);
        Assert.Contains("Không thể xóa hồ sơ này", delete);
        Assert.Equal("", Status(other));
        Assert.Equal("20", Status(fresh));
    }

    [Fact] // rule: paging of the lists
    public async Task Applications_list_pages_by_25()
    {
        var c = await SignIn();
        string p = Period(7301, "20970101", "20970331");
        // Seeds 26 rows in one sqlite3 call. CREATE_DATE is "2091" plus the two-digit index, so
        // "Page 1" ("209101") sorts oldest and "Page 26" ("209126") newest.
        Db(string.Join(" ", Enumerable.Range(1, 26).Select(i => $"INSERT INTO ADMISSION (PERIOD_ID, STATUS, FULL_NAME, CREATE_DATE) VALUES ({p}, 10, 'Page {i}', '2091{i:00}');")));
        string first = await Post(c, "/AdmissionManage/Index", ("SEARCH_PERIOD", p));
        // Splitting on the checkbox name gives n + 1 pieces for n occurrences. The 25 here is the
        // page size.
        Assert.Equal(25, first.Split("name=\"listSelected\"").Length - 1);
        Assert.Contains("Tổng số hồ sơ: 26", first);
        Assert.Contains("name=\"CURRENT_PAGE\" value=\"2\"", first);
        string second = await Post(c, "/AdmissionManage/Index", ("SEARCH_PERIOD", p), ("CURRENT_PAGE", "2"));
        Assert.Equal(1, second.Split("name=\"listSelected\"").Length - 1);
        // The trailing "<" keeps the match off "Page 10" to "Page 19", so only the oldest row,
        // "Page 1", can satisfy it.
        Assert.Contains("Page 1<", second); // newest first: the oldest is alone on page 2
    }

    [Fact] // M3
    public async Task InputInfo_moves_applications_and_saves_date_and_tuition()
    {
        var c = await SignIn();
        string p = Period(7401, "20980101", "20980331");
        string x = Application("Input Xuân", p, 20), y = Application("Input Yến", p, 20);

        // ">" adds the listSelected ids to the posted listCurrent, so both x and y come back as
        // current and x is no longer offered as selectable.
        string moved = await Post(c, "/AdmissionManage/InputInfo", ("btnSubmit", ">"), ("SEARCH_TRAINING_LEVEL", "CĐCQ"), ("listSelected", x), ("listCurrent", y));
        Assert.Contains($"name=\"listCurrent\" value=\"{x}\"", moved);
        Assert.Contains($"name=\"listCurrent\" value=\"{y}\"", moved);
        Assert.DoesNotContain($"name=\"listSelected\" value=\"{x}\"", moved);
        // "<" takes the listDelete ids out of listCurrent and offers them again as listSelected.
        string back = await Post(c, "/AdmissionManage/InputInfo", ("btnSubmit", "<"), ("listCurrent", x), ("listCurrent", y), ("listDelete", y));
        Assert.DoesNotContain($"name=\"listCurrent\" value=\"{y}\"", back);
        Assert.Contains($"name=\"listSelected\" value=\"{y}\"", back);

        // Without a date nothing is saved.
        string missing = await Post(c, "/AdmissionManage/InputInfo", ("btnSubmit", "save"), ("listCurrent", x));
        Assert.Contains("Vui lòng nhập ngày xét tuyển", missing);
        // The refused save leaves x at 20.
        Assert.Equal("20", Status(x));

        // The date is entered as dd/MM/yyyy and the tuitions with dot thousands separators. Both
        // are stored without formatting: 20980901 and 4500000.
        var r = await c.PostAsync("/AdmissionManage/InputInfo", AppFixture.Form(("btnSubmit", "save"), ("listCurrent", x), ("ADMISSION_DATE", "01/09/2098"),
            ("TUITION_ECONOMIC", "4.500.000"), ("TUITION_IT", "5.000.000"), ("TUITION_NURSING", "5.500.000"), ("TUITION_TECHNOLOGY", "6.000.000")));
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        Assert.Equal("/AdmissionManage/ListPrintAdmission?from=999", r.Headers.Location.OriginalString);
        // Only x was current, so only x reaches 30 with the date and tuitions, and y stays at 20.
        Assert.Equal("30|20980901|4500000|5000000|5500000|6000000",
            Db($"SELECT STATUS, ADMISSION_DATE, TUITION_ECONOMIC, TUITION_IT, TUITION_NURSING, TUITION_TECHNOLOGY FROM ADMISSION WHERE ID = {x}"));
        Assert.Equal("20", Status(y));
    }

    [Fact] // M4
    public async Task Print_answers_one_notice_page_per_application_and_marks_them_printed()
    {
        var c = await SignIn();
        string p = Period(7501, "20990101", "20990331");
        string a = Application("In Cao Đẳng", p, 30), b = Application("In Trung Cấp", p, 30, "TCCN");
        // The admission date and TUITION_IT are set because the notice pages print them.
        Db($"UPDATE ADMISSION SET ADMISSION_DATE = '20990901', TUITION_IT = 5000000 WHERE ID IN ({a}, {b})");

        string list = await Post(c, "/AdmissionManage/ListPrintAdmission", ("SEARCH_PERIOD", p));
        Assert.Contains($"name=\"slprint\" value=\"{a}\"", list);
        // Pressing print with nothing ticked and no printAll gives a message and changes no
        // status.
        string none = await Post(c, "/AdmissionManage/ListPrintAdmission", ("SEARCH_PERIOD", p), ("btnSubmit", "print"));
        Assert.Contains("Vui lòng tra cứu kết quả xét tuyển để kiểm tra", none);
        Assert.Equal("30", Status(a));

        // Two slprint values give a two-page PDF, one notice per application, in either order.
        var r = await c.PostAsync("/AdmissionManage/ListPrintAdmission", AppFixture.Form(("btnSubmit", "print"), ("slprint", a), ("slprint", b)));
        Assert.Equal("application/pdf", r.Content.Headers.ContentType.MediaType);
        using var pdf = PdfDocument.Open(await r.Content.ReadAsByteArrayAsync());
        var pages = pdf.GetPages().Select(pg => pg.Text).ToList();
        Assert.Equal(2, pages.Count);
        // "7.50" agrees with the mean of the subject-1 scores 7 and 8 that Application stores. The
        // tuition 5000000 is shown as 5.000.000.
        Assert.Contains(pages, t => t.Contains("In Cao Đẳng") && t.Contains("Hệ Cao đẳng chính quy") && t.Contains("7.50") && t.Contains("5.000.000"));
        // The TCCN application gets its own level text, and its date 20990901 appears as
        // 01/09/2099.
        Assert.Contains(pages, t => t.Contains("In Trung Cấp") && t.Contains("Hệ Trung cấp chuyên nghiệp") && t.Contains("01/09/2099"));
        Assert.Equal("40", Status(a));
        Assert.Equal("40", Status(b));

        // Print-all prints what the list shows: the period and status on the screen narrow it.
        string d = Application("In Tất Cả", p, 30), e = Application("Chưa Xét", p, 10);
        Db($"UPDATE ADMISSION SET ADMISSION_DATE = '20990901' WHERE ID IN ({d}, {e})");
        // With printAll, the screen's filters choose the rows. Status 30 in period p leaves only
        // d, because a and b are already 40 and e is 10.
        r = await c.PostAsync("/AdmissionManage/ListPrintAdmission", AppFixture.Form(("btnSubmit", "print"), ("printAll", "on"), ("SEARCH_PERIOD", p), ("SEARCH_STATUS", "30")));
        Assert.Equal("application/pdf", r.Content.Headers.ContentType.MediaType);
        Assert.Equal("40", Status(d));
        Assert.Equal("10", Status(e));
    }

    [Fact] // P1
    public async Task Periods_are_listed_inserted_updated_and_deleted()
    {
        var c = await SignIn();
        // The period fields are posted under the ADMISSION_PERIOD. prefix, with dates as
        // dd/MM/yyyy.
        var r = await c.PostAsync("/AdmissionPeriod/Insert", AppFixture.Form(("ADMISSION_PERIOD.PERIOD_NAME", "Đợt 2093/1"),
            ("ADMISSION_PERIOD.TIME_FROM", "01/01/2093"), ("ADMISSION_PERIOD.TIME_TO", "31/03/2093")));
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        await c.PostAsync("/AdmissionPeriod/Insert", AppFixture.Form(("ADMISSION_PERIOD.PERIOD_NAME", "Đợt 2093/2"),
            ("ADMISSION_PERIOD.TIME_FROM", "01/04/2093"), ("ADMISSION_PERIOD.TIME_TO", "30/06/2093")));
        string id = Db("SELECT ID FROM ADMISSION_PERIOD WHERE PERIOD_NAME = 'Đợt 2093/1'");
        // For a period made through the screen, PERIOD_ID equals ID, the dates are stored as
        // yyyyMMdd, and STATUS is 10.
        Assert.Equal(id + "|20930101|20930331|10", Db("SELECT PERIOD_ID, TIME_FROM, TIME_TO, STATUS FROM ADMISSION_PERIOD WHERE ID = " + id));

        string list = await Text(await c.GetAsync("/AdmissionPeriod/Index"));
        Assert.Contains("Đợt 2093/1", list);
        Assert.Contains("Đợt 2093/2", list);

        string form = await Text(await c.GetAsync("/AdmissionPeriod/Update/" + id));
        Assert.Contains("value=\"01/01/2093\"", form);
        // The update post also sends ID, PERIOD_ID and STATUS, as the edit form does.
        string updated = await Post(c, "/AdmissionPeriod/Update/" + id, ("ADMISSION_PERIOD.ID", id), ("ADMISSION_PERIOD.PERIOD_ID", id),
            ("ADMISSION_PERIOD.STATUS", "10"), ("ADMISSION_PERIOD.PERIOD_NAME", "Đợt 2093 sửa"),
            ("ADMISSION_PERIOD.TIME_FROM", "01/01/2093"), ("ADMISSION_PERIOD.TIME_TO", "15/03/2093"));
        Assert.Contains("Cập nhật thành công", updated);
        // TIME_TO changes to 20930315 while PERIOD_ID stays equal to ID.
        Assert.Equal("Đợt 2093 sửa|20930315|" + id, Db("SELECT PERIOD_NAME, TIME_TO, PERIOD_ID FROM ADMISSION_PERIOD WHERE ID = " + id));

        string other = Db("SELECT PERIOD_ID FROM ADMISSION_PERIOD WHERE PERIOD_NAME = 'Đợt 2093/2'");
        // The list fetched before the update already holds the Delete button, whose formaction
        // targets the PERIOD_ID.
        Assert.Contains($"formaction=\"/AdmissionPeriod/Delete/{other}\"", list);
        r = await c.PostAsync("/AdmissionPeriod/Delete/" + other, null);
        Assert.Equal(HttpStatusCode.Found, r.StatusCode);
        // After the delete's redirect, the success message shows on the next list page.
        Assert.Contains("Xóa thành công", await Text(await c.GetAsync("/AdmissionPeriod/Index")));
        Assert.Equal("0", Db("SELECT COUNT(*) FROM ADMISSION_PERIOD WHERE PERIOD_NAME = 'Đợt 2093/2'"));
    }

    [Fact] // rule: period dates and deletion
    public async Task Periods_refuse_reversed_or_overlapping_dates_and_deleting_with_applications()
    {
        var c = await SignIn();
        // The two seeded periods cover January to March and April to June 2094, back to back.
        string p = Period(7601, "20940101", "20940331"), q = Period(7602, "20940401", "20940630");
        // A start date equal to the end date is refused with the date-order message.
        string reversed = await Post(c, "/AdmissionPeriod/Insert", ("ADMISSION_PERIOD.PERIOD_NAME", "Ngược"),
            ("ADMISSION_PERIOD.TIME_FROM", "01/08/2094"), ("ADMISSION_PERIOD.TIME_TO", "01/08/2094"));
        Assert.Contains("Ngày bắt đầu nhỏ hơn hoặc bằng ngày kết thúc", reversed);
        // 15/03 to 15/04 reaches into both periods, so it is refused as existing.
        string overlap = await Post(c, "/AdmissionPeriod/Insert", ("ADMISSION_PERIOD.PERIOD_NAME", "Chồng"),
            ("ADMISSION_PERIOD.TIME_FROM", "15/03/2094"), ("ADMISSION_PERIOD.TIME_TO", "15/04/2094"));
        Assert.Contains("Đợt xét tuyển này đã tồn tại", overlap);
        Assert.Equal("0", Db("SELECT COUNT(*) FROM ADMISSION_PERIOD WHERE PERIOD_NAME IN ('Ngược', 'Chồng')"));

        // An update may keep its own dates but not reach into another period.
        string pid = Db("SELECT ID FROM ADMISSION_PERIOD WHERE PERIOD_ID = " + p);
        (string, string)[] Update(string to) => new[] { ("ADMISSION_PERIOD.ID", pid), ("ADMISSION_PERIOD.PERIOD_ID", p), ("ADMISSION_PERIOD.STATUS", "10"),
            ("ADMISSION_PERIOD.PERIOD_NAME", "P7601"), ("ADMISSION_PERIOD.TIME_FROM", "01/01/2094"), ("ADMISSION_PERIOD.TIME_TO", to) };
        // An update that keeps the period within its own range is accepted, so the overlap check
        // leaves the period itself out.
        Assert.Contains("Cập nhật thành công", await Post(c, "/AdmissionPeriod/Update/" + pid, Update("31/03/2094")));
        // Extending the end to 10/04 reaches into 7602 and is refused, and the stored TIME_TO
        // stays 20940331.
        Assert.Contains("Đợt xét tuyển này đã tồn tại", await Post(c, "/AdmissionPeriod/Update/" + pid, Update("10/04/2094")));
        Assert.Equal("20940331", Db("SELECT TIME_TO FROM ADMISSION_PERIOD WHERE ID = " + pid));

        Application("Giữ đợt", q, 10);
        // A period that holds an application is not deleted. The refusal message appears on the
        // next list page and the row remains.
        await c.PostAsync("/AdmissionPeriod/Delete/" + q, null);
        Assert.Contains("Dữ liệu đã tồn tại, vui lòng chọn Đợt xét tuyển khác", await Text(await c.GetAsync("/AdmissionPeriod/Index")));
        Assert.Equal("1", Db("SELECT COUNT(*) FROM ADMISSION_PERIOD WHERE PERIOD_ID = " + q));
    }
}
