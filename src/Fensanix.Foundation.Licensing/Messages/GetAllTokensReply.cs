/*
 * Reply listing tokens as strings with an error code and message parameters; the full constructor
 * takes the error first and the token array last.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class GetAllTokensReply
    {
        public GetAllTokensReply() { }
        public GetAllTokensReply(int error, string[] errorMsgParams, string[] allTokens)
        {
            Error = error;
            ErrorMsgParams = errorMsgParams;
            AllTokens = allTokens;
        }

        [XmlAttribute]
        public int Error { get; set; }

        [XmlArray]
        public string[] ErrorMsgParams { get; set; }

        [XmlArray]
        public string[] AllTokens { get; set; }
    }
}
