/*
 * Closes the generic sales-delivery-note provider over SboSalesDeliveryNote and its line type. The
 * second constructor only stores the given SboConnection in Connection.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<SboSalesDeliveryNote, SboSalesDeliveryNoteLine>
	{
        public SboSalesDeliveryNoteProvider()
		{
		}

        public SboSalesDeliveryNoteProvider(SboConnection conn)
		{
			Connection = conn;
		}
	}
}
