/*
 * Supplies the sales order document entry column name as a constant string, reached through
 * Columns.SalesOrderDocEntry.NAME.
 */
namespace Fensanix.Sbo.Logex.MiviRex.ViewObjects.Definitions.Views
{
    public static class SalesOrdersViewDef
    {
        public static class Columns
        {
            public static class SalesOrderDocEntry
            {
                public const string NAME = "SalesOrderDocEntry";
            }
        }
    }
}
