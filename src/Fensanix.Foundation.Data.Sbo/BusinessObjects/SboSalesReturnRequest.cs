/*
 * Binds the generic sales return request to its line type SboSalesReturnRequestLine and registers
 * SboSalesReturnRequestProvider; it adds no members.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;


namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboBusinessObject(typeof(SboSalesReturnRequestProvider), false)]
    public class SboSalesReturnRequest : SboSalesReturnRequest<SboSalesReturnRequestLine>
    {
    }
}
