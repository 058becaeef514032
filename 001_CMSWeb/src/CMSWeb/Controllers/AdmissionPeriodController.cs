/*
 * Serves the admin pages that list, create, edit and delete admission periods, which are named
 * date ranges. Every action first runs the role check and sets ViewBag.ROLE, both with code 1004.
 * The listing goes through GetList, which pages the periods newest first. Insert and Update pass
 * input through ValidateInput, convert TIME_FROM and TIME_TO from the dd/MM/yyyy form text into
 * yyyyMMdd before saving, and convert them back whenever the form is shown again. Delete refuses a
 * period that still has admissions linked to it.
 */
using EDU.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CMSWEB.Models;
using QualeRix.Models;
using TN.ComLib;
using TN.ComLib.DateTime;
using TN.ComLib.Config;
using FlexCel.Report;
using FlexCel.Core;
using QualeRix;
namespace CMSWEB.Controllers
{
    public class AdmissionPeriodController : Controller
    {
        //QUAN LY CO HOI TUYEN SINH
        public ActionResult Index(int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            ViewBag.ROLE =  CMSUtil.GetRoleAdValue(User, 1004);
            AdmissionPeriodModels model = new AdmissionPeriodModels();

            // GetList fills the model's period list and its paging object in place.
            this.GetList(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Index(AdmissionPeriodModels model, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, 1004); 

            // A posted page number arrives in model.CURRENT_PAGE, and GetList reads it before
            // resetting it.
            this.GetList(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Delete(string id, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            if (!string.IsNullOrEmpty(id))
            {
                // Deletion is blocked while any ADMISSION row carries this PERIOD_ID. The id must
                // parse as a decimal.
                if (CommonHelper<ADMISSION>.Count(new ADMISSIONSEARCHCONDITION { PERIOD_ID = decimal.Parse(id) }) > 0)
                {
                    TempData["ERROR"] = Resources.Admission.MSG_THIS_PERIOD_HAVE_PROFILE;
                }
                else
                {
                    // Deletes by the PERIOD_ID column. A result of zero sets no message, so the
                    // redirect shows nothing.
                    int result = CommonHelper<ADMISSION_PERIOD>.Delete("PERIOD_ID", id);
                    if (result > 0)
                    {
                        TempData["SUCCESS"] = Resources.Default.MSG_DELETE_SUCCESS;
                    }
                }
            }

            // Messages travel to the list page in TempData across this redirect.
            return RedirectToAction("Index");
        }

        public ActionResult Insert(int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, 1004);

            AdmissionPeriodModels model = new AdmissionPeriodModels();
            return View(model);
        }

        [HttpPost]
        public ActionResult Insert(AdmissionPeriodModels model, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, 1004);
             
            // Clearing ModelState drops the binder's own errors, so only the rules in
            // ValidateInput decide whether the input is valid.
            this.ModelState.Clear();
            this.ValidateInput(model, true);

            if (ModelState.IsValid)
            {
                // Both stamps get the same yyyyMMddHHmmss string, so a new row's creation and
                // update times match.
                model.ADMISSION_PERIOD.CREATE_DATE = model.ADMISSION_PERIOD.UPDATE_DATE = DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss");
                // The new key comes from CurrentIdentity(1) and is set on the entity before the
                // insert.
                model.ADMISSION_PERIOD.PERIOD_ID = CommonHelper<ADMISSION_PERIOD>.CurrentIdentity(1);
                model.ADMISSION_PERIOD.STATUS = 10; //10: trạng thái hoạt động

                // The stored form is yyyyMMdd, so a form value of 05/09/2023 is saved as 20230905.
                // ValidateInput compares and queries dates in this same form.
                model.ADMISSION_PERIOD.TIME_FROM = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_FROM, "yyyyMMdd");
                model.ADMISSION_PERIOD.TIME_TO = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_TO, "yyyyMMdd");

                int result = CommonHelper<ADMISSION_PERIOD>.Insert(model.ADMISSION_PERIOD);
                if (result > 0)
                {
                    TempData["SUCCESS"] = Resources.Default.MSG_INSERT_SUCCESS;
                    // The incoming from value is passed on as current_page, and from is set to
                    // 1003.
                    return RedirectToAction("Index", new { from = 1003, current_page = from });
                }
                else
                {
                    TempData["ERROR"] = Resources.Default.MSG_INSERT_ERROR;
                    // After a failed insert, the dates go back to dd/MM/yyyy so the redisplayed
                    // form shows them as the user typed them.
                    model.ADMISSION_PERIOD.TIME_FROM = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_FROM, "dd/MM/yyyy");
                    model.ADMISSION_PERIOD.TIME_TO = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_TO, "dd/MM/yyyy");
                }
            }

            return View(model);
        }

        public ActionResult Update(string id, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, 1004);
             
            // An empty id redirects with a not-found message instead of loading anything.
            if (string.IsNullOrEmpty(id))
            {
                TempData["ERROR"] = Resources.Admission.MSG_ADMISSION_PERIOD_NOT_FOUND;
                return RedirectToAction("Index");
            }

            AdmissionPeriodModels model = new AdmissionPeriodModels();
            // The record is looked up by its ID column, not by PERIOD_ID.
            model.ADMISSION_PERIOD = CommonHelper<ADMISSION_PERIOD>.GetOne(new ADMISSION_PERIODCONDITION { ID = decimal.Parse(id) });

            if (model.ADMISSION_PERIOD == null)
            {
                TempData["ERROR"] = Resources.Admission.MSG_ADMISSION_PERIOD_NOT_FOUND;
                return RedirectToAction("Index", new { current_page=from, from = 1003 });
            }
            // Dates are converted to dd/MM/yyyy for the edit form. The POST action reverses this
            // before saving.
            model.ADMISSION_PERIOD.TIME_FROM = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_FROM, "dd/MM/yyyy");
            model.ADMISSION_PERIOD.TIME_TO = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_TO, "dd/MM/yyyy");

            return View(model);
        }

        [HttpPost]
        public ActionResult Update(AdmissionPeriodModels model, int? from)
        {
            CMSUtil.CheckAdRole(Response, User, from, 1004);
            ViewBag.ROLE = CMSUtil.GetRoleAdValue(User, 1004);
             
            this.ModelState.Clear();
            // Passing false makes the overlap check ignore the record being edited.
            this.ValidateInput(model, false);

            if (ModelState.IsValid)
            {
                // Only UPDATE_DATE is refreshed here, and CREATE_DATE keeps whatever value was
                // posted back.
                model.ADMISSION_PERIOD.UPDATE_DATE = DateTimeConvert.GetDate(DateTime.Now, "yyyyMMddHHmmss");

                model.ADMISSION_PERIOD.TIME_FROM = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_FROM, "yyyyMMdd");
                model.ADMISSION_PERIOD.TIME_TO = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_TO, "yyyyMMdd");

                // The update is keyed on the ID column with the posted ID.
                int result = CommonHelper<ADMISSION_PERIOD>.Update(model.ADMISSION_PERIOD, "ID", model.ADMISSION_PERIOD.ID.ToString());
                if (result > 0)
                {
                    TempData["SUCCESS"] = Resources.Default.MSG_UPDATE_SUCCESS;
                }
                else
                {
                    TempData["ERROR"] = Resources.Default.MSG_UPDATE_ERROR;
                }
                // The dates are converted back on both success and failure, because the same view
                // is returned instead of a redirect.
                model.ADMISSION_PERIOD.TIME_FROM = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_FROM, "dd/MM/yyyy");
                model.ADMISSION_PERIOD.TIME_TO = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_TO, "dd/MM/yyyy");
            }

            return View(model);
        }

        //ham validate que~
        private void ValidateInput(AdmissionPeriodModels model, bool isInsert)
        {
            if (string.IsNullOrEmpty(model.ADMISSION_PERIOD.PERIOD_NAME))
            {
                this.ModelState.AddModelError("ADMISSION_PERIOD.PERIOD_NAME", Resources.Admission.MSG_PERIOD_NAME_REQUIRED);
            }

            if (string.IsNullOrEmpty(model.ADMISSION_PERIOD.TIME_FROM))
            {
                this.ModelState.AddModelError("ADMISSION_PERIOD.TIME_FROM", Resources.Admission.MSG_DAY_FROM_REQUIRED);
            }

            if (string.IsNullOrEmpty(model.ADMISSION_PERIOD.TIME_TO))
            {
                this.ModelState.AddModelError("ADMISSION_PERIOD.TIME_TO", Resources.Admission.MSG_DAY_TO_REQUIRED);
            }

            if (!string.IsNullOrEmpty(model.ADMISSION_PERIOD.TIME_FROM) && !string.IsNullOrEmpty(model.ADMISSION_PERIOD.TIME_TO))
            {
                string from = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_FROM, "yyyyMMdd");
                string to = DateTimeConvert.GetDate(model.ADMISSION_PERIOD.TIME_TO, "yyyyMMdd");

                decimal fromint = 0, toint = 0;
                // If parsing fails, TryParse leaves the value at 0. A missing or unparsable TO
                // date therefore fails the order check below.
                decimal.TryParse(from, out fromint);
                decimal.TryParse(to, out toint);

                // yyyyMMdd strings compare as numbers in date order, so 20230101 is less than
                // 20230131. An equal start and end, meaning a one-day period, is rejected too.
                if (fromint >= toint)
                {
                    this.ModelState.AddModelError("", Resources.Admission.LBL_TIME_FROM_HAVE_TO_LATER_THAN_TIME_FROM);
                    // Returning here skips the overlap query when the range itself is invalid.
                    return;
                }

                // Finds stored periods that intersect the new range, where an existing period ends
                // on or after the new start and begins on or before the new end. For example,
                // existing 20230110–20230120 against new 20230115–20230201 matches, since 20230120
                // ≥ 20230115 and 20230110 ≤ 20230201. The 99999 argument is the row limit passed
                // to GetList.
                List<ADMISSION_PERIOD> listExist = CommonHelper<ADMISSION_PERIOD>.GetList(new ADMISSION_PERIODCONDITION { TIME_TO_MORE_EQUAL = from, TIME_FROM_LESS_EQUAL = to }, 99999);
                if (isInsert)
                {
                    // On insert, any non-null result is treated as a clash, whatever its count.
                    if (listExist != null)
                    {                        
                        this.ModelState.AddModelError("", Resources.Admission.MSG_TIME_DISTINCT_EXIST);
                        return;
                    }
                }
                else 
                {
                  
                        if (listExist != null)
                        {
                            // When editing, the record itself always intersects its own old range,
                            // so it is removed by ID. Only the other rows count as a clash.
                            listExist.RemoveAll(x => x.ID == model.ADMISSION_PERIOD.ID);
                            if (listExist.Count > 0)
                            {                                
                                this.ModelState.AddModelError("", Resources.Admission.MSG_TIME_DISTINCT_EXIST);
                            }

                        }
                       
                    
                }

            }
        }
       
        //ham phân trang.
        private void GetList(AdmissionPeriodModels model)
        {
            // The page size comes from the ad_items_per_page setting, with 25 as the default.
            int pageSize = ConfigReader.ReadInt("ad_items_per_page", 25);
            // The current page is taken from TempData and the posted CURRENT_PAGE.
            Paging pg = CMSUtil.GetPaging(this.TempData, model.CURRENT_PAGE, pageSize);
            // After the page has been read, the model's page is reset to 1 for the next request.
            model.CURRENT_PAGE = 1;

            ADMISSION_PERIODCONDITION condition = new ADMISSION_PERIODCONDITION();
            condition.ORDER_BY = "CREATE_DATE";
            condition.ORDER_TYPE = "DESC";
            // One page of periods is loaded, newest first by CREATE_DATE.
            model.LIST_ADMISSION_PERIOD = CommonHelper<ADMISSION_PERIOD>.GetList(condition, pg.CURRENT_PAGE, pg.ITEM_PER_PAGE);

            int count = 0;
            pg.TOTAL_PAGES = CommonHelper<ADMISSION_PERIOD>.GetTotalPages(condition, pg.ITEM_PER_PAGE, ref count);

            if (pg.TOTAL_PAGES > 0)
            {
                // The pagination markup is built only when there is at least one page, so an empty
                // table leaves PAGINATION unset.
                pg.PAGINATION = CommonHelper<ADMISSION_PERIOD>.PaginationEx(pg.CURRENT_PAGE, pg.TOTAL_PAGES, pg.LINK);
            }

            model.Pg = pg;
        }
    }
}
