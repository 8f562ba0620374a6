using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// - Represents SAP B1 Purchase Delivery Note business object.
	/// - Should be used for CRUD operations for the object.
	/// - Should not be created directly. The <b>SboPurchaseDeliveryNoteProvider</b> class provides methods for such operations.
	/// </summary>
	/// <seealso cref="SboBusinessObject" />
	/// <seealso cref="SboPurchaseDeliveryNoteProvider"/>
	[SboBusinessObject(typeof(SboPurchaseDeliveryNoteProvider), false)]
	public class SboPurchaseDeliveryNote : Generics.SboPurchaseDeliveryNote<SboPurchaseDeliveryNoteLine>
	{
	}
}
