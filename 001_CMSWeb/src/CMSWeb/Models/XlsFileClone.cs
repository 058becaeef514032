/*
 * Copy makes a shallow MemberwiseClone, so referenced objects stay shared with the original.
 */
using FlexCel.Core;
using FlexCel.Render;
using FlexCel.Pdf;
using FlexCel.XlsAdapter;


namespace CMSWEB.Models
{
	public class XlsFileClone : XlsFile
	{
    public XlsFileClone Copy()
    {
        return (XlsFileClone)this.MemberwiseClone();
    }

	}
}
