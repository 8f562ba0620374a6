using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Returned when a new logistic unit with an SSCC is generated.
    /// </summary>
    [JsonObject]
    public class GenerateNewLogisticUnitSSCCResult : ResultBase
    {
        /// <summary>
        /// Details of the newly generated Logistic Unit.
        /// </summary>
        public LogisticUnitID LogisticUnitID { get; set; }
    }

    /// <summary>
    /// Pairs the internal integer key with the SSCC string. Other requests pass the integer as LUID
    /// or LogisticUnitIdentKey.
    /// </summary>
    public class LogisticUnitID
    {
        /// <summary>
        /// Internal Identifier of the Logistic Unit.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// SSCC reference string of the Logistic Unit.
        /// </summary>
        public string SSCC { get; set; }
    }

    /// <summary>
    /// Label print request. It does not derive from ParamsBase, so it carries none of that base's
    /// shared request fields.
    /// </summary>
    [JsonObject]
    public class PrintLUIDParams
    {
        /// <summary>
        ///  Report to be printed.
        /// </summary>
        [Required]
        public int ReportKey { get; set; }

        /// <summary>
        /// Printer to be used.
        /// </summary>
        [Required]
        public string PrinterCode { get; set; }

        /// <summary>
        /// Logistic Unit for which the report will be printed.
        /// </summary>
        [Required]
        public int LUID { get; set; }

        /// <summary>
        /// Number of copies that will be printed. 
        /// </summary>
        [Required]
        public int NumberOfCopies { get; set; }
    }
}
