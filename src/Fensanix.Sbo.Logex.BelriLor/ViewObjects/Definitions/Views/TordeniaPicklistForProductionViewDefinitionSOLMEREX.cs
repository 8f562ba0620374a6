/*
 * Gives the picklist-for-production view's name and description, plus three columns: the view's
 * DocEntry, the production document entry and the due date.
 */
namespace Fensanix.Sbo.Logex.BelriLor.ViewObjects.Definitions.Views {

    public static class TordeniaPicklistForProductionViewDefinitionSOLMEREX {
        public const string NAME = "TORDENIA_PICKLIST_FOR_PRODUCTION_SOLMEREX";
        public const string DESCR = "The Tordenia picklist for production SOLMEREX";

        /// <summary>
        /// Unlike the other view definitions here, each column carries a human-readable DESCR
        /// alongside its NAME.
        /// </summary>
        public static class Columns {
            public static class DocEntry {
                public const string NAME = "DocEntry";
                public const string DESCR = "The document number";
            }

            public static class ProductionDocEntry {
                public const string NAME = "ProductionDocEntry";
                public const string DESCR = "Production Doc Entry";
            }

            public static class DueDate {
                public const string NAME = "DueDate";
                public const string DESCR = "Due date";
            }
        }
    }
}
