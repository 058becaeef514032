// Replacement for FlexCel (TMS Software): ExcelFile and XlsFile, a workbook opened from a file and
// saved to a stream. The workbook itself is held by NPOI (HSSF for .xls, XSSF for .xlsx).
using System.IO;
using NPOI.SS.UserModel;

namespace FlexCel.Core
{
    public abstract class ExcelFile
    {
        /// <summary>The NPOI workbook behind this file (null until Open).</summary>
        internal IWorkbook Book;

        /// <summary>Opens an .xls or .xlsx file.</summary>
        public void Open(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Book = WorkbookFactory.Create(fs);
            }
        }

        /// <summary>Writes the workbook to the stream, leaving the stream open.</summary>
        public void Save(Stream stream)
        {
            Book.Write(stream, true);
        }

        /// <summary>The sheet that is active in the workbook.</summary>
        internal ISheet ActiveSheet
        {
            get { return Book.GetSheetAt(Book.ActiveSheetIndex); }
        }
    }
}

namespace FlexCel.XlsAdapter
{
    public class XlsFile : FlexCel.Core.ExcelFile
    {
    }
}
