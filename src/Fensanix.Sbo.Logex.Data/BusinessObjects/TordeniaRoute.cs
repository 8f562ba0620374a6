/*
 * Describes a route header in TORDENIA_RTHE whose lines are TordeniaRouteLine objects, with
 * TordeniaRouteProvider named as its provider. RouteDate does not store the assigned value
 * directly. It stores whatever SboHelper.GetDateTimeWithSboDate returns when given the current and
 * the new date. DocStatus redeclares the base status to attach its column mapping and narrow its
 * setter. RouteStatus likewise can be set only by derived types and this assembly.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
  using System;

  using Fensanix.Foundation.Data.Sbo.Attributes;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
  using Fensanix.Foundation.Data.Sbo.Utilities;
  using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

  /// <summary>
  /// Describes a route document with routeline objects.
  /// </summary>
  [SboObjectType("TORDENIA_RTHE")]
  [SboTableDefinition("TORDENIA_RTHE")]
  [SboBusinessObject(typeof( Providers.TordeniaRouteProvider ), true)]
  public class TordeniaRoute : TordeniaDocument<TordeniaRouteLine>
  {
    private DateTime m_date;
    private string m_template;
    private string m_description;
    private string m_loadingDock;
    private string m_reasonCodeNotFullShipping;
    private string m_reasonFreeTextNotFullShipping;
    private TordeniaRouteStatus m_routeStatus;

    /// <summary>
    /// Initializes a new instance of the TordeniaRoute class.
    /// </summary>
    public TordeniaRoute()
    {
    }

    [SboColumnDefinition("RouteDate", CanBeNull = false)]
    public DateTime RouteDate
    {
      get { return m_date; }
      // The previous m_date is passed along with the new value, so the stored result is what the
      // helper builds from both and not necessarily value itself.
      set { m_date = SboHelper.GetDateTimeWithSboDate(m_date, value); }
    }

    [SboColumnDefinition("TemplateCode", CanBeNull = true)]
    public string TemplateCode
    {
      get { return m_template; }
      set { m_template = value; }
    }

    [SboColumnDefinition("Description")]
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }

    [SboColumnDefinition("LoadingDock", CanBeNull = false)]
    public string LoadingDock
    {
      get { return m_loadingDock; }
      set { m_loadingDock = value; }
    }

    /// <summary>
    /// The new keyword hides the base DocStatus to add the column definition and convertor. Both
    /// accessors still go through base.DocStatus, so the two views of the status always hold the
    /// same value.
    /// </summary>
    [SboColumnDefinition("DocStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentStatusConvertor))]
    public new TordeniaDocumentStatus DocStatus
    {
      get { return base.DocStatus; }
      protected internal set { base.DocStatus = value; }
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

    /// <summary>
    /// Route status has its own column and convertor, separate from DocStatus, and its setter is
    /// limited to derived types and this assembly.
    /// </summary>
    [SboColumnDefinition("RouteStatus", SboBOColumnConverterType = typeof(TordeniaRouteStatusConvertor))]
    public TordeniaRouteStatus RouteStatus
    {
      get { return m_routeStatus; }
      protected internal set { m_routeStatus = value; }
    }

    /// <summary>
    /// Indicates whether the route requires proof of delivery
    /// </summary>
    [SboColumnDefinition( "IsPOD", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor) )]
    public bool IsPOD { get; set; }
  }
}
