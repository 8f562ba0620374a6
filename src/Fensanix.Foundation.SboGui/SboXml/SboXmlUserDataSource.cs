/*
 * Serializes a datasource element whose uid, type and size are all written as attributes.
 */
using System.Xml.Serialization;

namespace Fensanix.Foundation.SboGui.SboXml
{
    [XmlType("datasource")]
    public class SboXmlUserDataSource
    {
        [XmlAttribute]
        public string uid;
        [XmlAttribute]
        public int type;
        [XmlAttribute]
        public int size;
    }
}
