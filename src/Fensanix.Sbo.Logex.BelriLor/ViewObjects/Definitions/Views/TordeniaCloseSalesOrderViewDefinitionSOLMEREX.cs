/*
 * Lists the column names of the close-sales-order view, covering picklist, proposal and sales
 * order document entries; unlike the other view definitions here it carries no NAME or DESCR for
 * the view itself.
 */
namespace Fensanix.Sbo.Logex.BelriLor.ViewObjects.Definitions.Views {

    public static class TordeniaCloseSalesOrderViewDefinitionSOLMEREX {

        public static class Columns {
            public static class PickListDocEntry {
                public const string NAME = "PickListDocEntry";
            }

            public static class ProposalDocEntry {
                public const string NAME = "ProposalDocEntry";
            }

            public static class SalesOrderDocEntry {
                public const string NAME = "SalesOrderDocEntry";
            }
        }
    }
}
