using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <inheritdoc cref="SboBOProviderBase{SboSalesOrder}" />
    public abstract class SboSalesOrderProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboSalesOrder<S>, new()
        where S : SboSalesOrderLine, new()
    {
        ///<summary>Constructors the provider protected.</summary>
        protected SboSalesOrderProvider() { }
    }
}
