/*
 * Supplies the three settings that a picklist proposal screen needs for each kind of order: the
 * database view to read, the ORDER BY text and the localization key for its grid. Each getter
 * switches on the PicklistProposalManagerOptions value and reads a string parameter from the given
 * dictionary through TordeniaParameterValueProvider, with the third argument as the default value.
 * The getters share no state, so they can be called in any order. An option other than Sales,
 * Transfer or Production makes every getter return null.
 */
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController
{
    public class PicklistProposalManagerController : SboProvider, IPicklistProposalManagerController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Fully qualified parameter identifiers, each formed from the extension code, a dot and a
        /// short suffix; for example, the sales view identifier becomes "DEPPMCTR.PPM-SV".
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DEPPMCTR";
            public static readonly string ExtParamSalesOrderBy = $"{ExtCode}.{"PPM-SOOB"}";
            public static readonly string ExtParamTransferOrderBy = $"{ExtCode}.{"PPM-TROB"}";
            public static readonly string ExtParamProductionOrderBy = $"{ExtCode}.{"PPM-PROB"}";
            public static readonly string ExtParamSalesView = $"{ExtCode}.{"PPM-SV"}";
            public static readonly string ExtParamTransferView = $"{ExtCode}.{"PPM-TV"}";
            public static readonly string ExtParamProductionView = $"{ExtCode}.{"PPM-PV"}";
            public static readonly string ExtParamSalesLocalizationKey = $"{ExtCode}.{"PPM-SLK"}";
            public static readonly string ExtParamTransferLocalizationKey = $"{ExtCode}.{"PPM-TLK"}";
            public static readonly string ExtParamProductionLocalizationKey = $"{ExtCode}.{"PPM-PLK"}";

        }

        /// <summary>
        /// Constant group labels: one general group and one group for each order kind that the
        /// getters handle.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
            public const string SalesOrder = "PLP_SalesOrder";
            public const string ProductionOrder = "PLP_ProductionOrder";
            public const string WhsTransfer = "PLP_WhsTransfer";
        }

        /// <summary>
        /// Returns the view name for the option, or the built-in view name when no value is
        /// configured; for example, Transfer with no value configured gives
        /// TORDENIA_PICKLIST_PROPOSAL_MANAGER_TRANSFER.
        /// </summary>
        public string GetViewName(TordeniaDictionary<string, TordeniaParameterValue> parameters, PicklistProposalManagerOptions option)
        {
            switch (option)
            {
                case PicklistProposalManagerOptions.Sales:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PPM-SV", "TORDENIA_PICKLIST_PROPOSAL_MANAGER_SALES");
                case PicklistProposalManagerOptions.Transfer:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PPM-TV", "TORDENIA_PICKLIST_PROPOSAL_MANAGER_TRANSFER");
                case PicklistProposalManagerOptions.Production:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PPM-PV", "TORDENIA_PICKLIST_PROPOSAL_MANAGER_PRODUCTION");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the sort clause. Each default is made of column names escaped through
        /// SqlCommandHelper: Sales sorts by ObjType and then by DocEntry, while Transfer and
        /// Production sort by DocEntry alone. A configured value is returned as it is, in place of
        /// the whole default clause.
        /// </summary>
        public string GetOrderBy(TordeniaDictionary<string, TordeniaParameterValue> parameters, PicklistProposalManagerOptions option)
        {
            switch (option)
            {
                case PicklistProposalManagerOptions.Sales:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters,
                        "PPM-SOOB", SqlCommandHelper.EscapeColumnName("ObjType") + ", " + SqlCommandHelper.EscapeColumnName("DocEntry"));
                case PicklistProposalManagerOptions.Transfer:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters,
                        "PPM-TROB", SqlCommandHelper.EscapeColumnName("DocEntry"));
                case PicklistProposalManagerOptions.Production:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters,
                        "PPM-PROB", SqlCommandHelper.EscapeColumnName("DocEntry"));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the key under which the grid of the chosen order kind is localized, falling back
        /// to the matching PicklistProposalManagerForm grid key.
        /// </summary>
        public string GetLocalizationKey(TordeniaDictionary<string, TordeniaParameterValue> parameters, PicklistProposalManagerOptions option)
        {
            switch (option)
            {
                case PicklistProposalManagerOptions.Sales:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PPM-SLK", "Logex.AddOn.PicklistProposalManagerForm.SalesGrid");
                case PicklistProposalManagerOptions.Transfer:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PPM-TLK", "Logex.AddOn.PicklistProposalManagerForm.TransferGrid");
                case PicklistProposalManagerOptions.Production:
                    return TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PPM-PLK", "Logex.AddOn.PicklistProposalManagerForm.ProductionGrid");
                default:
                    return null;
            }
        }
    }
}
