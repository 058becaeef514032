/*
 * Runs the online admission form. It renders the form with cascading dropdowns, checks and scores
 * a submitted application, inserts it, mails a confirmation and hands a summary to a success page.
 * A POST of the btnSendAdmission button runs ValidateSave, and only a clean ModelState reaches
 * SaveAdmission. SaveAdmission then runs SyncStrToNumber, the subject lookup, the score and
 * priority calculations, Insert and SendMail, and ends in a redirect. Whether scores come from the
 * transcript or the exam is decided by CheckFromProfile and checkFromExam, which ValidateSave and
 * SyncStrToNumber both call, so all of them must agree. Session carries the captcha code under
 * captcha_ADM and the success summary under SUCCESS_ADMISSION_KEY between requests.
 */
using CMSWEB.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Globalization;
using QualeRix.Models;
using TN.ComLib;
using EDU.Business;
using TN.ComLib.DateTime;
using EDU.Model;
using SYS.Model;
using TN.ComLib.Mail;
using TN.ComLib.File;
using QualeRix.Controllers;
namespace CMSWEB.Controllers {
    /// <summary>
    /// Keeps no instance fields. All per-request state lives in the bound model, ViewBag, TempData
    /// and Session. GetModel and TemplateView come from CommonController.
    /// </summary>
    public class AdmissionController : CommonController {

        // GET: /Admission/
        #region Register to Admission
        private class CompareBlock : IComparer<GENERALVALUE>
        {
            /// <summary>
            /// The block's subject codes, in the order the block lists them. A code's position in
            /// this list is its sort key.
            /// </summary>
            private List<string> subjectCodes;
            public CompareBlock(List<string> subjectCodes)
            {
                this.subjectCodes = subjectCodes;
            }
            /// <summary>
            /// Orders entries by where their VALUE sits in subjectCodes. A code that is not in the
            /// list gets IndexOf -1 and sorts before every listed one. Example: codes [B, A, C]
            /// sort entries A, C, B into B, A, C.
            /// </summary>
            public int Compare(GENERALVALUE x, GENERALVALUE y)
            {
                return subjectCodes.IndexOf(x.VALUE).CompareTo(subjectCodes.IndexOf(y.VALUE));
            }
        }

        /// <summary>
        /// Trang Dang ky xet tuyen
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public ActionResult menu_adminssion(string parameters)
        {
            var model = this.GetModel<menu_adminssionModels>(parameters, "menu_adminssion");
            return PartialView(model);
        }
        [HttpPost]
        public ActionResult menu_adminssion(menu_adminssionModels model) {
            // Echoes the posted model back into the partial, with no validation or saving.
            return PartialView(model);
        }

        public ActionResult GetAdmission(string parameters)
        {
            // Lay thong tin Menu
            MENUS vmMenu = CMSUtil.GetMenuFromParams(this.RouteData, parameters, "mnid");
            // The menu's meta description and keywords go to TempData only when the menu resolves.
            // ViewBag.MENU is set either way and may be null.
            if (vmMenu != null) {
                TempData["Description"] = vmMenu.META_DESC;
                TempData["Keywords"] = vmMenu.META_KEY;
            }
            ViewBag.MENU = vmMenu;
            ViewBag.MODULE = CMSUtil.GetModuleFromParams(this.RouteData, parameters, "modid");
            menu_adminssionModels model = this.GetModel<menu_adminssionModels>(parameters, "menu_adminssion");
            // A fresh form starts on method PT1. With PT1, CheckFromProfile and ValidateSave look
            // at the six grade-12 fields instead of the nine grade-11/12 ones.
            model.ADMISSION.ADMISSION_FORM_ID = "PT1";
            model.ADMISSION.ADMISSION_FORM_NAME = Resources.Admission.LBL_ADMISSION_METHOD_2;


            // Lay du lieu ra
            PrepareInput(model);
            // The GET path never validates. It only fills the lookups and blanks the captcha
            // before rendering.
            return TemplateView(model, "GetAdmission");
        }

        [HttpPost]
        public ActionResult GetAdmission(string parameters, menu_adminssionModels model, string btnSubmit)
        {
			// Drops the errors from model binding, so only ValidateSave decides validity. It also
			// drops the attempted values; HTML helpers prefer those over model values, so without
			// this the blanked captcha and other model changes would not show.
			ModelState.Clear();
            // Lay thong tin Menu
            MENUS vmMenu = CMSUtil.GetMenuFromParams(this.RouteData, parameters, "mnid");
            if (vmMenu != null)
            {
                TempData["Description"] = vmMenu.META_DESC;
                TempData["Keywords"] = vmMenu.META_KEY;
            }
            ViewBag.MENU = vmMenu;
            ViewBag.MODULE = CMSUtil.GetModuleFromParams(this.RouteData, parameters, "modid");

            // Kiem tra binh thuong
            if (btnSubmit == "btnSendAdmission") {

                // Only the btnSendAdmission button validates and saves. Any other submit just
                // re-renders the form with lists rebuilt from the posted selections.
                ValidateSave(model);
                if (ModelState.IsValid) {
                    // On success SaveAdmission redirects and the response ends there. On failure
                    // it sets TempData ERROR and control falls through to the re-render below.
                    SaveAdmission(model);
                }
            }
            // Reached after failed validation, a failed save or a non-save submit. It rebuilds the
            // dropdowns and clears the captcha, keeping the user's other input.
            PrepareInput(model);
            return TemplateView(model, "GetAdmission");
        }

        /// <summary>
        /// Kiem tra thong tin nhap vao
        /// </summary>
        /// <param name="model"></param>
        [NonAction]
        private void ValidateSave(menu_adminssionModels model){
            #region Them
            #region thong tin chung
            // Collects every error instead of stopping at the first, so the form shows all
            // problems at once. Each key matches its ADMISSION.* input name, so the message
            // appears beside that field.
            if (string.IsNullOrEmpty(model.ADMISSION.FULL_NAME)) {
                ModelState.AddModelError("ADMISSION.FULL_NAME", Resources.Admission.MSG_FULLNAME_REQUIRED);
            }
            if (string.IsNullOrEmpty(model.ADMISSION.ID_NO)) {
                ModelState.AddModelError("ADMISSION.ID_NO", Resources.Admission.MSG_ID_NO_REQUIRED);
            }
            if (string.IsNullOrEmpty(model.ADMISSION.DAY_OF_BIRTH)) {
                ModelState.AddModelError("ADMISSION.DAY_OF_BIRTH", Resources.Admission.MSG_DAY_OF_BIRTH_REQUIRED);
            } else {
                try
                {
                    CultureInfo provider = CultureInfo.InvariantCulture;
                   // Day and month may have one or two digits and the year four, separated by
                   // slashes. So 5/9/2004 and 05/09/2004 pass, while 2004-09-05 or 31/2/2004 throw
                   // and add the invalid-date error. The parsed value is discarded; SaveAdmission
                   // converts the string again.
                   DateTime  d =  DateTime.ParseExact(model.ADMISSION.DAY_OF_BIRTH, "d/M/yyyy", provider);
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("ADMISSION.DAY_OF_BIRTH", Resources.Admission.MSG_DAY_OF_BIRTH_INVALID);
                }
            }
            if (string.IsNullOrEmpty(model.ADMISSION.PHONENUMBER)) {
                ModelState.AddModelError("ADMISSION.PHONENUMBER", Resources.Admission.MSG_PHONE_REQUIRED);
            }
            if (string.IsNullOrEmpty(model.ADMISSION.EMAIL)) {
                ModelState.AddModelError("ADMISSION.EMAIL", Resources.Admission.MSG_EMAIL_REQUIRED);
            }
            if (string.IsNullOrEmpty(model.ADMISSION.TRAINING_LEVEL_ID)) {
                ModelState.AddModelError("ADMISSION.TRAINING_LEVEL_ID", Resources.Admission.MSG_TRAINING_LEVEL_REQUIRED);
            }
            if (string.IsNullOrEmpty(model.ADMISSION.BRANCH_OF_LEARNING_ID)) {
                ModelState.AddModelError("ADMISSION.BRANCH_OF_LEARNING_ID", Resources.Admission.MSG_BRANCH_OF_LEARNING_REQUIRED);
            }
            if (string.IsNullOrEmpty(model.ADMISSION.BLOCK_ID)) {
                ModelState.AddModelError("ADMISSION.BLOCK_ID", Resources.Admission.MSG_BLOCK_REQUIRED);
            }
            #endregion
            // Neu khoi an du
            if (CheckFromProfile(model))
            {
                // Reached when CheckFromProfile found at least one transcript score. From here
                // every field of the method is required, so a half-filled transcript gets one
                // error per empty field and exam scores are not checked. PT1 needs both terms of
                // grade 12 for each of the three subjects.
                if (model.ADMISSION.ADMISSION_FORM_ID == "PT1")
                {
                    // Nganh 1 du
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL", Resources.Admission.MSG_SUBJECT1_SCORE_GRADE12_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        // Only an upper bound of 10 is enforced on each score; no lower bound is
                        // checked in this method.
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 1 HK 1 lớp 12"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK2_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE12_HK2_STRVAL", Resources.Admission.MSG_SUBJECT1_SCORE_GRADE12_HK2_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK2_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE12_HK2_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 1 HK 2 lớp 12"));
                    }

                    // Nganh 2 du
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL", Resources.Admission.MSG_SUBJECT2_SCORE_GRADE12_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 2 HK 1 lớp 12"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK2_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE12_HK2_STRVAL", Resources.Admission.MSG_SUBJECT2_SCORE_GRADE12_HK2_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK2_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE12_HK2_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 2 HK 2 lớp 12"));
                    }

                    // Nganh 3 du
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL", Resources.Admission.MSG_SUBJECT3_SCORE_GRADE12_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 3 HK 1 lớp 12"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL", Resources.Admission.MSG_SUBJECT3_SCORE_GRADE12_HK2_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 3 HK 2 lớp 12"));
                    }
                }
                else
                {
                    // Ngành 1 du
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK1_STRVAL))
                    {
                        // Any method id other than PT1 uses nine fields: both grade-11 terms and
                        // the first grade-12 term for each subject. The grade-12 second term is
                        // not asked for on this path.
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE11_HK1_STRVAL", Resources.Admission.MSG_SUBJECT1_SCORE_GRADE11_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE11_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 1 HK 1 lớp 11"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK2_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE11_HK2_STRVAL", Resources.Admission.MSG_SUBJECT1_SCORE_GRADE11_HK2_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK2_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE11_HK2_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 1 HK 2 lớp 11"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL", Resources.Admission.MSG_SUBJECT1_SCORE_GRADE12_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 1 HK 1 lớp 12"));
                    }

                    // Nganh 2 du
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE11_HK1_STRVAL", Resources.Admission.MSG_SUBJECT2_SCORE_GRADE11_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE11_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 2 HK 1 lớp 11"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK2_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE11_HK2_STRVAL", Resources.Admission.MSG_SUBJECT2_SCORE_GRADE11_HK2_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK2_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE11_HK2_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 2 HK 2 lớp 11"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL", Resources.Admission.MSG_SUBJECT2_SCORE_GRADE12_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 2 HK 1 lớp 12"));
                    }

                    // Nganh 3 du

                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE11_HK1_STRVAL", Resources.Admission.MSG_SUBJECT3_SCORE_GRADE11_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE11_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 3 HK 1 lớp 11"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK2_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE11_HK2_STRVAL", Resources.Admission.MSG_SUBJECT3_SCORE_GRADE11_HK2_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK2_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE11_HK2_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 3 HK 2 lớp 11"));
                    }
                    if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL))
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL", Resources.Admission.MSG_SUBJECT3_SCORE_GRADE12_HK1_REQUIRED);
                    }
                    else if (model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL.ToNumber("en") > 10)
                    {
                        ModelState.AddModelError("ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm môn 3 HK 1 lớp 12"));
                    }
                }
            }
            else if (checkFromExam(model))
            {
                // Điểm thi mon 1 bị thiếu
                if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT_EXAM1_SCORE_STRVAL))
                {
                    // The exam path is taken only when no transcript score is filled and at least
                    // one of the three exam scores is. Then all three are required and each must
                    // be at most 10.
                    ModelState.AddModelError("ADMISSION.SUBJECT_EXAM1_SCORE_STRVAL", Resources.Admission.MSG_SUBJECT_EXAM1_SCORE_REQUIRED);
                }
                else if (model.ADMISSION.SUBJECT_EXAM1_SCORE_STRVAL.ToNumber("en") > 10)
                {
                    ModelState.AddModelError("ADMISSION.SUBJECT_EXAM1_SCORE_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm thi THPT môn 1"));
                }

                // Điểm thi mon 2 bị thiếu
                if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT_EXAM2_SCORE_STRVAL))
                {
                    ModelState.AddModelError("ADMISSION.SUBJECT_EXAM2_SCORE_STRVAL", Resources.Admission.MSG_SUBJECT_EXAM2_SCORE_REQUIRED);
                }
                else if (model.ADMISSION.SUBJECT_EXAM2_SCORE_STRVAL.ToNumber("en") > 10)
                {
                    ModelState.AddModelError("ADMISSION.SUBJECT_EXAM2_SCORE_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm thi THPT môn 2"));
                }

                // Điểm thi môn 3 bị thiếu
                if (string.IsNullOrEmpty(model.ADMISSION.SUBJECT_EXAM3_SCORE_STRVAL))
                {
                    ModelState.AddModelError("ADMISSION.SUBJECT_EXAM3_SCORE_STRVAL", Resources.Admission.MSG_SUBJECT_EXAM3_SCORE_REQUIRED);
                }
                else if (model.ADMISSION.SUBJECT_EXAM3_SCORE_STRVAL.ToNumber("en") > 10)
                {
                    ModelState.AddModelError("ADMISSION.SUBJECT_EXAM3_SCORE_STRVAL", string.Format(Resources.Admission.MSG_SCORE_IS_BIGGER_THAN_10, "Điểm thi THPT môn 3"));
                }


            }
            else
            {
                // Neither transcript nor exam scores were given. The error goes under the empty
                // key, so it appears in the summary rather than beside a field.
                ModelState.AddModelError("", Resources.Admission.MSG_PLS_INPUT_ADMISSION_INFO);
            }
            #region Verify ma xac thuc
            if (string.IsNullOrEmpty(model.CAPCHA))
            {
                // The captcha checks run last, so the early returns skip only the remaining
                // captcha test and never the field checks above.
                ModelState.AddModelError("CAPCHA", Resources.Default.MSG_CAPCHA_NULL);
                return;
            }

            // Kiem tra ma xac thuc co dung khong
            if (Session["captcha_ADM"] == null || model.CAPCHA.ToLower() != Session["captcha_ADM"].ToString().ToLower())
            {
                // The comparison ignores case. It also fails when the session holds no code under
                // captcha_ADM, for example after the session expired while the form was open.
                ModelState.AddModelError("CAPCHA", Resources.Default.MSG_CAPCHA_WRONG);
                return;
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Luu thong tin dang ky xet tuyen
        /// </summary>
        /// <param name="model"></param>
        [NonAction]
        private void SaveAdmission(menu_adminssionModels model) {
            #region Them
            // Assumes ValidateSave passed, so the score strings of the chosen method are present
            // and at most 10.
            try {
                // Chuyen strval sang number
                SyncStrToNumber(model);
                model.ADMISSION.FULL_NAME_NOSIGN = ConvertUtil.UnicodeToNoSign(model.ADMISSION.FULL_NAME);
                // Lay danh sach Code mon theo khoi thi
                GENERALVALUESEARCHCONDITION blockCondition = new GENERALVALUESEARCHCONDITION();
                blockCondition.VALUE = model.ADMISSION.BLOCK_ID;
                blockCondition.GROUP = Constants.EDU_BLOCK;
                // Block record whose VALUE_1 holds the block's subject codes separated by ';'.
                // Those codes decide both which subjects are fetched and their slot order.
                GENERALVALUE block = CommonHelper<GENERALVALUE>.GetOne(blockCondition);
                if (block != null) {
                    var blockSubjectCodes = block.VALUE_1.Split(';').ToList();
                    GENERALVALUESEARCHCONDITION subjectCondition = new GENERALVALUESEARCHCONDITION();
                    subjectCondition.GROUP = Constants.EDU_SUBJECT;
                    // VALUE_IN takes a comma list, so "A;B;C" becomes "A,B,C". The order the query
                    // returns does not matter, because the sort below restores the block's order.
                    subjectCondition.VALUE_IN = block.VALUE_1.Replace(';', ',');
                    var list = CommonHelper<GENERALVALUE>.GetList(subjectCondition, 99999);
                    if (list != null)
                    {
                        // After sorting, positions 0 to 2 fill subject slots 1 to 3. This expects
                        // the block to name at least three subjects found in the subject group;
                        // otherwise the indexer throws and the catch reports a save error.
                        list.Sort(new CompareBlock(blockSubjectCodes));
                        model.ADMISSION.SUBJECT1_CODE = list[0].VALUE;
                        model.ADMISSION.SUBJECT1_NAME = list[0].NAME;

                        model.ADMISSION.SUBJECT2_CODE = list[1].VALUE;
                        model.ADMISSION.SUBJECT2_NAME = list[1].NAME;

                        model.ADMISSION.SUBJECT3_CODE = list[2].VALUE;
                        model.ADMISSION.SUBJECT3_NAME = list[2].NAME;

                        // The exam subjects mirror the transcript subjects, so both sets of codes
                        // and names are filled whichever method was used.
                        model.ADMISSION.SUBJECT_EXAM_CODE1 = list[0].VALUE;
                        model.ADMISSION.SUBJECT_EXAM_NAME1 = list[0].NAME;

                        model.ADMISSION.SUBJECT_EXAM_CODE2 = list[1].VALUE;
                        model.ADMISSION.SUBJECT_EXAM_NAME2 = list[1].NAME;

                        model.ADMISSION.SUBJECT_EXAM_CODE3 = list[2].VALUE;
                        model.ADMISSION.SUBJECT_EXAM_NAME3 = list[2].NAME;
                    }
                }

                // Tinh tong diem cac mon hoc
                ADMISSION adm = model.ADMISSION;
                if (model.ADMISSION.ADMISSION_FORM_ID == "PT1")
                {
                    // Average of the six grade-12 term scores: 8, 8, 7, 7, 9 and 9 give 48 / 6 =
                    // 8. The numeric fields were filled by SyncStrToNumber at the top of this
                    // method.
                    adm.TOTAL_SCORE_METHOD1 = (adm.SUBJECT1_SCORE_GRADE12_HK1+adm.SUBJECT1_SCORE_GRADE12_HK2+adm.SUBJECT2_SCORE_GRADE12_HK1+adm.SUBJECT2_SCORE_GRADE12_HK2+adm.SUBJECT3_SCORE_GRADE12_HK1+adm.SUBJECT3_SCORE_GRADE12_HK2)/6;
                }
                else
                {
                    // Average of nine scores: all 7.5 gives 67.5 / 9 = 7.5. Exam submissions also
                    // land in this branch, because SyncStrToNumber switched their method id to
                    // PT3.
                    adm.TOTAL_SCORE_METHOD2 = (adm.SUBJECT1_SCORE_GRADE11_HK1 + adm.SUBJECT1_SCORE_GRADE11_HK2 + adm.SUBJECT1_SCORE_GRADE12_HK1 + adm.SUBJECT2_SCORE_GRADE11_HK1 + adm.SUBJECT2_SCORE_GRADE11_HK2 + adm.SUBJECT2_SCORE_GRADE12_HK1 + adm.SUBJECT3_SCORE_GRADE11_HK1 + adm.SUBJECT3_SCORE_GRADE11_HK2 + adm.SUBJECT3_SCORE_GRADE12_HK1) / 9;
                }
                // The exam total is a plain sum and is computed for every method, whether or not
                // exam scores were entered: 8 + 7.5 + 9 = 24.5.
                adm.TOTAL_SCORE_EXAM = adm.SUBJECT_EXAM1_SCORE + adm.SUBJECT_EXAM2_SCORE + adm.SUBJECT_EXAM3_SCORE;
                // Tinh diem uu tien doi tượng
                if (adm.POLICY_ID == "01" || adm.POLICY_ID == "02" || adm.POLICY_ID == "03") {
                    // Policy codes 01 to 03 give 2 points, 04 to 07 give 1, and any other code,
                    // empty or null, gives 0. The value is stored in its own field and is not
                    // added to the totals above.
                    adm.PRIORITIZE_SCORE = 2;
                } else if (adm.POLICY_ID == "04" || adm.POLICY_ID == "05" || adm.POLICY_ID == "06" || adm.POLICY_ID == "07") {
                    adm.PRIORITIZE_SCORE = 1;
                } else {
                    adm.PRIORITIZE_SCORE = 0;
                }

                // Tinh diem uu tien khu vuc
                if (adm.AREA_ID == "KV1") {
                    // Area priority: KV1 gives 1.5, KV2NT 1.0, KV2 0.5, and KV3 or any other or
                    // empty code 0.
                    adm.PRIORITIZE_AREA = 1.5M;
                } else if (adm.AREA_ID == "KV2NT") {
                    adm.PRIORITIZE_AREA = 1.0M;
                }
                else if (adm.AREA_ID == "KV2")
                {
                    adm.PRIORITIZE_AREA = 0.5M;
                }
                else if (adm.AREA_ID == "KV3")
                {
                    adm.PRIORITIZE_AREA = 0.0M;
                }
                else
                {
                    adm.PRIORITIZE_AREA = 0.0M;
                }
                // Dot xet tuyen
                ADMISSION_PERIOD  period =  CommonHelper<ADMISSION_PERIOD>.GetOne(new ADMISSION_PERIODCONDITION () {
                     VALUE_BW0 = DateTimeConvert.GetDate(DateTime.Now,"yyyyMMdd"),
                     VALUE_BW1 = "TIME_FROM",
                     VALUE_BW2= "TIME_TO",  
                });
                // The lookup sends today's date as yyyyMMdd together with the column names
                // TIME_FROM and TIME_TO. When no period comes back, PERIOD_ID and PERIOD_NAME keep
                // whatever the model carried.
                if (period!=null) {
                    adm.PERIOD_ID = period.PERIOD_ID;
                    adm.PERIOD_NAME = period.PERIOD_NAME;
                }

                // Creation time is stored as a 14-digit yyyyMMddHHmmss string.
                adm.CREATE_DATE = DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss");
                // Every new application starts with status EDU_NOT_ADMISSION_YET.
                adm.STATUS = Constants.EDU_NOT_ADMISSION_YET;
                
                // Lay ID
                adm.ADMISSION_ID = CommonHelper<ADMISSION>.CurrentIdentity(1);

                // Đổi lại ngày sinh
                adm.DAY_OF_BIRTH = DateTimeConvert.GetDate(adm.DAY_OF_BIRTH, "yyyyMMdd");
                // The ID is taken before Insert, so the same value goes into the row and into the
                // admin link that SendMail builds. DAY_OF_BIRTH has just been rewritten from the
                // d/M/yyyy input to yyyyMMdd, so the success summary receives that converted form.
                // An Insert result of 0 or less counts as failure.
                if (CommonHelper<ADMISSION>.Insert(model.ADMISSION) > 0) {
					// Link chuyen tiep
                    string link = "/nop-ho-so-hoan-tat.html";
                    // Only a local URL from model.LINK replaces the default completion page, which
                    // keeps the redirect on this site.
                    if (!string.IsNullOrEmpty(model.LINK) && Url.IsLocalUrl(model.LINK)) {
                        link = model.LINK;
                    }
                    // Gui mail
                    if (!string.IsNullOrEmpty(model.EMAIL)) {
                        // The application is stored: a mail failure is logged, not shown as a save error.
                        try {
                            SendMail(model);
                        } catch (Exception ex) {
                            Log.Write("SendMail", ex.Source, ex.Message, ex.StackTrace);
                        }
                    } 
                    // Thong tin nop ho so
                        menu_adminssionSuccessModels.DataAdmissionSuccess dataSuccess = new  menu_adminssionSuccessModels.DataAdmissionSuccess();
                        // The summary is built after insert and mail, from values already
                        // normalised above, including the method name SyncStrToNumber may have
                        // replaced.
                        dataSuccess.FULNAME = model.ADMISSION.FULL_NAME;
                        dataSuccess.BIRTH_DAY = model.ADMISSION.DAY_OF_BIRTH;
                        dataSuccess.BRANCH_OF_LEARNING = model.ADMISSION.BRANCH_OF_LEARNING;
                        dataSuccess.METHOD_NAME = model.ADMISSION.ADMISSION_FORM_NAME;
                        dataSuccess.PHONENUMBER = model.ADMISSION.PHONENUMBER;

                    // Chuyen trang thanh cong
                    Session[menu_adminssionSuccessModels.SUCCESS_ADMISSION_KEY] = dataSuccess;
                    // The summary goes through Session to getAdmissionSuccess, which sends the
                    // user back to the form if it is missing. Response.Redirect ends the request,
                    // so the re-render in GetAdmission never runs after a successful save.
                    Response.Redirect(link);
                } else {
                    // Insert reported no row. The message is shown and GetAdmission redisplays the
                    // form with the user's input.
                    TempData["ERROR"] = Resources.Admission.MSG_SAVE_ERROR;
                }

            } catch (Exception ex) {
                // Response.Redirect ends the response by aborting the thread: that is no save error.
                if (ex is System.Threading.ThreadAbortException) throw;
                // Any failure in conversion, lookup or insert lands here and shows the
                // generic save error, with the form and its input redisplayed.
                Log.Write("SaveAdmission", ex.Source, ex.Message, ex.StackTrace);
                TempData["ERROR"] = Resources.Admission.MSG_SAVE_ERROR;
            }
            #endregion
        }

        /// <summary>
        /// Dong bo du lieu tu string vao number
        /// </summary>
        /// <param name="model"></param>
        private void SyncStrToNumber(menu_adminssionModels model) {
            // When any transcript score is present, all twelve transcript strings are converted,
            // whatever the method id. The averages in SaveAdmission then read only the ones their
            // method uses. It uses the same CheckFromProfile test as ValidateSave, so the route
            // taken matches the one that was validated.
            if (CheckFromProfile(model))
            {
                model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK1 = model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK1_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK2 = model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK2_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1 = model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL.ToNumber("en");

                model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK2 = model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK2_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK1 = model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK1_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK2 = model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK2_STRVAL.ToNumber("en");

                model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1 = model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK2 = model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK2_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK1 = model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK1_STRVAL.ToNumber("en");

                model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK2 = model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK2_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1 = model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK2 = model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL.ToNumber("en");
            }
            else
            {
                model.ADMISSION.SUBJECT_EXAM1_SCORE = model.ADMISSION.SUBJECT_EXAM1_SCORE_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT_EXAM2_SCORE = model.ADMISSION.SUBJECT_EXAM2_SCORE_STRVAL.ToNumber("en");
                model.ADMISSION.SUBJECT_EXAM3_SCORE = model.ADMISSION.SUBJECT_EXAM3_SCORE_STRVAL.ToNumber("en");
                // The exam route also switches the method to PT3 with its label, overriding the
                // PT1 default set on GET. SaveAdmission's averaging and the success summary's
                // METHOD_NAME read this updated value.
                model.ADMISSION.ADMISSION_FORM_ID = "PT3";
                model.ADMISSION.ADMISSION_FORM_NAME = Resources.Admission.LBL_ADMISSION_FROM_EXAM;
            }

        }

        /// <summary>
        /// Gui email
        /// </summary>
        /// <param name="model"></param>
        private void SendMail(menu_adminssionModels model) {
            // Lay file cau hinh
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory.Trim(new Char[] { '\\' }) + "\\Content\\" + CMSUtil.GetModulePath("CMS").Replace("/", "\\").Trim(new Char[] { '\\' }) + "\\" + CMSUtil.GetTemplateName(TempData).Replace("/", "\\").Trim(new Char[] { '\\' }) + "\\admission-xml\\admission.xml";
            // The template path above joins the app base directory, Content, the CMS module path
            // and the current template name. Each part has '/' turned into '\' and outer
            // backslashes trimmed, so the joins never double a separator. The link opens the admin
            // list page on this ADMISSION_ID.
            string link = string.Format("{0}administrator/admission/list.aspx?divid=999&id={1}", CMSUtil.DomainName(), model.ADMISSION.ADMISSION_ID);
            ADMISSION_TEMPLATE template = AdmissionHelper.Admission2MailHtml(model.ADMISSION, xmlPath, "vi", link);
            // A null template from Admission2MailHtml means no mail is sent and nothing is logged.
            if (template != null) {
                GlobalConfiguration globalConfig = new GlobalConfiguration().Load();
                // gui mail chao mung
                if (!MailUtil.Send(globalConfig.SYS.FROM_EMAIL, model.EMAIL, template.SUBJECT, template.BODY)) {
                    // Mail goes from the configured FROM_EMAIL to model.EMAIL, not
                    // ADMISSION.EMAIL. A false return is only logged here; exceptions propagate to
                    // SaveAdmission, which logs them.
                    Log.Write("SendMailQuestion: fail", "Error: from mail" + globalConfig.SYS.FROM_EMAIL + ", Email: " + model.EMAIL);
                }
            }
        }
        /// <summary>
        /// Kich hoạt input cho  Form Register Admission
        /// </summary>
        /// <param name="model"></param>
        [NonAction]
        private void PrepareInput(menu_adminssionModels model) {

            // Tạo hình thức đào tạo
            var listTrainingForm = CMSUtil.GetListGeneralValue(Constants.EDU_TRAINING_FORM, "", 10, "ORDERING");
            // Each lookup falls back to an empty list, because SelectList throws on a null source.
            // With nothing found, the view shows an empty dropdown.
            if (listTrainingForm == null) {
                listTrainingForm = new List<GENERALVALUE>();
            }
            ViewBag.LIST_TRANNINGFORM = new SelectList(listTrainingForm, "VALUE", "NAME");
            // Tạo bậc đào tạo
            List<GENERALVALUE> listBranchOfLearning = null;
            // Dropdowns cascade from the model's current selections. Branches filter on VALUE_1
            // equal to the training level, blocks come from the chosen branch's VALUE_2 list, and
            // the subject text comes from the chosen block. With nothing chosen upstream, the
            // dependent list stays empty.
            if (!string.IsNullOrEmpty(model.ADMISSION.TRAINING_LEVEL_ID)) {
                GENERALVALUESEARCHCONDITION cond = new GENERALVALUESEARCHCONDITION();
                cond.GROUP = Constants.EDU_BRANCH_OF_LEARNING;
                cond.VALUE_1 = model.ADMISSION.TRAINING_LEVEL_ID;
                cond.ORDER_BY = "ORDERING";
                cond.ORDER_TYPE = "ASC";
                listBranchOfLearning = CommonHelper<GENERALVALUE>.GetList(cond, 99999);
            }
            if (listBranchOfLearning == null) {
                listBranchOfLearning = new List<GENERALVALUE>();
            }
            ViewBag.LIST_BRANCHOFLEARNING = new SelectList(listBranchOfLearning, "VALUE", "NAME");

            List<GENERALVALUE> listBlocks = null;
            if (!string.IsNullOrEmpty(model.ADMISSION.BRANCH_OF_LEARNING_ID))
            {
                var branch = CommonHelper<GENERALVALUE>.GetOne(new GENERALVALUESEARCHCONDITION()
                {
                    VALUE = model.ADMISSION.BRANCH_OF_LEARNING_ID,
                    GROUP = Constants.EDU_BRANCH_OF_LEARNING,
                    ORDER_BY = "ORDERING",
                    ORDER_TYPE = "ASC",
                });

                if (branch != null)
                {
                    // branch.VALUE_2 holds block codes separated by ';', turned into the comma
                    // list that VALUE_IN expects. This is the same lookup GetListBlocks serves as
                    // JSON.
                    listBlocks = CommonHelper<GENERALVALUE>.GetList(new GENERALVALUESEARCHCONDITION()
                    {
                        VALUE_IN = branch.VALUE_2.Replace(';', ','),
                        GROUP = Constants.EDU_BLOCK,
                        ORDER_BY = "ORDERING",
                        ORDER_TYPE = "ASC",
                    }, 99999);
                }
            }
            if (listBlocks == null)
            {
                listBlocks = new List<GENERALVALUE>();
            }
            ViewBag.LIST_BLOCKS = new SelectList(listBlocks, "VALUE", "NAME");
            var listPolicies = CMSUtil.GetListGeneralValue(Constants.EDU_POLICY, "", 10, "ORDERING");
            if (listPolicies == null)
            {
                listPolicies = new List<GENERALVALUE>();
            }
            ViewBag.LIST_POLICY = new SelectList(listPolicies, "VALUE", "NAME");
            var listAreas = CMSUtil.GetListGeneralValue(Constants.EDU_AREA, "", 10, "ORDERING");
            if (listAreas == null)
            {
                listAreas = new List<GENERALVALUE>();
            }
            ViewBag.LIST_AREA = new SelectList(listAreas, "VALUE", "NAME");

            var listAdmissionForms = CMSUtil.GetListGeneralValue(Constants.EDU_ADMISSION_FORM, "", 10, "ORDERING");
            if (listAdmissionForms == null)
            {
                listAdmissionForms = new List<GENERALVALUE>();
            }
            ViewBag.LIST_ADMISSION = new SelectList(listAdmissionForms, "VALUE", "NAME");

            if (!string.IsNullOrEmpty(model.ADMISSION.BLOCK_ID))
            {
                var block = CommonHelper<GENERALVALUE>.GetOne(new GENERALVALUESEARCHCONDITION()
                {
                    VALUE = model.ADMISSION.BLOCK_ID,
                    GROUP = Constants.EDU_BLOCK,
                });
                if (block != null)
                {
                    // For display the block's VALUE_2 is used, while SaveAdmission reads the
                    // subject codes from VALUE_1.
                    ViewBag.TXTLISTSUBJECT = block.VALUE_2;
                }
            }

            // The captcha is blanked on every render, so a code is never shown back. Because the
            // POST action cleared ModelState, the helpers render this empty value.
            model.CAPCHA = string.Empty;
        }

        /// <summary>
        /// Lay danh sách ngành học theo khối
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JsonResult GetListBrandOfLearning(string id) {
            // id is a training level code. The result is its branches ordered by ORDERING, or JSON
            // null for an empty id. Json without JsonRequestBehavior.AllowGet makes MVC refuse GET
            // requests, so this lookup and the two below answer only POSTs.
            if (!string.IsNullOrEmpty(id)) {
                GENERALVALUESEARCHCONDITION cond = new GENERALVALUESEARCHCONDITION();
                cond.GROUP = Constants.EDU_BRANCH_OF_LEARNING;
                cond.VALUE_1 = id;
                cond.ORDER_BY = "ORDERING";
                cond.ORDER_TYPE = "ASC";
                var list = CommonHelper<GENERALVALUE>.GetList(cond, 99999);
                return Json(list);
            }

            return Json(null);
        }

        /// <summary>
        /// Lay danh sach khối tuyển sinh
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JsonResult GetListBlocks(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // id is a branch code, and that branch's VALUE_2 list of block codes selects the
                // blocks. An unknown branch or an empty id gives JSON null.
                var branch = CommonHelper<GENERALVALUE>.GetOne(new GENERALVALUESEARCHCONDITION()
                {
                    VALUE = id,
                    GROUP = Constants.EDU_BRANCH_OF_LEARNING,
                });

                if (branch != null)
                {
                    var list = CommonHelper<GENERALVALUE>.GetList(new GENERALVALUESEARCHCONDITION()
                    {
                        VALUE_IN = branch.VALUE_2.Replace(';', ','),
                        GROUP = Constants.EDU_BLOCK,
                        ORDER_BY = "ORDERING",
                        ORDER_TYPE = "ASC",
                    }, 99999);
                    return Json(list);
                }
            }

            return Json(null);
        }

      

        public JsonResult GetBlocksById(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // Returns the single block record for id, including the VALUE_1 and VALUE_2 fields
                // that SaveAdmission and PrepareInput read. The result is null when nothing
                // matches or id is empty.
                var block = CommonHelper<GENERALVALUE>.GetOne(new GENERALVALUESEARCHCONDITION()
                {
                    VALUE = id,
                    GROUP = Constants.EDU_BLOCK,
                });
                return Json(block);
            }
            return Json(null);
        }

        /// <summary>
        /// Tim kiếm
        /// </summary>
        /// <param name="type"></param>
        public ActionResult ViewByTypeAdmission(string type) {
            menu_adminssionModels model = new menu_adminssionModels();
            // Only PT1 selects its own partial; every other type, including null, gets the PT2
            // one. The model is new, so the partial starts empty.
            if (type == "PT1")
            {
                return TemplateView(model, "GetViewByTypeAdmissionPT1", true);
            }
            else
            {
                return TemplateView(model, "GetViewByTypeAdmissionPT2", true);
            }
        }

        /// <summary>
        /// Kiểm tra trường hợp điểm từ Profile
        /// </summary>
        /// <returns></returns>
        public bool CheckFromProfile(menu_adminssionModels model)
        {
            // Returns true as soon as one score field of the method's set is non-empty, so partial
            // input still counts as the transcript route and ValidateSave then demands the rest.
            // PT1 checks six grade-12 fields and any other id checks nine, matching the validation
            // sets.
            if (model.ADMISSION.ADMISSION_FORM_ID == "PT1")
            {
                // Ngành 1 đủ
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK2_STRVAL))
                {
                    return true;
                }

                // Ngành 2 đủ
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK2_STRVAL))
                {
                    return true;
                }

                // Ngành 3 đủ
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK2_STRVAL))
                {
                    return true;
                }
                return false;
            }
            else
            {
                // Ngành 1 đủ
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK1_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE11_HK2_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT1_SCORE_GRADE12_HK1_STRVAL))
                {
                    return true;
                }

                // Ngành 2 đủ
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK1_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE11_HK2_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT2_SCORE_GRADE12_HK1_STRVAL))
                {
                    return true;
                }

                // Ngành 3 đủ
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK1_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE11_HK2_STRVAL))
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT3_SCORE_GRADE12_HK1_STRVAL))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Kiểm tra trường hợp điểm từ Exam
        /// </summary>
        /// <returns></returns>
        public bool checkFromExam(menu_adminssionModels model)
        {
            // True when any of the three exam score strings is non-empty. ValidateSave consults it
            // only after CheckFromProfile returned false.
            if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT_EXAM1_SCORE_STRVAL))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT_EXAM2_SCORE_STRVAL))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.ADMISSION.SUBJECT_EXAM3_SCORE_STRVAL))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Success Page
        /// <summary>
        /// Load trang thanh cong
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public ActionResult menu_admission_success(string parameters)
        {
            var model = this.GetModel<menu_adminssionSuccessModels>(parameters, "menu_admission_success");
            return PartialView(model);
        }

        /// <summary>
        /// POST trang thanh cong
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult menu_admission_success(menu_adminssionSuccessModels model)
        {
            return PartialView(model);
        }

        /// <summary>
        /// Lay thong tin thanh cong
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public ActionResult getAdmissionSuccess(string parameters)
        {
            // Lay du lieu ra
            var model = this.GetModel<menu_adminssionSuccessModels>(parameters, "menu_admission_success");
            // Reads the summary SaveAdmission stored in Session. It is not removed, so reloading
            // this page shows it again for the rest of the session.
            model.Data = Session[menu_adminssionSuccessModels.SUCCESS_ADMISSION_KEY] as menu_adminssionSuccessModels.DataAdmissionSuccess;
            if (model.Data == null) {
                // Without a summary, as on a direct visit or in a new session, the user is sent to
                // the form page. Response.Redirect ends the request, so TemplateView below runs
                // only when data exists.
                Response.Redirect("/a0-xet-tuyen-truc-tuyen.html");
            }
            return TemplateView(model, "AdmissionSuccessGet");
        }

        #endregion
    }
}
