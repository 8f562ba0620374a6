/*
 * Filter for pick list header queries, and the Required filter of GetPickListHeaderInfoParams;
 * each criterion is nullable or a string, so any of them can be left null.
 */
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListFilter
    {
        public int? DocEntry { get; set; }
        public DocumentStatus? DocStatus { get; set; }
        public string CardCode { get; set; }
        public int? Priority { get; set; }
        public string DestStorLocCode { get; set; }
        public PickListStatus? PickListStatus { get; set; }
        public int? WaveKey { get; set; }
        public string PickListType { get; set; }
    }
}
