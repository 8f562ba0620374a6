/*
 * Closes the generic sales-return provider over SboSalesReturn and SboSalesReturnLine. The second
 * constructor only stores the given SboConnection in Connection.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSalesReturnProvider : SboSalesReturnProvider<SboSalesReturn, SboSalesReturnLine>
    {
        public SboSalesReturnProvider()
	    {
	    }

        public SboSalesReturnProvider(SboConnection conn)
	    {
		    Connection = conn;
	    }
    }
}
