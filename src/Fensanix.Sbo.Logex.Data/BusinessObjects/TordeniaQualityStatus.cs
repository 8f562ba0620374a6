/*
 * Defines a quality status master record in TORDENIA_QYST. Its boolean flags, each stored through
 * SboBooleanConvertor in a non-nullable column, say what stock in this status may be used for. The
 * record also owns a collection of TordeniaQualityStatusTransition objects. The constructor
 * creates that collection, and Dispose clears it through ClearItemsWithDispose before the base
 * class is disposed.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects 
{
  using Fensanix.Foundation;
  using Fensanix.Foundation.Collections;
  using Fensanix.Foundation.Data.Sbo.Attributes;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

  [SboObjectType( "TORDENIA_QYST" )]
  [SboTableDefinition("TORDENIA_QYST")]
  [SboBusinessObject(typeof(Providers.TordeniaQualityStatusProvider), true)]
  public class TordeniaQualityStatus : TordeniaUserTableMasterData
  {
    private bool m_canBeShipped;
    private bool m_canBePickedForProduction;
    private bool m_canBePickedForReplenish;
    private bool m_canBeUsedForProduction;
    private bool m_canBeShippedUnderQuarantine;

    /// <summary>
    /// Created once in the constructor and never reassigned, since the property has no setter. It
    /// is therefore not null on a constructed instance, and callers change its contents rather than
    /// the reference.
    /// </summary>
    private CollectionWithDispose<TordeniaQualityStatusTransition> m_qualityStatusTransitions;

    public TordeniaQualityStatus()
    {
      m_qualityStatusTransitions = new CollectionWithDispose<TordeniaQualityStatusTransition>();
    }

    /// <summary>
    /// Gets the quality status transition collection.
    /// </summary>
    /// <value>The quality status transition collection.</value>
    [System.ComponentModel.Description("The quality status transition collection.")]
    [TordeniaLines]
    public CollectionWithDispose<TordeniaQualityStatusTransition> QualityStatusTransitions
    {
      get { return m_qualityStatusTransitions; }
    }

    /// <summary>
    /// The transitions are cleared whether disposing is true or false, because the call is not
    /// guarded by that flag.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        m_qualityStatusTransitions.ClearItemsWithDispose();
      }
      finally
      {
        // Placed in the finally block so the base class is disposed even when clearing the
        // transitions throws.
        base.Dispose(disposing);
      }
    }

    [SboColumnDefinition("CanBeShipped", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool CanBeShipped
    {
      get { return m_canBeShipped; }
      set { this.m_canBeShipped = value; }
    }

    [SboColumnDefinition("CanBeShippedUnderQuarantine", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool CanBeShippedUnderQuarantine
    {
      get { return m_canBeShippedUnderQuarantine; }
      set { this.m_canBeShippedUnderQuarantine = value; }
    }

    [SboColumnDefinition("CanBePickedForProduction", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool CanBePickedForProduction
    {
      get { return m_canBePickedForProduction; }
      set { this.m_canBePickedForProduction = value; }
    }

    [SboColumnDefinition("CanBePickedForReplenish", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool CanBePickedForReplenish
    {
      get { return m_canBePickedForReplenish; }
      set { this.m_canBePickedForReplenish = value; }
    }

    [SboColumnDefinition("CanBeUsedForProduction", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
    public bool CanBeUsedForProduction
    {
      get { return m_canBeUsedForProduction; }
      set { this.m_canBeUsedForProduction = value; }
    }

    /// <summary>
    /// An auto-property, unlike the other flags, which use explicit backing fields; it is mapped
    /// the same way.
    /// </summary>
    [SboColumnDefinition( "CanBePutOnPickLocation", CanBeNull = false, SboBOColumnConverterType = typeof( SboBooleanConvertor ) )]
    public bool CanBePutOnPickLocation { get; set; }
  }
}
