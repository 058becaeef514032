/*
 * Edits one row of the 基金 table for a logged-in user and replies with a small JSON status object.
 * It loads the row whose 基金_ID comes from the request and overwrites only the columns for which
 * the request carries a non-empty value. Control runs in a straight line: session check, query
 * build, fetch, per-field conversion and assignment, save, reply. CMSUtils.StringToTypedValue
 * turns each request value into the target property's type, which is looked up by reflection on
 * 基金. Any exception after the session check is swallowed by one catch and becomes the same failure
 * JSON, so callers tell success from failure only by the statusCode field in the body.
 */
namespace CMSWeb.Controllers
{
    using fastJSON;
    using AsyncPoco;
    using Bamboo.BSTL.Extension;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Async;
    using System.Threading.Tasks;
    using _Code;
    using _Code.Models;
    using DB.CMS;

    public partial class HomeController : Controller
    {
        /// <summary>
        /// The attribute route maps the literal path segment 基金_ItemUpdateDone to this action.
        /// Renaming the method does not change the URL, but changing this string does, and any
        /// client code that posts to it must follow.
        /// </summary>
        [Route("基金_ItemUpdateDone")]
        public virtual async Task<ActionResult> 基金_ItemUpdateDone()
        {
            var ret = new ItemReturn<基金>();

            // The session check sits before the try block. A request without a logged-in session
            // never reaches the database and gets retAjaxTimeout as its body instead of the
            // failure JSON. An exception thrown by the check itself would not be caught by this
            // method.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            // The try covers everything from building the query to producing the reply, so no
            // exception past the session check reaches the MVC pipeline from here.
            try
            {
                // Sql.Builder starts an empty AsyncPoco Sql object. Each Append adds a text
                // segment and, where given, its arguments, which are numbered from @0 within that
                // segment.
                var query = Sql.Builder;
                // The interpolations insert fixed literals, so the table name 基金 becomes part of
                // the SQL text rather than a parameter. WHERE 1=1 is always true and lets the next
                // condition begin with AND.
                query.Append($@"
SELECT *
    FROM [{"基金"}] 
    WHERE 1=1
");
                // Request[...] searches the query string, form, cookies and server variables in
                // turn. A present value is parsed with int.Parse and bound as @0: "42" adds "AND
                // 基金_ID=@0" with 42. "abc" throws FormatException and "99999999999" throws
                // OverflowException, and both end in the failure JSON. When Nullify gives null,
                // the action throws rather than running the query without an ID filter.
                if (Request["基金_ID"].Nullify() != null) { query.Append($@" AND {"基金_ID"}=@0", int.Parse(Request["基金_ID"])); }
                else throw new InvalidOperationException("基金_ID");
                // Ordering by 基金_ID descending decides which row First() picks below when more
                // than one row is returned.
                query.Append($"ORDER BY {"基金_ID"} DESC");
                // The shared CMS database object comes from its GetInstance accessor, and the
                // fetch below runs against it.
                var db = CMS.GetInstance();
                // FetchAsync runs the built query and maps each returned row onto a 基金 object by
                // column name. The resulting list is empty when no row matches.
                var items = await db.FetchAsync<基金>(query);
                // An ID that parses but matches no row throws here. The caller then receives the
                // same failure JSON as for a missing or malformed ID, and the exception text is
                // never sent.
                if(!items.Any()) throw new InvalidOperationException("基金_ID");
                // Every field update below is applied to this one in-memory object, and it is
                // written only once, by the single save at the end.
                var item = items.First();
                // Each block follows one pattern. It skips the column when the request value is
                // missing or empty; otherwise it converts the text to the property's type,
                // compares and assigns. Because empty values are skipped, sending Name with
                // nothing after it leaves the stored Name unchanged. A column therefore cannot be
                // set to null or to an empty string through this action.
                if(!string.IsNullOrEmpty(Request["IsReady"])){
                    // The raw text is read again from Request with the same key as the check
                    // above, so the value converted is the one just found non-empty.
                    string paramIn = Request["IsReady"];
                    // GetProperty("IsReady").PropertyType hands the converter the property's
                    // declared type. The name string must match the property exactly, including
                    // case. On a mismatch GetProperty returns null, reading PropertyType throws
                    // NullReferenceException, and the catch turns that into the failure reply.
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("IsReady").PropertyType);
                    // Because paramInValue is dynamic, the != operator is bound at run time
                    // against the actual types of both sides, not chosen at compile time.
                    if (item.IsReady != paramInValue) { 
                        // The explicit cast converts the dynamic result to the type the property
                        // accepts. If the converter returned an object of another type, the cast
                        // throws at run time and the update is abandoned before anything is saved.
                        item.IsReady = (byte[])paramInValue;
                    }
                }
                // For string columns such as FundCode, the runtime-bound != compares text, so the
                // assignment happens only when the text differs. Sending "ABC" when "ABC" is
                // stored leaves the property untouched.
                if(!string.IsNullOrEmpty(Request["FundCode"])){
                    string paramIn = Request["FundCode"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FundCode").PropertyType);
                    if (item.FundCode != paramInValue) { 
                        item.FundCode = (string)paramInValue;
                    }
                }
                // ClassInfo_ID takes an int? cast. If the converter yields 7 for the text "7" and
                // the stored value is null, the sides compare unequal and the property gets 7.
                if(!string.IsNullOrEmpty(Request["ClassInfo_ID"])){
                    string paramIn = Request["ClassInfo_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ClassInfo_ID").PropertyType);
                    if (item.ClassInfo_ID != paramInValue) { 
                        item.ClassInfo_ID = (int?)paramInValue;
                    }
                }
                // Related _ID, _Code, _Name and _NameEng columns each come from their own request
                // field. Setting ClassInfo_ID does not change ClassInfo_Code or any other column,
                // so the caller has to send every related value it wants changed.
                if(!string.IsNullOrEmpty(Request["ClassInfo_Code"])){
                    string paramIn = Request["ClassInfo_Code"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ClassInfo_Code").PropertyType);
                    if (item.ClassInfo_Code != paramInValue) { 
                        item.ClassInfo_Code = (string)paramInValue;
                    }
                }
                // Info_ID and Info_Code follow the same rule as the ClassInfo pair above: each is
                // changed only by its own request field.
                if(!string.IsNullOrEmpty(Request["Info_ID"])){
                    string paramIn = Request["Info_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Info_ID").PropertyType);
                    if (item.Info_ID != paramInValue) { 
                        item.Info_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Info_Code"])){
                    string paramIn = Request["Info_Code"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Info_Code").PropertyType);
                    if (item.Info_Code != paramInValue) { 
                        item.Info_Code = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Area"])){
                    string paramIn = Request["Area"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Area").PropertyType);
                    if (item.Area != paramInValue) { 
                        item.Area = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["ISIN_CODE"])){
                    string paramIn = Request["ISIN_CODE"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ISIN_CODE").PropertyType);
                    if (item.ISIN_CODE != paramInValue) { 
                        item.ISIN_CODE = (string)paramInValue;
                    }
                }
                // Name and NameEng are independent string columns. Sending only one of them
                // updates only that one.
                if(!string.IsNullOrEmpty(Request["Name"])){
                    string paramIn = Request["Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Name").PropertyType);
                    if (item.Name != paramInValue) { 
                        item.Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["NameEng"])){
                    string paramIn = Request["NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("NameEng").PropertyType);
                    if (item.NameEng != paramInValue) { 
                        item.NameEng = (string)paramInValue;
                    }
                }
                // The blocks never read one another's results, so their order has no effect on the
                // outcome. To handle a new column, copy one block and change the column name in
                // every place it appears: both Request lookups, the GetProperty string and both
                // uses of item. Also change the cast to the new property's type.
                if(!string.IsNullOrEmpty(Request["CP_ID"])){
                    string paramIn = Request["CP_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CP_ID").PropertyType);
                    if (item.CP_ID != paramInValue) { 
                        item.CP_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CP_Name"])){
                    string paramIn = Request["CP_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CP_Name").PropertyType);
                    if (item.CP_Name != paramInValue) { 
                        item.CP_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CP_NameEng"])){
                    string paramIn = Request["CP_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CP_NameEng").PropertyType);
                    if (item.CP_NameEng != paramInValue) { 
                        item.CP_NameEng = (string)paramInValue;
                    }
                }
                // CT_ID and RCT_ID are int? columns. Each comes with its own _Name and _NameEng
                // strings, and each of these is updated only by its own request key.
                if(!string.IsNullOrEmpty(Request["CT_ID"])){
                    string paramIn = Request["CT_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CT_ID").PropertyType);
                    if (item.CT_ID != paramInValue) { 
                        item.CT_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CT_Name"])){
                    string paramIn = Request["CT_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CT_Name").PropertyType);
                    if (item.CT_Name != paramInValue) { 
                        item.CT_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CT_NameEng"])){
                    string paramIn = Request["CT_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CT_NameEng").PropertyType);
                    if (item.CT_NameEng != paramInValue) { 
                        item.CT_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["RCT_ID"])){
                    string paramIn = Request["RCT_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RCT_ID").PropertyType);
                    if (item.RCT_ID != paramInValue) { 
                        item.RCT_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["RCT_Name"])){
                    string paramIn = Request["RCT_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RCT_Name").PropertyType);
                    if (item.RCT_Name != paramInValue) { 
                        item.RCT_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["RCT_NameEng"])){
                    string paramIn = Request["RCT_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RCT_NameEng").PropertyType);
                    if (item.RCT_NameEng != paramInValue) { 
                        item.RCT_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["InvestmentStrategy"])){
                    string paramIn = Request["InvestmentStrategy"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("InvestmentStrategy").PropertyType);
                    if (item.InvestmentStrategy != paramInValue) { 
                        item.InvestmentStrategy = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["InvestmentStrategyEng"])){
                    string paramIn = Request["InvestmentStrategyEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("InvestmentStrategyEng").PropertyType);
                    if (item.InvestmentStrategyEng != paramInValue) { 
                        item.InvestmentStrategyEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Category_ID"])){
                    string paramIn = Request["Category_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Category_ID").PropertyType);
                    if (item.Category_ID != paramInValue) { 
                        item.Category_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Category_Name"])){
                    string paramIn = Request["Category_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Category_Name").PropertyType);
                    if (item.Category_Name != paramInValue) { 
                        item.Category_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Category_NameEng"])){
                    string paramIn = Request["Category_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Category_NameEng").PropertyType);
                    if (item.Category_NameEng != paramInValue) { 
                        item.Category_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["BroadAssetClass_ID"])){
                    string paramIn = Request["BroadAssetClass_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("BroadAssetClass_ID").PropertyType);
                    if (item.BroadAssetClass_ID != paramInValue) { 
                        item.BroadAssetClass_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["BroadAssetClass_Name"])){
                    string paramIn = Request["BroadAssetClass_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("BroadAssetClass_Name").PropertyType);
                    if (item.BroadAssetClass_Name != paramInValue) { 
                        item.BroadAssetClass_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["BroadAssetClass_NameEng"])){
                    string paramIn = Request["BroadAssetClass_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("BroadAssetClass_NameEng").PropertyType);
                    if (item.BroadAssetClass_NameEng != paramInValue) { 
                        item.BroadAssetClass_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["PrimaryBenchMarkIndexName"])){
                    string paramIn = Request["PrimaryBenchMarkIndexName"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("PrimaryBenchMarkIndexName").PropertyType);
                    if (item.PrimaryBenchMarkIndexName != paramInValue) { 
                        item.PrimaryBenchMarkIndexName = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["PrimaryBenchMarkIndexNameEng"])){
                    string paramIn = Request["PrimaryBenchMarkIndexNameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("PrimaryBenchMarkIndexNameEng").PropertyType);
                    if (item.PrimaryBenchMarkIndexNameEng != paramInValue) { 
                        item.PrimaryBenchMarkIndexNameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CatePrimaryIndex_ID"])){
                    string paramIn = Request["CatePrimaryIndex_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CatePrimaryIndex_ID").PropertyType);
                    if (item.CatePrimaryIndex_ID != paramInValue) { 
                        item.CatePrimaryIndex_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CatePrimaryIndex_Name"])){
                    string paramIn = Request["CatePrimaryIndex_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CatePrimaryIndex_Name").PropertyType);
                    if (item.CatePrimaryIndex_Name != paramInValue) { 
                        item.CatePrimaryIndex_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CatePrimaryIndex_NameEng"])){
                    string paramIn = Request["CatePrimaryIndex_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CatePrimaryIndex_NameEng").PropertyType);
                    if (item.CatePrimaryIndex_NameEng != paramInValue) { 
                        item.CatePrimaryIndex_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Custodian"])){
                    string paramIn = Request["Custodian"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Custodian").PropertyType);
                    if (item.Custodian != paramInValue) { 
                        item.Custodian = (string)paramInValue;
                    }
                }
                // For decimal? columns such as TurnOverRatio, the converted value is cast to
                // decimal?. How text such as "1.5" is read depends on CMSUtils.StringToTypedValue.
                // If that conversion throws, the failure JSON is returned and nothing is saved.
                if(!string.IsNullOrEmpty(Request["TurnOverRatio"])){
                    string paramIn = Request["TurnOverRatio"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("TurnOverRatio").PropertyType);
                    if (item.TurnOverRatio != paramInValue) { 
                        item.TurnOverRatio = (decimal?)paramInValue;
                    }
                }
                // InceptionYmdOn is cast to string, so this action does no date parsing of its
                // own. The text is stored as the converter returns it.
                if(!string.IsNullOrEmpty(Request["InceptionYmdOn"])){
                    string paramIn = Request["InceptionYmdOn"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("InceptionYmdOn").PropertyType);
                    if (item.InceptionYmdOn != paramInValue) { 
                        item.InceptionYmdOn = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Currency_Code"])){
                    string paramIn = Request["Currency_Code"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Currency_Code").PropertyType);
                    if (item.Currency_Code != paramInValue) { 
                        item.Currency_Code = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["MSPrimaryIndex_ID"])){
                    string paramIn = Request["MSPrimaryIndex_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MSPrimaryIndex_ID").PropertyType);
                    if (item.MSPrimaryIndex_ID != paramInValue) { 
                        item.MSPrimaryIndex_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["MSPrimaryIndex_Name"])){
                    string paramIn = Request["MSPrimaryIndex_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MSPrimaryIndex_Name").PropertyType);
                    if (item.MSPrimaryIndex_Name != paramInValue) { 
                        item.MSPrimaryIndex_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["MSPrimaryIndex_NameEng"])){
                    string paramIn = Request["MSPrimaryIndex_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MSPrimaryIndex_NameEng").PropertyType);
                    if (item.MSPrimaryIndex_NameEng != paramInValue) { 
                        item.MSPrimaryIndex_NameEng = (string)paramInValue;
                    }
                }
                // The request key must be spelled DistnbutionStatus, exactly as the property is.
                // The same literal serves as both the request field name and the reflection
                // lookup.
                if(!string.IsNullOrEmpty(Request["DistnbutionStatus"])){
                    string paramIn = Request["DistnbutionStatus"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DistnbutionStatus").PropertyType);
                    if (item.DistnbutionStatus != paramInValue) { 
                        item.DistnbutionStatus = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["DividendDistributionFrequency"])){
                    string paramIn = Request["DividendDistributionFrequency"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DividendDistributionFrequency").PropertyType);
                    if (item.DividendDistributionFrequency != paramInValue) { 
                        item.DividendDistributionFrequency = (string)paramInValue;
                    }
                }
                // A fee and its unit are separate columns. Changing ManagementFee alone keeps the
                // existing ManagementFeeUnit_ID, ManagementFeeUnit_Name and
                // ManagementFeeUnit_NameEng values.
                if(!string.IsNullOrEmpty(Request["ManagementFee"])){
                    string paramIn = Request["ManagementFee"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFee").PropertyType);
                    if (item.ManagementFee != paramInValue) { 
                        item.ManagementFee = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["ManagementFeeUnit_ID"])){
                    string paramIn = Request["ManagementFeeUnit_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFeeUnit_ID").PropertyType);
                    if (item.ManagementFeeUnit_ID != paramInValue) { 
                        item.ManagementFeeUnit_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["ManagementFeeUnit_Name"])){
                    string paramIn = Request["ManagementFeeUnit_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFeeUnit_Name").PropertyType);
                    if (item.ManagementFeeUnit_Name != paramInValue) { 
                        item.ManagementFeeUnit_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["ManagementFeeUnit_NameEng"])){
                    string paramIn = Request["ManagementFeeUnit_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFeeUnit_NameEng").PropertyType);
                    if (item.ManagementFeeUnit_NameEng != paramInValue) { 
                        item.ManagementFeeUnit_NameEng = (string)paramInValue;
                    }
                }
                // CustodianFee and its three unit columns work like the ManagementFee group.
                // CustodianMaxFee further down is a separate decimal? column with no unit fields.
                if(!string.IsNullOrEmpty(Request["CustodianFee"])){
                    string paramIn = Request["CustodianFee"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFee").PropertyType);
                    if (item.CustodianFee != paramInValue) { 
                        item.CustodianFee = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CustodianFeeUnit_ID"])){
                    string paramIn = Request["CustodianFeeUnit_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFeeUnit_ID").PropertyType);
                    if (item.CustodianFeeUnit_ID != paramInValue) { 
                        item.CustodianFeeUnit_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CustodianFeeUnit_Name"])){
                    string paramIn = Request["CustodianFeeUnit_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFeeUnit_Name").PropertyType);
                    if (item.CustodianFeeUnit_Name != paramInValue) { 
                        item.CustodianFeeUnit_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CustodianFeeUnit_NameEng"])){
                    string paramIn = Request["CustodianFeeUnit_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFeeUnit_NameEng").PropertyType);
                    if (item.CustodianFeeUnit_NameEng != paramInValue) { 
                        item.CustodianFeeUnit_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["CustodianMaxFee"])){
                    string paramIn = Request["CustodianMaxFee"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianMaxFee").PropertyType);
                    if (item.CustodianMaxFee != paramInValue) { 
                        item.CustodianMaxFee = (decimal?)paramInValue;
                    }
                }
                // FrontLoadFee is another decimal? fee with its own three unit columns, handled
                // independently of each other.
                if(!string.IsNullOrEmpty(Request["FrontLoadFee"])){
                    string paramIn = Request["FrontLoadFee"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFee").PropertyType);
                    if (item.FrontLoadFee != paramInValue) { 
                        item.FrontLoadFee = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["FrontLoadFeeUnit_ID"])){
                    string paramIn = Request["FrontLoadFeeUnit_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFeeUnit_ID").PropertyType);
                    if (item.FrontLoadFeeUnit_ID != paramInValue) { 
                        item.FrontLoadFeeUnit_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["FrontLoadFeeUnit_Name"])){
                    string paramIn = Request["FrontLoadFeeUnit_Name"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFeeUnit_Name").PropertyType);
                    if (item.FrontLoadFeeUnit_Name != paramInValue) { 
                        item.FrontLoadFeeUnit_Name = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["FrontLoadFeeUnit_NameEng"])){
                    string paramIn = Request["FrontLoadFeeUnit_NameEng"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFeeUnit_NameEng").PropertyType);
                    if (item.FrontLoadFeeUnit_NameEng != paramInValue) { 
                        item.FrontLoadFeeUnit_NameEng = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["MinInvestment"])){
                    string paramIn = Request["MinInvestment"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MinInvestment").PropertyType);
                    if (item.MinInvestment != paramInValue) { 
                        item.MinInvestment = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["MinInvestmentUnit"])){
                    string paramIn = Request["MinInvestmentUnit"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MinInvestmentUnit").PropertyType);
                    if (item.MinInvestmentUnit != paramInValue) { 
                        item.MinInvestmentUnit = (string)paramInValue;
                    }
                }
                // ExpenseRatioYmdOn is a string-cast column, separate from the decimal?
                // ExpenseRatio below. A new ratio can be saved while the old date text is kept, or
                // the other way round.
                if(!string.IsNullOrEmpty(Request["ExpenseRatioYmdOn"])){
                    string paramIn = Request["ExpenseRatioYmdOn"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ExpenseRatioYmdOn").PropertyType);
                    if (item.ExpenseRatioYmdOn != paramInValue) { 
                        item.ExpenseRatioYmdOn = (string)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["ExpenseRatio"])){
                    string paramIn = Request["ExpenseRatio"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ExpenseRatio").PropertyType);
                    if (item.ExpenseRatio != paramInValue) { 
                        item.ExpenseRatio = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["RiskLevel"])){
                    string paramIn = Request["RiskLevel"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RiskLevel").PropertyType);
                    if (item.RiskLevel != paramInValue) { 
                        item.RiskLevel = (string)paramInValue;
                    }
                }
                // Advisor_CP_ID and Agent_CP_ID are int? columns filled independently of CP_ID
                // above. Setting one does not copy into the others.
                if(!string.IsNullOrEmpty(Request["Advisor_CP_ID"])){
                    string paramIn = Request["Advisor_CP_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Advisor_CP_ID").PropertyType);
                    if (item.Advisor_CP_ID != paramInValue) { 
                        item.Advisor_CP_ID = (int?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["Agent_CP_ID"])){
                    string paramIn = Request["Agent_CP_ID"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Agent_CP_ID").PropertyType);
                    if (item.Agent_CP_ID != paramInValue) { 
                        item.Agent_CP_ID = (int?)paramInValue;
                    }
                }
                // Subsequent_Inv, SwitchingFee and DeferLoadFee are decimal? columns handled like
                // ManagementFee. None of them has a unit column in this action.
                if(!string.IsNullOrEmpty(Request["Subsequent_Inv"])){
                    string paramIn = Request["Subsequent_Inv"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Subsequent_Inv").PropertyType);
                    if (item.Subsequent_Inv != paramInValue) { 
                        item.Subsequent_Inv = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["SwitchingFee"])){
                    string paramIn = Request["SwitchingFee"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("SwitchingFee").PropertyType);
                    if (item.SwitchingFee != paramInValue) { 
                        item.SwitchingFee = (decimal?)paramInValue;
                    }
                }
                if(!string.IsNullOrEmpty(Request["DeferLoadFee"])){
                    string paramIn = Request["DeferLoadFee"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DeferLoadFee").PropertyType);
                    if (item.DeferLoadFee != paramInValue) { 
                        item.DeferLoadFee = (decimal?)paramInValue;
                    }
                }
                // Like IsReady, DelRmk is cast to byte[], so the converter must return a byte
                // array for the cast to succeed. Any other result throws, and the update is
                // abandoned.
                if(!string.IsNullOrEmpty(Request["DelRmk"])){
                    string paramIn = Request["DelRmk"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DelRmk").PropertyType);
                    if (item.DelRmk != paramInValue) { 
                        item.DelRmk = (byte[])paramInValue;
                    }
                }
                // ModifyDate is cast to non-nullable DateTime, so a null result from the converter
                // makes the cast throw and produces the failure reply. This action sets no
                // timestamp of its own: ModifyDate changes only when the request supplies it.
                if(!string.IsNullOrEmpty(Request["ModifyDate"])){
                    string paramIn = Request["ModifyDate"];
                    dynamic paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ModifyDate").PropertyType);
                    if (item.ModifyDate != paramInValue) { 
                        item.ModifyDate = (DateTime)paramInValue;
                    }
                }
                // SaveAsync is awaited inside the try. The success object is built only after the
                // save completes, and an exception from the save yields the failure reply. All
                // property changes above exist only in memory until this call.
                await item.SaveAsync();
                // The reply object is stored on ViewBag and then serialized. message 操作成功 means
                // "operation succeeded", statusCode is the string "200", callbackType is
                // "closeCurrent", and rel and navTabId both hold 基金.
                ViewBag.AjaxDone = new AjaxDone()
                {
                    message = "操作成功",
                    statusCode = "200",
                    callbackType = "closeCurrent",
                    rel = "基金",
                    navTabId = "基金"
                };
                // fastJSON's JSON.ToJSON serializes the object read back from the dynamic ViewBag.
                // Content sends that text with the application/json content type.
                return Content(JSON.ToJSON(ViewBag.AjaxDone), "application/json");
            }
            catch (Exception)
            {
                // The caught exception is discarded, so its type and message reach neither the
                // reply nor any log in this method. Every failure, from a bad ID to a failed save,
                // gives the same body: message 操作失敗 ("operation failed") and statusCode "500".
                var ajaxDone = new AjaxDone() { message = "操作失敗", statusCode = "500" };
                // Only message and statusCode are set on this object. callbackType, rel and
                // navTabId are left unset here, unlike in the success reply.
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
