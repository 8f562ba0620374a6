/*
 * Root of the license configuration XML, holding per-type license configurations, Web API users, a
 * manual-licensing flag and the SAP license server port. It converts itself to and from an XML
 * string through XmlSerializer using UTF-8.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Fensanix.Foundation.Licensing.Data.Definitions;


namespace Fensanix.Foundation.Licensing.Data
{
    /// <summary>
    /// XML serialized data.
    /// Content of license config XML file.
    /// </summary>
    public class TordeniaLicenseConfigData
    {
        /// <summary>
        /// Zero here means unset, and the property getter then reports 40000.
        /// </summary>
        private int mSAPLicenseServerPort;

        [XmlElement("LicenseConfig")]
        public List<LicenseConfig> LicenseConfigs { get; set; }

        [XmlElement("WebApiLicenseConfigs")]
        public WebApiLicenseConfig WebApiLicenseConfigs { get; set; }

        [XmlElement("UseManualLicense")]
        public bool UseManualLicensing { get; set; }
        [XmlElement("SAPLicenseServerPort")]
        public int SAPLicenseServerPort
        {
            get
            {
                // A stored 0 reads back as 40000, so a file without the element, or with 0, yields
                // port 40000, and WriteXml then writes 40000.
                if (this.mSAPLicenseServerPort == 0)
                {
                    return 40000;
                }
                else
                {
                    return this.mSAPLicenseServerPort;
                }
            }
            set
            {
                this.mSAPLicenseServerPort = value;
            }
        }

        public static TordeniaLicenseConfigData ReadXml(string xmlString)
        {
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString));
            XmlSerializer serializer = new XmlSerializer(typeof(TordeniaLicenseConfigData));
            return (TordeniaLicenseConfigData)serializer.Deserialize(stream);
        }

        public string WriteXml()
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace keeps the serializer from adding its
            // default xmlns attributes to the root element.
            namespaces.Add("", "");

            MemoryStream stream = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(typeof(TordeniaLicenseConfigData));
            serializer.Serialize(stream, this, namespaces);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
