using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views {
  /// <summary>
  /// This view contains the information for Move Orders which will be closed to complete the Replenishments.
  /// Have a look at TordeniaPLReplenishmentCloseMoveOrdersDefinition for more information
  /// </summary>
  public class TordeniaPLReplenishmentCloseMoveOrdersView : SboRecordsetWrapper {
    #region Properties

    /// <summary>
    /// Read from the recordset column "DocEntry"; the column names in these views must match the
    /// ones the query for this view returns.
    /// </summary>
    public int DocEntry {
      get { return GetTypedValue<int>("DocEntry"); }
    }

    #endregion Properties
  }
}
