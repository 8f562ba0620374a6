/*
 * Holds one printer record of the TORDENIA_OSPR table and reads and writes it as XML. The record
 * carries a Windows printer name, a page size code, and default and active flags. WriteXml calls
 * the base writer first and then emits four child elements in a fixed order. ReadXml expects the
 * reader on an element named by OBJECT_NAME, lets the base reader consume its part, and then reads
 * the same four elements in the same order, skipping any that are absent. Boolean flags are
 * written with bool.ToString and parsed back without regard to case, so they round-trip.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects 
{
  using System;
  using System.Xml;
  using System.Xml.Serialization;
  using System.Xml.Schema;

  using Fensanix.Sbo.Logex.Data.Attributes;
  using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
  using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
  using Fensanix.Foundation.Data.Sbo.Attributes;
  using Fensanix.Sbo.Logex.Data.Providers;

  /// <summary>
  /// Printer configuration record in TORDENIA_OSPR; it also serializes itself to XML through
  /// IXmlSerializable.
  /// </summary>
  [Serializable]
  [TordeniaOse(false, false, false)]
  [SboObjectType("TORDENIA_OSPR")]
  [SboTableDefinition("TORDENIA_OSPR")]
  [SboBusinessObject(typeof(TordeniaOsePrinterProvider), true)]
  public class TordeniaOsePrinter : TordeniaOseBase, IXmlSerializable
  {
    /// <summary>
    /// ReadXml reads anything only when the current element has this local name; WriteXml does not
    /// write this element itself.
    /// </summary>
    public const string OBJECT_NAME = "TordeniaOsePrinter";
    private const string WINDOWSPRINTERNAME_NAME = "WindowsPrinterName";
    private const string PAGESIZECODE_NAME = "PageSizeCode";
    /// <summary>
    /// The XML element names differ from the column names: the flags are written as Default and
    /// Active, while their database columns are IsDefault and IsActive.
    /// </summary>
    private const string ISDEFAULT_NAME = "Default";
    private const string ISACTIVE_NAME = "Active";

    private string m_windowsPrinterName;
    private string m_pageSizeCode;
    private bool m_isDefault;
    private bool m_isActive;

    /// <summary>
    /// Initializes a new instance of the TordeniaOsePrinter class.
    /// </summary>
    public TordeniaOsePrinter()
    {

    }

    [SboColumnDefinition("IsDefault", SboBOColumnConverterType = typeof( SboBooleanConvertor ))]
    public bool Default
    {
      get { return m_isDefault; }
      set { m_isDefault = value; }
    }

    [SboColumnDefinition("IsActive", SboBOColumnConverterType = typeof( SboBooleanConvertor ))]
    public bool Active
    {
      get { return m_isActive; }
      set { m_isActive = value; }
    }

    [SboColumnDefinition("WindowsPrinterName", CanBeNull = false)]
    public string WindowsPrinterName
    {
      get { return m_windowsPrinterName; }
      set { m_windowsPrinterName = value; }
    }

    [SboColumnDefinition("PageSizeCode", CanBeNull = false)]
    public string PageSizeCode
    {
      get { return m_pageSizeCode; }
      set { m_pageSizeCode = value; }
    }

    #region IXmlSerializable Members

    /// <summary>
    /// Returning null is the usual IXmlSerializable answer when no schema is supplied.
    /// </summary>
    public override XmlSchema GetSchema()
    {
      return null;
    }

    public override void ReadXml(XmlReader reader)
    {
      // If the content node is not an element with this name, nothing is read and every field
      // keeps its current value.
      if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
      {
        base.ReadXml(reader);

        // Each element is tested only once and in this order, so an element that appears out of
        // order is left unread. For example, PageSizeCode placed before WindowsPrinterName is
        // never read.
        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == WINDOWSPRINTERNAME_NAME)
        {
          m_windowsPrinterName = reader.ReadElementContentAsString();
          // This is called after each read so that the next check tests the reader's new current
          // node.
          base.ReadUntilNextElement(reader);
        }

        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == PAGESIZECODE_NAME)
        {
          m_pageSizeCode = reader.ReadElementContentAsString();
          base.ReadUntilNextElement(reader);
        }

        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISDEFAULT_NAME)
        {
          string tempValue = reader.ReadElementContentAsString();
          // Accepts 1 or true in any casing; anything else, including an empty element, gives
          // false. WriteXml emits True, which lowercases to true here.
          m_isDefault = tempValue == "1" || tempValue.ToLower() == "true";
          base.ReadUntilNextElement(reader);
        }

        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISACTIVE_NAME)
        {
          string tempValue = reader.ReadElementContentAsString();
          m_isActive = tempValue == "1" || tempValue.ToLower() == "true";
          base.ReadUntilNextElement(reader);
        }
      }
    }

    public override void WriteXml(XmlWriter writer)
    {
      // Base fields go first to match ReadXml, which hands the reader to the base before it reads
      // the printer elements.
      base.WriteXml(writer);

      writer.WriteElementString(WINDOWSPRINTERNAME_NAME, m_windowsPrinterName);
      writer.WriteElementString(PAGESIZECODE_NAME, m_pageSizeCode);
      writer.WriteElementString(ISDEFAULT_NAME, m_isDefault.ToString());
      writer.WriteElementString(ISACTIVE_NAME, m_isActive.ToString());
    }

    #endregion
  }
}
