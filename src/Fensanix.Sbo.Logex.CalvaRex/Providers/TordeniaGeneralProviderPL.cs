/*
 * Holds CalvaRex-specific queries on a Tordenia connection, and the only member with logic is a
 * static helper that derives an item's box quantity.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.CalvaRex.Providers {

  /// <summary>
  /// Class containing several queries which were designed for the CalvaRex usecase.
  /// </summary>
  public class TordeniaGeneralProviderPL : SboProvider {
    private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public TordeniaGeneralProviderPL() {
    }

    public TordeniaGeneralProviderPL(TordeniaDbConnection conn) {
      Connection = conn;
    }

    /// <summary>
    /// Takes the quantity of the first packaging type in the list, so types with quantities 12 and
    /// 48 give 12, and an empty list gives null.
    /// </summary>
    public static double? GetBoxQuantity(TordeniaItemInfo itemInfo) {
      double? piecesInBox = null;
      if (itemInfo.ListOfPackagingTypes.Count > 0) {
        piecesInBox = itemInfo.ListOfPackagingTypes[0].Quantity;
      }

      return piecesInBox;
    }
  }
}
