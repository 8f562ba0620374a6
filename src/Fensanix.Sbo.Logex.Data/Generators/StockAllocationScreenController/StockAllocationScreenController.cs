/*
 * Maps a stock allocation screen grouping option to the view name, sort clause and localization
 * key used for that grouping. Each of the three methods switches on the same option: SalesOrder
 * and Customer read a configured parameter and fall back to a built-in default, while any other
 * value returns null. The methods read only the dictionary passed in, so they hold no state
 * between calls and can be called in any order.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.StockAllocationScreenController {
    public class StockAllocationScreenController : SboProvider, IStockAllocationScreenController {

        #region Public Methods
        
        /// <summary>
        /// Returns the configured view for the grouping, with the built-in view name used when
        /// "SC-SOV" or "SC-CV" is not set.
        /// </summary>
        public string GetViewName(TordeniaDictionary<string, TordeniaParameterValue> parameters, StockAllocationScreenGroupingOptions groupingOption) {
            switch(groupingOption) {
                case StockAllocationScreenGroupingOptions.SalesOrder:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SC-SOV", "TORDENIA_STOCK_ALLOCATION_SCREEN_SALES_DOCUMENT");                    
                case StockAllocationScreenGroupingOptions.Customer:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SC-CV", "TORDENIA_STOCK_ALLOCATION_SCREEN_CUSTOMER");
                default:
                    // Callers get null, not an exception, for grouping options other than
                    // SalesOrder and Customer.
                    return null;
            }
        }

        public string GetOrderBy(TordeniaDictionary<string, TordeniaParameterValue> parameters, StockAllocationScreenGroupingOptions groupingOption) {
            switch(groupingOption) {
                case StockAllocationScreenGroupingOptions.SalesOrder:
                    // The default sorts by ObjType and then DocEntry, each escaped by
                    // SqlCommandHelper so the column names can be placed into SQL text.
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SC-SOOB",
                        SqlCommandHelper.EscapeColumnName("ObjType") + ", " + SqlCommandHelper.EscapeColumnName("DocEntry"));                    
                case StockAllocationScreenGroupingOptions.Customer:
                    // The default sorts by CardCode only; a configured value replaces the whole
                    // clause, not just its first column.
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SC-COB", SqlCommandHelper.EscapeColumnName("CardCode"));                    
                default:
                    return null;
            }
        }

        /// <summary>
        /// The defaults are localization keys for the sales document grid and the customer grid;
        /// other options yield null.
        /// </summary>
        public string GetLocalizationKey(TordeniaDictionary<string, TordeniaParameterValue> parameters, StockAllocationScreenGroupingOptions groupingOption) {
            switch(groupingOption) {
                case StockAllocationScreenGroupingOptions.SalesOrder:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SC-SOLK", "Logex.AddOn.StockAllocationForm.SalesDocumentGrid");                    
                case StockAllocationScreenGroupingOptions.Customer:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SC-CLK", "Logex.AddOn.StockAllocationForm.CustomerGrid");
                default:
                    return null;
            }
        }
        #endregion Public Methods

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public StockAllocationScreenController() : base() { }
        #endregion Public Constructors

        #region IDs
        public static class IDs {
            #region ExtCode

            /// <summary>
            /// Prefix for each ExtParam key below; the methods above look up the same keys without
            /// it.
            /// </summary>
            public const string ExtCode = "DESASCTR";
            #endregion ExtCode

            #region Parameters
            // Order by

            public static readonly string ExtParamCustomerOrderBy = string.Format("{0}.{1}", IDs.ExtCode, "SC-COB");
            /// <summary>
            /// Each pair holds the customer and sales order variants of one setting, formatted as
            /// ExtCode, a dot and the parameter code.
            /// </summary>
            public static readonly string ExtParamSalesOrderOrderBy = string.Format("{0}.{1}", IDs.ExtCode, "SC-SOOB");

            // Views

            public static readonly string ExtParamCustomerView = string.Format("{0}.{1}", IDs.ExtCode, "SC-CV");
            public static readonly string ExtParamSalesOrderView = string.Format("{0}.{1}", IDs.ExtCode, "SC-SOV");

            // Localization Key

            public static readonly string ExtParamCustomerLocalizationKey = string.Format("{0}.{1}", IDs.ExtCode, "SC-CLK");
            public static readonly string ExtParamSalesOrderLocalizationKey = string.Format("{0}.{1}", IDs.ExtCode, "SC-SOLK");
            #endregion Parameters
        }

        /// <summary>
        /// Grouping name constant; nothing in this class reads it.
        /// </summary>
        public static class Grouping {
            #region General
            public const string General = "General";
            #endregion General
        }
        #endregion IDs
    }
}
