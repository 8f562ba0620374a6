/*
 * Request message with no fields, asking for all tokens.
 */
using System.Xml.Serialization;


namespace Fensanix.Foundation.Licensing.Messages
{
    public class GetAllTokens
    {
        public GetAllTokens() { }
    }
}
