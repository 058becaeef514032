-- Schema of the CMS database (SQLite), from the record classes in DB/CMS. start.sh makes
-- App_Data/cms.db from it when the file is absent. The byte[] (SQL Server binary) columns are
-- INTEGER: the AsyncPoco replacement stores a short binary value as the number it stands for.
CREATE TABLE [User] (
  [User_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Account] TEXT,
  [Password] TEXT,
  [Name] TEXT,
  [role_ID] INTEGER,
  [Online] INTEGER,
  [ModifyUser] TEXT,
  [ModifyTime] DATETIME
);
CREATE TABLE [基金] (
  [基金_ID] INTEGER PRIMARY KEY,
  [IsReady] INTEGER,
  [FundCode] TEXT,
  [ClassInfo_ID] INTEGER,
  [ClassInfo_Code] TEXT,
  [Info_ID] INTEGER,
  [Info_Code] TEXT,
  [Area] TEXT,
  [ISIN_CODE] TEXT,
  [Name] TEXT,
  [NameEng] TEXT,
  [CP_ID] INTEGER,
  [CP_Name] TEXT,
  [CP_NameEng] TEXT,
  [CT_ID] INTEGER,
  [CT_Name] TEXT,
  [CT_NameEng] TEXT,
  [RCT_ID] INTEGER,
  [RCT_Name] TEXT,
  [RCT_NameEng] TEXT,
  [InvestmentStrategy] TEXT,
  [InvestmentStrategyEng] TEXT,
  [Category_ID] INTEGER,
  [Category_Name] TEXT,
  [Category_NameEng] TEXT,
  [BroadAssetClass_ID] INTEGER,
  [BroadAssetClass_Name] TEXT,
  [BroadAssetClass_NameEng] TEXT,
  [PrimaryBenchMarkIndexName] TEXT,
  [PrimaryBenchMarkIndexNameEng] TEXT,
  [CatePrimaryIndex_ID] INTEGER,
  [CatePrimaryIndex_Name] TEXT,
  [CatePrimaryIndex_NameEng] TEXT,
  [Custodian] TEXT,
  [TurnOverRatio] NUMERIC,
  [InceptionYmdOn] TEXT,
  [Currency_Code] TEXT,
  [MSPrimaryIndex_ID] INTEGER,
  [MSPrimaryIndex_Name] TEXT,
  [MSPrimaryIndex_NameEng] TEXT,
  [DistnbutionStatus] TEXT,
  [DividendDistributionFrequency] TEXT,
  [ManagementFee] NUMERIC,
  [ManagementFeeUnit_ID] INTEGER,
  [ManagementFeeUnit_Name] TEXT,
  [ManagementFeeUnit_NameEng] TEXT,
  [CustodianFee] NUMERIC,
  [CustodianFeeUnit_ID] INTEGER,
  [CustodianFeeUnit_Name] TEXT,
  [CustodianFeeUnit_NameEng] TEXT,
  [CustodianMaxFee] NUMERIC,
  [FrontLoadFee] NUMERIC,
  [FrontLoadFeeUnit_ID] INTEGER,
  [FrontLoadFeeUnit_Name] TEXT,
  [FrontLoadFeeUnit_NameEng] TEXT,
  [MinInvestment] NUMERIC,
  [MinInvestmentUnit] TEXT,
  [ExpenseRatioYmdOn] TEXT,
  [ExpenseRatio] NUMERIC,
  [RiskLevel] TEXT,
  [Advisor_CP_ID] INTEGER,
  [Agent_CP_ID] INTEGER,
  [Subsequent_Inv] NUMERIC,
  [SwitchingFee] NUMERIC,
  [DeferLoadFee] NUMERIC,
  [DelRmk] INTEGER,
  [ModifyDate] DATETIME
);
CREATE TABLE [基金_基金組合] (
  [基金_基金組合_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別_ID] INTEGER,
  [基金_ID] INTEGER,
  [FUNDCODE] TEXT,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [基金_關鍵字組合] (
  [基金_關鍵字組合_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別_ID] INTEGER,
  [關鍵字_ID] INTEGER,
  [關鍵字詞] TEXT,
  [權重] INTEGER,
  [有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [帳號] (
  [帳號_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [帳號] TEXT,
  [密碼] TEXT,
  [姓名] TEXT,
  [角色權限_ID] INTEGER,
  [有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [版位] (
  [版位_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [版位代碼] TEXT,
  [內容描述] TEXT,
  [版位尺寸] TEXT,
  [格式型態] INTEGER,
  [輪撥方式] INTEGER,
  [版位有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [版位配置] (
  [版位配置_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [版位_ID] INTEGER,
  [素材_ID] INTEGER
);
CREATE TABLE [研報] (
  [研報_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [研報標題] TEXT,
  [研報摘要] TEXT,
  [提供單位] TEXT,
  [實體檔案] TEXT,
  [開始日期] DATETIME,
  [結束日期] DATETIME,
  [曝光點閱數] INTEGER,
  [實際點閱數] INTEGER,
  [有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [研報_基金組合] (
  [研報_基金組合_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別_ID] INTEGER,
  [FUNDCODE] TEXT,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [研報_關鍵字組合] (
  [研報_關鍵字組合_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別_ID] INTEGER,
  [關鍵字_ID] INTEGER,
  [關鍵字詞] TEXT,
  [權重] INTEGER,
  [有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [素材] (
  [素材_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [素材代碼] TEXT,
  [版位區塊] TEXT,
  [素材標題] TEXT,
  [素材摘要] TEXT,
  [素材尺寸_寬] INTEGER,
  [素材尺寸_高] INTEGER,
  [到達網址] TEXT,
  [替代文字] TEXT,
  [圖片path] TEXT,
  [HTML5碼] TEXT,
  [目標視窗] INTEGER,
  [放送開始時間] DATETIME,
  [放送結束時間] DATETIME,
  [關鍵字組合] TEXT,
  [曝光率權重] INTEGER,
  [素材有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [組別] (
  [組別_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別類別_ID] INTEGER,
  [組別名稱] TEXT,
  [組別內容描述] TEXT,
  [關鍵字_ID] TEXT,
  [基金_ID] TEXT,
  [組別有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [議題] (
  [議題_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [大標] TEXT,
  [小標] TEXT,
  [摘要] TEXT,
  [圖檔] TEXT,
  [內文] TEXT,
  [開始日期] DATETIME,
  [結束日期] DATETIME,
  [曝光率權重] INTEGER,
  [有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [議題_基金組合] (
  [議題_基金組合_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別_ID] INTEGER,
  [FUNDCODE] TEXT,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [議題_關鍵字組合] (
  [議題_關鍵字組合_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [組別_ID] INTEGER,
  [關鍵字_ID] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [關鍵字] (
  [關鍵字_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [關鍵字群組_ID] INTEGER,
  [關鍵字詞] TEXT,
  [內容描述] TEXT,
  [有效碼] INTEGER,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
CREATE TABLE [關鍵字群組] (
  [關鍵字群組_ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [名稱] TEXT,
  [最後修改資料帳戶] TEXT,
  [最後修改資料時間] DATETIME
);
