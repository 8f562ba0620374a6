using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Represents the move order line entity.
	/// </summary>
	[SboTableDefinition("TORDENIA_MOLI")]
	public class TordeniaMoveOrderLine : TordeniaDocumentLine
	{
		/// <summary>
		/// Enum mapped through TordeniaMoveOrderStatusConvertor; the column may be null, so the
		/// convertor decides the value for a null.
		/// </summary>
		private TordeniaMoveOrderStatus m_moveOrderLineStatus;
		private string m_sourceStorageLocationCode;
		private int? m_sourceLogisticUnitIdentificationKey;
		private string m_destinationStorageLocationCode;
		private int? m_destinationLogisticUnitIdentificationKey;
		private string m_qualityStatusCode;
		private int? m_itemTransactionalInfoKey;
		private TordeniaMoveOrderStockLevel m_stockLevel;
		private string m_waBoxCode;

		/// <summary>
		/// Gets the move order line status.
		/// </summary>
		[SboColumnDefinitionAttribute("MoveOrderLineStatus", SboBOColumnConverterType = typeof(TordeniaMoveOrderStatusConvertor))]
		public TordeniaMoveOrderStatus MoveOrderLineStatus
		{
			get { return this.m_moveOrderLineStatus; }
			// Protected internal setter: code outside this assembly cannot change the line status
			// directly.
			protected internal set { this.m_moveOrderLineStatus = value; }
		}

		/// <summary>
		/// Gets or sets the source LUIDKey.
		/// </summary>
		/// <value>The value of the <see cref="SourceLogisticUnitIdentKey"/>.</value>
		[SboColumnDefinitionAttribute("SrcLogUnitIdentKey")]
		public int? SourceLogisticUnitIdentKey
		{
			// Null when the source stock is not on a logistic unit.
			get { return this.m_sourceLogisticUnitIdentificationKey; }
			set { this.m_sourceLogisticUnitIdentificationKey = value; }
		}

		/// <summary>
		/// Gets or sets the source master LUIDKey.
		/// </summary>
		/// <value>The value of the <see cref="SourceMasterLogisticUnitIdentKey"/>.</value>
		[SboColumnDefinitionAttribute("SrcMasterLogUnitIdentKey")]
		public int? SourceMasterLogisticUnitIdentKey { get; set; }

		/// <summary>
		/// Gets or sets the destination LUIDKey.
		/// </summary>
		/// <value>The value of the <see cref="DestinationLogisticUnitIdentKey"/>.</value>
		[SboColumnDefinitionAttribute("DestLogUnitIdentKey")]
		public int? DestinationLogisticUnitIdentKey
		{
			get { return this.m_destinationLogisticUnitIdentificationKey; }
			set { this.m_destinationLogisticUnitIdentificationKey = value; }
		}

		/// <summary>
		/// Gets or sets the source storage location code.
		/// </summary>
		/// <value>The value of the <see cref="SourceStorageLocationCode"/>.</value>
		[SboColumnDefinitionAttribute("SrcStorLocCode")]
		public string SourceStorageLocationCode
		{
			get { return this.m_sourceStorageLocationCode; }
			set { this.m_sourceStorageLocationCode = value; }
		}

		/// <summary>
		/// Gets or sets the quality status code.
		/// </summary>
		/// <value>The value of the <see cref="QualityStatusCode"/>.</value>
		[SboColumnDefinitionAttribute("QualityStatusCode")]
		public string QualityStatusCode
		{
			get { return this.m_qualityStatusCode; }
			set { this.m_qualityStatusCode = value; }
		}

		/// <summary>
		/// Gets or sets the destination storage location code.
		/// </summary>
		/// <value>The value of the <see cref="DestinationStorageLocationCode"/>.</value>
		[SboColumnDefinitionAttribute("DestStorLocCode")]
		public string DestinationStorageLocationCode
		{
			get { return this.m_destinationStorageLocationCode; }
			set { this.m_destinationStorageLocationCode = value; }
		}

		/// <summary>
		/// Gets or sets the open quantity.
		/// </summary>
		/// <value>The value of the <see cref="OpenQuantity"/>.</value>
		[SboColumnDefinitionAttribute("OpenQty")]
		public new double OpenQuantity
		{
			// Redeclared with "new" only to map "OpenQty"; the value is kept in the base class, so
			// the base and this property always agree.
			get { return base.OpenQuantity; }
			set { base.OpenQuantity = value; }
		}

		/// <summary>
		/// Gets or sets the quantity in 2nd uom.
		/// </summary>
		/// <value>The value of the <see cref="OpenQuantityUom2"/>.</value>
		[SboColumnDefinitionAttribute("OpenQtyUom2")]
		public new double? OpenQuantityUom2
		{
			// Nullable because a second unit of measure is optional; null means none applies.
			get { return base.OpenQuantityUom2; }
			// Setter narrowed to protected internal, while the base property is reached through a
			// base-typed reference.
			protected internal set { base.OpenQuantityUom2 = value; }
		}

		/// <summary>
		/// Gets or sets the item description.
		/// </summary>
		/// <value>The value of the <see cref="ItemDescription"/>.</value>
		[SboColumnDefinitionAttribute("Dscription")]
		public new string ItemDescription
		{
			// Redeclared with "new" only to attach the "Dscription" column mapping.
			get { return base.ItemDescription; }
			set { base.ItemDescription = value; }
		}

		/// <summary>
		/// Gets or sets the item transactional info key.
		/// </summary>
		/// <value>The value of the <see cref="ItemTransactionalInfoKey"/>.</value>
		[SboColumnDefinitionAttribute("ItemTransactionalInfoKey")]
		public int? ItemTransactionalInfoKey
		{
			get { return this.m_itemTransactionalInfoKey; }
			set { this.m_itemTransactionalInfoKey = value; }
		}

		/// <summary>
		/// Gets or sets the stock level.
		/// </summary>
		/// <value>The value of the <see cref="StockLevel"/>.</value>
		[SboColumnDefinitionAttribute("StockLevel", SboBOColumnConverterType = typeof(TordeniaMoveOrderStockLevelConvertor))]
		public TordeniaMoveOrderStockLevel StockLevel
		{
			// Converted through TordeniaMoveOrderStockLevelConvertor; the stored value is the
			// convertor's representation, not the enum number.
			get { return this.m_stockLevel; }
			set { this.m_stockLevel = value; }
		}

		/// <summary>
		/// Gets or sets the WABoxCode
		/// </summary>
		[SboColumnDefinitionAttribute("WABoxCode")]
		public string WaBoxCode
		{
			get { return m_waBoxCode; }
			set { m_waBoxCode = value; }
		}
	}
}
