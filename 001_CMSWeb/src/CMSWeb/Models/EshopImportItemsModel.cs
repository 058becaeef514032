/*
 * View model holding shop items for import; the constructor starts the list empty rather than
 * null.
 */
using SHO.Model;
using System.Collections.Generic;
using TN.ComLib;

namespace CMSWEB.Models
{
    public class EshopImportItemsModel : CommonModel
    {
        public EshopImportItemsModel()
        {
            LIST_ESHOP_ITEMS = new List<ESHOP_ITEMS>();
        }
        public List<ESHOP_ITEMS> LIST_ESHOP_ITEMS { get; set; }
}
}
