/*
 * Maps one TORDENIA_ICMS row holding a minimum stock quantity for an item, a customer card code
 * and an SBO warehouse. The class only carries values; TordeniaMinimumCustomerStockLevelProvider
 * is set as its provider.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboObjectType("TORDENIA_ICMS")]
	[SboTableDefinition("TORDENIA_ICMS")]
	[SboBusinessObject(typeof(TordeniaMinimumCustomerStockLevelProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaMinimumCustomerStockLevel : TordeniaDataInternalKey
	{
		private string m_itemCode;
		private string m_cardCode;
		private string m_sboWhsCode;
		private double m_quantity;

		#region Public properties

		[SboColumnDefinition("ItemCode", CanBeNull = false)]
		public string ItemCode
		{
			get { return m_itemCode; }
			set { m_itemCode = value; }
		}
		[SboColumnDefinition("CardCode", CanBeNull = false)]
		public string CardCode
		{
			get { return m_cardCode; }
			set { m_cardCode = value; }
		}
		[SboColumnDefinition("SboWhsCode", CanBeNull = false)]
		public string SboWhsCode
		{
			get { return m_sboWhsCode; }
			set { m_sboWhsCode = value; }
		}
		/// <summary>
		/// Quantity is a double and is not range-checked here, so zero or negative values pass
		/// through to the provider unchanged.
		/// </summary>
		[SboColumnDefinition("Quantity", CanBeNull = false)]
		public double Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}
		#endregion

		public TordeniaMinimumCustomerStockLevel()
		{
		}
	}

}
