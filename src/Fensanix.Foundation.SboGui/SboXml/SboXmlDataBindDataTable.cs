/*
 * Maps an element with UniqueId and ColumnUID attributes to two string properties for XML
 * serialization.
 */
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml
{
    public class SboXmlDataBindDataTable
    {
        [XmlAttribute("UniqueId")]
        public string UniqueId { get; set; }
        [XmlAttribute("ColumnUID")]
        public string ColumnUID { get; set; }

    }
}
