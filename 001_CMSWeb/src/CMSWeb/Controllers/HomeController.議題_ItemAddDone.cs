/*
 * Handles the posted form that creates a new 議題 record and answers with a JSON status object.
 * After a session login check, it builds an empty item and copies each posted field onto it,
 * converted by CMSUtils.StringToTypedValue to that property's declared type, which reflection
 * looks up by the same name as the form key. It then saves the item asynchronously. Success
 * returns an AjaxDone with statusCode "200", and any exception during conversion or saving returns
 * one with "500".
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
#region 議題_新增
	 /// <summary>
	/// 議題_新增 接受表單資料後的處理程序
	/// </summary>
	[Route("議題_ItemAddDone")]
	public virtual async Task<ActionResult> 議題_ItemAddDone()
	{

		ItemReturn<DB.CMS.議題> ret = new ItemReturn<DB.CMS.議題>();
        // A caller without a logged-in session gets the retAjaxTimeout content here, so nothing is
        // parsed or saved.
        if (!_Code.SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);

        try {
            DB.CMS.議題 item = new DB.CMS.議題();
            // OnLoaded runs before any request value is copied, so a non-empty posted field
            // overwrites whatever it set, while absent or empty fields keep it.
            item.OnLoaded();

            // Every field block follows this pattern: a missing or empty form value skips the
            // field entirely. If the property name had no match, GetProperty would return null and
            // reading PropertyType would throw, which the catch turns into the "500" reply.
            if (!string.IsNullOrEmpty(this.Request["大標"])) {
                String paramIn = this.Request["大標"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("大標").PropertyType);

                // Both sides are dynamic, so the != operator is chosen at runtime from the actual
                // types of the current and converted values.
                if (item.大標 != paramInValue) {
                    item.大標 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["小標"])) {
                String paramIn = this.Request["小標"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("小標").PropertyType);

                if (item.小標 != paramInValue) {
                    item.小標 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["摘要"])) {
                String paramIn = this.Request["摘要"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("摘要").PropertyType);

                if (item.摘要 != paramInValue) {
                    item.摘要 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["圖檔"])) {
                String paramIn = this.Request["圖檔"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("圖檔").PropertyType);

                if (item.圖檔 != paramInValue) {
                    item.圖檔 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["內文"])) {
                String paramIn = this.Request["內文"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("內文").PropertyType);

                if (item.內文 != paramInValue) {
                    item.內文 = paramInValue;
                }
            }

            // Date fields take the same route: the posted string becomes whatever type 開始日期 is
            // declared as before the comparison.
            if (!string.IsNullOrEmpty(this.Request["開始日期"])) {
                String paramIn = this.Request["開始日期"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("開始日期").PropertyType);

                if (item.開始日期 != paramInValue) {
                    item.開始日期 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["結束日期"])) {
                String paramIn = this.Request["結束日期"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("結束日期").PropertyType);

                if (item.結束日期 != paramInValue) {
                    item.結束日期 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["曝光率權重"])) {
                String paramIn = this.Request["曝光率權重"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("曝光率權重").PropertyType);

                if (item.曝光率權重 != paramInValue) {
                    item.曝光率權重 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["有效碼"])) {
                String paramIn = this.Request["有效碼"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("有效碼").PropertyType);

                if (item.有效碼 != paramInValue) {
                    item.有效碼 = paramInValue;
                }
            }

            // The last-modified account and time come from the form like any other field; this
            // action does not fill them in itself.
            if (!string.IsNullOrEmpty(this.Request["最後修改資料帳戶"])) {
                String paramIn = this.Request["最後修改資料帳戶"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("最後修改資料帳戶").PropertyType);

                if (item.最後修改資料帳戶 != paramInValue) {
                    item.最後修改資料帳戶 = paramInValue;
                }
            }

            if (!string.IsNullOrEmpty(this.Request["最後修改資料時間"])) {
                String paramIn = this.Request["最後修改資料時間"];
                dynamic paramInValue = _Code.CMSUtils.StringToTypedValue(paramIn, typeof(DB.CMS.議題).GetProperty("最後修改資料時間").PropertyType);

                if (item.最後修改資料時間 != paramInValue) {
                    item.最後修改資料時間 = paramInValue;
                }
            }

			// Awaiting the save means a failure inside it also lands in the catch below.
			await item.SaveAsync();

			_Code.Models.AjaxDone ajaxDone = new _Code.Models.AjaxDone()
			{
				message = "操作成功",
				statusCode = "200",
				callbackType = "closeCurrent",
				rel = "議題",
				navTabId = "議題"
			};
			this.ViewBag.AjaxDone = ajaxDone;

			// The success object is serialized with fastJSON; the client reads callbackType, rel
			// and navTabId from this body.
			return Content(fastJSON.JSON.ToJSON(ajaxDone), contentType:"application/json");
		}
		catch (Exception)
		{
			// The exception itself is discarded. "500" appears only in the JSON body, and the HTTP
			// response keeps Content's default status.
			_Code.Models.AjaxDone ajaxDone = new _Code.Models.AjaxDone()
			{
				message = "操作失敗",
				statusCode = "500"
			};
			return Content(fastJSON.JSON.ToJSON(ajaxDone), contentType: "application/json");
		}
	}
	#endregion
}
}
