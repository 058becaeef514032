/*
 * Adds name constants for the table and the key. Because PrimaryKey is built with nameof, renaming
 * the key property changes the constant along with it.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using AsyncPoco;
using AsyncPoco.Attributes.Display;
using AsyncPoco.Attributes.Special;
using Bamboo.BSTL;

namespace CMSWeb.DB.CMS
{
	[MetadataType(typeof(Metadata))]
	public partial class 基金_關鍵字組合 : CMS.Record<基金_關鍵字組合>  
	{
		public const string TableName = "基金_關鍵字組合", PrimaryKey = nameof(基金_關鍵字組合_ID);
		public class Metadata
		{
		}
	}
}
