using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Asks the server to process one BEAS request document, selected by BeasDocEntry and handled
    /// according to MsgType.
    /// </summary>
    [JsonObject]
    public class ProcessBeasRequestParams : ParamsBase
    {
        /// <summary>
        /// Request Message Type - Move/GR.
        /// </summary>
        [Required]
        public string MsgType { get; set; }

        /// <summary>
        /// Internal identifier of the target BEAS request document.
        /// </summary>
        [Required]
        public int BeasDocEntry { get; set; }
    }
}
