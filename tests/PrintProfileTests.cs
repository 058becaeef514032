/*
 * Checks the print preview page against the admission database. A seeded profile row must produce
 * a PDF in the site's Pdf folder that the page links to, and the served bytes must equal the file
 * on disk. The PDF text is read with PdfPig and compared with all whitespace stripped from both
 * sides. A missing or unknown code must leave the folder's file count unchanged.
 */
using System.Text.RegularExpressions;
using UglyToad.PdfPig;
using Xunit;

[Collection("app")]
public class PrintProfileTests
{
    readonly AppFixture _app;
    public PrintProfileTests(AppFixture app) { _app = app; }

    static readonly string PdfDir = Path.Combine(AppFixture.WebRoot, "Content", "Files", "Pdf");

    /// <summary>
    /// Counts the PDFs in the folder, or zero when the folder does not exist yet, so the before and
    /// after counts also work on a fresh site.
    /// </summary>
    static int PdfCount() => Directory.Exists(PdfDir) ? Directory.GetFiles(PdfDir, "*.pdf").Length : 0;

    [Fact] // R1
    public async Task A_profile_row_prints_to_a_pdf_that_the_page_links()
    {
        AppFixture.Sql("admission", "INSERT INTO RECRUITMENTDETAIL (RECRUITMENT_ID, JOB_SEEKER_NAME, EMAIL, ADDRESS, DISTRICT_NAME, NATION_NAME, "
            + "GENDER, MARITAL_STATUS, YEAR_OF_EXPERIENCE, CAREER_GOALS) VALUES ('P1', 'Trần Thị Bình', 'binh@example.org', '5 Hàng Bài', "
            + "'Hoàn Kiếm', 'Việt Nam', '2', '1', 3, 'Kế toán trưởng');");
        var html = await _app.Client().GetStringAsync("/PrintPreview/PrintProfile.aspx?code=P1");
        // Captures the linked path from the page; an empty group means the page wrote no such
        // link.
        var href = Regex.Match(html, "href=\"(/Content/Files/Pdf/PrintProfile_[0-9]+\\.pdf)\"").Groups[1].Value;
        Assert.NotEmpty(href);
        var pdf = await _app.Client().GetByteArrayAsync(href);
        // The bytes served at that link must equal the file at the same path under the web root.
        Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(AppFixture.WebRoot, href.TrimStart('/'))));

        using var doc = PdfDocument.Open(pdf);
        var text = Regex.Replace(string.Concat(doc.GetPages().Select(p => p.Text)), @"\s", "");
        // The coded gender and marital status must print as words, the address parts joined with
        // commas, and the experience with its unit.
        foreach (var s in new[] { "Trần Thị Bình", "binh@example.org", "5 Hàng Bài, Hoàn Kiếm, Việt Nam", "Nữ", "Độc thân", "3 năm", "Kế toán trưởng" })
            Assert.Contains(Regex.Replace(s, @"\s", ""), text);
        // A section without content (references, experience) is taken out of the template.
        Assert.Contains("MỤCTIÊUNGHỀNGHIỆP", text);
        Assert.DoesNotContain("NGƯỜITHAMKHẢO", text);
        Assert.DoesNotContain("KINHNGHIỆMLÀMVIỆC", text);
    }

    [Fact] // R1: a profile whose avatar file is gone prints with the default picture
    public async Task A_profile_whose_avatar_file_is_gone_still_prints()
    {
        AppFixture.Sql("admission", "INSERT INTO RECRUITMENTDETAIL (RECRUITMENT_ID, JOB_SEEKER_NAME, GENDER, MARITAL_STATUS, YEAR_OF_EXPERIENCE, AVATAR) "
            + "VALUES ('P2', 'Lê Văn Cường', '1', '1', 1, '/Images/gone.png');");
        var html = await _app.Client().GetStringAsync("/PrintPreview/PrintProfile.aspx?code=P2");
        Assert.Matches("href=\"/Content/Files/Pdf/PrintProfile_[0-9]+\\.pdf\"", html);
    }

    [Fact]
    public async Task Without_a_code_or_with_an_unknown_one_the_page_shows_and_writes_nothing()
    {
        // Taken first, so that a PDF written by either request below would show up as a difference
        // in the count.
        int before = PdfCount();
        foreach (var url in new[] { "/PrintPreview/PrintProfile.aspx", "/PrintPreview/PrintProfile.aspx?code=NONE" })
        {
            var html = await _app.Client().GetStringAsync(url);
            Assert.Contains("id=\"form1\"", html);
            Assert.DoesNotContain(".pdf", html);
        }
        Assert.Equal(before, PdfCount());
    }
}
