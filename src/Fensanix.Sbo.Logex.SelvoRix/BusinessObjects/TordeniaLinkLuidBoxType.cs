/*
 * Business object for one row of TORDENIA_CYTATOR_LLBT. Through the BOConstants alias it takes the
 * table name and column names from TordeniaLinkLuidBoxTypeTable. Its internal key comes from the
 * TordeniaDataInternalKey base. The SboBusinessObject attribute names
 * TordeniaLinkLuidBoxTypeProvider as the class that handles it.
 */
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using BOConstants = Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.Definitions.Tables.TordeniaLinkLuidBoxTypeTable;
using DefinitionAttributes = Fensanix.Foundation.Data.Sbo.Attributes;
using BOBase = Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.SelvoRix.BusinessObjects
{
  /// <summary>
  /// TORDENIA_CYTATOR_LLBT.
  /// </summary>
  [DefinitionAttributes.SboObjectType(BOConstants.NAME)]
  [DefinitionAttributes.SboTableDefinition(BOConstants.NAME)]
  [DefinitionAttributes.SboBusinessObject(typeof(Providers.TordeniaLinkLuidBoxTypeProvider), true, TordeniaBoStyleVersion = 2)]
  public class TordeniaLinkLuidBoxType : BOBase.TordeniaDataInternalKey
  {    
    /// <summary>
    /// Unlike the other two fields this one is not nullable, and its column is marked CanBeNull =
    /// false, so a quantity that is never set stays 0.
    /// </summary>
    private double m_quantity;
    /// <summary>
    /// Nullable, matching the nullable LogUnitIdentKey column, so a row may have no logistic unit
    /// reference.
    /// </summary>
    private int? m_logisticUnitIdentificationKey;
    /// <summary>
    /// Holds a PelsaliaBoxType.Code value, at most BoxCode.LENGTH (8) characters by the table
    /// definition.
    /// </summary>
    private string m_boxCode;
  
    /// <summary>
    /// Gets or sets the LogisticUnitIdentificationKey.
    /// </summary>
    [DefinitionAttributes.SboColumnDefinition(BOConstants.Columns.LogUnitIdentKey.NAME)]
    public int? LogisticUnitIdentKey
    {
      get { return m_logisticUnitIdentificationKey; }
      set { m_logisticUnitIdentificationKey = value; }
    }

    /// <summary>
    /// Gets or sets the reference to the box code.
    /// </summary>
    [DefinitionAttributes.SboColumnDefinition(BOConstants.Columns.BoxCode.NAME)]
    public string BoxCode
    {
      get { return m_boxCode; }
      set { m_boxCode = value; }
    }

    /// <summary>
    /// Gets or sets the quantity.
    /// </summary>
    [DefinitionAttributes.SboColumnDefinition(BOConstants.Columns.Quantity.NAME, CanBeNull = false)]
    public double Quantity
    {
      get { return m_quantity; }
      set { m_quantity = value; }
    }
  }
}
