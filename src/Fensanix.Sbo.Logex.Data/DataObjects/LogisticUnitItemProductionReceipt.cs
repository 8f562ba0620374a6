/*
 * Input for receipting a produced item onto a logistic unit: the production order entry, the
 * product, the carrier code, an optional existing logistic unit id, batch and best-before data,
 * quantities and the serial number, batch attribute and packaging lists. Every property is
 * automatic, so the collections are null until assigned.
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
	public class LogisticUnitItemProductionReceipt
	{
		public Int32 ProductionOrderDocEntry { get; set; }

		public TordeniaItemInfo ProductItemInfo { get; set; }

		public String LogisticCarrierCode { get; set; }

		/// <summary>
		/// Nullable; null means no existing logistic unit id was given.
		/// </summary>
		public Int32? ExistingLUID { get; set; }

		public DateTime? BestBeforeDate { get; set; }

		public String BatchNumber1 { get; set; }

		public String BatchNumber2 { get; set; }

		public Double Quantity { get; set; }

		/// <summary>
		/// Optional second-unit quantity, null unless set, while Quantity defaults to 0.
		/// </summary>
		public Double? QuantityUom2 { get; set; }

		public Double DefaultQuantityOnLogisticUnit { get; set; }

		public Collection<String> ListOfSerialNumbers { get; set; }

		public Collection<ItemTransactionalBatchAttributeInfo> ListOfBatchAttributes { get; set; }

		public Collection<ItemTransactionalPackagingTypeInfo> ListOfPackagingTypes { get; set; }
	}
}
