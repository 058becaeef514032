/*
 * Updates one 基金_關鍵字組合 record from posted request fields and reports the outcome as JSON. The
 * action requires a logged-in session and loads the row by the 基金_關鍵字組合_ID request value. It
 * overwrites only the columns whose request values are non-empty, then saves the row. Any
 * exception raised in the try block, from a missing or non-numeric ID to a database error,
 * produces the same failure reply with status code 500.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AsyncPoco;
using CMSWeb.DB.CMS;
using Bamboo.BSTL.Extension;
using CMSWeb._Code;
using CMSWeb._Code.Models;
using fastJSON;

namespace CMSWeb.Controllers
{
	public partial class HomeController : Controller
    {

/// Script for 基金_關鍵字組合
[Route("基金_關鍵字組合_ItemUpdateDone")]
public virtual async System.Threading.Tasks.Task<ActionResult> 基金_關鍵字組合_ItemUpdateDone()
{
    var ret = new ItemReturn<基金_關鍵字組合>();
    // Without a login, the timeout content is returned and no query runs.
    if ( !SessionObj.GetInstance().IsLogged() ) return Content(retAjaxTimeout);

    try {
        Sql query = Sql.Builder;
        query.Append( $@"
SELECT *
    FROM [{nameof(基金_關鍵字組合)}] 
    WHERE 1=1
");

        // The ID is bound as parameter @0 rather than pasted into the SQL text. A value that
        // int.Parse rejects throws, and the catch turns that into the failure reply.
        if( Request["基金_關鍵字組合_ID"].Nullify() != null ) {
            query.Append($" AND {nameof(基金_關鍵字組合.基金_關鍵字組合_ID)}=@0", 
                int.Parse(Request["基金_關鍵字組合_ID"])
                );
        }
        else
        {
            throw new InvalidOperationException(nameof(基金_關鍵字組合.基金_關鍵字組合_ID));
        }
        query.Append($"ORDER BY {nameof(基金_關鍵字組合.基金_關鍵字組合_ID)} DESC");

        var db = CMS.GetInstance();
        var items = await db.FetchAsync<基金_關鍵字組合>(query);
        // An ID that matches no row also ends in the failure reply. Otherwise the first fetched
        // row is the one edited.
        if ( !items.Any() ) {
            throw new InvalidOperationException(nameof(基金_關鍵字組合.基金_關鍵字組合_ID));
        }
        var item = items.First();

        // Every field block follows this pattern. An empty or absent request value keeps the
        // stored value, so this action cannot set a column to null. A non-empty string is
        // converted to the property's declared type and then cast; for example, 權重="5" becomes the
        // int? 5.
        if( !string.IsNullOrEmpty(Request["組別_ID"]) ) { 
            var paramIn = Request["組別_ID"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.組別_ID)).PropertyType);
            if(item.組別_ID != paramInValue ){
                item.組別_ID = (int?)paramInValue;
            }
        }
        if( !string.IsNullOrEmpty(Request["關鍵字_ID"]) ) { 
            var paramIn = Request["關鍵字_ID"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.關鍵字_ID)).PropertyType);
            if(item.關鍵字_ID != paramInValue ){
                item.關鍵字_ID = (int?)paramInValue;
            }
        }
        if( !string.IsNullOrEmpty(Request["關鍵字詞"]) ) { 
            var paramIn = Request["關鍵字詞"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.關鍵字詞)).PropertyType);
            if(item.關鍵字詞 != paramInValue ){
                item.關鍵字詞 = (string)paramInValue;
            }
        }
        if( !string.IsNullOrEmpty(Request["權重"]) ) { 
            var paramIn = Request["權重"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.權重)).PropertyType);
            if(item.權重 != paramInValue ){
                item.權重 = (int?)paramInValue;
            }
        }
        if( !string.IsNullOrEmpty(Request["有效碼"]) ) { 
            var paramIn = Request["有效碼"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.有效碼)).PropertyType);
            if(item.有效碼 != paramInValue ){
                item.有效碼 = (int?)paramInValue;
            }
        }
        if( !string.IsNullOrEmpty(Request["最後修改資料帳戶"]) ) { 
            var paramIn = Request["最後修改資料帳戶"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.最後修改資料帳戶)).PropertyType);
            if(item.最後修改資料帳戶 != paramInValue ){
                item.最後修改資料帳戶 = (string)paramInValue;
            }
        }
        if( !string.IsNullOrEmpty(Request["最後修改資料時間"]) ) { 
            var paramIn = Request["最後修改資料時間"];
            var paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金_關鍵字組合).GetProperty(nameof(基金_關鍵字組合.最後修改資料時間)).PropertyType);
            if(item.最後修改資料時間 != paramInValue ){
                item.最後修改資料時間 = (DateTime?)paramInValue;
            }
        }

        // Nothing is written until all fields have been applied to the loaded item.
        await item.SaveAsync();

        // The success reply uses status 200, a closeCurrent callback type, and 基金_關鍵字組合 as both
        // rel and navTabId.
        var ajaxDone = new AjaxDone() {
            message="操作成功",
            statusCode="200",
            callbackType="closeCurrent",
            rel="基金_關鍵字組合",
            navTabId="基金_關鍵字組合"
        };
        ViewBag.AjaxDone = ajaxDone;
        return Content( JSON.ToJSON(ajaxDone), "application/json" );

    } catch( Exception ) {
        // The failure reply sets only a message and a status code, with no callback fields.
        var ajaxDone = new AjaxDone() {
            message="操作失敗",
            statusCode="500",
        };
        return Content( JSON.ToJSON(ajaxDone), "application/json" );
    }
}




    }
}
