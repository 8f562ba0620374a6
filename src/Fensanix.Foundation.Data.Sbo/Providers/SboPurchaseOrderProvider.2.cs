/*
 * Closes the generic purchase order provider over SboPurchaseOrder headers and
 * SboPurchaseOrderLine lines. It adds only a default constructor and one that assigns a given
 * connection.
 */
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Common.Settings;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using Fensanix.Foundation.Utilities.Messages;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseOrderProvider :
        SboPurchaseOrderProvider<SboPurchaseOrder, SboPurchaseOrderLine>
    {
        public SboPurchaseOrderProvider()
            : base()
        { }

        public SboPurchaseOrderProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
    }
}
