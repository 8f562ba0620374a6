/*
 * Reply to a usage report with an error code attribute and message parameters; the parameterless
 * constructor sets Error to 0.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class ReportUsageReply
    {
        [XmlAttribute]
        public int Error { get; set; }

        [XmlArray]
        public string[] ErrorMsgParams { get; set; }

        public ReportUsageReply()
        {
            Error = 0;
        }

        public ReportUsageReply(int error, string[] errorMsgParams)
        {
            Error = error;
            ErrorMsgParams = errorMsgParams;
        }
    }
}
