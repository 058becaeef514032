/*
 * Links an empty Metadata class via MetadataType, so it adds no annotations to 帳號.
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
	public partial class 帳號 : CMS.Record<帳號>  
	{
		public class Metadata
		{
		}
	}
}
