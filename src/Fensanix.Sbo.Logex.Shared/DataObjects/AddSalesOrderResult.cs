/*
 * Result of AddSalesOrder; it holds the DocEntry that the call returns.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class AddSalesOrderResult : ResultBase
    {
        public int DocEntry { get; set; }
    }
}
