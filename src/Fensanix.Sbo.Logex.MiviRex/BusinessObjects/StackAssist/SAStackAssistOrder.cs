/*
 * Root wrapper of one request; ProcessStackAssist serializes one of these per pick list proposal.
 */
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.StackAssist
{
    [XmlRoot(ElementName = "StackAssistOrder")]
    public class SAStackAssistOrder
    {
        [XmlElement(ElementName = "Order")]
        public SAOrder Order { get; set; }
    }
}
