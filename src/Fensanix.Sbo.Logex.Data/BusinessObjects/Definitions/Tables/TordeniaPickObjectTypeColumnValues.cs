/*
 * Names four pick object types, each VALUE equal to its class name. "WhsTransfer" is a prefix of
 * "WhsTransferProd", so matching must compare the full string. Per DESCR, Sales covers both orders
 * and reserve invoices.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPickObjectTypeColumnValues
    {
        public static class Production
        {
            public const string VALUE = "Production";
            public const string DESCR = "Production";
        }

        public static class Sales
        {
            public const string VALUE = "Sales";
            public const string DESCR = "Sales: Order or reserve invoice";
        }

        public static class WhsTransfer
        {
            public const string VALUE = "WhsTransfer";
            public const string DESCR = "Warehouse transfer request";
        }

        public static class WhsTransferProd
        {
            public const string VALUE = "WhsTransferProd";
            public const string DESCR = "Warehouse transfer request for production picking";
        }
    }
}
