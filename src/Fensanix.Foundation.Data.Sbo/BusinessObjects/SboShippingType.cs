using System;
using System.Linq;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
  /// <summary>
  /// This class represents the SAP Business One Shipping Type entity.
  /// </summary>
  [SboBusinessObject(typeof(SboShippingTypeProvider))]
  [SboObjectType(SboObjectType.oShippingTypes)]
  [SboTableDefinition("OSHP")]
  public class SboShippingType : SboBusinessObject
  {
    #region Fields
    /// <summary>
    /// SAPbobsCOM.IShippingTypes object that represents SAP Business One Shipping Type from DI API.
    /// </summary>
    private SAPbobsCOM.IShippingTypes m_shippingType;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of <see cref="SboShippingType" />.
    /// </summary>
    /// <param name="st">SAPbobsCOM.IShippingTypes object that represents SAP Business One Shipping Type from DI API.</param>
    [CLSCompliant(false)]
    protected internal SboShippingType(SAPbobsCOM.IShippingTypes st)
    {
      // The wrapper takes ownership of the COM object; Dispose releases it, so callers must not
      // release it themselves.
      m_shippingType = st;
    }

    #endregion

    #region Properties

    /// <summary>
    /// SAPbobsCOM.IShippingTypes object that represents SAP Business One Shipping Type.
    /// </summary>
    [CLSCompliant(false)]
    protected internal SAPbobsCOM.IShippingTypes SboObject
    {
      // Returns the live DI API object, so changes made through it are seen by this wrapper and
      // vice versa.
      get { return m_shippingType; }
    }

    #endregion
    #region SAP BO Properties

    /// <summary>
    /// Gets SAP Business One Shipping Type ID.
    /// </summary>
    [SboColumnDefinitionAttribute("TrnspCode", IsPrimaryKey = true)]
    public int Code { get { return SboObject.Code; } }
    /// <summary>
    /// Gets or sets SAP Business One Shipping Type name.
    /// </summary>
    public String Name { get { return SboObject.Name; } set { SboObject.Name = value; } }
    /// <summary>
    /// Gets or sets SAP Business One Shipping Type website.
    /// </summary>
    public String Website { get { return SboObject.Website; } set { SboObject.Website = value; } }
    /// <summary>
    /// Gets or sets the value of the user-defined field (UDF) by its name.
    /// </summary>
    /// <param name="name">UDF name.</param>
    public object this[string name]
    {
      // Field lookup is by UDF name; an unknown name fails inside the DI API rather than returning
      // null.
      get { return m_shippingType.UserFields.Fields.Item(name).Value; }
      set { m_shippingType.UserFields.Fields.Item(name).Value = value; }
    }
    #endregion

    /// <summary>
    /// Releases resources used by <see cref="SboShippingType">SboShippingType</see>.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (m_shippingType != null)
        {
          // Releasing the runtime callable wrapper explicitly frees the DI API object without
          // waiting for garbage collection.
          Marshal.ReleaseComObject(m_shippingType);
          // Clearing the field makes a second Dispose call a no-op instead of releasing an already
          // released object.
          m_shippingType = null;
        }
      }
      finally
      {
        // Runs in finally so the base class is disposed even when releasing the COM object throws.
        base.Dispose(disposing);
      }
    }
  }
}
