/*
 * Carries a selection range for one batch attribute code, kept both as raw strings and as untyped
 * values, plus the convertor code.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class BatchAttributeSelectionInfo
    {
        public string Code { get; set; }
        public string StringValueFrom { get; set; }
        public string StringValueTo { get; set; }
        public object ValueFrom { get; set; }
        public object ValueTo { get; set; }
        public string ConvertorCode { get; set; }
    }
}
