/*
 * Declares nothing; its IDs are the constants inherited from SboSalesPurchaseGuiIds, reachable
 * through this class name.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.SboGuiIds {
	public class SboPurchaseGuiIds : SboSalesPurchaseGuiIds {		
	}
}
