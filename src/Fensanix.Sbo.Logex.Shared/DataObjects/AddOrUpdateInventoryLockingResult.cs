/*
 * Result of AddOrUpdateInventoryLocking; Error is its only member, because ResultBase declares
 * none.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class AddOrUpdateInventoryLockingResult : ResultBase
    {
        public string Error { get; set; }
    }
}
