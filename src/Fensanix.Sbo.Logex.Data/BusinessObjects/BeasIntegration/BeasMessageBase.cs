/*
 * Describes a data-contract message that pairs an integer window handle with a message type.
 */
using System.Runtime.Serialization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
    [DataContract]
    public class BeasMessageBase
    {
        [DataMember]
        public int WindowHandle;

        [DataMember]
        public BeasMessageType MessageType;
    }

    public enum BeasMessageType
    {
        /// <summary>
        /// Starting at 1 leaves an unset MessageType, which defaults to 0, matching no named
        /// member.
        /// </summary>
        CreatePicklistProposal = 1
    }
}
