/*
 * Schema token and name of one stored procedure. No table name is defined for it.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class ImportSAPStockHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_ImportSAPStock";
    }
}
