/*
 * Binds the generic production order base to SboProductionOrderLine as its line type and links the
 * class to SboProductionOrderProvider through its attribute.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Production Order entity.
  /// </summary>
  [SboBusinessObject(typeof(SboProductionOrderProvider))]
  public class SboProductionOrder : SboProductionOrder<SboProductionOrderLine>
  {
    /// <summary>
    /// Only code in this assembly or a subclass can construct it; the DI API object and new-order
    /// flag pass unchanged to the base.
    /// </summary>
    [CLSCompliant(false)]
    protected internal SboProductionOrder(IProductionOrders productionOrder, bool isNewProductionOrder)
      : base(productionOrder, isNewProductionOrder)
    {

    }
  }
}
