/*
 * Maps one row of the 基金 table onto an AsyncPoco record object, with one property per column. Each
 * property wraps a backing field. Reading returns the field. Writing stores the value and then
 * passes the column's name, as a string literal, to MarkColumnModified from the CMS.Record base,
 * which tells that base class which columns a caller touched. Nullable columns use Nullable<T>,
 * text uses string, and two columns are raw byte arrays. No property validates, converts or
 * cross-checks its value, so related columns such as an ID and its names, or a fee and its unit,
 * stay consistent only if callers set them together.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CMSWeb.DB.CMS
{
    /// <summary>
    /// ExplicitColumns limits mapping to properties tagged Column, so a new property without that
    /// tag is neither read nor written. The primary key 基金_ID is declared with autoIncrement =
    /// false, so the database does not supply it on insert. The caller must assign a unique value
    /// first; otherwise the int default of 0 goes in. MetadataType points DataAnnotations at the
    /// nested Metadata class for extra attributes.
    /// </summary>
    [AsyncPoco.TableName("基金")]
    [AsyncPoco.PrimaryKey("基金_ID", autoIncrement = false)]
    [AsyncPoco.ExplicitColumns]
    [MetadataType(typeof(Metadata))]
    public class 基金 : CMS.Record<基金>
    {
        
        
        /// <summary>
        /// Each backing field holds one column's value between load and save. Value-type fields
        /// start at their defaults: 0 here, and DateTime.MinValue for _ModifyDate. Reference-type
        /// and Nullable fields start as null until they are set or loaded.
        /// </summary>
        private int _基金_ID;
        
        /// <summary>
        /// Held as a raw byte array rather than a bool or number. The property hands out this same
        /// array reference, so edits made inside the array bypass the setter and are not reported
        /// to MarkColumnModified.
        /// </summary>
        private byte[] _IsReady;
        
        private string _FundCode;
        
        private Nullable<int> _ClassInfo_ID;
        
        private string _ClassInfo_Code;
        
        private Nullable<int> _Info_ID;
        
        private string _Info_Code;
        
        private string _Area;
        
        private string _ISIN_CODE;
        
        private string _Name;
        
        private string _NameEng;
        
        private Nullable<int> _CP_ID;
        
        private string _CP_Name;
        
        private string _CP_NameEng;
        
        private Nullable<int> _CT_ID;
        
        private string _CT_Name;
        
        private string _CT_NameEng;
        
        private Nullable<int> _RCT_ID;
        
        private string _RCT_Name;
        
        private string _RCT_NameEng;
        
        private string _InvestmentStrategy;

        private string _InvestmentStrategyEng;

        private Nullable<int> _Category_ID;

        private string _Category_Name;

        private string _Category_NameEng;

        private Nullable<int> _BroadAssetClass_ID;

        private string _BroadAssetClass_Name;

        private string _BroadAssetClass_NameEng;

        private string _PrimaryBenchMarkIndexName;

        private string _PrimaryBenchMarkIndexNameEng;

        private Nullable<int> _CatePrimaryIndex_ID;

        private string _CatePrimaryIndex_Name;

        private string _CatePrimaryIndex_NameEng;

        private string _Custodian;

        private Nullable<decimal> _TurnOverRatio;

        /// <summary>
        /// Kept as text, not DateTime, so this class does no date parsing or range check. The
        /// string is held exactly as assigned.
        /// </summary>
        private string _InceptionYmdOn;

        private string _Currency_Code;

        private Nullable<int> _MSPrimaryIndex_ID;

        private string _MSPrimaryIndex_Name;

        private string _MSPrimaryIndex_NameEng;

        private string _DistnbutionStatus;

        private string _DividendDistributionFrequency;

        private Nullable<decimal> _ManagementFee;

        private Nullable<int> _ManagementFeeUnit_ID;

        private string _ManagementFeeUnit_Name;

        private string _ManagementFeeUnit_NameEng;

        private Nullable<decimal> _CustodianFee;

        private Nullable<int> _CustodianFeeUnit_ID;

        private string _CustodianFeeUnit_Name;

        private string _CustodianFeeUnit_NameEng;

        private Nullable<decimal> _CustodianMaxFee;

        private Nullable<decimal> _FrontLoadFee;

        private Nullable<int> _FrontLoadFeeUnit_ID;

        private string _FrontLoadFeeUnit_Name;

        private string _FrontLoadFeeUnit_NameEng;

        private Nullable<decimal> _MinInvestment;

        private string _MinInvestmentUnit;

        private string _ExpenseRatioYmdOn;

        private Nullable<decimal> _ExpenseRatio;

        private string _RiskLevel;

        private Nullable<int> _Advisor_CP_ID;

        private Nullable<int> _Agent_CP_ID;

        private Nullable<decimal> _Subsequent_Inv;

        private Nullable<decimal> _SwitchingFee;

        private Nullable<decimal> _DeferLoadFee;

        private byte[] _DelRmk;

        /// <summary>
        /// Apart from the key, this is the only non-nullable value field. A record built in code
        /// and never assigned holds DateTime.MinValue here, and nothing in this class stamps it
        /// automatically.
        /// </summary>
        private DateTime _ModifyDate;

        /// <summary>
        /// Because autoIncrement is false, assign this key before insert. AsyncPoco identifies the
        /// row to update by the primary key value, so changing it on a loaded record points later
        /// updates at a different row.
        /// </summary>
        [AsyncPoco.Column]
        public int 基金_ID
        {
            get
            {
                return this._基金_ID;
            }
            set
            {
                // The value is stored before the column is marked, so any code reacting to
                // MarkColumnModified already sees the new value.
                this._基金_ID = value;
                // The column name is a string literal that nothing ties to the property, so if the
                // property or column is renamed, this literal must change too. The call runs on
                // every set, even when the new value equals the old one. Assigning 5 when the
                // field already holds 5 still marks 基金_ID modified.
                MarkColumnModified("基金_ID");
            }
        }

        /// <summary>
        /// Setting a new array marks IsReady modified, but changing bytes inside the array returned
        /// by the getter does not, because the setter never runs.
        /// </summary>
        [AsyncPoco.Column]
        public byte[] IsReady
        {
            get
            {
                return this._IsReady;
            }
            set
            {
                this._IsReady = value;
                MarkColumnModified("IsReady");
            }
        }

        /// <summary>
        /// FundCode has no MaxLength tag, unlike Name, so this class records no length for it. The
        /// same holds for the other untagged string columns such as Area and ISIN_CODE.
        /// </summary>
        [AsyncPoco.Column]
        public string FundCode
        {
            get
            {
                return this._FundCode;
            }
            set
            {
                this._FundCode = value;
                MarkColumnModified("FundCode");
            }
        }

        /// <summary>
        /// ClassInfo_ID and ClassInfo_Code are separate columns with separate setters, as are
        /// Info_ID and Info_Code below. Setting the ID neither looks up nor changes the code, so a
        /// caller that changes one must set the other to keep them matching.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<int> ClassInfo_ID
        {
            get
            {
                return this._ClassInfo_ID;
            }
            set
            {
                this._ClassInfo_ID = value;
                MarkColumnModified("ClassInfo_ID");
            }
        }

        [AsyncPoco.Column]
        public string ClassInfo_Code
        {
            get
            {
                return this._ClassInfo_Code;
            }
            set
            {
                this._ClassInfo_Code = value;
                MarkColumnModified("ClassInfo_Code");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> Info_ID
        {
            get
            {
                return this._Info_ID;
            }
            set
            {
                this._Info_ID = value;
                MarkColumnModified("Info_ID");
            }
        }

        [AsyncPoco.Column]
        public string Info_Code
        {
            get
            {
                return this._Info_Code;
            }
            set
            {
                this._Info_Code = value;
                MarkColumnModified("Info_Code");
            }
        }

        [AsyncPoco.Column]
        public string Area
        {
            get
            {
                return this._Area;
            }
            set
            {
                this._Area = value;
                MarkColumnModified("Area");
            }
        }

        [AsyncPoco.Column]
        public string ISIN_CODE
        {
            get
            {
                return this._ISIN_CODE;
            }
            set
            {
                this._ISIN_CODE = value;
                MarkColumnModified("ISIN_CODE");
            }
        }

        /// <summary>
        /// The MaxLength value is passed as the string "50", not as a number. This class itself
        /// neither trims nor rejects a longer name.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
                MarkColumnModified("Name");
            }
        }

        /// <summary>
        /// Each localized column pairs a base column with an Eng column, for example Name with
        /// NameEng. The two are stored and marked independently, so setting only Name leaves
        /// NameEng as it was on the object.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string NameEng
        {
            get
            {
                return this._NameEng;
            }
            set
            {
                this._NameEng = value;
                MarkColumnModified("NameEng");
            }
        }

        /// <summary>
        /// CP_ID, CP_Name and CP_NameEng form one group of an ID plus two names. The same grouping
        /// repeats below for CT, RCT, Category, BroadAssetClass, CatePrimaryIndex and
        /// MSPrimaryIndex. The class never derives the names from the ID.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<int> CP_ID
        {
            get
            {
                return this._CP_ID;
            }
            set
            {
                this._CP_ID = value;
                MarkColumnModified("CP_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string CP_Name
        {
            get
            {
                return this._CP_Name;
            }
            set
            {
                this._CP_Name = value;
                MarkColumnModified("CP_Name");
            }
        }

        /// <summary>
        /// The English name is tagged 100 while CP_Name is tagged 50. The two columns in a pair do
        /// not share one length, so check each tag on its own.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string CP_NameEng
        {
            get
            {
                return this._CP_NameEng;
            }
            set
            {
                this._CP_NameEng = value;
                MarkColumnModified("CP_NameEng");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> CT_ID
        {
            get
            {
                return this._CT_ID;
            }
            set
            {
                this._CT_ID = value;
                MarkColumnModified("CT_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string CT_Name
        {
            get
            {
                return this._CT_Name;
            }
            set
            {
                this._CT_Name = value;
                MarkColumnModified("CT_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string CT_NameEng
        {
            get
            {
                return this._CT_NameEng;
            }
            set
            {
                this._CT_NameEng = value;
                MarkColumnModified("CT_NameEng");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> RCT_ID
        {
            get
            {
                return this._RCT_ID;
            }
            set
            {
                this._RCT_ID = value;
                MarkColumnModified("RCT_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string RCT_Name
        {
            get
            {
                return this._RCT_Name;
            }
            set
            {
                this._RCT_Name = value;
                MarkColumnModified("RCT_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string RCT_NameEng
        {
            get
            {
                return this._RCT_NameEng;
            }
            set
            {
                this._RCT_NameEng = value;
                MarkColumnModified("RCT_NameEng");
            }
        }

        [AsyncPoco.Column]
        public string InvestmentStrategy
        {
            get
            {
                return this._InvestmentStrategy;
            }
            set
            {
                this._InvestmentStrategy = value;
                MarkColumnModified("InvestmentStrategy");
            }
        }

        [AsyncPoco.Column]
        public string InvestmentStrategyEng
        {
            get
            {
                return this._InvestmentStrategyEng;
            }
            set
            {
                this._InvestmentStrategyEng = value;
                MarkColumnModified("InvestmentStrategyEng");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> Category_ID
        {
            get
            {
                return this._Category_ID;
            }
            set
            {
                this._Category_ID = value;
                MarkColumnModified("Category_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string Category_Name
        {
            get
            {
                return this._Category_Name;
            }
            set
            {
                this._Category_Name = value;
                MarkColumnModified("Category_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string Category_NameEng
        {
            get
            {
                return this._Category_NameEng;
            }
            set
            {
                this._Category_NameEng = value;
                MarkColumnModified("Category_NameEng");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> BroadAssetClass_ID
        {
            get
            {
                return this._BroadAssetClass_ID;
            }
            set
            {
                this._BroadAssetClass_ID = value;
                MarkColumnModified("BroadAssetClass_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string BroadAssetClass_Name
        {
            get
            {
                return this._BroadAssetClass_Name;
            }
            set
            {
                this._BroadAssetClass_Name = value;
                MarkColumnModified("BroadAssetClass_Name");
            }
        }

        /// <summary>
        /// This English name is tagged 20 while BroadAssetClass_Name is tagged 50, the reverse of
        /// the CP pair, where the English side is longer.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("20")]
        public string BroadAssetClass_NameEng
        {
            get
            {
                return this._BroadAssetClass_NameEng;
            }
            set
            {
                this._BroadAssetClass_NameEng = value;
                MarkColumnModified("BroadAssetClass_NameEng");
            }
        }

        /// <summary>
        /// Benchmark index names are tagged 300, the largest length in this class, for both the
        /// base and the Eng column.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("300")]
        public string PrimaryBenchMarkIndexName
        {
            get
            {
                return this._PrimaryBenchMarkIndexName;
            }
            set
            {
                this._PrimaryBenchMarkIndexName = value;
                MarkColumnModified("PrimaryBenchMarkIndexName");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("300")]
        public string PrimaryBenchMarkIndexNameEng
        {
            get
            {
                return this._PrimaryBenchMarkIndexNameEng;
            }
            set
            {
                this._PrimaryBenchMarkIndexNameEng = value;
                MarkColumnModified("PrimaryBenchMarkIndexNameEng");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> CatePrimaryIndex_ID
        {
            get
            {
                return this._CatePrimaryIndex_ID;
            }
            set
            {
                this._CatePrimaryIndex_ID = value;
                MarkColumnModified("CatePrimaryIndex_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string CatePrimaryIndex_Name
        {
            get
            {
                return this._CatePrimaryIndex_Name;
            }
            set
            {
                this._CatePrimaryIndex_Name = value;
                MarkColumnModified("CatePrimaryIndex_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string CatePrimaryIndex_NameEng
        {
            get
            {
                return this._CatePrimaryIndex_NameEng;
            }
            set
            {
                this._CatePrimaryIndex_NameEng = value;
                MarkColumnModified("CatePrimaryIndex_NameEng");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string Custodian
        {
            get
            {
                return this._Custodian;
            }
            set
            {
                this._Custodian = value;
                MarkColumnModified("Custodian");
            }
        }

        /// <summary>
        /// Decimal columns use Nullable&lt;decimal&gt;, so null and 0 are distinct. A ratio of 0 is
        /// held as 0, while an unset ratio stays null.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<decimal> TurnOverRatio
        {
            get
            {
                return this._TurnOverRatio;
            }
            set
            {
                this._TurnOverRatio = value;
                MarkColumnModified("TurnOverRatio");
            }
        }

        [AsyncPoco.Column]
        public string InceptionYmdOn
        {
            get
            {
                return this._InceptionYmdOn;
            }
            set
            {
                this._InceptionYmdOn = value;
                MarkColumnModified("InceptionYmdOn");
            }
        }

        [AsyncPoco.Column]
        public string Currency_Code
        {
            get
            {
                return this._Currency_Code;
            }
            set
            {
                this._Currency_Code = value;
                MarkColumnModified("Currency_Code");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> MSPrimaryIndex_ID
        {
            get
            {
                return this._MSPrimaryIndex_ID;
            }
            set
            {
                this._MSPrimaryIndex_ID = value;
                MarkColumnModified("MSPrimaryIndex_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string MSPrimaryIndex_Name
        {
            get
            {
                return this._MSPrimaryIndex_Name;
            }
            set
            {
                this._MSPrimaryIndex_Name = value;
                MarkColumnModified("MSPrimaryIndex_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("100")]
        public string MSPrimaryIndex_NameEng
        {
            get
            {
                return this._MSPrimaryIndex_NameEng;
            }
            set
            {
                this._MSPrimaryIndex_NameEng = value;
                MarkColumnModified("MSPrimaryIndex_NameEng");
            }
        }

        /// <summary>
        /// The property name, the field name and the marked column string all use the spelling
        /// "DistnbutionStatus". That string must match the table's column exactly as spelled.
        /// </summary>
        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string DistnbutionStatus
        {
            get
            {
                return this._DistnbutionStatus;
            }
            set
            {
                this._DistnbutionStatus = value;
                MarkColumnModified("DistnbutionStatus");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("20")]
        public string DividendDistributionFrequency
        {
            get
            {
                return this._DividendDistributionFrequency;
            }
            set
            {
                this._DividendDistributionFrequency = value;
                MarkColumnModified("DividendDistributionFrequency");
            }
        }

        /// <summary>
        /// A fee amount and its unit are stored apart. ManagementFee holds the number, and
        /// ManagementFeeUnit_ID with its two name columns holds the unit. The same pattern follows
        /// for CustodianFee and FrontLoadFee, so code reading a fee amount should read its unit
        /// columns too.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<decimal> ManagementFee
        {
            get
            {
                return this._ManagementFee;
            }
            set
            {
                this._ManagementFee = value;
                MarkColumnModified("ManagementFee");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> ManagementFeeUnit_ID
        {
            get
            {
                return this._ManagementFeeUnit_ID;
            }
            set
            {
                this._ManagementFeeUnit_ID = value;
                MarkColumnModified("ManagementFeeUnit_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string ManagementFeeUnit_Name
        {
            get
            {
                return this._ManagementFeeUnit_Name;
            }
            set
            {
                this._ManagementFeeUnit_Name = value;
                MarkColumnModified("ManagementFeeUnit_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string ManagementFeeUnit_NameEng
        {
            get
            {
                return this._ManagementFeeUnit_NameEng;
            }
            set
            {
                this._ManagementFeeUnit_NameEng = value;
                MarkColumnModified("ManagementFeeUnit_NameEng");
            }
        }

        [AsyncPoco.Column]
        public Nullable<decimal> CustodianFee
        {
            get
            {
                return this._CustodianFee;
            }
            set
            {
                this._CustodianFee = value;
                MarkColumnModified("CustodianFee");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> CustodianFeeUnit_ID
        {
            get
            {
                return this._CustodianFeeUnit_ID;
            }
            set
            {
                this._CustodianFeeUnit_ID = value;
                MarkColumnModified("CustodianFeeUnit_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string CustodianFeeUnit_Name
        {
            get
            {
                return this._CustodianFeeUnit_Name;
            }
            set
            {
                this._CustodianFeeUnit_Name = value;
                MarkColumnModified("CustodianFeeUnit_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string CustodianFeeUnit_NameEng
        {
            get
            {
                return this._CustodianFeeUnit_NameEng;
            }
            set
            {
                this._CustodianFeeUnit_NameEng = value;
                MarkColumnModified("CustodianFeeUnit_NameEng");
            }
        }

        /// <summary>
        /// CustodianMaxFee has no unit columns of its own, unlike CustodianFee, and nothing here
        /// links it to CustodianFeeUnit_ID.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<decimal> CustodianMaxFee
        {
            get
            {
                return this._CustodianMaxFee;
            }
            set
            {
                this._CustodianMaxFee = value;
                MarkColumnModified("CustodianMaxFee");
            }
        }

        [AsyncPoco.Column]
        public Nullable<decimal> FrontLoadFee
        {
            get
            {
                return this._FrontLoadFee;
            }
            set
            {
                this._FrontLoadFee = value;
                MarkColumnModified("FrontLoadFee");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> FrontLoadFeeUnit_ID
        {
            get
            {
                return this._FrontLoadFeeUnit_ID;
            }
            set
            {
                this._FrontLoadFeeUnit_ID = value;
                MarkColumnModified("FrontLoadFeeUnit_ID");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string FrontLoadFeeUnit_Name
        {
            get
            {
                return this._FrontLoadFeeUnit_Name;
            }
            set
            {
                this._FrontLoadFeeUnit_Name = value;
                MarkColumnModified("FrontLoadFeeUnit_Name");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("50")]
        public string FrontLoadFeeUnit_NameEng
        {
            get
            {
                return this._FrontLoadFeeUnit_NameEng;
            }
            set
            {
                this._FrontLoadFeeUnit_NameEng = value;
                MarkColumnModified("FrontLoadFeeUnit_NameEng");
            }
        }

        /// <summary>
        /// The unit for MinInvestment is a free-text string tagged 20, not the ID-plus-names group
        /// used for the fees.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<decimal> MinInvestment
        {
            get
            {
                return this._MinInvestment;
            }
            set
            {
                this._MinInvestment = value;
                MarkColumnModified("MinInvestment");
            }
        }

        [AsyncPoco.Column]
        [AsyncPoco.MaxLength("20")]
        public string MinInvestmentUnit
        {
            get
            {
                return this._MinInvestmentUnit;
            }
            set
            {
                this._MinInvestmentUnit = value;
                MarkColumnModified("MinInvestmentUnit");
            }
        }

        /// <summary>
        /// Like InceptionYmdOn, this date-like value is a string. It and ExpenseRatio have separate
        /// setters, so assigning a new ratio leaves this string unchanged.
        /// </summary>
        [AsyncPoco.Column]
        public string ExpenseRatioYmdOn
        {
            get
            {
                return this._ExpenseRatioYmdOn;
            }
            set
            {
                this._ExpenseRatioYmdOn = value;
                MarkColumnModified("ExpenseRatioYmdOn");
            }
        }

        [AsyncPoco.Column]
        public Nullable<decimal> ExpenseRatio
        {
            get
            {
                return this._ExpenseRatio;
            }
            set
            {
                this._ExpenseRatio = value;
                MarkColumnModified("ExpenseRatio");
            }
        }

        [AsyncPoco.Column]
        public string RiskLevel
        {
            get
            {
                return this._RiskLevel;
            }
            set
            {
                this._RiskLevel = value;
                MarkColumnModified("RiskLevel");
            }
        }

        /// <summary>
        /// Advisor_CP_ID and Agent_CP_ID are nullable ints like CP_ID, but no name columns sit
        /// alongside them.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<int> Advisor_CP_ID
        {
            get
            {
                return this._Advisor_CP_ID;
            }
            set
            {
                this._Advisor_CP_ID = value;
                MarkColumnModified("Advisor_CP_ID");
            }
        }

        [AsyncPoco.Column]
        public Nullable<int> Agent_CP_ID
        {
            get
            {
                return this._Agent_CP_ID;
            }
            set
            {
                this._Agent_CP_ID = value;
                MarkColumnModified("Agent_CP_ID");
            }
        }

        [AsyncPoco.Column]
        public Nullable<decimal> Subsequent_Inv
        {
            get
            {
                return this._Subsequent_Inv;
            }
            set
            {
                this._Subsequent_Inv = value;
                MarkColumnModified("Subsequent_Inv");
            }
        }

        /// <summary>
        /// SwitchingFee and DeferLoadFee, like CustodianMaxFee, are bare nullable decimals with no
        /// unit column.
        /// </summary>
        [AsyncPoco.Column]
        public Nullable<decimal> SwitchingFee
        {
            get
            {
                return this._SwitchingFee;
            }
            set
            {
                this._SwitchingFee = value;
                MarkColumnModified("SwitchingFee");
            }
        }

        [AsyncPoco.Column]
        public Nullable<decimal> DeferLoadFee
        {
            get
            {
                return this._DeferLoadFee;
            }
            set
            {
                this._DeferLoadFee = value;
                MarkColumnModified("DeferLoadFee");
            }
        }

        /// <summary>
        /// The same array-reference rule as IsReady applies: only assigning a new array marks
        /// DelRmk modified.
        /// </summary>
        [AsyncPoco.Column]
        public byte[] DelRmk
        {
            get
            {
                return this._DelRmk;
            }
            set
            {
                this._DelRmk = value;
                MarkColumnModified("DelRmk");
            }
        }

        /// <summary>
        /// The setter does not fill in the current time. Callers that want this column to reflect
        /// an edit must assign it themselves, and it is then marked modified like any other column.
        /// </summary>
        [AsyncPoco.Column]
        public DateTime ModifyDate
        {
            get
            {
                return this._ModifyDate;
            }
            set
            {
                this._ModifyDate = value;
                MarkColumnModified("ModifyDate");
            }
        }

        /// <summary>
        /// Buddy class named by the MetadataType attribute. DataAnnotations attributes placed here
        /// on a property with the same name as a record property apply to that record property. It
        /// declares no members, so no extra annotations come from it.
        /// </summary>
        public class Metadata
        {
        }
        
    }
    
}
