/*
 * Handles an update request for one 議題 record and answers with a JSON status object. It loads the
 * row named by the 議題_ID request value and copies every non-empty request field onto it,
 * converting each string to the property's own type. It then saves the row. Any failure along the
 * way turns into the same generic failure reply.
 */
using AsyncPoco;
using Bamboo.BSTL.Extension;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using fastJSON;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Threading.Tasks;

namespace CMSWeb.Controllers
{   
    public partial class HomeController : Controller
    {
#region 子表資料-維護 -----------------------------
/// <summary>
/// Callers must be logged in. Any exception inside the try block, including a non-numeric 議題_ID, a
/// missing row or a failed conversion, is swallowed and returned as statusCode 500.
/// </summary>
[Route("議題_ItemUpdateDone")]
public virtual async Task<ActionResult> 議題_ItemUpdateDone()
{
    ItemReturn<議題> ret = new ItemReturn<議題>();
    if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
    try
    {
        // The WHERE 1=1 lets the ID filter be appended with a plain AND.
        var query = Sql.Builder
        .Append($@"
SELECT *
    FROM [{"議題"}] 
    WHERE 1=1
");
        if (Request["議題_ID"].Nullify() != null)
        {
            // The ID is passed as a parameter (@0) rather than spliced into the SQL. int.Parse
            // throws on text such as "abc", which ends in the failure reply.
            query.Append($" AND {"議題_ID"}=@0", int.Parse(Request["議題_ID"]));
        }
        else {
            throw new InvalidOperationException("議題_ID");
        };
        query.Append($"ORDER BY {"議題_ID"} DESC");
        var db = CMS.GetInstance();
        List<議題> items = await db.FetchAsync<議題>(query);
        // An ID with no matching row is treated as an error, not as an insert.
        if (!items.Any()) throw new InvalidOperationException("議題_ID");
        var item = items.First();

        // The same pattern repeats for each editable column. A field that is absent or empty is
        // skipped, so an empty value cannot clear a column. For example, with 議題_ID=12 and 大標=X,
        // only 大標 on row 12 changes and the other columns keep their stored values.
        if (!string.IsNullOrEmpty(Request["大標"]))
        {
            string paramIn = Request["大標"];
            // The target type comes from the property itself, so a date column gets a date value
            // rather than the raw string.
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("大標").PropertyType);
            // The comparison is done with dynamic values, so the assignment happens only when the
            // converted value differs under that type's equality.
            if (item.大標 != paramInValue) item.大標 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["小標"]))
        {
            string paramIn = Request["小標"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("小標").PropertyType);
            if (item.小標 != paramInValue) item.小標 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["摘要"]))
        {
            string paramIn = Request["摘要"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("摘要").PropertyType);
            if (item.摘要 != paramInValue) item.摘要 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["圖檔"]))
        {
            string paramIn = Request["圖檔"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("圖檔").PropertyType);
            if (item.圖檔 != paramInValue) item.圖檔 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["內文"]))
        {
            string paramIn = Request["內文"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("內文").PropertyType);
            if (item.內文 != paramInValue) item.內文 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["開始日期"]))
        {
            string paramIn = Request["開始日期"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("開始日期").PropertyType);
            if (item.開始日期 != paramInValue) item.開始日期 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["結束日期"]))
        {
            string paramIn = Request["結束日期"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("結束日期").PropertyType);
            if (item.結束日期 != paramInValue) item.結束日期 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["曝光率權重"]))
        {
            string paramIn = Request["曝光率權重"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("曝光率權重").PropertyType);
            if (item.曝光率權重 != paramInValue) item.曝光率權重 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["有效碼"]))
        {
            string paramIn = Request["有效碼"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("有效碼").PropertyType);
            if (item.有效碼 != paramInValue) item.有效碼 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"]))
        {
            string paramIn = Request["最後修改資料帳戶"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("最後修改資料帳戶").PropertyType);
            if (item.最後修改資料帳戶 != paramInValue) item.最後修改資料帳戶 = paramInValue;
        }
        if (!string.IsNullOrEmpty(Request["最後修改資料時間"]))
        {
            string paramIn = Request["最後修改資料時間"];
            dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.議題).GetProperty("最後修改資料時間").PropertyType);
            if (item.最後修改資料時間 != paramInValue) item.最後修改資料時間 = paramInValue;
        }
        // The whole loaded row is written back, with changed and unchanged columns alike.
        await item.SaveAsync();

        // These fields tell the calling page to close the current panel and refresh the 議題 tab.
        var ajaxDone = new AjaxDone
        {
            message = "操作成功",
            statusCode = "200",
            callbackType = "closeCurrent",
            rel = "議題",
            navTabId = "議題"
        };
        // ViewBag is set only on success. The same object is also returned as the JSON body.
        ViewBag.AjaxDone = ajaxDone;
        return Content(JSON.ToJSON(ajaxDone), "application/json");
    }
    catch (Exception)
    {
        // The failure reply has no callbackType, so the calling page is not told to close or
        // refresh anything.
        var ajaxDone = new AjaxDone
        {
            message = "操作失敗",
            statusCode = "500"
        };
        return Content(JSON.ToJSON(ajaxDone), "application/json");
    }
}
#endregion
    }
}
