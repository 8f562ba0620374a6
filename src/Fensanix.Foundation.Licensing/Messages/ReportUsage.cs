/*
 * Reports whether a license type is in use; both constructors set only InUse, which defaults to
 * false.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class ReportUsage
    {
        [XmlAttribute]
        public string LicenseType { get; set; }

        [XmlAttribute]
        public bool InUse { get; set; }

        public ReportUsage()
        {
            InUse = false;
        }

        public ReportUsage(bool inUse)
        {
            InUse = inUse;
        }
    }
}
