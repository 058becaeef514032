// Replacement for SHO.Model (QualeRix e-shop module): the item record, named by the item import
// model as the type of its list.
namespace SHO.Model
{
	/// <summary>An e-shop item.</summary>
	public class ESHOP_ITEMS
	{
	}
}
