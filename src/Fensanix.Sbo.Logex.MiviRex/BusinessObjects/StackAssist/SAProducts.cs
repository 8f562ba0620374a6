/*
 * The list carries XmlElement, so each item is written as a repeated Product element directly
 * inside Products.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.StackAssist
{
    [XmlRoot(ElementName = "Products")]
    public class SAProducts
    {
        [XmlElement(ElementName = "Product")]
        public List<SAProduct> Product { get; set; }
    }
}
