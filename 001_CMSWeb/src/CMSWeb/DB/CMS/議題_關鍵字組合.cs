/*
 * Attaches an empty Metadata class via MetadataType, so this entity gains no annotations from it.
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
	public partial class 議題_關鍵字組合 : CMS.Record<議題_關鍵字組合>  
	{
		public class Metadata
		{
		}
	}
}
