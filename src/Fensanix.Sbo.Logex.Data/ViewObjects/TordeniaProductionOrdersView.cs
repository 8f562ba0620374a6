/*
 * Declares a recordset wrapper for production orders with no typed columns of its own, so callers
 * read rows through the base class.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Production orders.
    /// </summary>
    public class TordeniaProductionOrdersView : SboRecordsetWrapper
    {
        public TordeniaProductionOrdersView() : base()
        {
        }
    }
}
