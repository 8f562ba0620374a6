namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
  using System;
  using System.Collections.ObjectModel;
  using System.Xml.Serialization;

  using Fensanix.Foundation;
  using Fensanix.Foundation.Data.Sbo.Attributes;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
  using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
  using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
  using Fensanix.Sbo.Logex.Data.DataObjects;

  /// <summary>
  /// Pick list line, stored in TORDENIA_PLLI; it has no provider attribute of its own and is handled
  /// through its header's document.
  /// </summary>
  [Serializable]
  [SboTableDefinition("TORDENIA_PLLI", TableDefType = typeof(TordeniaPickListLineTable))]
  public class TordeniaPickListLine : TordeniaDocumentLine
  {
    private TordeniaPickListStatus m_pickListLineStatus;
    private int? m_itemTransactionalInfoKey;
    private string m_storageLocationCode;
    private int? m_logisticUnitIdentificationKey;
    private string m_qualityStatusCode;
    private int m_sequence;
    private double m_quantityPicked;
    private double m_quantityPacked;
    private double m_originalQuantity;
    private double? m_quantityPickedUom2;
    private double? m_quantityPackedUom2;
    private string m_reasonCodeNotFullPicking;
    private TordeniaInventoryLockingLevel m_invLockLevel;
    private bool m_forceBatch;
    private bool m_isSampleOrder;

    public TordeniaPickListLine()
    {
    }

    [SboColumnDefinition("PickListLineStatus", SboBOColumnConverterType = typeof( TordeniaPickListStatusConvertor ))]
    public TordeniaPickListStatus PickListLineStatus
    {
      get { return m_pickListLineStatus; }
      set { m_pickListLineStatus = value; }
    }
    
    /// <summary>
    /// Set when generating picklist for reservation. In that case it is created from ordr line, so it has no OriginalPickListLineNum
    /// </summary>
    [SboColumnDefinition("OriginalPickListLineNum")]
    public int? OriginalPickListLineNum { get; set; }
    
    /// <summary>
    /// Redeclared with "new" only to map the inherited description to the "Dscription" column; the
    /// value is still kept in the base class.
    /// </summary>
    [SboColumnDefinition("Dscription")]
    public new string ItemDescription
    {
      get { return base.ItemDescription; }
      set { base.ItemDescription = value; }
    }
    
    /// <summary>
    /// Picked and packed quantities are non-nullable doubles, so an unpicked line holds 0 rather
    /// than null.
    /// </summary>
    [SboColumnDefinition("QtyPicked", CanBeNull = false)]
    public double QuantityPicked
    {
      get { return m_quantityPicked; }
      set { this.m_quantityPicked = value; }
    }

    /// <summary>
    /// Only the assembly or derived types may set this, which keeps the quantity the line was
    /// created with from being overwritten by callers.
    /// </summary>
    [SboColumnDefinition( "OriginalQuantity", CanBeNull = false )]
    public double OriginalQuantity
    {
      get { return m_originalQuantity; }
      protected internal set { m_originalQuantity = value; }
    }
    
    [SboColumnDefinition("QtyPacked", CanBeNull = false)]
    public double QuantityPacked
    {
      get { return m_quantityPacked; }
      set { this.m_quantityPacked = value; }
    }
    
    /// <summary>
    /// The second unit-of-measure quantities are nullable; null means no value in that unit, which
    /// is different from 0.
    /// </summary>
    [SboColumnDefinition("QtyPickedUom2", CanBeNull = true)]
    public double? QuantityPickedUom2 
    { 
      get { return m_quantityPickedUom2; }
      set { m_quantityPickedUom2 = value; }
    }
    
    [SboColumnDefinition("QtyPackedUom2", CanBeNull = true)]
    public double? QuantityPackedUom2 
    { 
      get { return m_quantityPackedUom2; }
      set { m_quantityPackedUom2 = value; }
    }

    [SboColumnDefinition("ItemTransactionalInfoKey")]
    public int? ItemTransactionalInfoKey
    {
      get { return m_itemTransactionalInfoKey; }
      set { this.m_itemTransactionalInfoKey = value; }
    }

    /// <summary>
    /// The column is nullable, but the int property reads a missing value as 0.
    /// </summary>
    [SboColumnDefinition("Sequence")]
    public int Sequence
    {
      get { return m_sequence; }
      set { m_sequence = value; }
    }
    
    [SboColumnDefinition("StorLocCode")]
    public string StorageLocationCode
    {
      get { return m_storageLocationCode; }
      set { m_storageLocationCode = value; }
    }

    [SboColumnDefinition("LogUnitIdentKey")]
    public int? LogisticUnitIdentKey
    {
      get { return m_logisticUnitIdentificationKey; }
      set { m_logisticUnitIdentificationKey = value; }
    }

    [SboColumnDefinition("QualityStatusCode")]
    public string QualityStatusCode
    {
      get { return m_qualityStatusCode; }
      set { this.m_qualityStatusCode = value; }
    }

    [SboColumnDefinition("ReasonCodeNotFullPicking")]
    public string ReasonCodeNotFullPicking
    {
      get { return m_reasonCodeNotFullPicking; }
      set { m_reasonCodeNotFullPicking = value; }
    }

    [SboColumnDefinition("ReasonFreeTextNotFullPicking")]
    public string ReasonFreeTextNotFullPicking { get; set; }

    /// <summary>
    /// Redeclared to map the inherited open quantity to the non-nullable "OpenQty" column; storage
    /// stays in the base class.
    /// </summary>
    [SboColumnDefinition("OpenQty", CanBeNull = false)]
    public new double OpenQuantity
    {
      get { return base.OpenQuantity; }
      set { base.OpenQuantity = value; }
    }

    /// <summary>
    /// The locking level is stored through its convertor and must always have a value.
    /// </summary>
    [SboColumnDefinition( "InvLockLevel", CanBeNull = false, SboBOColumnConverterType = typeof( TordeniaInventoryLockingLevelConvertor ) )]
    public TordeniaInventoryLockingLevel InventoryLockingLevel
    {
      get { return m_invLockLevel; }
      set { m_invLockLevel = value; } 
    }

    [SboColumnDefinition("ForceBatch", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
    public bool ForceBatch
    {
      get { return m_forceBatch; }
      set { this.m_forceBatch = value; }
    }

    [SboColumnDefinition("IsSampleOrder", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
    public bool IsSampleOrder
    {
      get { return m_isSampleOrder; }
      set { this.m_isSampleOrder = value; }
    }

    /// <summary>
    /// Indicates that means if the pick list line is associated with a weighting order, then at least one requisition is returned with it, and the step for sending it back to WAS was carried out.
    /// (If the SentToWAS oFlag is oNo, after the successful packaging, the pick list line will receive a notification to the WAS that the pick list line is closed and the sequence will be removed from the sorter).
    /// This indication is always No, for pièces pick list line.
    /// </summary>
    [SboColumnDefinition("SentToWAS", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
    public bool SentToWAS { get; set; }

    /// <summary>
    /// Carries no column attribute, so the serial numbers are not stored in this table by this
    /// mapping.
    /// </summary>
    public Collection<SerialNumberInfo> ListOfSerialNumbers { get; set; }
    
    /// <summary>
    /// Defines whether the Quantity in Uom2 is required to pick in minimal quantity before the line can be closed. This is supported only for Uom2 PL lines.
    /// </summary>
    [SboColumnDefinition( "MinimumQuantityUom2Required", SboBOColumnConverterType = typeof( SboBooleanConvertor ), CanBeNull = false)]
    public bool MinimumQuantityUom2Required { get; set; }
  }
}
