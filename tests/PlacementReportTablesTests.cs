/*
 * Runs one list, add, edit and delete round trip over five placement and report tables as a
 * theory, one case per table with its marker column and three values. Two facts then check the
 * substring filter of the placement list, and the exact filter, sort and paging of the report
 * list. Rows are found again through Id, which reads a table's id by its marker column. Each value
 * is therefore chosen to be unique in the shared database.
 */
using Xunit;

// Issue 4: the CMS tables 版位, 版位配置, 研報, 研報_基金組合, 研報_關鍵字組合.
[Collection("app")]
public class PlacementReportTablesTests
{
    readonly AppFixture _app;
    public PlacementReportTablesTests(AppFixture app) { _app = app; }

    /// <summary>
    /// Percent-escapes each name and value; called with no pairs, it still appends a bare "?".
    /// </summary>
    static string Url(string action, params (string, string)[] q) =>
        "/" + action + "?" + string.Join("&", q.Select(p => Uri.EscapeDataString(p.Item1) + "=" + Uri.EscapeDataString(p.Item2)));

    static async Task<string> Post(HttpClient c, string action, params (string, string)[] fields) =>
        await (await c.PostAsync("/" + action, AppFixture.Form(fields))).Content.ReadAsStringAsync();

    /// <summary>
    /// Returns the id as text, and the tests read an empty result as no row holding that value.
    /// </summary>
    static string Id(string t, string field, string value) =>
        AppFixture.Sql("cms", $"SELECT [{t}_ID] FROM [{t}] WHERE [{field}]='{value}';");

    // List, add, edit and delete of each table; 版位配置 and the two 研報 link tables included.
    [Theory]
    [InlineData("版位", "版位代碼", "pl-one", "pl-two", "pl-edited")]
    [InlineData("版位配置", "素材_ID", "730001", "730002", "730009")]
    [InlineData("研報", "研報標題", "rp-one", "rp-two", "rp-edited")]
    [InlineData("研報_基金組合", "FUNDCODE", "rf-one", "rf-two", "rf-edited")]
    [InlineData("研報_關鍵字組合", "關鍵字詞", "rk-one", "rk-two", "rk-edited")]
    public async Task Table_adds_lists_edits_and_deletes_rows(string t, string field, string a, string b, string edited)
    {
        // Before any login, the list answers the timeout JSON.
        Assert.Contains("\"301\"", await _app.Client().GetStringAsync("/" + t + "_Table"));
        var c = await _app.CmsLogin();
        string key = t + "_ID";

        Assert.Contains(t + "_ItemAddDone", await c.GetStringAsync("/" + t + "_ItemAdd"));
        Assert.Contains("\"200\"", await Post(c, t + "_ItemAddDone", (field, a)));
        Assert.Contains("\"200\"", await Post(c, t + "_ItemAddDone", (field, b)));
        string idA = Id(t, field, a);
        // b's id is only checked to exist; a is the row that gets edited and deleted.
        Assert.NotEqual("", Id(t, field, b));

        var list = await c.GetStringAsync(Url(t + "_Table"));
        Assert.Contains(a, list);
        Assert.Contains(b, list);
        Assert.Contains(t + "_Table", await c.GetStringAsync("/" + t + "_TableSearch"));
        var filtered = await c.GetStringAsync(Url(t + "_Table", (field, a)));
        Assert.Contains(a, filtered);
        Assert.DoesNotContain(b, filtered);
        // Sorting by id descending with one row per page leaves b, added last, alone on page 1.
        var paged = await c.GetStringAsync(Url(t + "_Table", ("orderField", key), ("orderDirection", "desc"), ("pageNum", "1"), ("numPerPage", "1")));
        Assert.Contains(b, paged);
        Assert.DoesNotContain(a, paged);

        var form = await c.GetStringAsync(Url(t + "_ItemUpdate", (key, idA)));
        Assert.Contains(a, form);
        Assert.Contains(t + "_ItemUpdateDone", form);
        Assert.Contains("\"200\"", await Post(c, t + "_ItemUpdateDone", (key, idA), (field, edited)));
        // The edited value is found under a's original id, so the update changed the row in place.
        Assert.Equal(idA, Id(t, field, edited));

        string token = await AppFixture.Token(c, t);
        Assert.Contains("\"200\"", await AppFixture.Delete(c, t, idA, token));
        Assert.Equal("", Id(t, field, edited));
        // A second delete of the id already removed answers 500.
        Assert.Contains("\"500\"", await AppFixture.Delete(c, t, idA, token));
    }

    [Fact] // 版位_Table: like N'%' + @0 + N'%' finds the text anywhere in the column
    public async Task Placement_filter_matches_a_substring()
    {
        var c = await _app.CmsLogin();
        // The two rows differ in both filter columns, so each filter is checked on its own column.
        await Post(c, "版位_ItemAddDone", ("版位代碼", "subHELLOsub"), ("內容描述", "greeting"));
        await Post(c, "版位_ItemAddDone", ("版位代碼", "subWORLDsub"), ("內容描述", "planet"));
        // "ELL" occurs inside subHELLOsub only.
        var page = await c.GetStringAsync(Url("版位_Table", ("版位代碼", "ELL")));
        Assert.Contains("subHELLOsub", page);
        Assert.DoesNotContain("subWORLDsub", page);
        // "lane" occurs inside "planet", so the 內容描述 filter also matches part of the text.
        page = await c.GetStringAsync(Url("版位_Table", ("內容描述", "lane")));
        Assert.Contains("subWORLDsub", page);
        Assert.DoesNotContain("subHELLOsub", page);
    }

    [Fact] // 研報_Table: an exact filter, ORDER BY the chosen column, LIMIT/OFFSET paging, -1 for all
    public async Task Report_list_pages_and_sorts()
    {
        var c = await _app.CmsLogin();
        // Three reports share the unit "pager", with 曝光點閱數 1 to 3; the unit filter keeps every
        // other report out.
        foreach (var (n, title) in new[] { ("1", "paged-one"), ("2", "paged-two"), ("3", "paged-three") })
            await Post(c, "研報_ItemAddDone", ("研報標題", title), ("提供單位", "pager"), ("曝光點閱數", n));
        (string, string) unit = ("提供單位", "pager"), by = ("orderField", "曝光點閱數");
        // Descending by count with pages of 2, page 1 holds three and two, so page 2 holds only
        // paged-one.
        var page = await c.GetStringAsync(Url("研報_Table", unit, by, ("orderDirection", "desc"), ("pageNum", "2"), ("numPerPage", "2")));
        Assert.Contains("paged-one", page);
        Assert.DoesNotContain("paged-two", page);
        Assert.DoesNotContain("paged-three", page);
        // Ascending, page 1 holds one and two, so paged-three is left out.
        page = await c.GetStringAsync(Url("研報_Table", unit, by, ("orderDirection", "asc"), ("pageNum", "1"), ("numPerPage", "2")));
        Assert.Contains("paged-two", page);
        Assert.DoesNotContain("paged-three", page);
        // pageNum -1 lists all three rows even with numPerPage 1.
        page = await c.GetStringAsync(Url("研報_Table", unit, ("pageNum", "-1"), ("numPerPage", "1")));
        Assert.Contains("paged-one", page);
        Assert.Contains("paged-three", page);
    }
}
