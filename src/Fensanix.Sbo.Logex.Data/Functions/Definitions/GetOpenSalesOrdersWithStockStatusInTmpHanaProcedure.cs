/*
 * Braced schema token, procedure name and table name TMP_GOSOWSS_1 for one stored procedure, kept
 * as constants.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetOpenSalesOrdersWithStockStatusInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp";

        public const string TMP_TABLE = "TMP_GOSOWSS_1";
    }
}
