#region UsedNamespaces

using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboSalesReturnRequest BO.
    /// </summary>
    public class SboSalesReturnRequestProvider : Generics.SboSalesReturnRequestProvider<SboSalesReturnRequest, SboSalesReturnRequestLine>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboSalesReturnRequestProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">XS database connection to database with SboSalesReturnRequest object.</param>
        public SboSalesReturnRequestProvider(TordeniaDbConnection conn)
        {
            // Binds the generic return request provider to its header and line types. All
            // behaviour is inherited, and this constructor only stores the connection.
            this.Connection = conn;
        }
        #endregion
    }
}
