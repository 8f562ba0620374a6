/*
 * Serializable record linking an optional branch ID and a document type to a sequence code.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    [Serializable]
    public class SequenceInfo
    {
        public int? BranchID { get; set; }

        public string DocumentType { get; set; }

        public int SequenceCode { get; set; }
    }
}
