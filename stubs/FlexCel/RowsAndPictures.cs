// Replacement for FlexCel (TMS Software): deleting rows of a workbook, pictures put into a report,
// and pictures drawn into the PDF. Held by NPOI (the workbook) and PdfPig (the PDF).
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace FlexCel.Core
{
    /// <summary>A block of cells, 1-based rows and columns (only its rows are read: DeleteRange takes whole rows).</summary>
    public class TXlsCellRange
    {
        public TXlsCellRange(int top, int left, int bottom, int right)
        {
            Top = top;
            Bottom = bottom;
        }

        public int Top { get; }
        public int Bottom { get; }
    }

    /// <summary>How cells move when a range goes: ShiftRowDown takes its whole rows away.</summary>
    public enum TFlxInsertMode
    {
        ShiftRowDown
    }

    public abstract partial class ExcelFile
    {
        /// <summary>
        /// Deletes the range's rows from the active sheet (mode ShiftRowDown): the rows below move
        /// up, merged cells inside the deleted rows go with them.
        /// </summary>
        public void DeleteRange(TXlsCellRange range, TFlxInsertMode mode)
        {
            ISheet sheet = ActiveSheet;
            int top = range.Top - 1, bottom = range.Bottom - 1;
            for (int i = sheet.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress a = sheet.GetMergedRegion(i);
                if (a.FirstRow >= top && a.LastRow <= bottom) sheet.RemoveMergedRegion(i);
            }
            for (int r = top; r <= bottom; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null) sheet.RemoveRow(row);
            }
            if (bottom < sheet.LastRowNum)
            {
                sheet.ShiftRows(bottom + 1, sheet.LastRowNum, top - bottom - 1);
            }
        }
    }
}

namespace FlexCel.Report
{
    public partial class FlexCelReport
    {
        /// <summary>
        /// An image value (the bytes of a PNG or JPEG) for a cell that holds only its tag: the
        /// picture covers the cell, or the merged cells it starts, and the cell is emptied.
        /// </summary>
        private static void Picture(ICell cell, byte[] data)
        {
            ISheet sheet = cell.Sheet;
            bool png = data.Length > 4 && data[0] == 0x89 && data[1] == (byte)'P';
            int index = sheet.Workbook.AddPicture(data, png ? PictureType.PNG : PictureType.JPEG);
            CellRangeAddress area = new CellRangeAddress(cell.RowIndex, cell.RowIndex, cell.ColumnIndex, cell.ColumnIndex);
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                if (sheet.GetMergedRegion(i).IsInRange(cell.RowIndex, cell.ColumnIndex)) area = sheet.GetMergedRegion(i);
            }
            IClientAnchor anchor = sheet.Workbook.GetCreationHelper().CreateClientAnchor();
            anchor.Row1 = area.FirstRow;
            anchor.Col1 = area.FirstColumn;
            anchor.Row2 = area.LastRow + 1;
            anchor.Col2 = area.LastColumn + 1;
            IDrawing drawing = sheet.DrawingPatriarch ?? sheet.CreateDrawingPatriarch();
            drawing.CreatePicture(anchor, index);
            cell.SetCellType(CellType.Blank);
        }
    }
}

namespace FlexCel.Render
{
    public partial class FlexCelPdfExport
    {
        /// <summary>Where a sheet row was written: its page and the top and bottom of its line.</summary>
        private class RowBox
        {
            public PdfPageBuilder Page;
            public double Top, Bottom;
        }

        /// <summary>
        /// Draws the sheet's PNG and JPEG pictures (of an .xls) over the cells they are anchored to,
        /// on the page of their first row.
        /// </summary>
        private static void DrawPictures(ISheet sheet, double[] x, int left, int right, Dictionary<int, RowBox> rows)
        {
            HSSFPatriarch drawing = sheet.DrawingPatriarch as HSSFPatriarch;
            if (drawing == null) return;
            foreach (HSSFPicture picture in drawing.Children.OfType<HSSFPicture>())
            {
                IClientAnchor a = picture.ClientAnchor;
                int lastRow = a.Dy2 > 0 ? a.Row2 : a.Row2 - 1;
                RowBox first;
                if (!rows.TryGetValue(a.Row1, out first)) continue;
                RowBox last;
                double bottom = rows.TryGetValue(lastRow, out last) && last.Page == first.Page ? last.Bottom : Margin;
                double x1 = x[System.Math.Min(System.Math.Max(a.Col1 - left, 0), right - left + 1)];
                int endCol = a.Dx2 > 0 ? a.Col2 + 1 : a.Col2;
                double x2 = x[System.Math.Min(System.Math.Max(endCol - left, 0), right - left + 1)];
                if (x2 <= x1 || first.Top <= bottom) continue;
                PdfRectangle box = new PdfRectangle(x1, bottom, x2, first.Top);
                IPictureData data = picture.PictureData;
                if (data.MimeType == "image/png") first.Page.AddPng(data.Data, box);
                else if (data.MimeType == "image/jpeg") first.Page.AddJpeg(data.Data, box);
            }
        }
    }
}
