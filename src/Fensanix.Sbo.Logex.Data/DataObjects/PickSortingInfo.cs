/*
 * Links one pick list line, by doc entry and line number, to a wave key used in sorting.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class PickSortingInfo
    {
        public int WaveKey { get; set; }
        public int PickListDocEntry { get; set; }
        public int PickListLineNum { get; set; }
    }
}
