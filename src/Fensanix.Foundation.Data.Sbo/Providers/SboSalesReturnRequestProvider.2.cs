using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// The <b>SboSalesReturnRequestProvider</b> is the repository handler implementation for the SAP Sales Return Request Document <see cref="SboSalesReturnRequest"/>.
    /// </summary>
    public class SboSalesReturnRequestProvider : Generics.SboSalesReturnRequestProvider<SboSalesReturnRequest, SboSalesReturnRequestLine>
    {
        /// <summary>
        /// Populates a new instance of the <b>SboSalesReturnRequestProvider</b> class with an empty <b>Connection</b> object.
        /// </summary>
        public SboSalesReturnRequestProvider() : base() { }

        /// <summary>
        /// Populates a new instance of the <b>SboSalesReturnRequestProvider</b> class with the <paramref name="conn"/> as cache's connection object.
        /// </summary>
        /// <param name="conn"></param>
        public SboSalesReturnRequestProvider(TordeniaDbConnection conn) : base()
        {
            // The connection is only assigned here. The parameterless constructor leaves
            // Connection unset, so it must be set before use.
            Connection = conn;
        }
    }
}
