using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;



#pragma warning disable 1591

[GeneratedCode("T4MVC", "2.0")]
[DebuggerNonUserCode]
public static class MVC {
    public static T4MVC.HomeController Home = new T4MVC.HomeController();
    public static T4MVC.SharedController Shared = new T4MVC.SharedController();
}
namespace T4MVC {
    public class HomeController
    {
    
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ViewsClass Views { get { return s_views; } }
        static readonly ViewsClass s_views = new ViewsClass();
        
            [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
            public class ViewsClass
            {
                static readonly _ViewNamesClass s_ViewNames = new _ViewNamesClass();
                public _ViewNamesClass ViewNames { get { return s_ViewNames; } }
                public readonly string Attachment_Upload = "~/Views/Home/Attachment_Upload.cshtml";
                public readonly string Index = "~/Views/Home/Index.cshtml";
                public readonly string TableLayout = "~/Views/Home/TableLayout.cshtml";
                public readonly string 基金_ItemAdd = "~/Views/Home/基金_ItemAdd.cshtml";
                public readonly string 基金_ItemUpdate = "~/Views/Home/基金_ItemUpdate.cshtml";
                public readonly string 基金_Table = "~/Views/Home/基金_Table.cshtml";
                public readonly string 基金_TableSearch = "~/Views/Home/基金_TableSearch.cshtml";
                public readonly string 基金_TableSemi = "~/Views/Home/基金_TableSemi.cshtml";
                public readonly string 基金_基金組合_ItemAdd = "~/Views/Home/基金_基金組合_ItemAdd.cshtml";
                public readonly string 基金_基金組合_ItemUpdate = "~/Views/Home/基金_基金組合_ItemUpdate.cshtml";
                public readonly string 基金_基金組合_Table = "~/Views/Home/基金_基金組合_Table.cshtml";
                public readonly string 基金_基金組合_TableSearch = "~/Views/Home/基金_基金組合_TableSearch.cshtml";
                public readonly string 基金_基金組合_TableSemi = "~/Views/Home/基金_基金組合_TableSemi.cshtml";
                public readonly string 基金_關鍵字組合_ItemAdd = "~/Views/Home/基金_關鍵字組合_ItemAdd.cshtml";
                public readonly string 基金_關鍵字組合_ItemUpdate = "~/Views/Home/基金_關鍵字組合_ItemUpdate.cshtml";
                public readonly string 基金_關鍵字組合_Table = "~/Views/Home/基金_關鍵字組合_Table.cshtml";
                public readonly string 基金_關鍵字組合_TableSearch = "~/Views/Home/基金_關鍵字組合_TableSearch.cshtml";
                public readonly string 基金_關鍵字組合_TableSemi = "~/Views/Home/基金_關鍵字組合_TableSemi.cshtml";
                public readonly string 基金組合_ItemAdd = "~/Views/Home/基金組合_ItemAdd.cshtml";
                public readonly string 基金組合_ItemUpdate = "~/Views/Home/基金組合_ItemUpdate.cshtml";
                public readonly string 基金組合_Table = "~/Views/Home/基金組合_Table.cshtml";
                public readonly string 基金組合_Table_OW = "~/Views/Home/基金組合_Table_OW.cshtml";
                public readonly string 基金組合_TableSearch = "~/Views/Home/基金組合_TableSearch.cshtml";
                public readonly string 基金組合_TableSemi = "~/Views/Home/基金組合_TableSemi.cshtml";
                public readonly string 版位_ItemAdd = "~/Views/Home/版位_ItemAdd.cshtml";
                public readonly string 版位_ItemUpdate = "~/Views/Home/版位_ItemUpdate.cshtml";
                public readonly string 版位_Table = "~/Views/Home/版位_Table.cshtml";
                public readonly string 版位_TableSearch = "~/Views/Home/版位_TableSearch.cshtml";
                public readonly string 版位_TableSemi = "~/Views/Home/版位_TableSemi.cshtml";
                public readonly string 版位配置_ItemAdd = "~/Views/Home/版位配置_ItemAdd.cshtml";
                public readonly string 版位配置_ItemUpdate = "~/Views/Home/版位配置_ItemUpdate.cshtml";
                public readonly string 版位配置_Table = "~/Views/Home/版位配置_Table.cshtml";
                public readonly string 版位配置_TableSearch = "~/Views/Home/版位配置_TableSearch.cshtml";
                public readonly string 版位配置_TableSemi = "~/Views/Home/版位配置_TableSemi.cshtml";
                public readonly string 研報_ItemAdd = "~/Views/Home/研報_ItemAdd.cshtml";
                public readonly string 研報_ItemUpdate = "~/Views/Home/研報_ItemUpdate.cshtml";
                public readonly string 研報_Table = "~/Views/Home/研報_Table.cshtml";
                public readonly string 研報_TableSearch = "~/Views/Home/研報_TableSearch.cshtml";
                public readonly string 研報_TableSemi = "~/Views/Home/研報_TableSemi.cshtml";
                public readonly string 研報_基金組合_ItemAdd = "~/Views/Home/研報_基金組合_ItemAdd.cshtml";
                public readonly string 研報_基金組合_ItemUpdate = "~/Views/Home/研報_基金組合_ItemUpdate.cshtml";
                public readonly string 研報_基金組合_Table = "~/Views/Home/研報_基金組合_Table.cshtml";
                public readonly string 研報_基金組合_TableSearch = "~/Views/Home/研報_基金組合_TableSearch.cshtml";
                public readonly string 研報_基金組合_TableSemi = "~/Views/Home/研報_基金組合_TableSemi.cshtml";
                public readonly string 研報_關鍵字組合_ItemAdd = "~/Views/Home/研報_關鍵字組合_ItemAdd.cshtml";
                public readonly string 研報_關鍵字組合_ItemUpdate = "~/Views/Home/研報_關鍵字組合_ItemUpdate.cshtml";
                public readonly string 研報_關鍵字組合_Table = "~/Views/Home/研報_關鍵字組合_Table.cshtml";
                public readonly string 研報_關鍵字組合_TableSearch = "~/Views/Home/研報_關鍵字組合_TableSearch.cshtml";
                public readonly string 研報_關鍵字組合_TableSemi = "~/Views/Home/研報_關鍵字組合_TableSemi.cshtml";
                public readonly string 素材_ItemAdd = "~/Views/Home/素材_ItemAdd.cshtml";
                public readonly string 素材_ItemUpdate = "~/Views/Home/素材_ItemUpdate.cshtml";
                public readonly string 素材_Table = "~/Views/Home/素材_Table.cshtml";
                public readonly string 素材_TableSearch = "~/Views/Home/素材_TableSearch.cshtml";
                public readonly string 素材_TableSemi = "~/Views/Home/素材_TableSemi.cshtml";
                public readonly string 組別_ItemAdd = "~/Views/Home/組別_ItemAdd.cshtml";
                public readonly string 組別_ItemUpdate = "~/Views/Home/組別_ItemUpdate.cshtml";
                public readonly string 組別_Table = "~/Views/Home/組別_Table.cshtml";
                public readonly string 組別_Table_OW = "~/Views/Home/組別_Table_OW.cshtml";
                public readonly string 組別_TableSearch = "~/Views/Home/組別_TableSearch.cshtml";
                public readonly string 組別_TableSemi = "~/Views/Home/組別_TableSemi.cshtml";
                public readonly string 議題_ItemAdd = "~/Views/Home/議題_ItemAdd.cshtml";
                public readonly string 議題_ItemUpdate = "~/Views/Home/議題_ItemUpdate.cshtml";
                public readonly string 議題_Table = "~/Views/Home/議題_Table.cshtml";
                public readonly string 議題_TableSearch = "~/Views/Home/議題_TableSearch.cshtml";
                public readonly string 議題_TableSemi = "~/Views/Home/議題_TableSemi.cshtml";
                public readonly string 議題_基金組合_ItemAdd = "~/Views/Home/議題_基金組合_ItemAdd.cshtml";
                public readonly string 議題_基金組合_ItemUpdate = "~/Views/Home/議題_基金組合_ItemUpdate.cshtml";
                public readonly string 議題_基金組合_Table = "~/Views/Home/議題_基金組合_Table.cshtml";
                public readonly string 議題_基金組合_TableSearch = "~/Views/Home/議題_基金組合_TableSearch.cshtml";
                public readonly string 議題_基金組合_TableSemi = "~/Views/Home/議題_基金組合_TableSemi.cshtml";
                public readonly string 議題_關鍵字組合_ItemAdd = "~/Views/Home/議題_關鍵字組合_ItemAdd.cshtml";
                public readonly string 議題_關鍵字組合_ItemUpdate = "~/Views/Home/議題_關鍵字組合_ItemUpdate.cshtml";
                public readonly string 議題_關鍵字組合_Table = "~/Views/Home/議題_關鍵字組合_Table.cshtml";
                public readonly string 議題_關鍵字組合_TableSearch = "~/Views/Home/議題_關鍵字組合_TableSearch.cshtml";
                public readonly string 議題_關鍵字組合_TableSemi = "~/Views/Home/議題_關鍵字組合_TableSemi.cshtml";
                public readonly string 關鍵字_ItemAdd = "~/Views/Home/關鍵字_ItemAdd.cshtml";
                public readonly string 關鍵字_ItemUpdate = "~/Views/Home/關鍵字_ItemUpdate.cshtml";
                public readonly string 關鍵字_Table = "~/Views/Home/關鍵字_Table.cshtml";
                public readonly string 關鍵字_TableSearch = "~/Views/Home/關鍵字_TableSearch.cshtml";
                public readonly string 關鍵字_TableSemi = "~/Views/Home/關鍵字_TableSemi.cshtml";
                public readonly string 關鍵字群組_ItemAdd = "~/Views/Home/關鍵字群組_ItemAdd.cshtml";
                public readonly string 關鍵字群組_ItemUpdate = "~/Views/Home/關鍵字群組_ItemUpdate.cshtml";
                public readonly string 關鍵字群組_Table = "~/Views/Home/關鍵字群組_Table.cshtml";
                public readonly string 關鍵字群組_TableSearch = "~/Views/Home/關鍵字群組_TableSearch.cshtml";
                public readonly string 關鍵字群組_TableSemi = "~/Views/Home/關鍵字群組_TableSemi.cshtml";
                
                static readonly _TemplateClass s_Template = new _TemplateClass();
                public _TemplateClass Template { get { return s_Template; } }
                public class _ViewNamesClass{
                    public readonly string Attachment_Upload = "Attachment_Upload";
                    public readonly string Index = "Index";
                    public readonly string TableLayout = "TableLayout";
                    public readonly string 基金_ItemAdd = "基金_ItemAdd";
                    public readonly string 基金_ItemUpdate = "基金_ItemUpdate";
                    public readonly string 基金_Table = "基金_Table";
                    public readonly string 基金_TableSearch = "基金_TableSearch";
                    public readonly string 基金_TableSemi = "基金_TableSemi";
                    public readonly string 基金_基金組合_ItemAdd = "基金_基金組合_ItemAdd";
                    public readonly string 基金_基金組合_ItemUpdate = "基金_基金組合_ItemUpdate";
                    public readonly string 基金_基金組合_Table = "基金_基金組合_Table";
                    public readonly string 基金_基金組合_TableSearch = "基金_基金組合_TableSearch";
                    public readonly string 基金_基金組合_TableSemi = "基金_基金組合_TableSemi";
                    public readonly string 基金_關鍵字組合_ItemAdd = "基金_關鍵字組合_ItemAdd";
                    public readonly string 基金_關鍵字組合_ItemUpdate = "基金_關鍵字組合_ItemUpdate";
                    public readonly string 基金_關鍵字組合_Table = "基金_關鍵字組合_Table";
                    public readonly string 基金_關鍵字組合_TableSearch = "基金_關鍵字組合_TableSearch";
                    public readonly string 基金_關鍵字組合_TableSemi = "基金_關鍵字組合_TableSemi";
                    public readonly string 基金組合_ItemAdd = "基金組合_ItemAdd";
                    public readonly string 基金組合_ItemUpdate = "基金組合_ItemUpdate";
                    public readonly string 基金組合_Table = "基金組合_Table";
                    public readonly string 基金組合_Table_OW = "基金組合_Table_OW";
                    public readonly string 基金組合_TableSearch = "基金組合_TableSearch";
                    public readonly string 基金組合_TableSemi = "基金組合_TableSemi";
                    public readonly string 版位_ItemAdd = "版位_ItemAdd";
                    public readonly string 版位_ItemUpdate = "版位_ItemUpdate";
                    public readonly string 版位_Table = "版位_Table";
                    public readonly string 版位_TableSearch = "版位_TableSearch";
                    public readonly string 版位_TableSemi = "版位_TableSemi";
                    public readonly string 版位配置_ItemAdd = "版位配置_ItemAdd";
                    public readonly string 版位配置_ItemUpdate = "版位配置_ItemUpdate";
                    public readonly string 版位配置_Table = "版位配置_Table";
                    public readonly string 版位配置_TableSearch = "版位配置_TableSearch";
                    public readonly string 版位配置_TableSemi = "版位配置_TableSemi";
                    public readonly string 研報_ItemAdd = "研報_ItemAdd";
                    public readonly string 研報_ItemUpdate = "研報_ItemUpdate";
                    public readonly string 研報_Table = "研報_Table";
                    public readonly string 研報_TableSearch = "研報_TableSearch";
                    public readonly string 研報_TableSemi = "研報_TableSemi";
                    public readonly string 研報_基金組合_ItemAdd = "研報_基金組合_ItemAdd";
                    public readonly string 研報_基金組合_ItemUpdate = "研報_基金組合_ItemUpdate";
                    public readonly string 研報_基金組合_Table = "研報_基金組合_Table";
                    public readonly string 研報_基金組合_TableSearch = "研報_基金組合_TableSearch";
                    public readonly string 研報_基金組合_TableSemi = "研報_基金組合_TableSemi";
                    public readonly string 研報_關鍵字組合_ItemAdd = "研報_關鍵字組合_ItemAdd";
                    public readonly string 研報_關鍵字組合_ItemUpdate = "研報_關鍵字組合_ItemUpdate";
                    public readonly string 研報_關鍵字組合_Table = "研報_關鍵字組合_Table";
                    public readonly string 研報_關鍵字組合_TableSearch = "研報_關鍵字組合_TableSearch";
                    public readonly string 研報_關鍵字組合_TableSemi = "研報_關鍵字組合_TableSemi";
                    public readonly string 素材_ItemAdd = "素材_ItemAdd";
                    public readonly string 素材_ItemUpdate = "素材_ItemUpdate";
                    public readonly string 素材_Table = "素材_Table";
                    public readonly string 素材_TableSearch = "素材_TableSearch";
                    public readonly string 素材_TableSemi = "素材_TableSemi";
                    public readonly string 組別_ItemAdd = "組別_ItemAdd";
                    public readonly string 組別_ItemUpdate = "組別_ItemUpdate";
                    public readonly string 組別_Table = "組別_Table";
                    public readonly string 組別_Table_OW = "組別_Table_OW";
                    public readonly string 組別_TableSearch = "組別_TableSearch";
                    public readonly string 組別_TableSemi = "組別_TableSemi";
                    public readonly string 議題_ItemAdd = "議題_ItemAdd";
                    public readonly string 議題_ItemUpdate = "議題_ItemUpdate";
                    public readonly string 議題_Table = "議題_Table";
                    public readonly string 議題_TableSearch = "議題_TableSearch";
                    public readonly string 議題_TableSemi = "議題_TableSemi";
                    public readonly string 議題_基金組合_ItemAdd = "議題_基金組合_ItemAdd";
                    public readonly string 議題_基金組合_ItemUpdate = "議題_基金組合_ItemUpdate";
                    public readonly string 議題_基金組合_Table = "議題_基金組合_Table";
                    public readonly string 議題_基金組合_TableSearch = "議題_基金組合_TableSearch";
                    public readonly string 議題_基金組合_TableSemi = "議題_基金組合_TableSemi";
                    public readonly string 議題_關鍵字組合_ItemAdd = "議題_關鍵字組合_ItemAdd";
                    public readonly string 議題_關鍵字組合_ItemUpdate = "議題_關鍵字組合_ItemUpdate";
                    public readonly string 議題_關鍵字組合_Table = "議題_關鍵字組合_Table";
                    public readonly string 議題_關鍵字組合_TableSearch = "議題_關鍵字組合_TableSearch";
                    public readonly string 議題_關鍵字組合_TableSemi = "議題_關鍵字組合_TableSemi";
                    public readonly string 關鍵字_ItemAdd = "關鍵字_ItemAdd";
                    public readonly string 關鍵字_ItemUpdate = "關鍵字_ItemUpdate";
                    public readonly string 關鍵字_Table = "關鍵字_Table";
                    public readonly string 關鍵字_TableSearch = "關鍵字_TableSearch";
                    public readonly string 關鍵字_TableSemi = "關鍵字_TableSemi";
                    public readonly string 關鍵字群組_ItemAdd = "關鍵字群組_ItemAdd";
                    public readonly string 關鍵字群組_ItemUpdate = "關鍵字群組_ItemUpdate";
                    public readonly string 關鍵字群組_Table = "關鍵字群組_Table";
                    public readonly string 關鍵字群組_TableSearch = "關鍵字群組_TableSearch";
                    public readonly string 關鍵字群組_TableSemi = "關鍵字群組_TableSemi";
                }
                        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
                        public class _TemplateClass {
                            static readonly _ViewNamesClass s_ViewNames = new _ViewNamesClass();
                            public _ViewNamesClass ViewNames { get { return s_ViewNames; } }
                            public readonly string ItemAdd = "~/Views/Home/Template/ItemAdd.cshtml";
                            public readonly string ItemUpdate = "~/Views/Home/Template/ItemUpdate.cshtml";
                            public readonly string Table = "~/Views/Home/Template/Table.cshtml";
                            public readonly string TableSearch = "~/Views/Home/Template/TableSearch.cshtml";
                            public readonly string TableSemi = "~/Views/Home/Template/TableSemi.cshtml";
                            public class _ViewNamesClass{
                                public readonly string ItemAdd = "ItemAdd";
                                public readonly string ItemUpdate = "ItemUpdate";
                                public readonly string Table = "Table";
                                public readonly string TableSearch = "TableSearch";
                                public readonly string TableSemi = "TableSemi";
                            }
                        };
            }
    }

    public class SharedController
    {
    
        [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
        public ViewsClass Views { get { return s_views; } }
        static readonly ViewsClass s_views = new ViewsClass();
        
            [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
            public class ViewsClass
            {
                static readonly _ViewNamesClass s_ViewNames = new _ViewNamesClass();
                public _ViewNamesClass ViewNames { get { return s_ViewNames; } }
                public readonly string _Layout = "~/Views/Shared/_Layout.cshtml";
                public readonly string Error = "~/Views/Shared/Error.cshtml";
                public class _ViewNamesClass{
                    public readonly string _Layout = "_Layout";
                    public readonly string Error = "Error";
                }
            }
    }

    [GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
    public class Dummy {
        Dummy() {}
        public static Dummy Instance = new Dummy();
    }
}



#pragma warning restore 1591
[GeneratedCode("T4MVC", "2.0"), DebuggerNonUserCode]
internal static class T4MVCHelpers
{
    // You can change the ProcessVirtualPath method to modify the path that gets returned to the client.
    private static string ProcessVirtualPathDefault(string virtualPath)
    {
        // The path that comes in starts with ~/, e.g. ~/Areas/Admin/Scripts/MVC.Admin-Notifications.js
        var path = VirtualPathUtility.ToAbsolute(virtualPath);

        return path;
    }
    public static bool IsProduction() { return HttpContext.Current != null && !HttpContext.Current.IsDebuggingEnabled; }
    public static Func<string, string> ProcessVirtualPath = ProcessVirtualPathDefault;
    public static Func<string, string> TimestampString = T4Extensions.TimestampString;
}

namespace CMSWeb
{
    public class BundleConfig
    {
        // For more information on bundling, visit http://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            
        }
    }
}
