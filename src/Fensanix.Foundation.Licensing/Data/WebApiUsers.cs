using System.Xml.Serialization;
using Fensanix.Foundation.Licensing.Data.Definitions;


namespace Fensanix.Foundation.Licensing.Data
{
    /// <summary>
    /// XML serialized data.
    /// Content of license config XML file.
    /// </summary>
    public class WebApiUsers
    {
        /// <summary>
        /// The user name is an attribute, while the password and the disabled flag are child
        /// elements.
        /// </summary>
        [XmlAttribute]
        public string User { get; set; }

        [XmlElement]
        public string Password { get; set; }

        [XmlElement]
        public bool Disabled { get; set; }
    }
}
