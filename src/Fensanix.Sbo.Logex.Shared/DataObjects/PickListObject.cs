/*
 * One pick list header as a header query returns it, deriving from VersionedObjectBase; unlike in
 * PickListFilter, its numeric and status members are not nullable, so each always has a value.
 */
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListObject : VersionedObjectBase
    {
        public int DocEntry { get; set; }

        public int WaveKey { get; set; }

        public string PickListType { get; set; }

        public int Priority { get; set; }

        public DocumentStatus DocStatus { get; set; }

        public PickListStatus PickListStatus { get; set; }

        public string CardCode { get; set; }

        public string ShipToCode { get; set; }

        public string DestStorLocCode { get; set; }

        public string PickPackRemarks { get; set; }
    }
}
