using System.Runtime.Serialization;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration.Messages
{
    /// <summary>
    /// Service request
    /// </summary>
    [DataContract]
    public class ExternalIntegrationRequestForContainerManagement : ExternalMessageBase
    {
        /// <summary>
        /// Gets or sets the Container code
        /// </summary>
        [DataMember]
        public int? DocEntry;

        /// <summary>
        /// Gets or sets the Container type
        /// </summary>
        [DataMember]
        public TordeniaContainerType? ContainerType;
    }
}
