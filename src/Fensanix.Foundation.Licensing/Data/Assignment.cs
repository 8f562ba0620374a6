using System.Linq;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Data
{
    /// <summary>
    /// A name entry in the license config XML, written as an attribute.
    /// </summary>
    public class Assignment
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Number of times the assingment has been extracted from the license server.
        /// </summary>
        [XmlIgnore]
        public int InUseCount { get; set; }
    }
}
