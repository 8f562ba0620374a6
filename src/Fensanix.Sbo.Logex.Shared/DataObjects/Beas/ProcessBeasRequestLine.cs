/*
 * One line of a ProcessBeasRequestResult. Quantity and RFID are nullable, so they stay null when
 * not given.
 */
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects.Beas
{
    [JsonObject]
    public class ProcessBeasRequestLine
    {
        public int DocEntry { get; set; }

        public int LineNumber { get; set; }

        public string ItemCode { get; set; }

        public double? Quantity { get; set; }

        public int? RFID { get; set; }

        public string Info { get; set; }
    }
}
