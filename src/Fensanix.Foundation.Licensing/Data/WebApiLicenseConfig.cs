using System.Collections.Generic;
using System.Xml.Serialization;
using Fensanix.Foundation.Licensing.Data.Definitions;


namespace Fensanix.Foundation.Licensing.Data
{
    /// <summary>
    /// XML serialized data.
    /// Content of license config XML file.
    /// </summary>
    public class WebApiLicenseConfig
    {
        /// <summary>
        /// Each user is written as a repeated element, with no wrapper element around the list.
        /// </summary>
        [XmlElement]
        public List<WebApiUsers> Users { get; set; }
    }
}
