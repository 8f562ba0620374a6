using System.Runtime.Serialization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration.Messages
{
    /// <summary>
    /// Generic request that carries one nullable key.
    /// </summary>
    [DataContract]
    public class ExternalIntegrationRequestWithKey : ExternalMessageBase
    {
        [DataMember]
        public int? Key;
    }
}
