/*
 * Request to change a pick list header: it names the pick list with its Version and carries the
 * new values in ChangePickListData.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class SetPickListHeaderInfoParams : ParamsBase
    {
        [Required]
        public PickListIdentification PickListIdentification;

        [Required]
        public ChangePickListData ChangePickListData;
    }
}
