/*
 * Runs seven more CMS tables through one shared scenario, Flow, plus targeted tests for session
 * timeout, a group's link rows, date columns and image upload. Flow adds two rows and finds the
 * first by its marker field. It then checks the full, filtered and single-row lists, edits and
 * deletes that row, and makes sure the deleted id answers 500 for both delete and update. Each
 * test picks marker values no other test uses, because every class in the collection shares one
 * cms database.
 */
using Xunit;

// Issue 5: CMS tables 素材, 組別, 議題, 議題_基金組合, 議題_關鍵字組合, 關鍵字, 關鍵字群組.
[Collection("app")]
public class MaterialGroupTopicKeywordTablesTests
{
    readonly AppFixture _app;
    public MaterialGroupTopicKeywordTablesTests(AppFixture app) { _app = app; }

    static async Task<string> Post(HttpClient c, string path, params (string, string)[] f) =>
        await (await c.PostAsync("/" + path, AppFixture.Form(f))).Content.ReadAsStringAsync();

    /// <summary>
    /// Builds a query string with every name and value percent-escaped, which the Chinese column
    /// names used as parameters need.
    /// </summary>
    static Task<string> Get(HttpClient c, string path, params (string, string)[] f) =>
        c.GetStringAsync("/" + path + "?" + string.Join("&", f.Select(p => Uri.EscapeDataString(p.Item1) + "=" + Uri.EscapeDataString(p.Item2))));

    static string Cms(string sql) => AppFixture.Sql("cms", sql);

    /// <summary>
    /// The four jobs of table t: add rows a and b (their first field tells them apart), list them
    /// (all, filtered to a, one page), open the search form, edit a, delete a; an unknown id answers 500.
    /// </summary>
    async Task Flow(string t, (string, string)[] a, (string, string)[] b, (string, string) filterA, (string, string) edit)
    {
        var c = await _app.CmsLogin();
        Assert.Contains(t + "_ItemAddDone", await c.GetStringAsync("/" + t + "_ItemAdd"));
        Assert.Contains("\"200\"", await Post(c, t + "_ItemAddDone", a));
        Assert.Contains("\"200\"", await Post(c, t + "_ItemAddDone", b));
        // The first field of each row set is its marker. id is looked up by a's marker, so that
        // value must be unique in the table; markA and markB are the texts searched for in the
        // pages.
        string id = Cms($"SELECT {t}_ID FROM [{t}] WHERE [{a[0].Item1}]='{a[0].Item2}';"), markA = a[0].Item2, markB = b[0].Item2;
        // An empty or non-numeric result means the add did not store a row under a's marker.
        Assert.Matches("^[0-9]+$", id);

        // pageNum -1 lists every row, so both markers appear however many rows the table already
        // holds.
        var all = await Get(c, t + "_Table", ("pageNum", "-1"));
        Assert.Contains(markA, all);
        Assert.Contains(markB, all);
        // The filter must keep a and drop b. For 關鍵字 it is only part of a's word, and for 議題_關鍵字組合
        // it is a field that b was never given.
        var filtered = await Get(c, t + "_Table", filterA);
        Assert.Contains(markA, filtered);
        Assert.DoesNotContain(markB, filtered);
        // Sorting by id descending with one row per page shows only the newest row, b, because it
        // was added after a.
        var page = await Get(c, t + "_Table", ("pageNum", "1"), ("numPerPage", "1"), ("orderField", t + "_ID"), ("orderDirection", "desc"));
        Assert.Contains(markB, page);
        Assert.DoesNotContain(markA, page);
        Assert.Contains(t + "_Table", await c.GetStringAsync("/" + t + "_TableSearch"));

        Assert.Contains(markA, await Get(c, t + "_ItemUpdate", (t + "_ID", id)));
        Assert.Contains("\"200\"", await Post(c, t + "_ItemUpdateDone", (t + "_ID", id), edit));
        // Reads the edited column straight from the table to confirm the write, not just the "200"
        // answer.
        Assert.Equal(edit.Item2, Cms($"SELECT [{edit.Item1}] FROM [{t}] WHERE {t}_ID={id};"));

        // The token is read once after the edit and used for both delete calls below.
        string token = await AppFixture.Token(c, t);
        Assert.Contains("\"200\"", await AppFixture.Delete(c, t, id, token));
        Assert.Equal("0", Cms($"SELECT COUNT(*) FROM [{t}] WHERE {t}_ID={id};"));
        // Deleting the same id again, and then updating it, must both answer 500 once the row is
        // gone.
        Assert.Contains("\"500\"", await AppFixture.Delete(c, t, id, token));
        Assert.Contains("\"500\"", await Post(c, t + "_ItemUpdateDone", (t + "_ID", id), edit));
    }

    [Fact]
    public Task 素材_list_add_edit_delete() =>
        Flow("素材", new[] { ("素材代碼", "MAT-A"), ("素材尺寸_寬", "300"), ("最後修改資料帳戶", "tester") }, new[] { ("素材代碼", "MAT-B") }, ("素材代碼", "MAT-A"), ("素材標題", "Title2"));

    [Fact]
    public Task 組別_list_add_edit_delete() =>
        Flow("組別", new[] { ("組別名稱", "GRP-A") }, new[] { ("組別名稱", "GRP-B") }, ("組別名稱", "GRP-A"), ("組別內容描述", "Desc2"));

    [Fact]
    public Task 議題_list_add_edit_delete() =>
        Flow("議題", new[] { ("大標", "TOPIC-A") }, new[] { ("大標", "TOPIC-B") }, ("大標", "TOPIC-A"), ("小標", "Sub2"));

    [Fact]
    public Task 議題_基金組合_list_add_edit_delete() =>
        Flow("議題_基金組合", new[] { ("FUNDCODE", "FC-A"), ("組別_ID", "1") }, new[] { ("FUNDCODE", "FC-B") }, ("FUNDCODE", "FC-A"), ("FUNDCODE", "FC-A2"));

    [Fact]
    public Task 議題_關鍵字組合_list_add_edit_delete() =>
        Flow("議題_關鍵字組合", new[] { ("關鍵字_ID", "7101"), ("組別_ID", "7301") }, new[] { ("關鍵字_ID", "7102") }, ("組別_ID", "7301"), ("關鍵字_ID", "7199"));

    [Fact] // the 關鍵字詞 filter matches a part of the word (like N'%' + @0 + N'%')
    public Task 關鍵字_list_with_substring_filter_add_edit_delete() =>
        Flow("關鍵字", new[] { ("關鍵字詞", "KW-alpha"), ("關鍵字群組_ID", "1") }, new[] { ("關鍵字詞", "KW-beta") }, ("關鍵字詞", "lph"), ("內容描述", "Desc2"));

    [Fact]
    public Task 關鍵字群組_list_add_edit_delete() =>
        Flow("關鍵字群組", new[] { ("名稱", "KG-A") }, new[] { ("名稱", "KG-B") }, ("名稱", "KG-A"), ("名稱", "KG-A2"));

    [Fact]
    public async Task Pages_answer_the_timeout_json_when_not_logged_in()
    {
        var c = _app.Client();
        foreach (var t in new[] { "素材", "組別", "議題", "議題_基金組合", "議題_關鍵字組合", "關鍵字", "關鍵字群組" })
            foreach (var job in new[] { "_Table", "_ItemAdd", "_ItemAddDone", "_ItemUpdate?" + t + "_ID=1", "_ItemUpdateDone" })
                Assert.Contains("\"301\"", await c.GetStringAsync("/" + Uri.EscapeDataString(t) + job));
    }

    [Fact] // Write_DependentTable keeps the link rows in step with 基金_ID / 關鍵字_ID; the list reads them back
    public async Task 組別_add_and_edit_keep_the_fund_and_keyword_link_rows_in_step()
    {
        var c = await _app.CmsLogin();
        // 基金_ID and 關鍵字_ID are posted as comma-separated lists. The add turns each item into one
        // link row for the new group in 基金_基金組合 or 基金_關鍵字組合.
        Assert.Contains("\"200\"", await Post(c, "組別_ItemAddDone", ("組別名稱", "LINKS"), ("基金_ID", "1,2"), ("關鍵字_ID", "5,6")));
        string id = Cms("SELECT 組別_ID FROM 組別 WHERE 組別名稱='LINKS';");
        // Joins one column's values for this group in ascending order, so "1,2" means exactly the
        // link rows holding 1 and 2.
        string Links(string table, string col) => Cms($"SELECT group_concat({col}) FROM (SELECT {col} FROM {table} WHERE 組別_ID={id} ORDER BY {col});");
        Assert.Equal("1,2", Links("基金_基金組合", "基金_ID"));
        Assert.Equal("5,6", Links("基金_關鍵字組合", "關鍵字_ID"));

        // The update replaces the link sets: fund 1 and keyword 5 go, fund 3 is added, and 2 and 6
        // stay once each.
        Assert.Contains("\"200\"", await Post(c, "組別_ItemUpdateDone", ("組別_ID", id), ("基金_ID", "2,3"), ("關鍵字_ID", "6")));
        Assert.Equal("2,3", Links("基金_基金組合", "基金_ID"));
        Assert.Equal("6", Links("基金_關鍵字組合", "關鍵字_ID"));
        // The group row itself keeps the posted lists as text.
        Assert.Equal("2,3|6", Cms($"SELECT 基金_ID || '|' || 關鍵字_ID FROM 組別 WHERE 組別_ID={id};"));

        Cms($"INSERT INTO 基金_基金組合(組別_ID, 基金_ID) VALUES ({id}, 9);");
        // The link inserted by SQL alone shows in the list as 9, so the list reads links from the
        // link table rather than from the group row's text.
        Assert.Contains("2,3,9", await Get(c, "組別_Table", ("組別名稱", "LINKS")));
    }

    [Fact] // 開始日期/結束日期 take date text, filter by date text as the DATETIME column did, refuse a non-date
    public async Task 議題_date_columns()
    {
        var c = await _app.CmsLogin();
        // The start date is posted with dashes and the end date with slashes and no leading zeros.
        // Both are stored in one text form with a midnight time, so text filters compare them
        // alike.
        Assert.Contains("\"200\"", await Post(c, "議題_ItemAddDone", ("大標", "DATED"), ("開始日期", "2024-03-01"), ("結束日期", "2024/3/31")));
        string id = Cms("SELECT 議題_ID FROM 議題 WHERE 大標='DATED';");
        Assert.Equal("2024-03-01 00:00:00|2024-03-31 00:00:00", Cms($"SELECT 開始日期 || '|' || 結束日期 FROM 議題 WHERE 議題_ID={id};"));
        Assert.Contains("DATED", await Get(c, "議題_Table", ("開始日期", "2024-03-01")));
        // Filtering by the start date finds the row, and the following day does not.
        Assert.DoesNotContain("DATED", await Get(c, "議題_Table", ("開始日期", "2024-03-02")));

        Assert.Contains("\"200\"", await Post(c, "議題_ItemUpdateDone", ("議題_ID", id), ("結束日期", "2024-04-30")));
        Assert.Equal("2024-04-30 00:00:00", Cms($"SELECT 結束日期 FROM 議題 WHERE 議題_ID={id};"));
        // Text that is no date makes the add answer 500, and no row is stored.
        Assert.Contains("\"500\"", await Post(c, "議題_ItemAddDone", ("大標", "BAD-DATE"), ("開始日期", "not a date")));
        Assert.Equal("0", Cms("SELECT COUNT(*) FROM 議題 WHERE 大標='BAD-DATE';"));
    }

    [Fact] // 素材 add and edit take an uploaded image through filelookup1: copied to StorageRoot, name in 圖片path
    public async Task 素材_add_and_edit_store_the_uploaded_image()
    {
        var c = await _app.CmsLogin();
        async Task<string> Upload(string text)
        {
            // Uploads the text as the content of a file named pic.png. The id from the returned
            // JSON is what the 素材 forms pass as filelookup1.id.
            var form = new MultipartFormDataContent { { new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text)), "file", "pic.png" } };
            var json = await (await c.PostAsync("/Attachment_UploadDone", form)).Content.ReadAsStringAsync();
            return System.Text.Json.JsonDocument.Parse(json).RootElement.GetProperty("id").GetString();
        }
        Assert.Contains("\"200\"", await Post(c, "素材_ItemAddDone", ("素材代碼", "PIC"), ("filelookup1.id", await Upload("one")), ("filelookup1.filename", "one.png")));
        string id = Cms("SELECT 素材_ID FROM 素材 WHERE 素材代碼='PIC';");
        // The stored copy is named 素材 plus the row id with a .png extension, so the edit below
        // overwrites the same path.
        string stored = Path.Combine(AppFixture.WebRoot, "App_Data", "storage", "素材" + id + ".png");
        Assert.Equal("one", File.ReadAllText(stored));
        Assert.Equal("one.png", Cms($"SELECT 圖片path FROM 素材 WHERE 素材_ID={id};"));

        Assert.Contains("\"200\"", await Post(c, "素材_ItemUpdateDone", ("素材_ID", id), ("filelookup1.id", await Upload("two")), ("filelookup1.filename", "two.png")));
        // After the edit, the same file holds the second upload's text and 圖片path holds the new
        // file name.
        Assert.Equal("two", File.ReadAllText(stored));
        Assert.Equal("two.png", Cms($"SELECT 圖片path FROM 素材 WHERE 素材_ID={id};"));

        // An upload token that is no longer in the session fails the add and stores no 素材.
        Assert.Contains("\"500\"", await Post(c, "素材_ItemAddDone", ("素材代碼", "LOST"), ("filelookup1.id", "gone.png"), ("filelookup1.filename", "gone.png")));
        Assert.Equal("0", Cms("SELECT COUNT(*) FROM 素材 WHERE 素材代碼='LOST';"));
    }
}
