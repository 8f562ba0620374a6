/*
 * Reply listing licenses as strings with an error code and message parameters; Error is an XML
 * attribute, and the parameterless constructor sets it to 0.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class GetAllLicensesReply
    {
        [XmlAttribute]
        public int Error { get; set; }

        [XmlArray]
        public string[] ErrorMsgParams { get; set; }

        [XmlArray]
        public string[] AllLicenses { get; set; }

        public GetAllLicensesReply()
        {
            Error = 0;
        }

        public GetAllLicensesReply(string[] allLicenses, int error, string[] errorMsgParams)
        {
            AllLicenses = allLicenses;
            Error = error;
            ErrorMsgParams = errorMsgParams;
        }
    }
}
