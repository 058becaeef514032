/*
 * Drives the CMS pages for the fund table, its fund-group link table and its keyword table over
 * HTTP, then checks each result twice: in the returned page or JSON, and directly in the cms
 * database through raw SQL. A logged-in client comes from the shared AppFixture, and every test
 * seeds its own rows with distinct codes or group numbers. All tests in the "app" collection share
 * one database and none clears it, so each test filters the list down to its own rows. List checks
 * count rendered records through Rows, and write checks read the stored columns back with Q.
 */
using System.Text.RegularExpressions;
using Xunit;

// Issue 3: the CMS tables 基金, 基金_基金組合, 基金_關鍵字組合 (list, search form, add, edit, delete)
// through the shared view templates.
[Collection("app")]
public class FundTablesTests
{
    readonly AppFixture _app;
    public FundTablesTests(AppFixture app) { _app = app; }

    /// <summary>
    /// Posts the fields as a form and returns the body text. The tests look for the quoted status
    /// ("200", "500", "301") inside that JSON, not at the HTTP status code.
    /// </summary>
    static async Task<string> Post(HttpClient c, string path, params (string, string)[] fields) =>
        await (await c.PostAsync(path, AppFixture.Form(fields))).Content.ReadAsStringAsync();

    /// <summary>
    /// Counts the records a list rendered by the "_ItemUpdate?" edit links on its rows. For
    /// example, a list filtered to two new funds gives 2.
    /// </summary>
    static int Rows(string page) => Regex.Matches(page, "_ItemUpdate\\?").Count;

    /// <summary>
    /// Runs SQL against the cms database and returns the result as text. That is why counts are
    /// compared with strings such as "2", and why new ids are read back through last_insert_rowid()
    /// in the same call.
    /// </summary>
    static string Q(string sql) => AppFixture.Sql("cms", sql);

    // ---- one test per job ----

    [Fact]
    public async Task Fund_add_form_and_two_adds_show_in_the_list_and_the_database()
    {
        var c = await _app.CmsLogin();
        // Checks the form wiring first: the add page must post to the same ItemAddDone route that
        // the loop below calls directly.
        Assert.Contains("action=\"/基金_ItemAddDone\"", await c.GetStringAsync("/基金_ItemAdd"));
        foreach (var code in new[] { "ADD-A", "ADD-B" })
            Assert.Contains("\"200\"", await Post(c, "/基金_ItemAddDone", ("FundCode", code), ("IsReady", "1"), ("DelRmk", "0")));
        Assert.Equal("2", Q("SELECT COUNT(*) FROM [基金] WHERE FundCode LIKE 'ADD-%'"));
        // The partial code "ADD-" finds both added funds, so the FundCode filter matches part of
        // the code.
        Assert.Equal(2, Rows(await c.GetStringAsync("/基金_Table?FundCode=ADD-")));
    }

    [Fact]
    public async Task Fund_list_and_its_search_form_open()
    {
        var c = await _app.CmsLogin();
        Assert.Contains("<table", await c.GetStringAsync("/基金_Table"));
        var search = await c.GetStringAsync("/基金_TableSearch");
        Assert.Contains("action=\"/基金_Table\"", search);
        Assert.Contains("name=\"FundCode\"", search);
    }

    [Fact]
    public async Task Fund_edit_form_shows_the_row_and_update_changes_it()
    {
        var c = await _app.CmsLogin();
        // The INSERT and last_insert_rowid() run as one SQL call, so the new row's id is the text
        // this call returns.
        var id = Q("INSERT INTO [基金](FundCode,Name) VALUES('EDIT','old'); SELECT last_insert_rowid();");
        var form = await c.GetStringAsync("/基金_ItemUpdate?基金_ID=" + id);
        // The edit form must prefill the input named after the column with the stored value.
        Assert.Contains("name=\"Name\" value=\"old\"", form);
        Assert.Contains("\"200\"", await Post(c, "/基金_ItemUpdateDone", ("基金_ID", id), ("Name", "new")));
        Assert.Equal("new", Q("SELECT Name FROM [基金] WHERE 基金_ID=" + id));
    }

    [Fact]
    public async Task Fund_delete_removes_the_row()
    {
        var c = await _app.CmsLogin();
        var id = Q("INSERT INTO [基金](FundCode,IsReady,DelRmk) VALUES('DEL',1,0); SELECT last_insert_rowid();");
        // Only a POST that carries the list's anti-forgery token deletes.
        await c.GetAsync("/基金_ItemDeleteDone?基金_ID=" + id);
        // Neither the GET above nor this token-less POST may remove the row, which the count of 1
        // confirms before the fixture's delete call removes it.
        await c.PostAsync("/基金_ItemDeleteDone", AppFixture.Form(("基金_ID", id)));
        Assert.Equal("1", Q("SELECT COUNT(*) FROM [基金] WHERE 基金_ID=" + id));
        Assert.Contains("\"200\"", await AppFixture.Delete(c, "基金", id));
        Assert.Equal("0", Q("SELECT COUNT(*) FROM [基金] WHERE 基金_ID=" + id));
    }

    [Fact]
    public async Task Link_add_form_and_two_adds_show_in_the_list_and_the_database()
    {
        var c = await _app.CmsLogin();
        // The fund row comes first so that the link rows point at an existing 基金_ID.
        var fund = Q("INSERT INTO [基金](FundCode) VALUES('L0'); SELECT last_insert_rowid();");
        // The add form names its fund-code field "bringback2.FundCode", while these posts send
        // FUNDCODE directly.
        Assert.Contains("name=\"bringback2.FundCode\"", await c.GetStringAsync("/基金_基金組合_ItemAdd"));
        foreach (var g in new[] { "901", "902" })
            Assert.Contains("\"200\"", await Post(c, "/基金_基金組合_ItemAddDone", ("組別_ID", g), ("基金_ID", fund), ("FUNDCODE", "L0")));
        Assert.Equal("2", Q("SELECT COUNT(*) FROM [基金_基金組合] WHERE 基金_ID=" + fund));
        // Filtering the link list by the new fund's id must render exactly the two links added for
        // it.
        Assert.Equal(2, Rows(await c.GetStringAsync("/基金_基金組合_Table?基金_ID=" + fund)));
    }

    [Fact]
    public async Task Link_list_and_its_search_form_open()
    {
        var c = await _app.CmsLogin();
        Assert.Contains("<table", await c.GetStringAsync("/基金_基金組合_Table"));
        Assert.Contains("name=\"FUNDCODE\"", await c.GetStringAsync("/基金_基金組合_TableSearch"));
    }

    [Fact]
    public async Task Link_edit_form_shows_the_row_and_update_changes_it()
    {
        var c = await _app.CmsLogin();
        var fund = Q("INSERT INTO [基金](FundCode) VALUES('E0'); SELECT last_insert_rowid();");
        var id = Q($"INSERT INTO [基金_基金組合](組別_ID,基金_ID,FUNDCODE) VALUES(31,{fund},'E0'); SELECT last_insert_rowid();");
        // The form must show the stored group number 31; the update then posts 32 and reads the
        // column back.
        Assert.Contains("name=\"組別_ID\" value=\"31\"", await c.GetStringAsync("/基金_基金組合_ItemUpdate?基金_基金組合_ID=" + id));
        Assert.Contains("\"200\"", await Post(c, "/基金_基金組合_ItemUpdateDone", ("基金_基金組合_ID", id), ("組別_ID", "32")));
        Assert.Equal("32", Q("SELECT 組別_ID FROM [基金_基金組合] WHERE 基金_基金組合_ID=" + id));
    }

    [Fact]
    public async Task Link_delete_removes_the_row()
    {
        var c = await _app.CmsLogin();
        // The link row gets only 組別_ID, so deletion is checked on a link that points at no fund.
        var id = Q("INSERT INTO [基金_基金組合](組別_ID) VALUES(1); SELECT last_insert_rowid();");
        Assert.Contains("\"200\"", await AppFixture.Delete(c, "基金_基金組合", id));
        Assert.Equal("0", Q("SELECT COUNT(*) FROM [基金_基金組合] WHERE 基金_基金組合_ID=" + id));
    }

    [Fact]
    public async Task Keyword_add_form_and_two_adds_show_in_the_list_and_the_database()
    {
        var c = await _app.CmsLogin();
        Assert.Contains("name=\"關鍵字詞\"", await c.GetStringAsync("/基金_關鍵字組合_ItemAdd"));
        // Both adds use the same group and word and differ only in 權重, so a repeated word within a
        // group is stored twice rather than refused.
        foreach (var w in new[] { "1", "2" })
            Assert.Contains("\"200\"", await Post(c, "/基金_關鍵字組合_ItemAddDone", ("組別_ID", "77"), ("關鍵字詞", "新增"), ("權重", w)));
        Assert.Equal("2", Q("SELECT COUNT(*) FROM [基金_關鍵字組合] WHERE 組別_ID=77"));
        Assert.Equal(2, Rows(await c.GetStringAsync("/基金_關鍵字組合_Table?組別_ID=77")));
    }

    [Fact]
    public async Task Keyword_list_and_its_search_form_open()
    {
        var c = await _app.CmsLogin();
        Assert.Contains("<table", await c.GetStringAsync("/基金_關鍵字組合_Table"));
        Assert.Contains("action=\"/基金_關鍵字組合_Table\"", await c.GetStringAsync("/基金_關鍵字組合_TableSearch"));
    }

    [Fact]
    public async Task Keyword_edit_form_shows_the_row_and_update_changes_it()
    {
        var c = await _app.CmsLogin();
        var id = Q("INSERT INTO [基金_關鍵字組合](關鍵字詞,權重) VALUES('改前',4); SELECT last_insert_rowid();");
        Assert.Contains("name=\"關鍵字詞\" value=\"改前\"", await c.GetStringAsync("/基金_關鍵字組合_ItemUpdate?基金_關鍵字組合_ID=" + id));
        Assert.Contains("\"200\"", await Post(c, "/基金_關鍵字組合_ItemUpdateDone", ("基金_關鍵字組合_ID", id), ("關鍵字詞", "改後")));
        Assert.Equal("改後", Q("SELECT 關鍵字詞 FROM [基金_關鍵字組合] WHERE 基金_關鍵字組合_ID=" + id));
    }

    [Fact]
    public async Task Keyword_delete_removes_the_row()
    {
        var c = await _app.CmsLogin();
        var id = Q("INSERT INTO [基金_關鍵字組合](關鍵字詞) VALUES('刪'); SELECT last_insert_rowid();");
        Assert.Contains("\"200\"", await AppFixture.Delete(c, "基金_關鍵字組合", id));
        Assert.Equal("0", Q("SELECT COUNT(*) FROM [基金_關鍵字組合] WHERE 基金_關鍵字組合_ID=" + id));
    }

    // ---- rules ----

    [Fact]
    public async Task Pages_answer_the_timeout_json_when_nobody_is_logged_in()
    {
        // The client here is not logged in. Every list, form and Done route of the three tables,
        // fetched by GET, must answer the timeout JSON instead of a page or a write.
        var c = _app.Client();
        foreach (var t in new[] { "基金", "基金_基金組合", "基金_關鍵字組合" })
            foreach (var a in new[] { "Table", "ItemAdd", "ItemAddDone", "ItemUpdate", "ItemUpdateDone" })
                Assert.Contains("\"301\"", await c.GetStringAsync($"/{t}_{a}"));
        // A delete posted from a list left open after the session ended.
        var id = Q("INSERT INTO [基金_關鍵字組合](關鍵字詞) VALUES('ended'); SELECT last_insert_rowid();");
        // The token belongs to a list opened before the session ended, so the delete below differs
        // from a normal one only in the missing login. The count staying 1 shows it removed
        // nothing.
        var (ended, token) = await _app.EndedSession("基金_關鍵字組合");
        Assert.Contains("\"301\"", await AppFixture.Delete(ended, "基金_關鍵字組合", id, token));
        Assert.Equal("1", Q("SELECT COUNT(*) FROM [基金_關鍵字組合] WHERE 基金_關鍵字組合_ID=" + id));
    }

    [Fact]
    public async Task Paging_defaults_to_20_rows_a_page_and_pageNum_minus_1_gives_all()
    {
        var c = await _app.CmsLogin();
        // A recursive CTE inserts 25 rows with 權重 1 to 25, all with the word "page", so the word
        // filter isolates them from other tests' rows.
        Q("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<25) INSERT INTO [基金_關鍵字組合](關鍵字詞,權重) SELECT 'page',i FROM n;");
        var first = await c.GetStringAsync("/基金_關鍵字組合_Table?關鍵字詞=page");
        // With no numPerPage the page size is 20: 25 rows give 20 on page 1 and the remaining 5 on
        // page 2, which the page reports as 2 pages.
        Assert.Equal(20, Rows(first));
        Assert.Contains("Page 1 of 2, 25 rows", first);
        Assert.Equal(5, Rows(await c.GetStringAsync("/基金_關鍵字組合_Table?關鍵字詞=page&pageNum=2")));
        // A non-numeric pageNum does not fail the request; with numPerPage 10 the page still holds
        // a full 10 rows.
        Assert.Equal(10, Rows(await c.GetStringAsync("/基金_關鍵字組合_Table?關鍵字詞=page&numPerPage=10&pageNum=abc")));
        // pageNum -1 turns paging off and returns all 25 rows on one page.
        Assert.Equal(25, Rows(await c.GetStringAsync("/基金_關鍵字組合_Table?關鍵字詞=page&pageNum=-1")));
    }

    [Fact]
    public async Task A_filter_narrows_the_list_and_a_named_field_sorts_it()
    {
        var c = await _app.CmsLogin();
        // The groups go in out of order (5001, 5003, 5002), so a descending sort has to reorder
        // them.
        Q("INSERT INTO [基金_基金組合](組別_ID,FUNDCODE) VALUES(5001,'S1'),(5003,'S3'),(5002,'S2');");
        var page = await c.GetStringAsync("/基金_基金組合_Table?pageNum=-1&orderField=組別_ID&orderDirection=desc");
        // Reads the group numbers in the order their cells appear. pageNum=-1 keeps all three on
        // one page however many rows the table holds.
        var order = Regex.Matches(page, "<td>(500[123])</td>").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "5003", "5002", "5001" }, order);
        // Filtering 組別_ID by 5002 leaves a single row out of the three.
        Assert.Equal(1, Rows(await c.GetStringAsync("/基金_基金組合_Table?組別_ID=5002")));
    }

    [Fact]
    public async Task Fund_list_shows_only_ready_undeleted_funds()
    {
        var c = await _app.CmsLogin();
        // The three funds share the "RDY-" prefix and differ only in their flags; only IsReady 1
        // with DelRmk 0 may be listed.
        await Post(c, "/基金_ItemAddDone", ("FundCode", "RDY-shown"), ("IsReady", "1"), ("DelRmk", "0"));
        await Post(c, "/基金_ItemAddDone", ("FundCode", "RDY-deleted"), ("IsReady", "1"), ("DelRmk", "1"));
        await Post(c, "/基金_ItemAddDone", ("FundCode", "RDY-unready"), ("IsReady", "0"), ("DelRmk", "0"));
        var page = await c.GetStringAsync("/基金_Table?FundCode=RDY-");
        Assert.Equal(1, Rows(page));
        Assert.Contains("RDY-shown", page);
        // The edit form shows the binary flags as the numbers that were posted.
        var id = Q("SELECT 基金_ID FROM [基金] WHERE FundCode='RDY-deleted'");
        Assert.Contains("name=\"DelRmk\" value=\"1\"", await c.GetStringAsync("/基金_ItemUpdate?基金_ID=" + id));
    }

    [Fact]
    public async Task Add_stores_the_posted_values_only_and_update_writes_only_the_posted_fields()
    {
        var c = await _app.CmsLogin();
        // Area is posted empty and must be stored as NULL. ModifyDate and IsReady are not posted
        // and must also stay NULL, with no defaults filled in.
        await Post(c, "/基金_ItemAddDone", ("FundCode", "ONLY"), ("Name", "n"), ("Area", ""));
        Assert.Equal("1", Q("SELECT COUNT(*) FROM [基金] WHERE FundCode='ONLY' AND Name='n' AND Area IS NULL AND ModifyDate IS NULL AND IsReady IS NULL"));
        // A column the update is not given keeps its stored text exactly (not rewritten as read).
        var id = Q("INSERT INTO [基金_關鍵字組合](關鍵字詞,最後修改資料時間) VALUES('keep','2020-01-01'); SELECT last_insert_rowid();");
        // 關鍵字詞 is posted empty and still reads "keep" afterwards, so on update an empty field
        // leaves the stored value just as an absent one does.
        await Post(c, "/基金_關鍵字組合_ItemUpdateDone", ("基金_關鍵字組合_ID", id), ("權重", "9"), ("關鍵字詞", ""));
        // Joins the three columns with || so one query checks them all; under SQLite a NULL in any
        // of them makes the whole result NULL.
        Assert.Equal("keep|9|2020-01-01", Q($"SELECT 關鍵字詞 || '|' || 權重 || '|' || 最後修改資料時間 FROM [基金_關鍵字組合] WHERE 基金_關鍵字組合_ID={id}"));
    }

    [Fact]
    public async Task Delete_or_update_of_an_unknown_empty_or_non_numeric_id_answers_500()
    {
        var c = await _app.CmsLogin();
        // The row gives the keyword list content before Token reads a token from it. That one
        // token is then reused for all three tables.
        Q("INSERT INTO [基金_關鍵字組合](關鍵字詞) VALUES('token');");
        string token = await AppFixture.Token(c, "基金_關鍵字組合");
        foreach (var t in new[] { "基金", "基金_基金組合", "基金_關鍵字組合" })
            foreach (var id in new[] { "999999", "", "x" })
            {
                Assert.Contains("\"500\"", await AppFixture.Delete(c, t, id, token));
                Assert.Contains("\"500\"", await Post(c, $"/{t}_ItemUpdateDone", ($"{t}_ID", id), ("最後修改資料帳戶", "x")));
            }
    }

    [Fact]
    public async Task Fund_link_keeps_the_funds_code_in_step_with_its_FUNDCODE()
    {
        var c = await _app.CmsLogin();
        var fund = Q("INSERT INTO [基金](FundCode,IsReady,DelRmk) VALUES('OLD',1,0); SELECT last_insert_rowid();");
        // The code goes in under the add form's own field name. Both the link's FUNDCODE and the
        // fund's FundCode then change from OLD to DEP1.
        await Post(c, "/基金_基金組合_ItemAddDone", ("基金_ID", fund), ("組別_ID", "61"), ("bringback2.FundCode", "DEP1"));
        Assert.Equal("DEP1|DEP1", Q($"SELECT FUNDCODE || '|' || (SELECT FundCode FROM [基金] WHERE 基金_ID={fund}) FROM [基金_基金組合] WHERE 組別_ID=61"));
        var id = Q("SELECT 基金_基金組合_ID FROM [基金_基金組合] WHERE 組別_ID=61");
        // Updating the link's FUNDCODE writes through to the linked fund row as well.
        await Post(c, "/基金_基金組合_ItemUpdateDone", ("基金_基金組合_ID", id), ("FUNDCODE", "DEP2"));
        Assert.Equal("DEP2", Q($"SELECT FundCode FROM [基金] WHERE 基金_ID={fund}"));
        // The list reads the code from the fund (Read_DependentTable).
        Q($"UPDATE [基金] SET FundCode='DEP3' WHERE 基金_ID={fund}");
        // The fund changed by SQL alone while the link's own FUNDCODE still says DEP2, yet the
        // list shows DEP3.
        Assert.Contains("<td>DEP3</td>", await c.GetStringAsync("/基金_基金組合_Table?組別_ID=61"));
        // A link to no fund has no code to keep in step: the add is stored.
        Assert.Contains("\"200\"", await Post(c, "/基金_基金組合_ItemAddDone", ("基金_ID", "999999"), ("FUNDCODE", "X")));
        // The link to fund 999999 keeps its FUNDCODE X exactly as posted, since there is no fund
        // to copy a code from.
        Assert.Equal("1", Q("SELECT COUNT(*) FROM [基金_基金組合] WHERE 基金_ID=999999 AND FUNDCODE='X'"));
    }
}
