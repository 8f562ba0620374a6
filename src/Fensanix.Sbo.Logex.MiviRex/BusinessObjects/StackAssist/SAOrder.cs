/*
 * XmlSerializer mapping for one order in a load-planning request. PackToStackAssist sets only
 * PONumber (taken from the pick list proposal's DocEntry), ExceptionId and Products. String
 * properties left null are omitted from the output, while PONumber, an int, is always written.
 */
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.StackAssist
{
    [XmlRoot(ElementName = "Order")]
    public class SAOrder
    {
        [XmlElement(ElementName = "PONumber")]
        public int PONumber { get; set; }

        [XmlElement(ElementName = "Shipdate")]
        public string Shipdate { get; set; }

        [XmlElement(ElementName = "Cus1")]
        public string Cus1 { get; set; }

        [XmlElement(ElementName = "Cus2")]
        public string Cus2 { get; set; }

        [XmlElement(ElementName = "ConsolidatedID")]
        public string ConsolidatedID { get; set; }

        [XmlElement(ElementName = "OrderSeqNumber")]
        public string OrderSeqNumber { get; set; }

        [XmlElement(ElementName = "OrderMixed")]
        public string OrderMixed { get; set; }

        [XmlElement(ElementName = "ExceptionId")]
        public string ExceptionId { get; set; }

        [XmlElement(ElementName = "Products")]
        public SAProducts Products { get; set; }

        /// <summary>
        /// Written as an attribute of Order, not as a child element.
        /// </summary>
        [XmlAttribute(AttributeName = "OrderId")]
        public string OrderId { get; set; }
    }
}
