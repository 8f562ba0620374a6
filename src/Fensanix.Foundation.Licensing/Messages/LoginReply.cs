/*
 * Reply to a login carrying a token and an error code as XML attributes, with error message
 * parameters as an XML array.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class LoginReply
    {
        public LoginReply(string token, int error, string[] errors)
        {
            Token = token;
            Error = error;
            ErrorMsgParams = errors;
        }

        public LoginReply() { }

        [XmlAttribute]
        public int Error { get; set; }
        [XmlArray]
        public string[] ErrorMsgParams { get; set; }

        [XmlAttribute]
        public string Token { get; set; }
    }
}
