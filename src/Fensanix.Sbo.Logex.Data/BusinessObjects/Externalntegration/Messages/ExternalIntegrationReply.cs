/*
 * Reply message that adds a result status and error text to the inherited window handle and
 * message type.
 */
using System.Runtime.Serialization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration.Messages
{
    [DataContract]
    public class ExternalIntegrationReply : ExternalMessageBase
    {
        [DataMember]
        public ExternalReplyResultTypes Status;
        [DataMember]
        public string ErrorMessage;
    }
}
