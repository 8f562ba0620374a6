/*
 * Represents a pick list header in TORDENIA_PLHE whose lines are TordeniaPickListLine objects,
 * with TordeniaPickListProvider named as its provider. Each column is exposed as a property that
 * the SBO attributes map to storage, and most properties only read and write a backing field.
 * Priority passes assigned values to Set on the object it holds. PickListType checks the length
 * before storing. The PickObjType setter is open only to derived types and this assembly. Enum
 * columns are stored through their convertors, and boolean columns through SboBooleanConvertor.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
  using System;

  using Fensanix.Foundation;
  using Fensanix.Foundation.Data;
  using Fensanix.Foundation.Data.Sbo.Attributes;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
  using Fensanix.Foundation.Data.Sbo.Utilities;
  using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
  using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
  using Fensanix.Sbo.Logex.Data.DataObjects;
  using Fensanix.Sbo.Logex.Data.Providers;

  /// <summary>
  /// Pick list header, stored in the TORDENIA_PLHE table with its lines in TordeniaPickListLine; the provider
  /// attribute ties loading and saving to TordeniaPickListProvider.
  /// </summary>
  [SboObjectType( "TORDENIA_PLHE" )]
  [SboTableDefinition( "TORDENIA_PLHE", TableDefType = typeof( TordeniaPickListTable ) )]
  [SboBusinessObject(typeof(TordeniaPickListProvider), true)]
  public class TordeniaPickList : TordeniaDocument<TordeniaPickListLine>
  {
    private TordeniaPickListStatus m_pickListStatus;
    private string m_cardCode;
    private string m_shipToAddress;
    private string m_shipToCode;
    private string m_destStorLocCode;
    private int? m_pickListProposalEntry;
    /// <summary>
    /// Priority is kept as a BusinessObjectProperty&lt;int&gt; rather than a plain int; see the
    /// Priority setter for how assignment reaches it.
    /// </summary>
    private BusinessObjectProperty<int> m_priority;
    private System.DateTime m_dueDate;
    /// <summary>
    /// Backs LockedBy; the packing lock is kept apart in m_packLockBy and stored in the
    /// PackedLockedBy column.
    /// </summary>
    private int? m_lockBy;
    private string m_cardName;
    private int? m_routeKey;
    private string m_reasonCodeNotFullShipping;
    private string m_reasonFreeTextNotFullShipping;
    private int? m_waveKey;
    private string m_pickPackRemarks;
    private bool m_isCustomerCollect;
    private bool m_isPrinted;
    private string m_pickListType;
    /// <summary>
    /// Nullable, matching the CanBeNull declaration on the LastPrintDateTime column.
    /// </summary>
    private DateTime? m_lastPrintDateTime;
    private int? m_packLockBy;
    private string m_moveToWarehouse;
    private string m_moveToLocationCode;
    private TordeniaPickObjectType m_pickObjType;

    /// <summary>
    /// Initializes a new instance of the TordeniaPickList class.
    /// </summary>
    public TordeniaPickList()
    {
    }

    /// <summary>
    /// The status is stored through TordeniaPickListStatusConvertor, so the column holds the convertor's
    /// code rather than the enum's numeric value.
    /// </summary>
    [SboColumnDefinition( "PickListStatus", SboBOColumnConverterType = typeof( TordeniaPickListStatusConvertor ) )]
    public TordeniaPickListStatus PickListStatus
    {
      get { return m_pickListStatus; }
      set { m_pickListStatus = value; }
    }

    [SboColumnDefinition("CardCode")]
    public string CardCode
    {
      get { return this.m_cardCode; }
      set { this.m_cardCode = value; }
    }

    [SboColumnDefinition("CardName")]
    public string CardName
    {
      get { return this.m_cardName; }
      set { this.m_cardName = value; }
    }

    [SboColumnDefinition("ShipToCode")]
    public string ShipToCode
    {
      get { return this.m_shipToCode; }
      set { this.m_shipToCode = value; }
    }

    [SboColumnDefinition("ShipToAddress")]
    public string ShipToAddress
    {
      get { return this.m_shipToAddress; }
      set { this.m_shipToAddress = value; }
    }

    [SboColumnDefinition("DestStorLocCode")]
    public string DestinationStorageLocationCode
    {
      get { return m_destStorLocCode; }
      set { m_destStorLocCode = value; }
    }

    [SboColumnDefinition("PickListProposalEntry")]
    public int? PickListProposalEntry
    {
      get { return m_pickListProposalEntry; }
      set { m_pickListProposalEntry = value; }
    }

    /// <summary>
    /// RouteKey and WaveKey are declared CanBeNull. PickListProposalEntry above is also nullable in
    /// C#, but it leaves CanBeNull at the attribute's default.
    /// </summary>
    [SboColumnDefinition("RouteKey", CanBeNull = true)]
    public int? RouteKey
    {
      get { return m_routeKey; }
      set { m_routeKey = value; }
    }

    [SboColumnDefinition("WaveKey", CanBeNull = true)]
    public int? WaveKey
    {
      get { return m_waveKey; }
      set { m_waveKey = value; }
    }

    [SboColumnDefinition("Priority", CanBeNull = false)]
    public BusinessObjectProperty<int> Priority
    {
      get { return m_priority; }
      // The setter calls Set on the existing m_priority instead of replacing the field, so the
      // assigned value goes to that object rather than being stored as a new reference.
      set { m_priority.Set( value ); }
    }

    /// <summary>
    /// DueDate is a non-nullable DateTime, so a pick list that never has it assigned holds
    /// DateTime.MinValue; the column is declared CanBeNull = false.
    /// </summary>
    [SboColumnDefinition("DueDate", CanBeNull = false)]
    public DateTime DueDate
    {
      get { return m_dueDate; }
      set { m_dueDate = value; }
    }

    [SboColumnDefinition("LockedBy")]
    public int? LockedBy
    {
      get { return m_lockBy; }
      set { m_lockBy = value; }
    }

    [SboColumnDefinition("ReasonCodeNotFullShipping", CanBeNull = true)]
    public string ReasonCodeNotFullShipping
    {
      get { return m_reasonCodeNotFullShipping; }
      set { m_reasonCodeNotFullShipping = value; }
    }

    [SboColumnDefinition("ReasonFreeTextNotFullShipping", CanBeNull = true)]
    public string ReasonFreeTextNotFullShipping
    {
      get { return m_reasonFreeTextNotFullShipping; }
      set { m_reasonFreeTextNotFullShipping = value; }
    }

    [SboColumnDefinition("PickPackRemarks", CanBeNull = true)]
    public string PickPackRemarks
    {
      get { return m_pickPackRemarks; }
      set { m_pickPackRemarks = value; }
    }
    
    /// <summary>
    /// Stored through SboBooleanConvertor like the other flags, and declared as a column that
    /// cannot be null.
    /// </summary>
    [SboColumnDefinition("IsCustomerCollect", CanBeNull = false, SboBOColumnConverterType = typeof( SboBooleanConvertor ))]
    public bool IsCustomerCollect
    {
      get { return m_isCustomerCollect; }
      set { m_isCustomerCollect = value; }
    }
    
    [SboColumnDefinition("IsPrinted", CanBeNull = false, SboBOColumnConverterType = typeof( SboBooleanConvertor ))]
    public bool IsPrinted
    {
      get { return m_isPrinted; }
      set { m_isPrinted = value; }
    }
    
    [SboColumnDefinition("LastPrintDateTime", CanBeNull = true)]
    public DateTime? LastPrintDateTime
    {
      get { return m_lastPrintDateTime; }
      set { m_lastPrintDateTime = value; }
    }
    
    /// <summary>
    /// DefaultValue S belongs only to the column definition; m_pickListType itself stays null until
    /// something assigns it.
    /// </summary>
    [SboColumnDefinition("PickListType", ColumnDescription="PickList type", CanBeNull = false, DefaultValue="S")]
    public string PickListType    
    {
      get { return m_pickListType; }
      set 
      {
        // The length check runs before assignment, so a value longer than 50 characters reaches
        // m_pickListType only if Validate.IsWithinLength returns normally.
        Validate.IsWithinLength(value, "PickListType", 50);
        m_pickListType = value;
      }
    }

    [SboColumnDefinition("PackedLockedBy")]
    public int? PackedLockedBy
    {
      get { return m_packLockBy; }
      set { m_packLockBy = value; }
    }

    [SboColumnDefinition("MoveToWarehouse")]
    public string MoveToWarehouse
    {
      get { return m_moveToWarehouse; }
      set { m_moveToWarehouse = value; }
    }

    /// <summary>
    /// The destination location where to move the goods which were picked according to this picklist
    /// </summary>
    [SboColumnDefinition("MoveToLocationCode")]
    public string MoveToLocationCode
    {
      get { return m_moveToLocationCode; }
      set { m_moveToLocationCode = value; }
    }

    /// <summary>
    /// Flags which document type created this picklist
    /// </summary>
    [SboColumnDefinition("PickObjType", SboBOColumnConverterType = typeof( TordeniaPickObjectTypeConvertor ), CanBeNull=false)]
    public TordeniaPickObjectType PickObjType
    {
      get { return m_pickObjType; }
      // Only derived types and code in this assembly can set which document type created the list.
      // The value is stored through TordeniaPickObjectTypeConvertor in a column declared CanBeNull
      // = false.
      protected internal set { m_pickObjType = value; }
    }

    /// <summary>
    /// An auto-property with no backing field and no checks, mapped to the MultiPickingMovLoc
    /// column.
    /// </summary>
    [SboColumnDefinition("MultiPickingMovLoc")]
    public string MultiPickingMovLoc { get; set; }
  }
}
