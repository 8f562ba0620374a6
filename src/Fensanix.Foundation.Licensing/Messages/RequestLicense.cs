/*
 * Asks for a license of a given type for an assigned name. It identifies the requester, the
 * application's major and minor version and the license service version, all as XML attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class RequestLicense
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string AssignedName { get; set; }

        [XmlAttribute]
        public string RequesterIdent { get; set; }

        [XmlAttribute]
        public int ApplicationMajorVersion { get; set; }

        [XmlAttribute]
        public int ApplicationMinorVersion { get; set; }

        [XmlAttribute]
        public int LicenseServiceVersion { get; set; }

        /// <summary>
        /// XmlSerializer also uses this constructor, so a message without the LicenseServiceVersion
        /// attribute reads as version 2.
        /// </summary>
        public RequestLicense()
        {
            Type = null;
            AssignedName = null;
            LicenseServiceVersion = 2;
        }

        public RequestLicense(string type, string assignedName, string requesterIdent, int applicationMajorVersion, int applicationMinorVersion, int licenseServiceVersion)
        {
            Type = type;
            AssignedName = assignedName;
            RequesterIdent = requesterIdent;
            ApplicationMajorVersion = applicationMajorVersion;
            ApplicationMinorVersion = applicationMinorVersion;
            LicenseServiceVersion = licenseServiceVersion;
        }
    }
}
