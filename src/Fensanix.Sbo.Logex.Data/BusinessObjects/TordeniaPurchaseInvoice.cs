#region Usings

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;

using Fensanix.Sbo.Logex.Data.Providers;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Exposes the base purchase invoice with the TORDENIA line type; the false flag is passed to the
	/// business-object attribute as given.
	/// </summary>
	[SboBusinessObject(typeof(TordeniaPurchaseInvoiceProvider), false)]
	public class TordeniaPurchaseInvoice : SboPurchaseInvoice<TordeniaPurchaseInvoiceLine>
	{
	}
}
