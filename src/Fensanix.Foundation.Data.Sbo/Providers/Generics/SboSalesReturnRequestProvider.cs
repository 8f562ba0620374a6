using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// A typesafe version of SboIReturnRequestDataProvider. This class should be used whenever 
    /// possible, since it will give compile-time checking to the values being passed around.
    /// </summary>
    public abstract class SboSalesReturnRequestProvider<T, S> : SboDocumentProvider<T, S> 
										where T : SboSalesReturnRequest<S>, new()
										where S : SboSalesReturnRequestLine, new()
    {
    }
}
