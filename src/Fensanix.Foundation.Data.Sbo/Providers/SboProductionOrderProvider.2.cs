/*
 * Binds the generic SAPbobsCOM production-order provider to SboProductionOrder and
 * SboProductionOrderLine. Each IProductionOrders object it reads is wrapped in an
 * SboProductionOrder business object.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class SboProductionOrderProvider : Generics.SboProductionOrderProvider<SboProductionOrder, SboProductionOrderLine>
	{
        public SboProductionOrderProvider()
		{
		}

		public SboProductionOrderProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

		[System.CLSCompliant(false)]
        protected override SboProductionOrder ConvertSboObjectToBO(IProductionOrders obj, bool isNewDocument)
		{
		    // A null SDK object yields null instead of a wrapper. Otherwise the new-document flag
		    // is passed to the SboProductionOrder constructor unchanged.
		    if (obj == null)
		        return null;

			return new SboProductionOrder(obj, isNewDocument);
		}
	}
}
