/*
 * On first load, builds a printable job-seeker profile as a PDF. The "code" query value selects
 * one recruitment detail record. Its fields are turned into display strings and paired by position
 * with template placeholder names, blank sections are marked as template rows to delete, and an
 * avatar picture is loaded. CMSUtil.CreateReportEx fills the Excel template with all of this,
 * FlexCel exports the workbook to a timestamped PDF, and the file's site path is left in
 * dirUpload. Any exception is logged and the page renders without a PDF.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using QualeRix.Models;
using SYS.Model;
using RM.Model;
using TN.ComLib.DateTime;
using TN.ComLib.File;
using TN.ComLib;
using TN.ComLib.Config;
using System.IO;
using System.Data;
using System.Drawing.Imaging;
using System.Security.AccessControl;
using FlexCel.Render;
using FlexCel.Core;

namespace CMSWEB.PrintPreview
{
    public partial class PrintProfile : Page
    {
        /// <summary>
        /// Turns CRLF line breaks into HTML breaks, e.g. "a\r\nb" becomes "a&lt;br /&gt;b"; null or
        /// empty input gives "". A lone "\n" is left as is.
        /// </summary>
        public string ConvertString(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return "";
            }
            data = data.Replace("\r\n", "<br />");
            return data;
        }

        /// <summary>
        /// Holds the site-relative path of the exported PDF, e.g.
        /// "/Content/Files/Pdf/PrintProfile_&lt;timestamp&gt;.pdf". It stays empty when the page
        /// returns early.
        /// </summary>
        public string dirUpload = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip all of the work, so the PDF is produced only on the initial request.
            if (!IsPostBack)
            {
                try
                {
                    // A missing or empty code ends the load quietly, with no PDF.
                    string code = Request.QueryString["code"] ?? "";
                    if (string.IsNullOrEmpty(code))
                    {
                        return;
                    }
                    // Fetches the one detail record whose RECRUITMENT_ID equals code; if none is
                    // found, the load also ends quietly.
                    RECRUITMENTDETAIL RECRUITMENTDETAIL = CommonHelper<RECRUITMENTDETAIL>.GetOne(new RECRUITMENTDETAILSEARCHCONDITION { RECRUITMENT_ID = code });
                    if (RECRUITMENTDETAIL == null)
                       
                    {
                        return;
                    }
                 
                    string[] ColumnValues = null;
                    string[] ColumnSource = null;
                    string[] RowsToDelete = null;
                    string rowDelete = "";
                 


                    // foto receives the avatar bytes that go into the report.
                    byte[] foto = null;
                    string filePath = Server.MapPath("~/xls/Template-Profile.xls");
                    DataSet dsExcel = new DataSet();
                    DataTable dtTable = new DataTable();
                    List<ExcelFile> sheetExcel = new List<ExcelFile>();
                    string ExpRange = "";
                    // A positive value gives the number, a space and the year label, e.g. 3
                    // becomes "3 " + LBL_YEAR. Zero or less gives the no-experience label.
                    if (RECRUITMENTDETAIL.YEAR_OF_EXPERIENCE > 0)
                    {
                        ExpRange = RECRUITMENTDETAIL.YEAR_OF_EXPERIENCE + " "+Resources.Recruitment.LBL_YEAR;
                    }
                    else
                    {
                        ExpRange = Resources.Recruitment.LBL_NO_EXPERENCE;
                    }

                    string MARRIAGE = "";
                    // Codes "1" and "2" map to labels; any other value, including null, leaves the
                    // text empty.
                    if (RECRUITMENTDETAIL.MARITAL_STATUS == "1")
                    {
                        MARRIAGE = Resources.Recruitment.LBL_SINGLE;
                    }else if (RECRUITMENTDETAIL.MARITAL_STATUS == "2")
                    {
                        MARRIAGE = Resources.Recruitment.LBL_MARRIED;
                    }

                        string GENDER = "";
                    // Gender uses the same mapping: "1" and "2" get labels, and anything else
                    // stays empty.
                    if (RECRUITMENTDETAIL.GENDER == "1")
                    {
                        GENDER = Resources.Recruitment.LBL_MALE;
                    }
                    else if (RECRUITMENTDETAIL.GENDER == "2")
                    {
                        GENDER = Resources.Recruitment.LBL_FEMALE;
                    }

                    // Address parts are joined with ", " and the tail is tidied later by trimming
                    // spaces, then commas. So "12 Main St, Ward 1, " ends as "12 Main St, Ward 1",
                    // and a null ADDRESS with no other parts ends as "".
                    string ADDRESSALL = RECRUITMENTDETAIL.ADDRESS + ", ";
                    if (!string.IsNullOrEmpty(RECRUITMENTDETAIL.DISTRICT_NAME))
                    {
                        ADDRESSALL = ADDRESSALL + RECRUITMENTDETAIL.DISTRICT_NAME + ", ";
                    }
                    if (!string.IsNullOrEmpty(RECRUITMENTDETAIL.PROVINCE_NAME))
                    {
                        ADDRESSALL = ADDRESSALL + RECRUITMENTDETAIL.PROVINCE_NAME + ", ";
                    }
                    if (!string.IsNullOrEmpty(RECRUITMENTDETAIL.NATION_NAME))
                    {
                        ADDRESSALL = ADDRESSALL + RECRUITMENTDETAIL.NATION_NAME;
                    }
                   
                    // Placeholder names in the template. ColumnValues must list its values in the
                    // same order, with 29 entries in each array, because they are matched by
                    // position.
                    ColumnSource = new string[] {
                     "FULL_NAME",
                     "TITLE" ,
                     "CURENT_LEVEL",
                     "EXPERIENCE",
                     "EMAIL",
                     "PHONE",
                     "BIRTHDATE",
                     "MARITAL_STATUS",
                     "GENDER",
                     "ADDRESS",
                     "SKILL",
                     "HOBBY",
                     "CAREER_GOAL",
                     "LANGUAGE",
                     "WORK_EXPERIENCE",
                     "STUDY",
                     "ACTIVITY",
                     "CERTIFICATE",
                     "REWARD",
                     "REFER_FULL_NAME",
                     "REFER_TITLE",
                     "REFER_COMPANY",
                     "REFER_EMAIL",
                     "REFER_PHONE",
                     "DESIRE_WORK_PLACE",
                     "DESIRE_JOB",
                     "DESIRE_LEVEL",
                     "DESIRE_SALARY",
                     "NATIONAL"};

                    // Nulls become "", so no entry is null. Only skills, hobby and career goals
                    // get CRLF-to-break conversion, the birthday is rendered as dd/MM/yyyy, and
                    // the salary is formatted by NumberUtil with "vi".
                    ColumnValues = new string[] {
                        RECRUITMENTDETAIL.JOB_SEEKER_NAME??"",
                        RECRUITMENTDETAIL.TITLE??"",
                        RECRUITMENTDETAIL.CURENT_LEVEL_NAME??"",
                        ExpRange,
                        RECRUITMENTDETAIL.EMAIL??"",
                        RECRUITMENTDETAIL.PHONENUMBER??"",
                        DateTimeConvert.GetDate(RECRUITMENTDETAIL.BIRTHDAY??"", "dd/MM/yyyy"),
                        MARRIAGE,
                        GENDER,
                        ADDRESSALL.Trim(' ').Trim(','),
                        ConvertString(RECRUITMENTDETAIL.SKILLS??""),
                        ConvertString(RECRUITMENTDETAIL.HOBBY??""),
                        ConvertString(RECRUITMENTDETAIL.CAREER_GOALS??""),
                        RECRUITMENTDETAIL.OTHER_LANGUAGE??"",
                        RECRUITMENTDETAIL.WORK_EXPERIENCE??"",
                        RECRUITMENTDETAIL.EDUCATION_AND_DIPLOMA??"",
                        RECRUITMENTDETAIL.ACTIVITY??"",
                        RECRUITMENTDETAIL.CERTIFICATE??"",
                        RECRUITMENTDETAIL.PRIZE??"",
                        RECRUITMENTDETAIL.REFER_FULLNAME??"",
                        RECRUITMENTDETAIL.REFER_TITLE??"",
                        RECRUITMENTDETAIL.REFER_COMPANY??"",
                        RECRUITMENTDETAIL.REFER_EMAIL??"",
                        RECRUITMENTDETAIL.REFER_PHONE??"",
                        RECRUITMENTDETAIL.DESIRE_WORKPLACE_NAME??"",
                        RECRUITMENTDETAIL.DESIRE_JOB_NAME??"",
                        RECRUITMENTDETAIL.DESIRE_LEVEL_NAME??"",
                        NumberUtil.ToString(RECRUITMENTDETAIL.SALARY, "vi"),
                        RECRUITMENTDETAIL.NATIONALITY_NAME??""
                    };


                    //Ẩn trang nếu chưa có dữ liệu.
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.CAREER_GOALS))
                    {
                        // Each empty section adds its block of three template row numbers, or five
                        // for references. For example, blank CAREER_GOALS and PRIZE give
                        // "20,21,22,38,39,40,".
                        rowDelete += "20,21,22,";
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.OTHER_LANGUAGE))
                    {
                        rowDelete += "23,24,25,";
                     
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.WORK_EXPERIENCE))
                    {
                        rowDelete += "26,27,28,";
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.EDUCATION_AND_DIPLOMA))
                    {
                        rowDelete += "29,30,31,";
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.CERTIFICATE))
                    {
                        rowDelete += "32,33,34,";
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.ACTIVITY))
                    {
                        rowDelete += "35,36,37,";
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.PRIZE))
                    {
                        rowDelete += "38,39,40,";
                    }
                    if (string.IsNullOrWhiteSpace(RECRUITMENTDETAIL.REFER_FULLNAME))
                    {
                        rowDelete += "41,42,43,44,45,";
                    }
                    // The trailing comma is trimmed before splitting into row strings; when no
                    // section is blank, RowsToDelete stays null.
                    if (!string.IsNullOrEmpty(rowDelete))
                    {
                        RowsToDelete = rowDelete.Trim(',').Split(',');
                    }
                    // AVATAR is a site path with forward slashes, appended to the base directory:
                    // "/Images/a.png" becomes base + "\Images\a.png". It needs its leading slash
                    // to form a valid path.
                    string appLocation = AppDomain.CurrentDomain.BaseDirectory.Trim('\\');
                    // An avatar file that is gone falls back to the default picture.
                    if (!string.IsNullOrEmpty(RECRUITMENTDETAIL.AVATAR) && File.Exists(appLocation + RECRUITMENTDETAIL.AVATAR.Replace("/", "\\")))
                    {
                         foto = File.ReadAllBytes(appLocation + RECRUITMENTDETAIL.AVATAR.Replace("/", "\\"));
                    }
                    if (foto == null)
                    {
                        // If the default avatar file is also missing, ReadAllBytes throws, the
                        // catch logs it, and no PDF is made.
                        foto = File.ReadAllBytes(appLocation + "\\Images\\" + "default-avatar.PNG");
                    }
                   
                    // The DataSet carries one empty table; the cell data travels in the paired
                    // column arrays instead.
                    dsExcel.Tables.Add(dtTable);
                    // Builds the workbook from the template, the paired arrays, the rows to delete
                    // and the avatar bytes; a null result skips the export below.
                    ExcelFile workbook = CMSUtil.CreateReportEx(dsExcel, filePath, new string[] { }, RowsToDelete, "data", ColumnSource, ColumnValues, 2,foto, "image", "");
                    if (workbook != null)
                    {
                        sheetExcel.Add(workbook);
                    }


                   
                    string sFileName, tFullPath;
                    // The configured folder is normalised to a single leading and trailing slash:
                    // "Content/Files/Pdf" and "/Content/Files/Pdf/" both give
                    // "/Content/Files/Pdf/".
                    dirUpload = "/" + ConfigReader.ReadString("DIR_PDF_FILE_SAVE", "/Content/Files/Pdf/").Trim('/') + "/";
                    // The name carries a yyyyMMddHHmmss timestamp, so names differ only from one
                    // second to the next.
                    sFileName = "PrintProfile_" + DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss") + ".pdf";
                    tFullPath = FileUtil.GetFileName(Path.Combine(Server.MapPath("~" + dirUpload), ""));
                    
                    if (!Directory.Exists(tFullPath))
                    {
                        // A missing output directory is created before the export.
                        Directory.CreateDirectory(tFullPath ?? "");
                    }
                    // The same file name is appended to both the disk path and the site path, so
                    // both point at one file.
                    tFullPath += sFileName;
                    dirUpload += sFileName;
                    if (workbook != null)
                    using (FlexCelPdfExport pdf = new FlexCelPdfExport(workbook, true))
                    {
                        // Writes the PDF to disk; the using block disposes the exporter even if
                        // Export throws.
                        pdf.Export(tFullPath);
                    }
                }
                catch (Exception ex)
                {
                    // Logs source, message and stack trace, and the page then renders normally.
                    Log.Write("PrintProfile", ex.Source, ex.Message, ex.StackTrace);
                }
            }
        }

    }
}
