/*
 * Serializable logistic unit in a production receipt: an optional unit id, a carrier code, a
 * SetLUID flag and the items on the unit. The constructor creates the item list empty, so items
 * can be added straight away.
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
	[Serializable]
	public class ProductionReceiptLogisticUnitInfo
	{
		private Collection<ProductionReceiptItemInfo> m_itemsOnLogisticUnit;
		private Int32? m_logisticUnitId;

		public ProductionReceiptLogisticUnitInfo()
		{
			m_itemsOnLogisticUnit = new Collection<ProductionReceiptItemInfo>();
		}

		/// <summary>
		/// Nullable; null until an id is assigned.
		/// </summary>
		public Int32? LUID
		{
			get { return m_logisticUnitId; }
			set { m_logisticUnitId = value; }
		}

		public Collection<ProductionReceiptItemInfo> ItemsOnLogisticUnit
		{
			get { return m_itemsOnLogisticUnit; }
			set { m_itemsOnLogisticUnit = value; }
		}

		public String LogisticCarrierCode { get; set; }

		/// <summary>
		/// A plain flag set separately from LUID; nothing here links the two.
		/// </summary>
		public Boolean SetLUID { get; set; }
	}
}
