/*
 * Creates one 基金 record from request values and answers with a JSON status object. After a login
 * check, a fresh 基金 is built and its OnLoaded is called. Then each listed request key that carries
 * a non-empty string is converted with CMSUtils.StringToTypedValue to the type of the same-named
 * property, found by reflection, and assigned to that property. Once every key has been applied,
 * the item is saved with SaveAsync. Success returns an AjaxDone with statusCode "200", any
 * exception inside the try returns statusCode "500", and a user who is not logged in gets the
 * timeout content instead of JSON.
 */
using CMSWeb.DB.CMS;
using Bamboo.BSTL;
using fastJSON;
using System;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using CMSWeb._Code;
using CMSWeb._Code.Models;

namespace CMSWeb.Controllers
{
    public partial class HomeController : Controller
    {
        /// <summary>
        /// The route binds this action to the 基金_ItemAddDone path. No HTTP verb attribute is
        /// present, so the verb is not restricted here. Because values are read through
        /// Request[...], which searches the query string and form among its sources, a field can
        /// arrive by either.
        /// </summary>
        [Route("基金_ItemAddDone")]
        public virtual async Task<ActionResult> 基金_ItemAddDone()
        {
            ItemReturn<基金> ret = new ItemReturn<基金>();
            // This check sits outside the try. A request without a login therefore gets the
            // timeout content rather than the JSON failure object, and no item is created or
            // saved. An exception thrown by the session lookup itself is not caught by this
            // method.
            if (!SessionObj.GetInstance().IsLogged()) return Content(retAjaxTimeout);
            try
            {
                // The item is a new instance and is not looked up by any key from the request. Its
                // starting values come only from its own initialisation and OnLoaded; the request
                // values below are applied on top of them.
                基金 item = new 基金();
                // OnLoaded runs before any request value is applied. Any property values it leaves
                // in place act as defaults: an empty or missing key keeps them, and a non-empty
                // key replaces them through the comparison-and-assign step.
                item.OnLoaded();
                // Every field below follows the same pattern. A missing key or an empty string
                // skips the field, so this action cannot clear a property to null or empty. A
                // value of a single space is not empty and still goes through conversion.
                if (!string.IsNullOrEmpty(Request["IsReady"]))
                {
                    // The raw text is read again from Request using the same key and lookup order,
                    // so it is the same value that passed the emptiness test above.
                    string paramIn = Request["IsReady"];
                    // GetProperty looks up a public instance property by its exact, case-sensitive
                    // name. If no property has that name, it returns null, PropertyType throws a
                    // NullReferenceException, and the catch turns that into the failure JSON. The
                    // property type passed in determines what the cast below needs: here the
                    // converter must hand back a byte[].
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("IsReady").PropertyType);
                    // For byte arrays, != compares references, not contents. Unless the converter
                    // returns the very array instance the item already holds, the new array is
                    // assigned even if its bytes are equal.
                    if (item.IsReady != (byte[])paramInValue)
                    {
                        // A converter result that is not a byte[] makes this cast throw
                        // InvalidCastException. No property is saved in that case, because
                        // SaveAsync is never reached.
                        item.IsReady = (byte[])paramInValue;
                    }
                }
                // The same key string is used both for the Request lookup and for GetProperty, so
                // the form field name must match the property name exactly.
                if (!string.IsNullOrEmpty(Request["FundCode"]))
                {
                    string paramIn = Request["FundCode"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FundCode").PropertyType);
                    // String != compares contents. The setter is called only when the converted
                    // text differs from the current value. For example, a current value of null
                    // and any converted text compare unequal, so the text is assigned.
                    if (item.FundCode != (string)paramInValue)
                    {
                        item.FundCode = (string)paramInValue;
                    }
                }
                // ClassInfo_ID and ClassInfo_Code are read as separate keys. Nothing here checks
                // that they describe the same entry, so sending only one changes only that
                // property.
                if (!string.IsNullOrEmpty(Request["ClassInfo_ID"]))
                {
                    string paramIn = Request["ClassInfo_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ClassInfo_ID").PropertyType);
                    // The cast unboxes the object to int?. This works for a boxed int or for null.
                    // A boxed long or a string throws InvalidCastException, and the catch turns
                    // that into the failure JSON. Example: a current value of null and a boxed 12
                    // give 12 != null, which is true, so 12 is assigned.
                    if (item.ClassInfo_ID != (int?)paramInValue)
                    {
                        item.ClassInfo_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["ClassInfo_Code"]))
                {
                    string paramIn = Request["ClassInfo_Code"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ClassInfo_Code").PropertyType);
                    // The comparison runs after conversion. If the converter changes the text, for
                    // example by trimming, it is the changed text that is compared and stored.
                    if (item.ClassInfo_Code != (string)paramInValue)
                    {
                        item.ClassInfo_Code = (string)paramInValue;
                    }
                }
                // Info_ID and Info_Code follow the same independent ID-and-code pairing as the
                // ClassInfo fields above. Each is optional on its own.
                if (!string.IsNullOrEmpty(Request["Info_ID"]))
                {
                    string paramIn = Request["Info_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Info_ID").PropertyType);
                    if (item.Info_ID != (int?)paramInValue)
                    {
                        item.Info_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["Info_Code"]))
                {
                    string paramIn = Request["Info_Code"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Info_Code").PropertyType);
                    if (item.Info_Code != (string)paramInValue)
                    {
                        item.Info_Code = (string)paramInValue;
                    }
                }
                // Area is a plain string property with no ID or code partner among these keys.
                if (!string.IsNullOrEmpty(Request["Area"]))
                {
                    string paramIn = Request["Area"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Area").PropertyType);
                    if (item.Area != (string)paramInValue)
                    {
                        item.Area = (string)paramInValue;
                    }
                }
                // No length or format check is applied to ISIN_CODE in this method. The stored
                // value is simply whatever the converter returns for the property's string type.
                if (!string.IsNullOrEmpty(Request["ISIN_CODE"]))
                {
                    string paramIn = Request["ISIN_CODE"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ISIN_CODE").PropertyType);
                    if (item.ISIN_CODE != (string)paramInValue)
                    {
                        item.ISIN_CODE = (string)paramInValue;
                    }
                }
                // Name and NameEng are separate keys. Sending one leaves the other at its starting
                // value.
                if (!string.IsNullOrEmpty(Request["Name"]))
                {
                    string paramIn = Request["Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Name").PropertyType);
                    if (item.Name != (string)paramInValue)
                    {
                        item.Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["NameEng"]))
                {
                    string paramIn = Request["NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("NameEng").PropertyType);
                    if (item.NameEng != (string)paramInValue)
                    {
                        item.NameEng = (string)paramInValue;
                    }
                }
                // CP_ID, CP_Name and CP_NameEng form an ID, name and English-name trio. Like every
                // trio below, each member is optional and none is checked against the others.
                if (!string.IsNullOrEmpty(Request["CP_ID"]))
                {
                    string paramIn = Request["CP_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CP_ID").PropertyType);
                    if (item.CP_ID != (int?)paramInValue)
                    {
                        item.CP_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CP_Name"]))
                {
                    string paramIn = Request["CP_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CP_Name").PropertyType);
                    if (item.CP_Name != (string)paramInValue)
                    {
                        item.CP_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CP_NameEng"]))
                {
                    string paramIn = Request["CP_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CP_NameEng").PropertyType);
                    if (item.CP_NameEng != (string)paramInValue)
                    {
                        item.CP_NameEng = (string)paramInValue;
                    }
                }
                // The CT trio follows the same pattern. An ID sent without names changes only the
                // ID.
                if (!string.IsNullOrEmpty(Request["CT_ID"]))
                {
                    string paramIn = Request["CT_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CT_ID").PropertyType);
                    if (item.CT_ID != (int?)paramInValue)
                    {
                        item.CT_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CT_Name"]))
                {
                    string paramIn = Request["CT_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CT_Name").PropertyType);
                    if (item.CT_Name != (string)paramInValue)
                    {
                        item.CT_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CT_NameEng"]))
                {
                    string paramIn = Request["CT_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CT_NameEng").PropertyType);
                    if (item.CT_NameEng != (string)paramInValue)
                    {
                        item.CT_NameEng = (string)paramInValue;
                    }
                }
                // The RCT trio is handled the same way as the CP and CT trios.
                if (!string.IsNullOrEmpty(Request["RCT_ID"]))
                {
                    string paramIn = Request["RCT_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RCT_ID").PropertyType);
                    if (item.RCT_ID != (int?)paramInValue)
                    {
                        item.RCT_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["RCT_Name"]))
                {
                    string paramIn = Request["RCT_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RCT_Name").PropertyType);
                    if (item.RCT_Name != (string)paramInValue)
                    {
                        item.RCT_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["RCT_NameEng"]))
                {
                    string paramIn = Request["RCT_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RCT_NameEng").PropertyType);
                    if (item.RCT_NameEng != (string)paramInValue)
                    {
                        item.RCT_NameEng = (string)paramInValue;
                    }
                }
                // Long free text such as InvestmentStrategy goes through the same path as short
                // codes. Sending it empty leaves the previous value rather than blanking it.
                if (!string.IsNullOrEmpty(Request["InvestmentStrategy"]))
                {
                    string paramIn = Request["InvestmentStrategy"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("InvestmentStrategy").PropertyType);
                    if (item.InvestmentStrategy != (string)paramInValue)
                    {
                        item.InvestmentStrategy = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["InvestmentStrategyEng"]))
                {
                    string paramIn = Request["InvestmentStrategyEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("InvestmentStrategyEng").PropertyType);
                    if (item.InvestmentStrategyEng != (string)paramInValue)
                    {
                        item.InvestmentStrategyEng = (string)paramInValue;
                    }
                }
                // Category_ID is an int?, like every other *_ID key in this method. An
                // unconvertible value therefore fails the whole request.
                if (!string.IsNullOrEmpty(Request["Category_ID"]))
                {
                    string paramIn = Request["Category_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Category_ID").PropertyType);
                    if (item.Category_ID != (int?)paramInValue)
                    {
                        item.Category_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["Category_Name"]))
                {
                    string paramIn = Request["Category_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Category_Name").PropertyType);
                    if (item.Category_Name != (string)paramInValue)
                    {
                        item.Category_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["Category_NameEng"]))
                {
                    string paramIn = Request["Category_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Category_NameEng").PropertyType);
                    if (item.Category_NameEng != (string)paramInValue)
                    {
                        item.Category_NameEng = (string)paramInValue;
                    }
                }
                // The BroadAssetClass trio repeats the ID, Name and NameEng pattern.
                if (!string.IsNullOrEmpty(Request["BroadAssetClass_ID"]))
                {
                    string paramIn = Request["BroadAssetClass_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("BroadAssetClass_ID").PropertyType);
                    if (item.BroadAssetClass_ID != (int?)paramInValue)
                    {
                        item.BroadAssetClass_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["BroadAssetClass_Name"]))
                {
                    string paramIn = Request["BroadAssetClass_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("BroadAssetClass_Name").PropertyType);
                    if (item.BroadAssetClass_Name != (string)paramInValue)
                    {
                        item.BroadAssetClass_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["BroadAssetClass_NameEng"]))
                {
                    string paramIn = Request["BroadAssetClass_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("BroadAssetClass_NameEng").PropertyType);
                    if (item.BroadAssetClass_NameEng != (string)paramInValue)
                    {
                        item.BroadAssetClass_NameEng = (string)paramInValue;
                    }
                }
                // PrimaryBenchMarkIndexName has only Name and NameEng keys here. CatePrimaryIndex
                // and MSPrimaryIndex each also carry an _ID.
                if (!string.IsNullOrEmpty(Request["PrimaryBenchMarkIndexName"]))
                {
                    string paramIn = Request["PrimaryBenchMarkIndexName"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("PrimaryBenchMarkIndexName").PropertyType);
                    if (item.PrimaryBenchMarkIndexName != (string)paramInValue)
                    {
                        item.PrimaryBenchMarkIndexName = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["PrimaryBenchMarkIndexNameEng"]))
                {
                    string paramIn = Request["PrimaryBenchMarkIndexNameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("PrimaryBenchMarkIndexNameEng").PropertyType);
                    if (item.PrimaryBenchMarkIndexNameEng != (string)paramInValue)
                    {
                        item.PrimaryBenchMarkIndexNameEng = (string)paramInValue;
                    }
                }
                // The CatePrimaryIndex trio is applied independently of the PrimaryBenchMarkIndex
                // names above.
                if (!string.IsNullOrEmpty(Request["CatePrimaryIndex_ID"]))
                {
                    string paramIn = Request["CatePrimaryIndex_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CatePrimaryIndex_ID").PropertyType);
                    if (item.CatePrimaryIndex_ID != (int?)paramInValue)
                    {
                        item.CatePrimaryIndex_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CatePrimaryIndex_Name"]))
                {
                    string paramIn = Request["CatePrimaryIndex_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CatePrimaryIndex_Name").PropertyType);
                    if (item.CatePrimaryIndex_Name != (string)paramInValue)
                    {
                        item.CatePrimaryIndex_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CatePrimaryIndex_NameEng"]))
                {
                    string paramIn = Request["CatePrimaryIndex_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CatePrimaryIndex_NameEng").PropertyType);
                    if (item.CatePrimaryIndex_NameEng != (string)paramInValue)
                    {
                        item.CatePrimaryIndex_NameEng = (string)paramInValue;
                    }
                }
                // Custodian is a string. The custodian amounts further down, CustodianFee and
                // CustodianMaxFee, are separate decimal? keys.
                if (!string.IsNullOrEmpty(Request["Custodian"]))
                {
                    string paramIn = Request["Custodian"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Custodian").PropertyType);
                    if (item.Custodian != (string)paramInValue)
                    {
                        item.Custodian = (string)paramInValue;
                    }
                }
                // The decimal? != is lifted to a value comparison, and decimal equality ignores
                // scale. For example, a current 1.5m and a converted 1.50m compare equal, so the
                // setter is skipped; null against 1.5m compares unequal, so the value is assigned.
                if (!string.IsNullOrEmpty(Request["TurnOverRatio"]))
                {
                    string paramIn = Request["TurnOverRatio"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("TurnOverRatio").PropertyType);
                    if (item.TurnOverRatio != (decimal?)paramInValue)
                    {
                        item.TurnOverRatio = (decimal?)paramInValue;
                    }
                }
                // InceptionYmdOn is a string property. The date text is stored as the converter
                // returns it and is not parsed into a DateTime here, unlike ModifyDate.
                if (!string.IsNullOrEmpty(Request["InceptionYmdOn"]))
                {
                    string paramIn = Request["InceptionYmdOn"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("InceptionYmdOn").PropertyType);
                    if (item.InceptionYmdOn != (string)paramInValue)
                    {
                        item.InceptionYmdOn = (string)paramInValue;
                    }
                }
                // Currency_Code is a code-only string with no ID or name keys.
                if (!string.IsNullOrEmpty(Request["Currency_Code"]))
                {
                    string paramIn = Request["Currency_Code"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Currency_Code").PropertyType);
                    if (item.Currency_Code != (string)paramInValue)
                    {
                        item.Currency_Code = (string)paramInValue;
                    }
                }
                // The MSPrimaryIndex trio follows the CatePrimaryIndex pattern.
                if (!string.IsNullOrEmpty(Request["MSPrimaryIndex_ID"]))
                {
                    string paramIn = Request["MSPrimaryIndex_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MSPrimaryIndex_ID").PropertyType);
                    if (item.MSPrimaryIndex_ID != (int?)paramInValue)
                    {
                        item.MSPrimaryIndex_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["MSPrimaryIndex_Name"]))
                {
                    string paramIn = Request["MSPrimaryIndex_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MSPrimaryIndex_Name").PropertyType);
                    if (item.MSPrimaryIndex_Name != (string)paramInValue)
                    {
                        item.MSPrimaryIndex_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["MSPrimaryIndex_NameEng"]))
                {
                    string paramIn = Request["MSPrimaryIndex_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MSPrimaryIndex_NameEng").PropertyType);
                    if (item.MSPrimaryIndex_NameEng != (string)paramInValue)
                    {
                        item.MSPrimaryIndex_NameEng = (string)paramInValue;
                    }
                }
                // DistnbutionStatus is spelled exactly as the property name. A client that sends a
                // differently spelled key is simply skipped, because the Request lookup finds
                // nothing.
                if (!string.IsNullOrEmpty(Request["DistnbutionStatus"]))
                {
                    string paramIn = Request["DistnbutionStatus"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DistnbutionStatus").PropertyType);
                    if (item.DistnbutionStatus != (string)paramInValue)
                    {
                        item.DistnbutionStatus = (string)paramInValue;
                    }
                }
                // DividendDistributionFrequency is stored as a string, with no check against any
                // list of allowed values.
                if (!string.IsNullOrEmpty(Request["DividendDistributionFrequency"]))
                {
                    string paramIn = Request["DividendDistributionFrequency"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DividendDistributionFrequency").PropertyType);
                    if (item.DividendDistributionFrequency != (string)paramInValue)
                    {
                        item.DividendDistributionFrequency = (string)paramInValue;
                    }
                }
                // The fee amount and its unit are independent keys. A ManagementFee can be stored
                // without any unit fields, and the unit fields without an amount.
                if (!string.IsNullOrEmpty(Request["ManagementFee"]))
                {
                    string paramIn = Request["ManagementFee"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFee").PropertyType);
                    if (item.ManagementFee != (decimal?)paramInValue)
                    {
                        item.ManagementFee = (decimal?)paramInValue;
                    }
                }
                // The unit trio for ManagementFee follows the ID, Name and NameEng layout used
                // elsewhere.
                if (!string.IsNullOrEmpty(Request["ManagementFeeUnit_ID"]))
                {
                    string paramIn = Request["ManagementFeeUnit_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFeeUnit_ID").PropertyType);
                    if (item.ManagementFeeUnit_ID != (int?)paramInValue)
                    {
                        item.ManagementFeeUnit_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["ManagementFeeUnit_Name"]))
                {
                    string paramIn = Request["ManagementFeeUnit_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFeeUnit_Name").PropertyType);
                    if (item.ManagementFeeUnit_Name != (string)paramInValue)
                    {
                        item.ManagementFeeUnit_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["ManagementFeeUnit_NameEng"]))
                {
                    string paramIn = Request["ManagementFeeUnit_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ManagementFeeUnit_NameEng").PropertyType);
                    if (item.ManagementFeeUnit_NameEng != (string)paramInValue)
                    {
                        item.ManagementFeeUnit_NameEng = (string)paramInValue;
                    }
                }
                // CustodianFee is a decimal? that has its own unit trio, just like ManagementFee.
                if (!string.IsNullOrEmpty(Request["CustodianFee"]))
                {
                    string paramIn = Request["CustodianFee"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFee").PropertyType);
                    if (item.CustodianFee != (decimal?)paramInValue)
                    {
                        item.CustodianFee = (decimal?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CustodianFeeUnit_ID"]))
                {
                    string paramIn = Request["CustodianFeeUnit_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFeeUnit_ID").PropertyType);
                    if (item.CustodianFeeUnit_ID != (int?)paramInValue)
                    {
                        item.CustodianFeeUnit_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CustodianFeeUnit_Name"]))
                {
                    string paramIn = Request["CustodianFeeUnit_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFeeUnit_Name").PropertyType);
                    if (item.CustodianFeeUnit_Name != (string)paramInValue)
                    {
                        item.CustodianFeeUnit_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["CustodianFeeUnit_NameEng"]))
                {
                    string paramIn = Request["CustodianFeeUnit_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianFeeUnit_NameEng").PropertyType);
                    if (item.CustodianFeeUnit_NameEng != (string)paramInValue)
                    {
                        item.CustodianFeeUnit_NameEng = (string)paramInValue;
                    }
                }
                // CustodianMaxFee has no unit keys of its own among these fields.
                if (!string.IsNullOrEmpty(Request["CustodianMaxFee"]))
                {
                    string paramIn = Request["CustodianMaxFee"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("CustodianMaxFee").PropertyType);
                    if (item.CustodianMaxFee != (decimal?)paramInValue)
                    {
                        item.CustodianMaxFee = (decimal?)paramInValue;
                    }
                }
                // FrontLoadFee pairs a decimal? amount with a unit trio, in the same layout as the
                // other fees.
                if (!string.IsNullOrEmpty(Request["FrontLoadFee"]))
                {
                    string paramIn = Request["FrontLoadFee"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFee").PropertyType);
                    if (item.FrontLoadFee != (decimal?)paramInValue)
                    {
                        item.FrontLoadFee = (decimal?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["FrontLoadFeeUnit_ID"]))
                {
                    string paramIn = Request["FrontLoadFeeUnit_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFeeUnit_ID").PropertyType);
                    if (item.FrontLoadFeeUnit_ID != (int?)paramInValue)
                    {
                        item.FrontLoadFeeUnit_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["FrontLoadFeeUnit_Name"]))
                {
                    string paramIn = Request["FrontLoadFeeUnit_Name"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFeeUnit_Name").PropertyType);
                    if (item.FrontLoadFeeUnit_Name != (string)paramInValue)
                    {
                        item.FrontLoadFeeUnit_Name = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["FrontLoadFeeUnit_NameEng"]))
                {
                    string paramIn = Request["FrontLoadFeeUnit_NameEng"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("FrontLoadFeeUnit_NameEng").PropertyType);
                    if (item.FrontLoadFeeUnit_NameEng != (string)paramInValue)
                    {
                        item.FrontLoadFeeUnit_NameEng = (string)paramInValue;
                    }
                }
                // MinInvestment pairs with a single MinInvestmentUnit string rather than an ID,
                // Name and NameEng trio.
                if (!string.IsNullOrEmpty(Request["MinInvestment"]))
                {
                    string paramIn = Request["MinInvestment"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MinInvestment").PropertyType);
                    if (item.MinInvestment != (decimal?)paramInValue)
                    {
                        item.MinInvestment = (decimal?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["MinInvestmentUnit"]))
                {
                    string paramIn = Request["MinInvestmentUnit"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("MinInvestmentUnit").PropertyType);
                    if (item.MinInvestmentUnit != (string)paramInValue)
                    {
                        item.MinInvestmentUnit = (string)paramInValue;
                    }
                }
                // ExpenseRatioYmdOn is text, like InceptionYmdOn. ExpenseRatio, which follows, is
                // a decimal?. The two are applied independently.
                if (!string.IsNullOrEmpty(Request["ExpenseRatioYmdOn"]))
                {
                    string paramIn = Request["ExpenseRatioYmdOn"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ExpenseRatioYmdOn").PropertyType);
                    if (item.ExpenseRatioYmdOn != (string)paramInValue)
                    {
                        item.ExpenseRatioYmdOn = (string)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["ExpenseRatio"]))
                {
                    string paramIn = Request["ExpenseRatio"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ExpenseRatio").PropertyType);
                    if (item.ExpenseRatio != (decimal?)paramInValue)
                    {
                        item.ExpenseRatio = (decimal?)paramInValue;
                    }
                }
                // RiskLevel is a string, so any non-empty text the converter accepts is stored
                // without a range check here.
                if (!string.IsNullOrEmpty(Request["RiskLevel"]))
                {
                    string paramIn = Request["RiskLevel"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("RiskLevel").PropertyType);
                    if (item.RiskLevel != (string)paramInValue)
                    {
                        item.RiskLevel = (string)paramInValue;
                    }
                }
                // Advisor_CP_ID and Agent_CP_ID are bare int? IDs. Unlike CP_ID, they have no name
                // keys among these fields.
                if (!string.IsNullOrEmpty(Request["Advisor_CP_ID"]))
                {
                    string paramIn = Request["Advisor_CP_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Advisor_CP_ID").PropertyType);
                    if (item.Advisor_CP_ID != (int?)paramInValue)
                    {
                        item.Advisor_CP_ID = (int?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["Agent_CP_ID"]))
                {
                    string paramIn = Request["Agent_CP_ID"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Agent_CP_ID").PropertyType);
                    if (item.Agent_CP_ID != (int?)paramInValue)
                    {
                        item.Agent_CP_ID = (int?)paramInValue;
                    }
                }
                // Subsequent_Inv is a decimal? amount with no unit key.
                if (!string.IsNullOrEmpty(Request["Subsequent_Inv"]))
                {
                    string paramIn = Request["Subsequent_Inv"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("Subsequent_Inv").PropertyType);
                    if (item.Subsequent_Inv != (decimal?)paramInValue)
                    {
                        item.Subsequent_Inv = (decimal?)paramInValue;
                    }
                }
                // SwitchingFee and DeferLoadFee are decimal? amounts with no unit keys, unlike
                // FrontLoadFee.
                if (!string.IsNullOrEmpty(Request["SwitchingFee"]))
                {
                    string paramIn = Request["SwitchingFee"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("SwitchingFee").PropertyType);
                    if (item.SwitchingFee != (decimal?)paramInValue)
                    {
                        item.SwitchingFee = (decimal?)paramInValue;
                    }
                }
                if (!string.IsNullOrEmpty(Request["DeferLoadFee"]))
                {
                    string paramIn = Request["DeferLoadFee"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DeferLoadFee").PropertyType);
                    if (item.DeferLoadFee != (decimal?)paramInValue)
                    {
                        item.DeferLoadFee = (decimal?)paramInValue;
                    }
                }
                // DelRmk is a byte[], so the reference comparison described for IsReady applies
                // here as well.
                if (!string.IsNullOrEmpty(Request["DelRmk"]))
                {
                    string paramIn = Request["DelRmk"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("DelRmk").PropertyType);
                    if (item.DelRmk != (byte[])paramInValue)
                    {
                        item.DelRmk = (byte[])paramInValue;
                    }
                }
                // ModifyDate is a non-nullable DateTime, and it is applied last. A missing or
                // empty key leaves the value the item already had after OnLoaded.
                if (!string.IsNullOrEmpty(Request["ModifyDate"]))
                {
                    string paramIn = Request["ModifyDate"];
                    object paramInValue = CMSUtils.StringToTypedValue(paramIn, typeof(基金).GetProperty("ModifyDate").PropertyType);
                    // The (DateTime) unbox throws if the converter returns null or a non-DateTime,
                    // and the catch turns that into the failure JSON. DateTime equality compares
                    // ticks and ignores Kind, so the same tick count with a different Kind counts
                    // as unchanged and is not reassigned.
                    if (item.ModifyDate != (DateTime)paramInValue)
                    {
                        item.ModifyDate = (DateTime)paramInValue;
                    }
                }
                // Saving happens only after every field has been applied. If any conversion or
                // cast above throws, SaveAsync is never called, and the partly filled item is
                // discarded. Because the call is awaited, an exception from the save itself also
                // reaches the catch below.
                await item.SaveAsync();
                // The status travels in the JSON body. statusCode "200", together with
                // callbackType "closeCurrent" and rel and navTabId set to 基金, is what the client
                // receives on success. The object is placed in ViewBag but is only used for
                // serialisation on the next line.
                ViewBag.AjaxDone = new AjaxDone() { message = "操作成功", statusCode = "200", callbackType = "closeCurrent", rel = "基金", navTabId = "基金" };
                // ViewBag is dynamic, so the JSON.ToJSON call is bound at run time. The result
                // goes out with the application/json content type, the same as the failure reply.
                return Content(JSON.ToJSON(ViewBag.AjaxDone), "application/json");
            }
            catch (Exception)
            {
                // The exception is discarded, so every failure looks the same to the client: a
                // statusCode of "500" and the failure message, with no detail. This covers a
                // missing property name, a failed conversion or cast, and a save error. No
                // callbackType is set, so the reply carries no close instruction.
                var ajaxDone = new AjaxDone() { message = "操作失敗", statusCode = "500" };
                // The reply is an ordinary Content result with application/json, like the success
                // path. The "500" appears only in the JSON body, and this code does not set the
                // HTTP response status.
                return Content(JSON.ToJSON(ajaxDone), "application/json");
            }
        }
    }
}
