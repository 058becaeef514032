// Replacement for FlexCel (TMS Software): FlexCelPdfExport writes workbook sheets into one PDF.
// Built with PdfPig: each exported sheet starts a new A4 page holding the text of its cells inside
// the print range (or the used range when none is set), one line per row, columns placed by their
// widths, bold and centred cells kept; text in a DejaVu TrueType font, so any language prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FlexCel.Core;
using FlexCel.Pdf;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace FlexCel.Pdf
{
    /// <summary>How a PDF viewer first shows the document; None leaves it to the viewer.</summary>
    public enum TPageLayout
    {
        None
    }
}

namespace FlexCel.Render
{
    public partial class FlexCelPdfExport : IDisposable
    {
        private const string FontDir = "/usr/share/fonts/truetype/dejavu/";
        private const double Margin = 40;

        private PdfDocumentBuilder builder;
        private PdfDocumentBuilder.AddedFont regular, bold;
        private Stream output;

        public FlexCelPdfExport()
        {
        }

        /// <summary>(allowOverwritingFiles is true at the one call: Export replaces an existing file.)</summary>
        public FlexCelPdfExport(ExcelFile workbook, bool allowOverwritingFiles)
        {
            Workbook = workbook;
        }

        public ExcelFile Workbook { get; set; }

        public TPageLayout PageLayout { get; set; }

        /// <summary>Print range, 1-based columns and rows; 0 means the used range.</summary>
        public int PrintRangeLeft { get; set; }
        public int PrintRangeTop { get; set; }
        public int PrintRangeRight { get; set; }
        public int PrintRangeBottom { get; set; }

        public void BeginExport(Stream outStream)
        {
            output = outStream;
            builder = new PdfDocumentBuilder();
            regular = builder.AddTrueTypeFont(File.ReadAllBytes(FontDir + "DejaVuSans.ttf"));
            bold = builder.AddTrueTypeFont(File.ReadAllBytes(FontDir + "DejaVuSans-Bold.ttf"));
        }

        /// <summary>Writes the active sheet of Workbook on a new page.</summary>
        public void ExportSheet()
        {
            ISheet sheet = Workbook.ActiveSheet;
            DataFormatter formatter = new DataFormatter();

            int top = PrintRangeTop > 0 ? PrintRangeTop - 1 : sheet.FirstRowNum;
            int bottom = PrintRangeBottom > 0 ? PrintRangeBottom - 1 : sheet.LastRowNum;
            int left = PrintRangeLeft > 0 ? PrintRangeLeft - 1 : 0;
            int right = PrintRangeRight - 1;
            if (PrintRangeRight <= 0)
            {
                for (int r = top; r <= bottom; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row != null) right = Math.Max(right, row.LastCellNum - 1);
                }
            }
            if (right < left) right = left;

            // Column start positions on the page, in proportion to the column widths.
            double pageWidth = 595, pageHeight = 842;
            double usable = pageWidth - 2 * Margin;
            double[] x = new double[right - left + 2];
            double total = 0;
            for (int c = left; c <= right; c++) total += sheet.GetColumnWidth(c);
            x[0] = Margin;
            double acc = 0;
            for (int c = left; c <= right; c++)
            {
                acc += sheet.GetColumnWidth(c);
                x[c - left + 1] = Margin + usable * acc / total;
            }

            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            double y = pageHeight - Margin;
            var rowBoxes = new Dictionary<int, RowBox>();
            for (int r = top; r <= bottom; r++)
            {
                IRow row = sheet.GetRow(r);
                double fontSize = 10;
                var lines = new List<Tuple<double, string, PdfDocumentBuilder.AddedFont, double>>();
                if (row != null)
                {
                    for (int c = left; c <= right; c++)
                    {
                        ICell cell = row.GetCell(c);
                        if (cell == null) continue;
                        string text = formatter.FormatCellValue(cell);
                        if (string.IsNullOrWhiteSpace(text)) continue;
                        IFont f = cell.CellStyle.GetFont(Workbook.Book);
                        double fs = f.FontHeightInPoints > 0 ? f.FontHeightInPoints : 10;
                        fontSize = Math.Max(fontSize, fs);
                        PdfDocumentBuilder.AddedFont font = f.IsBold ? bold : regular;

                        // A cell spans its merged region; else its text runs on to the right margin.
                        double start = x[c - left], end = Margin + usable;
                        CellRangeAddress merged = Merged(sheet, r, c);
                        if (merged != null) end = x[Math.Min(merged.LastColumn, right) - left + 1];
                        double width = Width(page, text, fs, font);
                        if (cell.CellStyle.Alignment == HorizontalAlignment.Center || cell.CellStyle.Alignment == HorizontalAlignment.CenterSelection)
                        {
                            if (merged == null) end = x[c - left + 1];
                            start = Math.Max(Margin, start + (end - start - width) / 2);
                        }
                        lines.Add(Tuple.Create(start, text, font, fs));
                    }
                }
                double lineHeight = Math.Max(fontSize * 1.4, row == null ? 0 : row.HeightInPoints);
                if (y - lineHeight < Margin)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = pageHeight - Margin;
                }
                y -= lineHeight;
                rowBoxes[r] = new RowBox { Page = page, Top = y + lineHeight, Bottom = y };
                foreach (var l in lines)
                {
                    page.AddText(l.Item2, l.Item4, new PdfPoint(l.Item1, y), l.Item3);
                }
            }
            DrawPictures(sheet, x, left, right, rowBoxes);
        }

        public void EndExport()
        {
            byte[] pdf = builder.Build();
            output.Write(pdf, 0, pdf.Length);
            output.Flush();
            builder.Dispose();
            builder = null;
        }

        /// <summary>Writes the active sheet of Workbook to a new PDF file.</summary>
        public void Export(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                BeginExport(fs);
                ExportSheet();
                EndExport();
            }
        }

        public void Dispose()
        {
            if (builder != null)
            {
                builder.Dispose();
                builder = null;
            }
        }

        private static CellRangeAddress Merged(ISheet sheet, int row, int col)
        {
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress a = sheet.GetMergedRegion(i);
                if (a.IsInRange(row, col)) return a;
            }
            return null;
        }

        private static double Width(PdfPageBuilder page, string text, double size, PdfDocumentBuilder.AddedFont font)
        {
            IReadOnlyList<Letter> letters = page.MeasureText(text, size, new PdfPoint(0, 0), font);
            return letters.Count == 0 ? 0 : letters.Max(l => l.EndBaseLine.X);
        }
    }
}
