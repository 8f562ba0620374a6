/*
 * Input of CloseStockTransferRequest. DocEntry is a non-nullable int, so an absent value
 * deserializes as 0.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class CloseStockTransferRequestParams : ParamsBase
    {
        [Required]
        public int DocEntry { get; set; }
    }
}
