/*
 * Updates one 素材 row from a posted form and answers with an AjaxDone JSON object. After the login
 * check, it loads the row by 素材_ID. Each non-empty request field is converted to its property's
 * type and overwrites the stored value, and the row is saved. When filelookup1.id is present, it
 * then copies an uploaded temp file, found in Session under that id, into storage and saves again.
 * Any exception inside the try block becomes a "500" reply.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using CMSWeb.DB.CMS;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using AsyncPoco;
using fastJSON;
using Bamboo.BSTL.Extension;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// All inputs are read through the Request indexer rather than bound action parameters, so
        /// the indexer's lookup order decides which source a field comes from.
        /// </summary>
        [Route("素材_ItemUpdateDone")]
        public virtual async Task<ActionResult> 素材_ItemUpdateDone()
        {
		    ItemReturn<素材> ret = new ItemReturn<素材>();
		    // The login check sits before the try, so a lapsed session gets the retAjaxTimeout
		    // content instead of the failure JSON.
		    if (!SessionObj.GetInstance().IsLogged())
			    return Content(retAjaxTimeout);		    try {
			    // "WHERE 1=1" lets the ID condition below be appended with a leading AND.
			    Sql query = Sql.Builder;
			    query.Append($@"
SELECT *
    FROM [素材] 
    WHERE 1=1
");
			    // A missing or empty 素材_ID throws, and a non-numeric one makes int.Parse throw;
			    // the catch turns both into the "500" reply. The parsed ID is passed as parameter
			    // @0, not spliced into the SQL text.
			    if (Request["素材_ID"].Nullify() != null)
			    {
					query.Append(" AND 素材_ID=@0", int.Parse(Request["素材_ID"]));
			    }
			    else {
				    throw new InvalidOperationException("素材_ID"); 
			    }
			    query.Append("ORDER BY 素材_ID DESC");
			    CMS db = CMS.GetInstance();
			    var items= await db.FetchAsync<素材>(query);
			    // With no matching row the action throws, so an unknown ID also ends in the "500"
			    // reply.
			    if (!items.Any()){
				    throw new InvalidOperationException("素材_ID");
			    }
			    // Only the first returned row is edited; under the DESC ordering that is the
			    // highest 素材_ID among the matches.
			    var item = items.First();
			    // Every block below follows the same rule. A missing or empty field leaves its
			    // column unchanged, so this action cannot clear a column to empty. A non-empty
			    // string is converted via reflection to the property's declared type, and any
			    // exception that conversion throws ends in the "500" reply. The dynamic comparison
			    // assigns only when the converted value differs from the stored one.
			    if (!string.IsNullOrEmpty(Request["素材代碼"])){
				    var paramIn = Request["素材代碼"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材代碼").PropertyType);
				    if (item.素材代碼 != paramInValue ) {
					    item.素材代碼 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["版位區塊"])){
				    var paramIn = Request["版位區塊"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("版位區塊").PropertyType);
				    if (item.版位區塊 != paramInValue ) {
					    item.版位區塊 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["素材標題"])){
				    var paramIn = Request["素材標題"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材標題").PropertyType);
				    if (item.素材標題 != paramInValue ) {
					    item.素材標題 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["素材摘要"])){
				    var paramIn = Request["素材摘要"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材摘要").PropertyType);
				    if (item.素材摘要 != paramInValue ) {
					    item.素材摘要 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["素材尺寸_寬"])){
				    var paramIn = Request["素材尺寸_寬"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材尺寸_寬").PropertyType);
				    if (item.素材尺寸_寬 != paramInValue ) {
					    item.素材尺寸_寬 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["素材尺寸_高"])){
				    var paramIn = Request["素材尺寸_高"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材尺寸_高").PropertyType);
				    if (item.素材尺寸_高 != paramInValue ) {
					    item.素材尺寸_高 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["到達網址"])){
				    var paramIn = Request["到達網址"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("到達網址").PropertyType);
				    if (item.到達網址 != paramInValue ) {
					    item.到達網址 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["替代文字"])){
				    var paramIn = Request["替代文字"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("替代文字").PropertyType);
				    if (item.替代文字 != paramInValue ) {
					    item.替代文字 = paramInValue;
				    }
			    }
			    // This value can be replaced further down by filelookup1.filename when an upload
			    // id is posted.
			    if (!string.IsNullOrEmpty(Request["圖片path"])){
				    var paramIn = Request["圖片path"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("圖片path").PropertyType);
				    if (item.圖片path != paramInValue ) {
					    item.圖片path = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["HTML5碼"])){
				    var paramIn = Request["HTML5碼"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("HTML5碼").PropertyType);
				    if (item.HTML5碼 != paramInValue ) {
					    item.HTML5碼 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["目標視窗"])){
				    var paramIn = Request["目標視窗"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("目標視窗").PropertyType);
				    if (item.目標視窗 != paramInValue ) {
					    item.目標視窗 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["放送開始時間"])){
				    var paramIn = Request["放送開始時間"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("放送開始時間").PropertyType);
				    if (item.放送開始時間 != paramInValue ) {
					    item.放送開始時間 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["放送結束時間"])){
				    var paramIn = Request["放送結束時間"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("放送結束時間").PropertyType);
				    if (item.放送結束時間 != paramInValue ) {
					    item.放送結束時間 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["關鍵字組合"])){
				    var paramIn = Request["關鍵字組合"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("關鍵字組合").PropertyType);
				    if (item.關鍵字組合 != paramInValue ) {
					    item.關鍵字組合 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["曝光率權重"])){
				    var paramIn = Request["曝光率權重"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("曝光率權重").PropertyType);
				    if (item.曝光率權重 != paramInValue ) {
					    item.曝光率權重 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["素材有效碼"])){
				    var paramIn = Request["素材有效碼"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("素材有效碼").PropertyType);
				    if (item.素材有效碼 != paramInValue ) {
					    item.素材有效碼 = paramInValue;
				    }
			    }
			    // The last-modified account and time are taken only from the request; if the form
			    // omits them, the stored values stay as they were.
			    if (!string.IsNullOrEmpty(Request["最後修改資料帳戶"])){
				    var paramIn = Request["最後修改資料帳戶"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("最後修改資料帳戶").PropertyType);
				    if (item.最後修改資料帳戶 != paramInValue ) {
					    item.最後修改資料帳戶 = paramInValue;
				    }
			    }
			    if (!string.IsNullOrEmpty(Request["最後修改資料時間"])){
				    var paramIn = Request["最後修改資料時間"];
				    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("最後修改資料時間").PropertyType);
				    if (item.最後修改資料時間 != paramInValue ) {
					    item.最後修改資料時間 = paramInValue;
				    }
			    }
			    // This first save stores the field edits before the file step runs, so a later
			    // copy failure still leaves these edits in the database even though the reply is
			    // "500".
			    await item.SaveAsync();
			    //file
			    {
				    // The file step runs only when filelookup1.id is non-empty; that id is the
				    // Session key of the pending upload.
				    if (!string.IsNullOrEmpty(Request["filelookup1.id"])) {
					    if (!string.IsNullOrEmpty(Request["filelookup1.filename"])){
						    var paramIn = Request["filelookup1.filename"];
						    // The posted file name overrides any 圖片path value set above, and only
						    // the second save below stores it.
						    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(CMSWeb.DB.CMS.素材).GetProperty("圖片path").PropertyType);
						    if (item.圖片path != paramInValue ) {
							    item.圖片path = paramInValue;
						    }
					    }

						string paramId = Request["filelookup1.id"];
						try{
							// The "as" cast yields null when the Session entry is missing or of
							// another type; reading internal_tempFilePath then throws and becomes
							// the generic "saving file had error".
							AttachmentUploadDoneInternal uploadDoneInternal = Session[paramId] as AttachmentUploadDoneInternal;
							// The target name is "素材" plus the row ID plus the temp file's
							// extension. For example, ID 42 with a temp file ending in .png gives
							// 素材42.png under Config.StorageRoot.
							string finalFilePath = System.IO.Path.Combine(Config.StorageRoot, "素材" + item.素材_ID + System.IO.Path.GetExtension(uploadDoneInternal.internal_tempFilePath));
							// Passing true overwrites an existing file of the same name. A
							// previous upload with a different extension stays in place.
							System.IO.File.Copy(uploadDoneInternal.internal_tempFilePath, finalFilePath, true);
						}catch(Exception){
							throw new InvalidOperationException("saving file had error");
						}

					}//end if filelookup has id 
			    }//end file
			    // The second save runs whether or not a file was handled, and it stores the 圖片path
			    // change from the file step.
			    await item.SaveAsync();				
				    // The success body carries statusCode "200" as a string, along with the
				    // callbackType, rel and navTabId values the calling page receives.
				    AjaxDone ajaxDone = new AjaxDone{
					    message = "操作成功",
					    statusCode = "200",
					    callbackType = "closeCurrent",
					    rel = "素材",
					    navTabId = "素材"
				    };
				    ViewBag.AjaxDone = ajaxDone;
				    return Content(JSON.ToJSON(ajaxDone), "application/json");
			    

		    }
		    catch (Exception){
				    // Every failure here, whether lookup, conversion, save or file copy, gets the
				    // same reply. Its "500" is only in the JSON body, since Content sets no HTTP
				    // status code.
				    AjaxDone ajaxDone = new AjaxDone{
					    message = "操作失敗",
					    statusCode = "500"
				    };
				    return Content(JSON.ToJSON(ajaxDone), "application/json");

		    }

        }
    }
}
