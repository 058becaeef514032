/*
 * Serves the admission staff screens for applicant profiles: search and bulk actions, entering
 * admission details, and printing notices to PDF. Each action checks the admission permission and
 * puts the role value in ViewBag, then builds an AdmissionManageModels from the posted search
 * fields. The Index post can delete profiles or mark them passed, and only profiles still in the
 * EDU_NOT_ADMISSION_YET status are changed. InputInfo sets the admission date, tuition amounts and
 * the EDU_NOT_PRINT_YET status on passed profiles, then redirects to ListPrintAdmission. Printing
 * renders one Excel template page per profile into a single PDF and then sets those profiles to
 * EDU_PRINTED.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using TN.ComLib;
using TN.ComLib.Config;
using TN.ComLib.DateTime;
using TN.ComLib.File;
using QualeRix.Controllers;
using QualeRix.Models;

namespace CMSWEB.Controllers
{
    public class AdmissionManageController : CommonController
    {
        #region Methods

        /// <summary>
        /// Gets the Home.
        /// </summary>
        /// <returns></returns>
        public PartialViewResult Home()
        {
            // Builds the left admission menu for the signed-in user, filtered by the
            // "menu-admission" menu key, and renders it as a partial view.
            SYS.Model.USERISAUTHENTICATED userIsAuthenticated = CMSUtil.GetUserIsAuthenticated(User);
            return PartialView("_MenuAdLeft", CMSUtil.GetListMenuAdByUser(userIsAuthenticated.USER_ID, "menu-admission"));
        }

        /// <summary>
        /// Gets the Action.
        /// </summary>
        /// <returns></returns>
        public ActionResult Index(string id, int? from)
        {
            // Each action first checks the permission for this screen, passing Response so the
            // check can act on the reply. It then puts the role value in ViewBag so the view can
            // show or hide controls to match.
            CMSUtil.CheckAdRole(Response, User, from, (int)ROLE_OR_PERMISSION.ADMISSION_INDEX);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, (int)ROLE_OR_PERMISSION.ADMISSION_INDEX);

            CMSWEB.Models.AdmissionManageModels model = new CMSWEB.Models.AdmissionManageModels();

            // A route id is used as the profile-number filter, so a link can open the list already
            // narrowed to one profile.
            if (!string.IsNullOrEmpty(id))
            {
                model.SEARCH_PROFILE_ID = id;
            }

            // Periods are sorted by ID, highest first, so the first entry is the newest period and
            // becomes the default period filter.
            List<EDU.Model.ADMISSION_PERIOD> LIST_PERIOD = CommonHelper<EDU.Model.ADMISSION_PERIOD>.GetList(new EDU.Model.ADMISSION_PERIODCONDITION { ORDER_BY = "ID", ORDER_TYPE = "DESC" });
            if (LIST_PERIOD != null)
            {
                model.SEARCH_PERIOD = LIST_PERIOD[0].PERIOD_ID;
            }

            // GetList fills LIST_ADMISSION and the paging before PrepareGetList loads the
            // drop-downs. The branch and block drop-downs depend on the search values already in
            // the model.
            GetList(model);
            PrepareGetList(model);

            return View(model);
        }

        /// <summary>
        /// Posts the action.
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Index(CMSWEB.Models.AdmissionManageModels model, string btnSubmit, List<decimal> listSelected, int? from)
        {
            // Clearing ModelState makes the HTML helpers render the values the controller sets,
            // such as CURRENT_PAGE reset to 1, instead of the posted ones.
            ModelState.Clear();
            CMSUtil.CheckAdRole(Response, User, from, (int)ROLE_OR_PERMISSION.ADMISSION_INDEX);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, (int)ROLE_OR_PERMISSION.ADMISSION_INDEX);

            #region Action Delete
            // The bulk action runs before GetList, so the list shown afterwards already reflects
            // any deletes or status changes.
            if (btnSubmit == "delete")
            {
                DeleteAdmission(model, listSelected);
            }
            #endregion
            #region Action Check Admission (Không cho xóa hồ sơ đã nhập học)
            else if (btnSubmit == "check")
            {
                AdmissionProfile(model, listSelected);
            }
            #endregion

            // The list is queried again for every post. The export check below needs it only to
            // see whether the current filter returned anything.
            GetList(model);

            #region Action Export File
            // ExportFile builds its own unpaged query with the same filters. The file therefore
            // holds every matching row, not just the current page, and no drop-downs are prepared
            // on this path.
            if (btnSubmit == "export" && model.LIST_ADMISSION != null)
            {
                return ExportFile(model);
            }
            #endregion

            PrepareGetList(model);

            return View(model);
        }

        /// <summary>
        /// Marks the selected profiles as passed. Each id is first loaded, then split by status.
        /// Only profiles still in EDU_NOT_ADMISSION_YET are updated to EDU_PASSED. Every other
        /// profile adds a line to the error message. A single request can therefore set both a
        /// success message and an error message.
        /// </summary>
        private void AdmissionProfile(CMSWEB.Models.AdmissionManageModels model, List<decimal> listSelected)
        {
            if (listSelected != null)
            {
                EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
                // The ids are joined into a comma list for the ID_IN filter, for example 12, 15
                // and 20 become "12,15,20".
                condition.ID_IN = string.Join<decimal>(",", listSelected);

                // The 99999 limit lets the query return every selected row in one call instead of
                // one page.
                List<EDU.Model.ADMISSION> hs = CommonHelper<EDU.Model.ADMISSION>.GetList(condition, 99999);
                if (hs != null)
                {
                    //Lấy hồ sơ ở trạng thái đã xét tuyển
                    List<decimal> hsXetTuyen = hs.Where(x => x.STATUS == CMSWEB.Models.Constants.EDU_NOT_ADMISSION_YET).Select(a => a.ID).ToList();
                    if (hsXetTuyen.Count > 0)
                    {
                        EDU.Model.ADMISSIONSEARCHCONDITION updateCondition = new EDU.Model.ADMISSIONSEARCHCONDITION();
                        updateCondition.ID_IN = string.Join<decimal>(",", hsXetTuyen);

                        // The update is limited to the ids that passed the status check, not to
                        // the whole selection, and only the STATUS column is written.
                        int count = CommonHelper<EDU.Model.ADMISSION>.Update(new EDU.Model.ADMISSION { STATUS = CMSWEB.Models.Constants.EDU_PASSED }, new string[] { "STATUS" }, false, updateCondition);

                        // The count returned by the update fills the success message, so the user
                        // sees how many rows actually changed.
                        TempData["SUCCESS"] = string.Format(Resources.Admission.MSG_ADMISSION_SUCCESS, count);
                    }

                    //Thông báo cho các hồ sơ không ở trạng thái đã xét tuyển
                    List<EDU.Model.ADMISSION> hsKhongXetTuyen = hs.Where(x => x.STATUS != CMSWEB.Models.Constants.EDU_NOT_ADMISSION_YET).ToList();
                    if (hsKhongXetTuyen.Count > 0)
                    {
                        string error = string.Empty;
                        foreach (EDU.Model.ADMISSION item in hsKhongXetTuyen)
                        {
                            // Each skipped profile adds its number and name as its own HTML line.
                            // The view must render this TempData value as HTML for the breaks to
                            // show.
                            error += string.Format(Resources.Admission.MSG_HAS_ADMISSION, item.ADMISSION_ID, item.FULL_NAME) + "<br />";
                        }
                        TempData["ERROR"] = error;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected profiles, using the same status split as AdmissionProfile. Only
        /// rows still in EDU_NOT_ADMISSION_YET are deleted, and each other profile is named in the
        /// error message. An empty or missing selection does nothing.
        /// </summary>
        private void DeleteAdmission(CMSWEB.Models.AdmissionManageModels model, List<decimal> listSelected)
        {
            if (listSelected != null)
            {
                EDU.Model.ADMISSIONSEARCHCONDITION search = new EDU.Model.ADMISSIONSEARCHCONDITION { ID_IN = string.Join<decimal>(",", listSelected) };

                List<EDU.Model.ADMISSION> hs = CommonHelper<EDU.Model.ADMISSION>.GetList(search, 99999);
                if (hs != null)
                {
                    //Lấy hồ sơ ở trạng thái đã xét tuyển
                    List<decimal> hsXetTuyen = hs.Where(x => x.STATUS == CMSWEB.Models.Constants.EDU_NOT_ADMISSION_YET).Select(a => a.ID).ToList();

                    if (hsXetTuyen.Count > 0)
                    {
                        // The delete condition is built from the filtered ids only, so profiles in
                        // any other status are never passed to Delete.
                        int count = CommonHelper<EDU.Model.ADMISSION>.Delete(new EDU.Model.ADMISSIONSEARCHCONDITION { ID_IN = string.Join<decimal>(",", hsXetTuyen) });

                        TempData["SUCCESS"] = string.Format(Resources.Admission.MSG_DELETE_ADMISSION_SUCCESS, count);
                    }

                    //Thông báo cho các hồ sơ không ở trạng thái đã xét tuyển
                    List<EDU.Model.ADMISSION> hsKhongXetTuyen = hs.Where(x => x.STATUS != CMSWEB.Models.Constants.EDU_NOT_ADMISSION_YET).ToList();

                    if (hsKhongXetTuyen.Count > 0)
                    {
                        string error = string.Empty;
                        foreach (EDU.Model.ADMISSION item in hsKhongXetTuyen)
                        {
                            error += string.Format(Resources.Admission.MSG_CANNOT_DELETE_ADMISSION, item.ADMISSION_ID, item.FULL_NAME) + "<br />";
                        }
                        TempData["ERROR"] = error;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Action.
        /// </summary>
        /// <returns></returns>
        public ActionResult InputInfo(int? from)
        {
            // The entry screen starts on the level code "CĐCQ" and lists passed profiles that can
            // be given admission details.
            CMSUtil.CheckAdRole(Response, User, from, (int)ROLE_OR_PERMISSION.ADMISSION_INPUT_INFO);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, (int)ROLE_OR_PERMISSION.ADMISSION_INPUT_INFO);

            CMSWEB.Models.AdmissionManageModels model = new CMSWEB.Models.AdmissionManageModels();

            // Up to 10 training-form values are loaded, sorted by ORDERING. A null result becomes
            // an empty list, so the SelectList always has a source.
            List<SYS.Model.GENERALVALUE> trainingForm = CMSUtil.GetListGeneralValue(CMSWEB.Models.Constants.EDU_TRAINING_FORM, "", 10, "ORDERING");
            if (trainingForm == null)
            {
                trainingForm = new List<SYS.Model.GENERALVALUE>();
            }
            ViewBag.LIST_TRANNINGFORM = new SelectList(trainingForm, "VALUE", "NAME");
            model.SEARCH_TRAINING_LEVEL = "CĐCQ";

            SearchListInput(model);

            return View(model);
        }

        /// <summary>
        /// Posts the action.
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult InputInfo(CMSWEB.Models.AdmissionManageModels model, string btnSubmit,
           List<decimal> listSelected, List<decimal> listCurrent, List<decimal> listDelete, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, (int)ROLE_OR_PERMISSION.ADMISSION_INPUT_INFO);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, (int)ROLE_OR_PERMISSION.ADMISSION_INPUT_INFO);
            // ModelState is cleared before ValidateSaveInput runs, so the errors it adds stay in
            // place and decide the IsValid check below.
            ModelState.Clear();

            // listCurrent holds the ids already moved to the right-hand list. The page posts them
            // back on each submit, and the rows are reloaded from the database each time.
            if (listCurrent != null)
            {
                EDU.Model.ADMISSIONSEARCHCONDITION conditionCurrent = new EDU.Model.ADMISSIONSEARCHCONDITION();
                conditionCurrent.ID_IN = string.Join<decimal>(",", listCurrent);
                model.LIST_CURRENT_ADMISSION = CommonHelper<EDU.Model.ADMISSION>.GetList(conditionCurrent, 99999);
            }

            // The current list is never null after this point. The add, remove and SearchListInput
            // steps all rely on that.
            if (model.LIST_CURRENT_ADMISSION == null)
            {
                model.LIST_CURRENT_ADMISSION = new List<EDU.Model.ADMISSION>();
            }

            // ">" moves the ticked rows from the search list into the current list. "<" removes
            // the rows ticked in the current list. "save" writes the admission details to every
            // current row.
            if (btnSubmit == ">")
            {
                if (listSelected != null)
                {
                    if (listCurrent != null)
                    {
                        listSelected.Except(listCurrent);
                    }

                    // The ticked rows are loaded by id and appended to the current list.
                    // SearchListInput later hides them from the search list.
                    List<EDU.Model.ADMISSION> list = CommonHelper<EDU.Model.ADMISSION>.GetList(new EDU.Model.ADMISSIONSEARCHCONDITION { ID_IN = string.Join<decimal>(",", listSelected) });
                    if (list != null)
                    {
                        model.LIST_CURRENT_ADMISSION.AddRange(list);
                    }
                }
            }
            else if (btnSubmit == "<")
            {
                if (listDelete != null)
                {
                    // Removal happens only in memory. A removed row appears in the search list
                    // again because SearchListInput no longer filters it out.
                    model.LIST_CURRENT_ADMISSION.RemoveAll(x => listDelete.Contains(x.ID));
                }
            }
            else if (btnSubmit == "save")
            {
                // Saving needs an admission date and at least one posted listCurrent value.
                // Without them the update below is skipped and the screen is shown again with the
                // errors.
                ValidateSaveInput(model);
                if (ModelState.IsValid)
                {
                    EDU.Model.ADMISSIONSEARCHCONDITION conditionSave = new EDU.Model.ADMISSIONSEARCHCONDITION();
                    conditionSave.ID_IN = string.Join<decimal>(",", listCurrent);

                    // The same date, the four tuition amounts and status EDU_NOT_PRINT_YET are
                    // written to every current row. The amounts are read with Vietnamese number
                    // formatting and the date with the yyyyMMdd pattern. Only the six listed
                    // columns are written.
                    int count = CommonHelper<EDU.Model.ADMISSION>.Update(new EDU.Model.ADMISSION
                    {
                        ADMISSION_DATE = DateTimeConvert.GetDate(model.ADMISSION_DATE, "yyyyMMdd"),
                        TUITION_ECONOMIC = NumberUtil.ToNumber(model.TUITION_ECONOMIC, "vi"),
                        TUITION_IT = NumberUtil.ToNumber(model.TUITION_IT, "vi"),
                        TUITION_NURSING = NumberUtil.ToNumber(model.TUITION_NURSING, "vi"),
                        TUITION_TECHNOLOGY = NumberUtil.ToNumber(model.TUITION_TECHNOLOGY, "vi"),
                        STATUS = CMSWEB.Models.Constants.EDU_NOT_PRINT_YET,
                    }, new string[] { "ADMISSION_DATE", "TUITION_ECONOMIC", "TUITION_IT", "TUITION_NURSING", "TUITION_TECHNOLOGY", "STATUS" }, false, conditionSave);

                    if (count > 0)
                    {
                        TempData["SUCCESS"] = Resources.Admission.MSG_INPUT_SUCCESS;

                        // On success the user moves to the print list, where these rows appear
                        // under the default EDU_NOT_PRINT_YET filter. If no row was updated, the
                        // code falls through and shows this screen again.
                        return RedirectToAction("ListPrintAdmission", new { from = 999 });

                    }
                }
            }

            // The drop-down and search list are rebuilt on every path that stays on this view,
            // including after a failed save.
            List<SYS.Model.GENERALVALUE> trainingForm = CMSUtil.GetListGeneralValue(CMSWEB.Models.Constants.EDU_TRAINING_FORM, "", 10, "ORDERING");
            if (trainingForm == null)
            {
                trainingForm = new List<SYS.Model.GENERALVALUE>();
            }

            ViewBag.LIST_TRANNINGFORM = new SelectList(trainingForm, "VALUE", "NAME");

            SearchListInput(model);
            return View(model);
        }

        /// <summary>
        /// Gets the Action.
        /// </summary>
        /// <returns></returns>
        public ActionResult ListPrintAdmission(int? from)
        {
            // The print list opens on profiles that are not yet printed, in the newest admission
            // period.
            CMSUtil.CheckAdRole(Response, User, from, (int)ROLE_OR_PERMISSION.ADMISSION_PRINT);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, (int)ROLE_OR_PERMISSION.ADMISSION_PRINT);

            CMSWEB.Models.AdmissionManageModels model = new CMSWEB.Models.AdmissionManageModels();
            model.SEARCH_STATUS = CMSWEB.Models.Constants.EDU_NOT_PRINT_YET;

            List<EDU.Model.ADMISSION_PERIOD> LIST_PERIOD = CommonHelper<EDU.Model.ADMISSION_PERIOD>.GetList(new EDU.Model.ADMISSION_PERIODCONDITION { ORDER_BY = "ID", ORDER_TYPE = "DESC" });
            if (LIST_PERIOD != null)
            {
                model.SEARCH_PERIOD = LIST_PERIOD[0].PERIOD_ID;
            }

            GetListPrint(model);
            PrepareGetList(model);

            return View(model);
        }

        /// <summary>
        /// Posts the action.
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult ListPrintAdmission(CMSWEB.Models.AdmissionManageModels model, string btnSubmit, List<decimal> slprint, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, (int)ROLE_OR_PERMISSION.ADMISSION_PRINT);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, (int)ROLE_OR_PERMISSION.ADMISSION_PRINT);
            // ModelState is cleared before ValidatePrint runs, so only its own errors decide
            // whether printing goes ahead.
            ModelState.Clear();

            if (btnSubmit == "print")
            {
                try
                {
                    // ValidatePrint adds errors for an empty print-all result or an empty
                    // selection. ExportPdf is called only when there are no errors.
                    ValidatePrint(model, slprint);
                    if (ModelState.IsValid)
                    {
                        return ExportPdf(model, slprint);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while building the PDF, including the empty-data exception from
                    // ExportPdf, is logged and shown as a general print error. The list is then
                    // rebuilt as usual.
                    Log.Write("", ex.Source, ex.Message, ex.StackTrace);

                    ModelState.AddModelError("", Resources.Admission.MSG_PRINT_ERROR);
                }
            }

            GetListPrint(model);
            PrepareGetList(model);

            return View(model);
        }

        #region Methods
        /// <summary>
        /// Gets the List in index.
        /// </summary>
        private void GetList(CMSWEB.Models.AdmissionManageModels model)
        {
            //Số hồ sơ hiển thị trên 1 trang cộng thêm số hồ sơ ở danh sách không hiển thị
            int itemPerPage = ConfigReader.ReadInt("ad_items_per_page", 25) + model.LIST_CURRENT_ADMISSION.Count;
            // The page size grows by the size of the current list. For example, a configured 25
            // plus 3 current rows gives 28 rows per page. GetPaging reads the posted page number
            // first, then the model's page is reset to 1.
            Paging page = CMSUtil.GetPaging(TempData, model.CURRENT_PAGE, itemPerPage);
            model.CURRENT_PAGE = 1;

            // Each search field is added to the condition only when it has a value. Empty fields
            // and zero status or period values leave the condition unfiltered on that field.
            EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
            condition.ORDER_BY = "CREATE_DATE";
            condition.ORDER_TYPE = "DESC";
            if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
            {
                condition.TRAINING_LEVEL_ID = model.SEARCH_TRAINING_LEVEL;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_BRANCH_OF_LEARNING))
            {
                condition.BRANCH_OF_LEARNING_ID = model.SEARCH_BRANCH_OF_LEARNING;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_BLOCK))
            {
                condition.BLOCK_ID = model.SEARCH_BLOCK;
            }
            // The creation-date range is used only when both ends are given. A single bound is
            // ignored.
            if (!string.IsNullOrEmpty(model.SEARCH_FROM) && !string.IsNullOrEmpty(model.SEARCH_TO))
            {
                condition.CREATE_DATE_FR0 = DateTimeConvert.GetDate(model.SEARCH_FROM, "yyyyMMdd");
                condition.CREATE_DATE_TO0 = DateTimeConvert.GetDate(model.SEARCH_TO, "yyyyMMdd");
            }
            if (model.SEARCH_STATUS != 0)
            {
                condition.STATUS = model.SEARCH_STATUS;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_PROFILE_ID))
            {
                // TryParse leaves value at 0 when the text is not a number, so a non-numeric
                // profile id sets ADMISSION_ID to 0.
                decimal value = 0;
                decimal.TryParse(model.SEARCH_PROFILE_ID, out value);
                condition.ADMISSION_ID = value;
            }
            if (model.SEARCH_PERIOD != 0)
            {
                condition.PERIOD_ID = model.SEARCH_PERIOD;
            }

            // Only the current page is fetched. GetTotalPages then runs the same condition to get
            // the page count and fills COUNT with the total number of matching rows.
            model.LIST_ADMISSION = CommonHelper<EDU.Model.ADMISSION>.GetList(condition, page.CURRENT_PAGE, page.ITEM_PER_PAGE);

            int COUNT = 0;
            page.TOTAL_PAGES = CommonHelper<EDU.Model.ADMISSION>.GetTotalPages(condition, page.ITEM_PER_PAGE, ref COUNT);
            page.TOTAL_ITEMS = COUNT;
            // Pagination links are built only when at least one page exists.
            if (page.TOTAL_PAGES > 0)
                page.PAGINATION = CommonHelper<EDU.Model.ADMISSION>.PaginationEx(page.CURRENT_PAGE, page.TOTAL_PAGES, page.LINK);
            model.Pg = page;
        }

        /// <summary>
        /// Gets the List in input info.
        /// </summary>
        private void SearchListInput(CMSWEB.Models.AdmissionManageModels model)
        {
            // The entry list uses the plain configured page size, 25 by default, without adding
            // the current-list count.
            int itemPerPage = ConfigReader.ReadInt("ad_items_per_page", 25);
            Paging page = CMSUtil.GetPaging(TempData, model.CURRENT_PAGE, itemPerPage);
            model.CURRENT_PAGE = 1;

            EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
            // Only passed profiles are offered for entry. After the save they move to
            // EDU_NOT_PRINT_YET and drop out of this list.
            condition.STATUS = CMSWEB.Models.Constants.EDU_PASSED; //Lấy hồ sơ đã xét tuyển
            if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
            {
                condition.TRAINING_LEVEL_ID = model.SEARCH_TRAINING_LEVEL;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_PROFILE_ID))
            {
                decimal value = 0;
                decimal.TryParse(model.SEARCH_PROFILE_ID, out value);
                condition.ADMISSION_ID = value;
            }

            // The page is fetched before the current rows are removed, so a page can show fewer
            // rows than the page size.
            model.LIST_ADMISSION = CommonHelper<EDU.Model.ADMISSION>.GetList(condition, page.CURRENT_PAGE, page.ITEM_PER_PAGE);

            int COUNT = 0;
            page.TOTAL_PAGES = CommonHelper<EDU.Model.ADMISSION>.GetTotalPages(condition, page.ITEM_PER_PAGE, ref COUNT);
            if (page.TOTAL_PAGES > 0)
                page.PAGINATION = CommonHelper<EDU.Model.ADMISSION>.PaginationEx(page.CURRENT_PAGE, page.TOTAL_PAGES, page.LINK);
            model.Pg = page;

            #region Xóa danh sách học viên ở danh sách ban đầu
            // Removing the ids already in the current list keeps any profile from showing in both
            // lists at once.
            if (model.LIST_ADMISSION != null)
            {
                List<decimal> listInCurrent = model.LIST_CURRENT_ADMISSION.Select(a => a.ID).ToList();
                model.LIST_ADMISSION.RemoveAll(a => listInCurrent.Contains(a.ID));
            }
            #endregion
        }

        /// <summary>
        /// Gets the List in print admission.
        /// </summary>
        private void GetListPrint(CMSWEB.Models.AdmissionManageModels model)
        {
            //Số hồ sơ hiển thị trên 1 trang cộng thêm số hồ sơ ở danh sách không hiển thị
            int itemPerPage = ConfigReader.ReadInt("ad_items_per_page", 25) + model.LIST_CURRENT_ADMISSION.Count;
            // Uses the same sizing as GetList: the configured page size plus the number of current
            // rows.
            Paging page = CMSUtil.GetPaging(TempData, model.CURRENT_PAGE, itemPerPage);
            model.CURRENT_PAGE = 1;

            EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
            if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
            {
                condition.TRAINING_LEVEL_ID = model.SEARCH_TRAINING_LEVEL;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_BRANCH_OF_LEARNING))
            {
                condition.BRANCH_OF_LEARNING_ID = model.SEARCH_BRANCH_OF_LEARNING;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_BLOCK))
            {
                condition.BLOCK_ID = model.SEARCH_BLOCK;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_FROM) && !string.IsNullOrEmpty(model.SEARCH_TO))
            {
                condition.CREATE_DATE_FR0 = DateTimeConvert.GetDate(model.SEARCH_FROM, "yyyyMMdd");
                condition.CREATE_DATE_TO0 = DateTimeConvert.GetDate(model.SEARCH_TO, "yyyyMMdd");
            }
            if (model.SEARCH_PERIOD != 0)
            {
                condition.PERIOD_ID = model.SEARCH_PERIOD;
            }
            // A chosen status filters exactly. With no status chosen, the list falls back to the
            // fixed status set in STATUS_IN instead of showing every status.
            if (model.SEARCH_STATUS != 0)
            {
                condition.STATUS = model.SEARCH_STATUS;
            }
            else
            {
                condition.STATUS_IN = "30,40"; //Nếu không chọn trạng thái - lấy hồ sơ đã in giấy báo và hồ sơ đã in biên nhận
            }

            model.LIST_ADMISSION = CommonHelper<EDU.Model.ADMISSION>.GetList(condition, page.CURRENT_PAGE, page.ITEM_PER_PAGE);

            int COUNT = 0;
            page.TOTAL_PAGES = CommonHelper<EDU.Model.ADMISSION>.GetTotalPages(condition, page.ITEM_PER_PAGE, ref COUNT);
            if (page.TOTAL_PAGES > 0)
                page.PAGINATION = CommonHelper<EDU.Model.ADMISSION>.PaginationEx(page.CURRENT_PAGE, page.TOTAL_PAGES, page.LINK);
            model.Pg = page;
        }

        /// <summary>
        /// Gets the Validate input.
        /// </summary>
        private void ValidateSaveInput(CMSWEB.Models.AdmissionManageModels model)
        {
            // Adds a field error for a missing admission date and a form-level error when no
            // listCurrent values were posted. The caller checks ModelState.IsValid afterwards.
            if (string.IsNullOrEmpty(model.ADMISSION_DATE))
            {
                ModelState.AddModelError("ADMISSION_DATE", Resources.Admission.MSG_ADMISSION_DATE_REQUIRED);
            }
            // This reads the raw form rather than the bound list, so it checks whether any
            // listCurrent field was sent at all.
            if (Request.Form.GetValues("listCurrent") == null)
            {
                ModelState.AddModelError("", Resources.Admission.MSG_LIST_PROFILE_NULL);
            }
        }

        /// <summary>
        /// Loads the four drop-downs in cascade. Training forms and periods are always loaded.
        /// Branches load only when a training level is chosen. Blocks load only when a branch is
        /// chosen. Each list falls back to empty, so the view always gets a SelectList.
        /// </summary>
        private void PrepareGetList(CMSWEB.Models.AdmissionManageModels model)
        {
            #region Load list for select box
            // Load Combo Training Form
            List<SYS.Model.GENERALVALUE> sttTrainingForm = CMSUtil.GetListGeneralValue(CMSWEB.Models.Constants.EDU_TRAINING_FORM, "", 10, "ORDERING");
            if (sttTrainingForm == null)
            {
                sttTrainingForm = new List<SYS.Model.GENERALVALUE>();
            }
            ViewBag.LIST_TRANNINGFORM = new SelectList(sttTrainingForm, "VALUE", "NAME");

            // Load Combo Branch Of Learning
            List<SYS.Model.GENERALVALUE> sttBranchOfLearning = null;
            // Branches are found by storing the chosen training level in VALUE_1.
            if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
            {
                SYS.Model.GENERALVALUESEARCHCONDITION searchBranchOfLearning = new SYS.Model.GENERALVALUESEARCHCONDITION();
                searchBranchOfLearning.VALUE_1 = model.SEARCH_TRAINING_LEVEL;
                sttBranchOfLearning = CommonHelper<SYS.Model.GENERALVALUE>.GetList(searchBranchOfLearning);
            }
            if (sttBranchOfLearning == null)
            {
                sttBranchOfLearning = new List<SYS.Model.GENERALVALUE>();
            }
            ViewBag.LIST_BRANCHOFLEARNING = new SelectList(sttBranchOfLearning, "VALUE", "NAME");

            // Load Combo Block
            List<SYS.Model.GENERALVALUE> sttBlock = null;
            if (!string.IsNullOrEmpty(model.SEARCH_BRANCH_OF_LEARNING))
            {
                SYS.Model.GENERALVALUESEARCHCONDITION searchBranch = new SYS.Model.GENERALVALUESEARCHCONDITION();
                searchBranch.VALUE = model.SEARCH_BRANCH_OF_LEARNING;
                searchBranch.GROUP = CMSWEB.Models.Constants.EDU_BRANCH_OF_LEARNING;
                SYS.Model.GENERALVALUE branchOfLearning = CommonHelper<SYS.Model.GENERALVALUE>.GetOne(searchBranch);
                if (branchOfLearning != null)
                {
                    // The branch's VALUE_2 holds the block codes separated by semicolons. They
                    // become a comma list for VALUE_IN, so "A;B" is queried as "A,B".
                    SYS.Model.GENERALVALUESEARCHCONDITION searchBlock = new SYS.Model.GENERALVALUESEARCHCONDITION { VALUE_IN = branchOfLearning.VALUE_2.Replace(';', ',') };
                    searchBlock.GROUP = CMSWEB.Models.Constants.EDU_BLOCK;
                    searchBlock.ORDER_BY = "ORDERING";
                    searchBlock.ORDER_TYPE = "ASC";
                    sttBlock = CommonHelper<SYS.Model.GENERALVALUE>.GetList(searchBlock);
                }
            }
            if (sttBlock == null)
            {
                sttBlock = new List<SYS.Model.GENERALVALUE>();
            }
            ViewBag.LIST_BLOCKS = new SelectList(sttBlock, "VALUE", "NAME");

            // Periods are listed newest ID first, matching the default period chosen in Index and
            // ListPrintAdmission.
            List<EDU.Model.ADMISSION_PERIOD> sttPeriod = CommonHelper<EDU.Model.ADMISSION_PERIOD>.GetList(new EDU.Model.ADMISSION_PERIODCONDITION { ORDER_BY = "ID", ORDER_TYPE = "DESC" });
            if (sttPeriod == null)
            {
                sttPeriod = new List<EDU.Model.ADMISSION_PERIOD>();
            }
            ViewBag.LIST_PERIOD = new SelectList(sttPeriod, "PERIOD_ID", "PERIOD_NAME");
            #endregion
        }
        #endregion

        #region Import & Export
        /// <summary>
        /// Export excel.
        /// </summary>
        private ActionResult ExportFile(CMSWEB.Models.AdmissionManageModels model)
        {
            // The export fills ~/xls/ExportTemplate.xls. The filter below repeats the one in
            // GetList but has no paging.
            string path = Server.MapPath("~/xls/ExportTemplate.xls");

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            #region Condition
            EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
            condition.ORDER_BY = "CREATE_DATE";
            condition.ORDER_TYPE = "DESC";
            if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
            {
                condition.TRAINING_LEVEL_ID = model.SEARCH_TRAINING_LEVEL;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_BRANCH_OF_LEARNING))
            {
                condition.BRANCH_OF_LEARNING_ID = model.SEARCH_BRANCH_OF_LEARNING;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_BLOCK))
            {
                condition.BLOCK_ID = model.SEARCH_BLOCK;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_FROM) && !string.IsNullOrEmpty(model.SEARCH_TO))
            {
                condition.CREATE_DATE_FR0 = DateTimeConvert.GetDate(model.SEARCH_FROM, "yyyyMMdd");
                condition.CREATE_DATE_TO0 = DateTimeConvert.GetDate(model.SEARCH_TO, "yyyyMMdd");
            }
            if (model.SEARCH_STATUS != 0)
            {
                condition.STATUS = model.SEARCH_STATUS;
            }
            if (!string.IsNullOrEmpty(model.SEARCH_PROFILE_ID))
            {
                decimal value = 0;
                decimal.TryParse(model.SEARCH_PROFILE_ID, out value);
                condition.ADMISSION_ID = value;
            }
            if (model.SEARCH_PERIOD != 0)
            {
                condition.PERIOD_ID = model.SEARCH_PERIOD;
            }
            #endregion

            #region Add table
            // Up to 99999 matching rows are turned into a DataTable and added as the report's only
            // table.
            dt = DataParse<EDU.Model.ADMISSION>.ToDataTable(CommonHelper<EDU.Model.ADMISSION>.GetList(condition, 99999));
            ds.Tables.Add(dt);
            #endregion

            // CREATE_DATE and DAY_OF_BIRTH are formatted as dates. The report reads its rows from
            // the table named "data".
            string[] formatDateField = new string[] { "CREATE_DATE", "DAY_OF_BIRTH" };
            string[] formatNumberField = new string[] { };
            string tableName = "data";
            string[] valueField = { };
            string[] sumTemplate = { };
            FlexCel.Core.ExcelFile xls = CMSUtil.CreateReportEx(ds, path, formatDateField, formatNumberField, tableName, valueField, sumTemplate, 1);

            var output = new MemoryStream();

            try
            {
                xls.Save(output);
                // The position is reset to 0 after Save leaves it at the end of the stream.
                // Without this, FileStreamResult would send an empty file.
                output.Position = 0;
            }
            catch (ThreadAbortException)
            {
                // A thread abort during the save is cancelled here and the method goes on to
                // return the file result.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                // Any other save error is logged and rethrown, so no broken file is sent.
                Log.Write("AdmissionController.ExportFile", ex.Source, ex.Message, ex.StackTrace);
                throw;
            }

            // The download name ends with a yyyyMMddHHmmss timestamp and the .xls extension.
            string downloadFileName = "ho-so-xet-tuyen_" + DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss") + ".xls";
            FileStreamResult result = new FileStreamResult(output, "application/xls");

            result.FileDownloadName = downloadFileName;
            return result;
        }

        /// <summary>
        /// Creates the PDF.
        /// </summary>
        /// <param name="model">The search model.</param>
        /// <param name="slprint">The selected admission ids.</param>
        /// <returns></returns>
        private ActionResult ExportPdf(CMSWEB.Models.AdmissionManageModels model, List<decimal> slprint)
        {
            // One exporter writes every profile into a single PDF. Each profile adds one exported
            // sheet, between BeginExport and EndExport.
            FlexCel.Render.FlexCelPdfExport flexCelPdfExport = new FlexCel.Render.FlexCelPdfExport();
            List<EDU.Model.ADMISSION> LIST_ADMISSION = null;
            // "on" is the value a checked printAll checkbox posts. Print-all filters by level,
            // branch, block, creation date, status and period, as the list does; the profile ID
            // on the screen does not narrow it.
            if (Request.Form.Get("printAll") == "on")
            {
                #region Condition
                EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
                if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
                {
                    condition.TRAINING_LEVEL_ID = model.SEARCH_TRAINING_LEVEL;
                }
                if (!string.IsNullOrEmpty(model.SEARCH_BRANCH_OF_LEARNING))
                {
                    condition.BRANCH_OF_LEARNING_ID = model.SEARCH_BRANCH_OF_LEARNING;
                }
                if (!string.IsNullOrEmpty(model.SEARCH_BLOCK))
                {
                    condition.BLOCK_ID = model.SEARCH_BLOCK;
                }
                if (!string.IsNullOrEmpty(model.SEARCH_FROM) && !string.IsNullOrEmpty(model.SEARCH_TO))
                {
                    condition.CREATE_DATE_FR0 = DateTimeConvert.GetDate(model.SEARCH_FROM, "yyyyMMdd");
                    condition.CREATE_DATE_TO0 = DateTimeConvert.GetDate(model.SEARCH_TO, "yyyyMMdd");
                }
                if (model.SEARCH_STATUS != 0)
                {
                    condition.STATUS = model.SEARCH_STATUS;
                }
                if (model.SEARCH_PERIOD != 0)
                {
                    condition.PERIOD_ID = model.SEARCH_PERIOD;
                }
                #endregion
                LIST_ADMISSION = CommonHelper<EDU.Model.ADMISSION>.GetList(condition, 99999);
            }
            else if (slprint != null)
            {
                // Without print-all, only the ids ticked in slprint are printed.
                LIST_ADMISSION = CommonHelper<EDU.Model.ADMISSION>.GetList(new EDU.Model.ADMISSIONSEARCHCONDITION { ID_IN = string.Join<decimal>(",", slprint) });
            }

            // A null list raises an exception with the empty-data message. The catch in the
            // ListPrintAdmission post turns it into a screen error.
            if (LIST_ADMISSION == null)
            {
                throw new Exception(Resources.Admission.MSG_DATA_IS_EMPTY_TO_PRINT);
            }

            // The PDF is written under ~/PrintTemp, and the folder is created on first use.
            string path = Server.MapPath("~/PrintTemp/");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Ticks plus a new GUID give each print job its own file name, so two users printing
            // at the same time do not overwrite each other's file.
            string link = string.Format("~/PrintTemp/admission_{0}_{1}.pdf", DateTime.Now.Ticks, Guid.NewGuid().ToString());
            string outfile = Server.MapPath(link);

            using (FileStream pdfStream = new FileStream(outfile, FileMode.Create))
            {
                flexCelPdfExport.BeginExport(pdfStream);
                // For each profile, the print range is set, a fresh workbook is opened from the
                // template for its training level, the values are filled in, and the sheet is
                // exported as a new page.
                foreach (var item in LIST_ADMISSION)
                {
                    // The Cao Dang template is the default, so levels other than the three listed
                    // still print with it.
                    string templatePath = Server.MapPath("~/xls/Template-CaoDang.xls");
                    LoadPdfConfig(item, flexCelPdfExport);

                    //load Workbook excel file.
                    if (item.TRAINING_LEVEL_ID == "CĐCQ")
                    {
                        templatePath = Server.MapPath("~/xls/Template-CaoDang.xls");
                    }
                    else if (item.TRAINING_LEVEL_ID == "CĐN")
                    {
                        templatePath = Server.MapPath("~/xls/Template-CaoDangNghe.xls");
                    }
                    else if (item.TRAINING_LEVEL_ID == "TCCN")
                    {
                        templatePath = Server.MapPath("~/xls/Template-TrungCap.xls");
                    }

                    // A new XlsFile is opened for each profile, so every report run starts from a
                    // blank template and no values from the previous profile remain.
                    flexCelPdfExport.Workbook = new FlexCel.XlsAdapter.XlsFile();
                    flexCelPdfExport.Workbook.Open(templatePath);

                    FlexCel.Core.ExcelFile xls = flexCelPdfExport.Workbook;

                    // The three subject scores depend on the admission form. PT1 averages the two
                    // grade-12 terms, PT2 averages three terms, and PT3 uses the exam scores. Any
                    // other form leaves all scores at 0.
                    decimal subject1Score = 0;
                    decimal subject2Score = 0;
                    decimal subject3Score = 0;
                    decimal average = 0;

                    //"1. Xét tuyển thẳng theo kết quả học trung học phổthông: trung bình cộng điểm trung bình học kỳ I và điểm trung bình học kỳ II "
                    //"của năm lớp 12 của 3 môn xét tuyển >= 6.5 điểm";
                    if (item.ADMISSION_FORM_ID == "PT1")
                    {
                        subject1Score = (item.SUBJECT1_SCORE_GRADE12_HK1 + item.SUBJECT1_SCORE_GRADE12_HK2) / 2;
                        subject2Score = (item.SUBJECT2_SCORE_GRADE12_HK1 + item.SUBJECT2_SCORE_GRADE12_HK2) / 2;
                        subject3Score = (item.SUBJECT3_SCORE_GRADE12_HK1 + item.SUBJECT3_SCORE_GRADE12_HK2) / 2;
                    }
                    //"2. Xét tuyển dựa theo kết quả học tập THPT: trung bình cộng “điểm trung bình học kỳ I” và điểm trung bình học kỳ II"
                    //"của 2 năm lớp 11 và điểm trung bình học kỳ I của năm lớp 12 của 3 môn xét tuyển>= 5.0 điểm";
                    else if (item.ADMISSION_FORM_ID == "PT2")
                    {
                        subject1Score = (item.SUBJECT1_SCORE_GRADE11_HK1 + item.SUBJECT1_SCORE_GRADE11_HK2 + item.SUBJECT1_SCORE_GRADE12_HK1) / 3;
                        subject2Score = (item.SUBJECT2_SCORE_GRADE11_HK1 + item.SUBJECT2_SCORE_GRADE11_HK2 + item.SUBJECT2_SCORE_GRADE12_HK1) / 3;
                        subject3Score = (item.SUBJECT3_SCORE_GRADE11_HK1 + item.SUBJECT3_SCORE_GRADE11_HK2 + item.SUBJECT3_SCORE_GRADE12_HK1) / 3;
                    }
                    //"4. Xét tuyển thông qua kết quả thi đánh giá năng lực học tập"
                    else if (item.ADMISSION_FORM_ID == "PT3")
                    {
                        subject1Score = item.SUBJECT_EXAM1_SCORE;
                        subject2Score = item.SUBJECT_EXAM2_SCORE;
                        subject3Score = item.SUBJECT_EXAM3_SCORE;
                    }
                    // For example, PT1 terms of 7.0 and 8.0 give a subject score of 7.5. Scores of
                    // 7.5, 8 and 6.5 average to 22/3, which prints as 7.33.
                    average = (subject1Score + subject2Score + subject3Score) / 3;

                    using (FlexCel.Report.FlexCelReport fr = new FlexCel.Report.FlexCelReport())
                    {
                        fr.SetValue("FULL_NAME", item.FULL_NAME);
                        fr.SetValue("DAY_OF_BIRTH", item.DAY_OF_BIRTH);
                        fr.SetValue("BLOCK_NAME", item.BLOCK_NAME);
                        fr.SetValue("BRANCH_OF_LEARNING", item.BRANCH_OF_LEARNING);
                        fr.SetValue("SUBJECT1_NAME", item.SUBJECT1_NAME);
                        fr.SetValue("SUBJECT2_NAME", item.SUBJECT2_NAME);
                        fr.SetValue("SUBJECT3_NAME", item.SUBJECT3_NAME);
                        // Scores and the average are printed with two decimals, so 7.5 appears as
                        // "7.50".
                        fr.SetValue("SUBJECT1_SCORE", string.Format("{0:#.00}", subject1Score));
                        fr.SetValue("SUBJECT2_SCORE", string.Format("{0:#.00}", subject2Score));
                        fr.SetValue("SUBJECT3_SCORE", string.Format("{0:#.00}", subject3Score));
                        fr.SetValue("SUBJECT_AVERAGE", string.Format("{0:#.00}", average));
                        fr.SetValue("ADMISSION_DATE", DateTimeConvert.GetDate(item.ADMISSION_DATE, "dd/MM/yyyy"));
                        // Tuition amounts are printed in Vietnamese number formatting with no
                        // decimal places.
                        fr.SetValue("TUITION_ECONOMIC", NumberUtil.ToString(item.TUITION_ECONOMIC, "vi", 0, false));
                        fr.SetValue("TUITION_IT", NumberUtil.ToString(item.TUITION_IT, "vi", 0, false));
                        fr.SetValue("TUITION_TECHNOLOGY", NumberUtil.ToString(item.TUITION_TECHNOLOGY, "vi", 0, false));
                        fr.SetValue("TUITION_NURSING", NumberUtil.ToString(item.TUITION_NURSING, "vi", 0, false));

                        fr.Run(xls);
                    }

                    flexCelPdfExport.PageLayout = FlexCel.Pdf.TPageLayout.None;
                    flexCelPdfExport.ExportSheet();
                }
                flexCelPdfExport.EndExport();

                //Update status ho so
                EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
                condition.ID_IN = string.Join<decimal>(",", LIST_ADMISSION.Select(x => x.ID).ToList());

                // Every printed profile is set to EDU_PRINTED after EndExport finishes. If this
                // update throws, the exception reaches the caller's catch and no file is returned.
                CommonHelper<EDU.Model.ADMISSION>.Update(new EDU.Model.ADMISSION { STATUS = CMSWEB.Models.Constants.EDU_PRINTED }, new string[] { "STATUS" }, false, condition);
            }

            string downloadFileName = "ho-so-xet-tuyen_" + DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss") + ".pdf";
            // The file is served from its path on disk under a name with a timestamp.
            return File(outfile, "application/pdf", downloadFileName);
        }

        /// <summary>
        /// Loads the PDF config.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="flexCelPdfExport">The flex cel PDF export.</param>
        private void LoadPdfConfig(EDU.Model.ADMISSION item, FlexCel.Render.FlexCelPdfExport flexCelPdfExport)
        {
            // Sets the sheet area exported for each training level: columns 1 to 12 and rows 1 to
            // 21 for "CĐCQ", and smaller areas for the other two. Any other level sets nothing, so
            // the exporter keeps the range from the previous profile, or its default for the first
            // one.
            if (item.TRAINING_LEVEL_ID == "CĐCQ")
            {
                flexCelPdfExport.PrintRangeLeft = 1;
                flexCelPdfExport.PrintRangeTop = 1;
                flexCelPdfExport.PrintRangeRight = 12;
                flexCelPdfExport.PrintRangeBottom = 21;
            }
            else if (item.TRAINING_LEVEL_ID == "CĐN")
            {
                flexCelPdfExport.PrintRangeLeft = 1;
                flexCelPdfExport.PrintRangeTop = 1;
                flexCelPdfExport.PrintRangeRight = 11;
                flexCelPdfExport.PrintRangeBottom = 12;
            }
            else if (item.TRAINING_LEVEL_ID == "TCCN")
            {
                flexCelPdfExport.PrintRangeLeft = 1;
                flexCelPdfExport.PrintRangeTop = 1;
                flexCelPdfExport.PrintRangeRight = 11;
                flexCelPdfExport.PrintRangeBottom = 13;
            }
        }

        [NonAction]
        private void ValidatePrint(CMSWEB.Models.AdmissionManageModels model, List<decimal> slprint)
        {
            // Print-all checks with the same filter that ExportPdf uses. The two conditions must
            // stay the same, or validation could pass while the export finds no rows.
            if (Request.Form.Get("printAll") == "on")
            {
                #region Condition
                EDU.Model.ADMISSIONSEARCHCONDITION condition = new EDU.Model.ADMISSIONSEARCHCONDITION();
                if (!string.IsNullOrEmpty(model.SEARCH_TRAINING_LEVEL))
                {
                    condition.TRAINING_LEVEL_ID = model.SEARCH_TRAINING_LEVEL;
                }
                if (!string.IsNullOrEmpty(model.SEARCH_BRANCH_OF_LEARNING))
                {
                    condition.BRANCH_OF_LEARNING_ID = model.SEARCH_BRANCH_OF_LEARNING;
                }
                if (!string.IsNullOrEmpty(model.SEARCH_BLOCK))
                {
                    condition.BLOCK_ID = model.SEARCH_BLOCK;
                }
                if (!string.IsNullOrEmpty(model.SEARCH_FROM) && !string.IsNullOrEmpty(model.SEARCH_TO))
                {
                    condition.CREATE_DATE_FR0 = DateTimeConvert.GetDate(model.SEARCH_FROM, "yyyyMMdd");
                    condition.CREATE_DATE_TO0 = DateTimeConvert.GetDate(model.SEARCH_TO, "yyyyMMdd");
                }
                if (model.SEARCH_STATUS != 0)
                {
                    condition.STATUS = model.SEARCH_STATUS;
                }
                if (model.SEARCH_PERIOD != 0)
                {
                    condition.PERIOD_ID = model.SEARCH_PERIOD;
                }
                #endregion

                // An error is added when no profile matches, which stops the print before
                // ExportPdf runs.
                if (CommonHelper<EDU.Model.ADMISSION>.Count(condition) <= 0)
                {
                    ModelState.AddModelError("", Resources.Admission.MSG_DATA_IS_EMPTY_TO_PRINT);
                    return;
                }
            }
            else if (slprint == null)
            {
                // Without print-all, at least one ticked profile is required.
                ModelState.AddModelError("", Resources.Admission.MSG_PLS_CHECK_ADMISSION);
                return;
            }
        }
        #endregion

        #endregion
    }
}
