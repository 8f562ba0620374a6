using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the types of report format
    /// </summary>
    [Flags]
    public enum TordeniaReportFormat : int
    {
        /// <summary>
        /// These are sequential codes, not bits: Coresuite (3) equals Unknown combined with
        /// CrystalReports.
        /// </summary>
        Unknown = 1,
        CrystalReports = 2,
        Coresuite = 3,
        CrystalReportsBySAP = 4,
        XSLTTransformation = 5
    }
}
