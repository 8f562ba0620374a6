/*
 * Returns the logistic unit and master logistic unit IDs from a pick, a map of int keys to lists
 * of created master IDs, and -1 as NoMasterLUID.
 */
using System;
using System.Collections.Generic;

using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class PickedResultInfo
    {
        public int? LUID { get; set; }
        public int? MasterLUID { get; set; }
        public TordeniaDictionary<int,List<int>> ListOfCreatedMasterLUID { get; set; }

        public static int NoMasterLUID
        {
            get
            {
                return -1;
            }
        }
    }
}
