/*
 * Holds two pick list type codes, one for the full pallet and one for the item pick part of a
 * split pick list.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class PickListTypeInfo
    {
        public String SplitPickListFullPalletPickListType { get; set; }
        public String SplitPickListItemPickPickListType { get; set; }
    }
}
