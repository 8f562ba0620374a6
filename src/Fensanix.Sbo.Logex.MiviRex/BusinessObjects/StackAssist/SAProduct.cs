/*
 * XML form of one proposal line, with the item code as the ProductID attribute. PackToStackAssist
 * does not set SeqId, so it is omitted when serialized.
 */
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.StackAssist
{
    [XmlRoot(ElementName = "Product")]
    public class SAProduct
    {
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
        [XmlElement(ElementName = "Quantity")]
        public double Quantity { get; set; }
        [XmlElement(ElementName = "SeqId")]
        public string SeqId { get; set; }
        [XmlAttribute(AttributeName = "ProductID")]
        public string ProductID { get; set; }
    }
}
