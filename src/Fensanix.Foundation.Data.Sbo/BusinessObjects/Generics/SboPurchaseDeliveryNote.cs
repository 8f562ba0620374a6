using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Generic SboPurchaseDeliveryNote.
	/// </summary>
	[SboObjectType(SboObjectType.PurchaseDelivery)]
	[SboTableDefinitionAttribute("OPDN")]
	public abstract class SboPurchaseDeliveryNote<T> : SboDocument<T> where T : SboPurchaseDeliveryNoteLine, new()
	{
		/// <summary>
		/// The reference number of the delivery note. AKA NumAtCard
		/// </summary>
		public string SupplierRef
		{
			// The getter and setter work directly on the document's NumAtCard field.
			get { return SboObject.NumAtCard; }
			set { SboObject.NumAtCard = value; }
		}

		#region Constructors
		/// <summary>
		/// Creates an instance of <see cref="SboPurchaseDeliveryNote{T}"/>.
		/// </summary>
		protected SboPurchaseDeliveryNote()
		{ }
		#endregion
	}
}
