/*
 * Serializes a DataTable element: a Uid attribute plus Columns and Rows wrappers holding Column
 * and Row children. Both lists start empty, so callers can add to them without null checks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml
{
    [XmlType("DataTable")]
    public class SboXmlDataTable
    {
        [XmlAttribute]
        public string Uid;

        [XmlArray("Columns")]
        [XmlArrayItem("Column")]
        public List<SboXmlDataTableColumn> Columns = new List<SboXmlDataTableColumn>();

        [XmlArray("Rows")]
        [XmlArrayItem("Row")]
        public List<SboXmlDataTableRow> Rows = new List<SboXmlDataTableRow>();
    }
}
