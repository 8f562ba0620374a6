/*
 * Serializable item to receipt from a production order line: item code, quantity and optional
 * second-unit quantity, order line number, lined-up location, serial numbers, batch info and the
 * packaging and batch attribute lists. The two lists are created lazily on first read, so their
 * getters never return null, while ListOfSerialNumbers and BatchInfo stay null until assigned.
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
	[Serializable]
	public class ProductionReceiptItemInfo
	{
		private Collection<ItemTransactionalPackagingTypeInfo> m_listOfPackagingTypes;
		private Collection<ItemTransactionalBatchAttributeInfo> m_listOfBatchAttributes;

		public Collection<String> ListOfSerialNumbers { get; set; }

		/// <summary>
		/// Typed as GeneratedBatchAndBestBeforeDateInfo, not the BatchInfo data object, despite the
		/// property name.
		/// </summary>
		public GeneratedBatchAndBestBeforeDateInfo BatchInfo { get; set; }

		public String ItemCode { get; set; }

		public Double Quantity { get; set; }

		public Double? QuantityUom2 { get; set; }

		public Int32 ProductionOrderLineNum { get; set; }

		public String LinedUpLocation { get; set; }

		public Collection<ItemTransactionalPackagingTypeInfo> ListOfPackagingTypes
		{
			get
			{
				// Because the check runs on every read, setting the list to null and reading it
				// again yields a new empty collection.
				if (m_listOfPackagingTypes == null)
				{
					m_listOfPackagingTypes = new Collection<ItemTransactionalPackagingTypeInfo>();
				}
				return m_listOfPackagingTypes;
			}
			set { m_listOfPackagingTypes = value; }
		}

		public Collection<ItemTransactionalBatchAttributeInfo> ListOfBatchAttributes
		{
			get
			{
				// Same lazy creation as the packaging list: reading after a null assignment
				// returns a fresh empty collection.
				if (m_listOfBatchAttributes == null)
				{
					m_listOfBatchAttributes = new Collection<ItemTransactionalBatchAttributeInfo>();
				}
				return m_listOfBatchAttributes;
			}
			set { m_listOfBatchAttributes = value; }
		}
	}
}
