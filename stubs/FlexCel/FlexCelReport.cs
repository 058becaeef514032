// Replacement for FlexCel (TMS Software): FlexCelReport fills a template workbook.
// Tags as FlexCel writes them: <#NAME> is replaced by the value given to SetValue("NAME", ..);
// a row holding <#TABLE.COLUMN> tags is a band, written once per row of the table given to
// AddTable("TABLE", ..) (rows below it move down). A cell that is exactly one tag gets the value
// with its type (number, picture or text); tags inside other text are replaced by the value's text.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using FlexCel.Core;
using NPOI.SS.UserModel;

namespace FlexCel.Report
{
    public partial class FlexCelReport : IDisposable
    {
        private static readonly Regex Tag = new Regex(@"<#([^<>]+)>");

        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

        public void SetValue(string name, object value)
        {
            values[name] = value;
        }

        public void AddTable(string tableName, DataTable table)
        {
            tables[tableName] = table;
        }

        public void Run(ExcelFile workbook)
        {
            for (int s = 0; s < workbook.Book.NumberOfSheets; s++)
            {
                ISheet sheet = workbook.Book.GetSheetAt(s);
                // Bottom-up, so growing a band does not move rows not yet looked at.
                for (int r = sheet.LastRowNum; r >= sheet.FirstRowNum; r--)
                {
                    IRow row = sheet.GetRow(r);
                    // A row becomes a band only by holding a <#TABLE.COLUMN> tag, and the band is
                    // always that single row; FlexCel itself takes bands from named ranges such as
                    // __TABLE__, which can span several rows.
                    string table = row == null ? null : BandTable(row);
                    if (table != null)
                    {
                        FillBand(sheet, row, tables[table]);
                    }
                }
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null) continue;
                    foreach (ICell cell in row)
                    {
                        if (cell.CellType == CellType.String)
                        {
                            Fill(cell, cell.StringCellValue, name => Lookup(name));
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
        }

        /// <summary>The table a band row names in its tags, or null for a plain row.</summary>
        private string BandTable(IRow row)
        {
            foreach (ICell cell in row)
            {
                if (cell.CellType != CellType.String) continue;
                foreach (Match m in Tag.Matches(cell.StringCellValue))
                {
                    string name = m.Groups[1].Value;
                    int dot = name.IndexOf('.');
                    if (dot > 0)
                    {
                        string table = name.Substring(0, dot);
                        if (!tables.ContainsKey(table))
                        {
                            throw new ArgumentException("Table not found in report: " + table);
                        }
                        return table;
                    }
                }
            }
            return null;
        }

        private void FillBand(ISheet sheet, IRow template, DataTable data)
        {
            int first = template.RowNum;
            var cells = new List<Tuple<int, string, ICellStyle>>();
            foreach (ICell cell in template)
            {
                cells.Add(Tuple.Create(cell.ColumnIndex, cell.CellType == CellType.String ? cell.StringCellValue : null, cell.CellStyle));
            }
            short height = template.Height;

            if (data.Rows.Count == 0)
            {
                // An empty table takes the band away.
                sheet.RemoveRow(template);
                if (first < sheet.LastRowNum) sheet.ShiftRows(first + 1, sheet.LastRowNum, -1);
                return;
            }
            if (data.Rows.Count > 1 && first < sheet.LastRowNum)
            {
                sheet.ShiftRows(first + 1, sheet.LastRowNum, data.Rows.Count - 1);
            }

            for (int i = 0; i < data.Rows.Count; i++)
            {
                IRow row = sheet.GetRow(first + i) ?? sheet.CreateRow(first + i);
                row.Height = height;
                DataRow dataRow = data.Rows[i];
                foreach (var c in cells)
                {
                    ICell cell = row.GetCell(c.Item1) ?? row.CreateCell(c.Item1);
                    cell.CellStyle = c.Item3;
                    if (c.Item2 == null) continue;
                    Fill(cell, c.Item2, name =>
                    {
                        int dot = name.IndexOf('.');
                        if (dot > 0 && data.Columns.Contains(name.Substring(dot + 1)))
                        {
                            object v = dataRow[name.Substring(dot + 1)];
                            return v == DBNull.Value ? null : v;
                        }
                        return Lookup(name);
                    });
                }
            }
        }

        private object Lookup(string name)
        {
            object value;
            // Each tag's text is looked up as a plain value name, so a FlexCel tag expression such
            // as <#if(...)> finds no value and throws here, where FlexCel would evaluate it.
            if (!values.TryGetValue(name, out value))
            {
                throw new ArgumentException("Value not found in report: " + name);
            }
            return value;
        }

        private static void Fill(ICell cell, string text, Func<string, object> lookup)
        {
            MatchCollection tags = Tag.Matches(text);
            if (tags.Count == 0) return;
            if (tags.Count == 1 && tags[0].Value == text)
            {
                object v = lookup(tags[0].Groups[1].Value);
                if (v == null) cell.SetCellValue((string)null);
                else if (v is byte[]) Picture(cell, (byte[])v);
                else if (v is decimal || v is int) cell.SetCellValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                else cell.SetCellValue(Convert.ToString(v, CultureInfo.InvariantCulture));
                return;
            }
            cell.SetCellValue(Tag.Replace(text, m => Convert.ToString(lookup(m.Groups[1].Value), CultureInfo.InvariantCulture)));
        }
    }
}
