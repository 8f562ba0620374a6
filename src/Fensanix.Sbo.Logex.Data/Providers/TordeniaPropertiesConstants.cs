/*
 * Gives the table names, column names and column values that queries build on as named string
 * constants instead of repeated literals. Every member is a const, so C# copies each value into
 * the code of every assembly that uses it, and after a value changes those assemblies must be
 * rebuilt to see it.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Table names, column names and column values of the ERP schema used by the sales invoice
    /// queries; the same names the other document providers write as literals.
    /// </summary>
    public static class TordeniaPropertiesConstants
    {
        // Tables
        public const string OINVName = "OINV";
        public const string INV1Name = "INV1";
        public const string INV12Name = "INV12";
        public const string ODLNName = "ODLN";
        public const string DLN1Name = "DLN1";
        public const string RDR1Name = "RDR1";
        public const string OCRDName = "OCRD";
        public const string OCPRName = "OCPR";
        public const string OCTGName = "OCTG";
        public const string OITLName = "OITL";
        public const string ITL1Name = "ITL1";
        public const string OBTNName = "OBTN";

        // Columns
        public const string DocEntry = "DocEntry";
        public const string DocNum = "DocNum";
        public const string LineNum = "LineNum";
        public const string ObjType = "ObjType";
        public const string CardCode = "CardCode";
        public const string CntctCode = "CntctCode";
        public const string Name = "Name";
        public const string GlblLocNum = "GlblLocNum";
        public const string GroupNum = "GroupNum";
        public const string PymntGroup = "PymntGroup";
        public const string DocLine = "DocLine";
        /// <summary>
        /// DocLine and DocLineColumnName hold the same text, so code using either name gets the
        /// same column. Changing one without the other would make them point at different columns.
        /// </summary>
        public const string DocLineColumnName = "DocLine";
        public const string DocType = "DocType";
        public const string DocLineNum = "DocLineNum";
        public const string DistNumber = "DistNumber";
        public const string ExpDate = "ExpDate";
        public const string AllocQtyColumnName = "AllocQty";
        public const string LogEntryColumnName = "LogEntry";
        public const string ItemCodeName = "ItemCode";
        public const string SysNumber = "SysNumber";
        /// <summary>
        /// Same text as SysNumber; keep the two values equal.
        /// </summary>
        public const string SysNumberColumnName = "SysNumber";
        public const string StockEff = "StockEff";
        public const string BatchNumberName = "BatchNumber";
        public const string InternalBatchNumberName = "InternalBatchNumber";
        public const string BestBeforeDateName = "BestBeforeDate";

        // Values
        public const string DocstatusValueOpen = "O";
        /// <summary>
        /// Stored as the uppercase letter. String equality in C# is ordinal and case-sensitive, so
        /// code comparing against this constant won't match a lowercase value.
        /// </summary>
        public const string TreeTypeValueIngredientUpper = "I";
    }
}
