/*
 * Serializable holder pairing a branch's numeric ID with its name.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    [Serializable]
    public class BranchInfo
    {
        public int BranchID { get; set; }

        public string BranchName { get; set; }
    }
}
