/*
 * Binds the generic document provider to sales orders and their lines; all behaviour is inherited
 * from SboDocumentProvider.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboSalesOrderProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboSalesOrder<S>, new()
        where S : SboSalesOrderLine, new()
    {
        protected SboSalesOrderProvider()
        {
        }
    }
}
