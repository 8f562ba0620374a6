using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Licensing.Data.Definitions;


namespace Fensanix.Foundation.Licensing.Data
{
    /// <summary>
    /// XML serialized data.
    /// Content of license config XML file.
    /// </summary>
    public class LicenseConfig
    {
        /// <summary>
        /// Type holds one of the license type names, and the assignments are the names configured
        /// for that type.
        /// </summary>
        [XmlAttribute]
        public string Type { get; set; }

        [XmlElement]
        public List<Assignment> Assignments { get; set; }
    }
}
