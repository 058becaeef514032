using SHO.Model;
using System.Collections.Generic;
using TN.ComLib;

namespace CMSWEB.Models
{
    public class EshopImportItemsModel : CommonModel
    {
        public EshopImportItemsModel()
        {
            LIST_ESHOP_ITEMS = new List<SHO.Model.ESHOP_ITEMS>();
        }
        public List<SHO.Model.ESHOP_ITEMS> LIST_ESHOP_ITEMS { get; set; }
}
}
