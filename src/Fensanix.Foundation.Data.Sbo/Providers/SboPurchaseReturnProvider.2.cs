/*
 * Closes the generic purchase-return provider over SboPurchaseReturn and SboPurchaseReturnLine.
 * The second constructor only stores the given SboConnection in Connection.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseReturnProvider : SboPurchaseReturnProvider<SboPurchaseReturn, SboPurchaseReturnLine>
    {
        public SboPurchaseReturnProvider()
		{
		}

        public SboPurchaseReturnProvider(SboConnection conn)
		{
			Connection = conn;
		}
    }
}
