/*
 * Binds the generic stock transfer request to SboStockTransferRequestLine and
 * SboStockTransferRequestProvider. Its only member is a constructor that passes the IStockTransfer
 * object and the new-document flag to the generic base.
 */
using System;

using SAPbobsCOM;

using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboBusinessObject(typeof(SboStockTransferRequestProvider), false)]
    public class SboStockTransferRequest : SboStockTransferRequest<SboStockTransferRequestLine>
    {
        [CLSCompliant(false)]
        protected internal SboStockTransferRequest(IStockTransfer doc, bool isNewDocument)
            : base(doc, isNewDocument)
        { }
    }
}
