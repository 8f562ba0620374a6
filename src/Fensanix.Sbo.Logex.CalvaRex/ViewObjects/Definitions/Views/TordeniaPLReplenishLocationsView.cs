/*
 * Wraps a recordset row of location replenishment data and exposes each column as a typed
 * read-only property. Some property names differ from their columns: Location reads StorLocCode
 * and Quantity reads QtyOnStorLoc.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views {
  /// <summary>
  /// This view contains the information about Location replenishment.
  /// Have a look at TordeniaPLReplenishLocationsDefinition for more information
  /// </summary>
  public class TordeniaPLReplenishLocationsView : SboRecordsetWrapper {
    #region Properties

    public string ItemCode {
      get { return GetTypedValue<string>("ItemCode"); }
    }

    public string Location {
      get { return GetTypedValue<string>("StorLocCode"); }
    }

    public double MinQuantity {
      get { return GetTypedValue<double>("MinNumberOfItems"); }
    }

    public double ReplenishQuantity {
      get { return GetTypedValue<double>("ReplenishQty"); }
    }

    /// <summary>
    /// Stock now on the location, kept separate from QuantityOnMoveOrders, which reads
    /// QtyOnMovOrder.
    /// </summary>
    public double Quantity {
      get { return GetTypedValue<double>("QtyOnStorLoc"); }
    }

    public double QuantityOnMoveOrders {
      get { return GetTypedValue<double>("QtyOnMovOrder"); }
    }

    #endregion Properties
  }
}
