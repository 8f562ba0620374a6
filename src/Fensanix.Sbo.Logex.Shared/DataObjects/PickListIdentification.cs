/*
 * Identifies one pick list by DocEntry together with a Version string, as
 * SetPickListHeaderInfoParams uses it.
 */
using System;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListIdentification
    {
        [System.ComponentModel.DataAnnotations.Required]
        public int DocEntry { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public string Version { get; set; }
    }
}
