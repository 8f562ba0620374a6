/*
 * Answer to a license request carrying the type, assigned name, error code, license service
 * version and error message parameters.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class RequestLicenseReply
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string AssignedName { get; set; }

        [XmlAttribute]
        public int Error { get; set; }

        [XmlAttribute]
        public int LicenseServiceVersion { get; set; }

        [XmlArray]
        public string[] ErrorMsgParams { get; set; }

        /// <summary>
        /// LicenseServiceVersion stays 0 when the attribute is absent, whereas RequestLicense
        /// defaults it to 2.
        /// </summary>
        public RequestLicenseReply()
        {
            Type = null;
            AssignedName = null;
            Error = 0;
        }

        public RequestLicenseReply(string type, string assignedName, int error, int licenseServiceVersion, string[] errorMsgParams)
        {
            Type = type;
            AssignedName = assignedName;
            Error = error;
            ErrorMsgParams = errorMsgParams;
            LicenseServiceVersion = licenseServiceVersion;
        }
    }
}
