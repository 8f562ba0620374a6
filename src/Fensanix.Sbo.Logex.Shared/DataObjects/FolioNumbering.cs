/*
 * Folio number range together with a POINumber; either bound of the range may be null.
 */
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class FolioNumbering
    {
        public string POINumber { get; set; }

        public int? FolioNumberFrom { get; set; }

        public int? FolioNumberTo { get; set; }
    }
}
