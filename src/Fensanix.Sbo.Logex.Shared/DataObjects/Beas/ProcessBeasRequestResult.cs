/*
 * Result of ITordeniaBeasIntegrationProvider.ProcessBeasRequest: the returned lines, a target
 * location, optional pick list references and an error message.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects.Beas
{
    [JsonObject]
    public class ProcessBeasRequestResult : ResultBase
    {
        /// <summary>
        /// Lines starts empty, so it is non-null unless null is assigned.
        /// </summary>
        public Collection<ProcessBeasRequestLine> Lines { get; set; } = new Collection<ProcessBeasRequestLine>();

        public string TargetLocationCode { get; set; }

        public string ErrorMessage { get; set; }

        public int? PickListProposalDocEntry { get; set; }

        public int? PickListDocEntry { get; set; }

        public bool IsPickListReady { get; set; }
    }
}
