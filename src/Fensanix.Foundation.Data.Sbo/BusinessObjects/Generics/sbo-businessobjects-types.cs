using System;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using SAP_SBO = SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Base implementation of the Purchase Invoice class.
	/// </summary>
	[SboObjectType(SboObjectType.PurchaseInvoice)]
	[SboTableDefinition("OPCH")]
	public abstract class SboPurchaseInvoice<T> : SboDocument<T> where T : SboPurchaseInvoiceLine, new()
	{
		/// <summary>
		/// Gets the ReserveInvoice flag of the document. (true = Reserve, false = Reverse)
		/// </summary>
		public bool ReserveInvoice
		{
			// Any value other than tYES reads as false.
			get { return SboObject.ReserveInvoice == BoYesNoEnum.tYES; }
			set { SboObject.ReserveInvoice = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; }
		}
	}

	/// <summary>
	/// Represents a collection of stock transfer line implementations.
	/// </summary>
	public class SboStockTransferLineCollection<T> : CollectionWithDispose<T> where T : SboStockTransferLine
	{
		private SAP_SBO.IStockTransfer_Lines m_lines;

		internal SboStockTransferLineCollection(SAP_SBO.IStockTransfer_Lines lines)
		{
			m_lines = lines;
		}

		/// <summary>
		/// Lines can only be appended, so each wrapper's index matches its DI line number.
		/// </summary>
		protected override void InsertItem(int index, T item)
		{
			if (index < Count)
			{
				throw new Exception("Can only add StockTransferLines at the end of the collection");
			}

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Removing or clearing is refused because the matching DI lines would not be deleted.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			throw new NotSupportedException();
		}

		protected override void ClearItems()
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Base implementation of the Sales Invoice class.
	/// </summary>
	[SboObjectType(SboObjectType.SalesInvoice)]
	[SboTableDefinition("OINV")]
	public abstract class SboSalesInvoice<T> : SboDocument<T> where T : SboSalesInvoiceLine, new()
	{
		/// <summary>
		/// Gets the ReserveInvoice flag of the document
		/// </summary>
		public bool ReserveInvoice
		{
			get { return SboObject.ReserveInvoice == BoYesNoEnum.tYES; }
			set { SboObject.ReserveInvoice = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; }
		}

		/// <summary>
		/// Publicly gets the invoice address extensions.
		/// </summary>
		[CLSCompliant(false)]
		public SAP_SBO.AddressExtension AddressExtension
		{
			get
			{
				return InternalSboDocument.AddressExtension;
			}
		}
	}
}
