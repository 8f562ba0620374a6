namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
  using Fensanix.Foundation.Data.Sbo.Attributes;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

  /// <summary>
  /// Describes a route document line object.
  /// </summary>
  [SboTableDefinition("TORDENIA_RTLI")]
  public class TordeniaRouteLine : TordeniaDocumentLine
  {
    private int m_sequence;
    
    /// <summary>
    /// Sequence is required and orders the stops on the route; an unset value is 0.
    /// </summary>
    [SboColumnDefinition("Sequence", CanBeNull = false)]
    public int Sequence
    {
      get { return m_sequence; }
      set { m_sequence = value; }
    }    

    /// <summary>
    /// Initializes a new instance of the TordeniaRouteLine class.
    /// </summary>
    public TordeniaRouteLine()
    {
    }
  }
}
