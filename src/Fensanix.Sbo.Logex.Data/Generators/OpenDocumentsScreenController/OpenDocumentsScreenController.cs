/*
 * Works out, for each kind of open document shown on a screen, which database view to read, which
 * ORDER BY text to sort with and which localization key labels its grid. Each of the three public
 * methods takes the same parameter dictionary and document type, switches on the type, and asks
 * TordeniaParameterValueProvider for a string stored under a short code such as "ODC-RVN", passing
 * a built-in literal as the default. The methods share no instance state and can be called in any
 * order. A document type outside the seven handled cases gets null from all three methods.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController
{
    /// <summary>
    /// Inherits SboProvider and exposes the three lookups through IOpenDocumentsScreenController.
    /// Every lookup reads only its arguments and constants.
    /// </summary>
    public class OpenDocumentsScreenController : SboProvider, IOpenDocumentsScreenController
    {
        /// <summary>
        /// Gets the logger through reflection on the declaring type, so the logger name follows the
        /// class even if it is renamed or moved.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the parameter codes fully qualified by the extension code. Each one is built as
        /// ExtCode, a dot, then the short code that the lookup methods below pass on their own.
        /// </summary>
        public static class IDs
        {
           public const String ExtCode = "DEDOCCTR";
           /// <summary>
           /// Example: this yields "DEDOCCTR.ODC-ROB". The suffix "ODC-ROB" is the key GetOrderBy
           /// uses for routes. These are static readonly rather than const because String.Format
           /// runs when the type is initialized.
           /// </summary>
           public static readonly String ExtParamRouteOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-ROB");
           public static readonly String ExtParamPickListProposalOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-POB");
           public static readonly String ExtParamPickListOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-PLOB");
           public static readonly String ExtParamWeighOrderOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-WOOB");
           public static readonly String ExtParamMoveOrderOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-MOB");
           public static readonly String ExtParamTordeniaSalesShippingOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-SOB");
           public static readonly String ExtParamContainerOrderBy = String.Format("{0}.{1}", ExtCode, "ODC-COB");
           
           /// <summary>
           /// The view-name codes follow the same pattern as the order-by codes above. For example,
           /// the route entry is "DEDOCCTR.ODC-RVN", which matches the short key in GetViewName.
           /// </summary>
           public static readonly String ExtParamRouteView = String.Format("{0}.{1}", ExtCode, "ODC-RVN");
           public static readonly String ExtParamPickListProposalView = String.Format("{0}.{1}", ExtCode, "ODC-PVN");
           public static readonly String ExtParamPickListView = String.Format("{0}.{1}", ExtCode, "ODC-PLVN");
           public static readonly String ExtParamWeighOrderView = String.Format("{0}.{1}", ExtCode, "ODC-WOVN");
           public static readonly String ExtParamMoveOrderView = String.Format("{0}.{1}", ExtCode, "ODC-MVN");
           public static readonly String ExtParamTordeniaSalesShippingView = String.Format("{0}.{1}", ExtCode, "ODC-SVN");
           public static readonly String ExtParamContainerView = String.Format("{0}.{1}", ExtCode, "ODC-CVN");

           /// <summary>
           /// The localization-key codes follow the same pattern. The pick list proposal entry
           /// takes "ODC-PLK" while the pick list entry takes "ODC-PLLK", so the two must not be
           /// swapped.
           /// </summary>
           public static readonly String ExtParamRouteLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-RLK");
           public static readonly String ExtParamPickListProposalLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-PLK");
           public static readonly String ExtParamPickListLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-PLLK");
           public static readonly String ExtParamMoveOrderLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-MLK");
           public static readonly String ExtParamTordeniaSalesShippingLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-SLK");
           public static readonly String ExtParamContainerLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-CLK");
           public static readonly String ExtParamWeighOrderLocalizationKey = String.Format("{0}.{1}", ExtCode, "ODC-WOLK");
        }
    
        /// <summary>
        /// Constant group names, one per document type plus "General". Only their string values are
        /// defined here.
        /// </summary>
        public static class Grouping
        { 
            public const String General = "General";
            public const String Route = "OD_Route";
            public const String PickList = "OD_PickList";
            public const String PickListProposal = "OD_PickListProposal";
            public const String MoveOrders = "OD_MoveOrders";
            public const String Container = "OD_Container";
            public const String WeighOrders = "OD_WeighOrders";
            public const String TordeniaSalesShipping = "OD_TordeniaSalesShipping";
        }

        /// <summary>
        /// Returns the name of the view that supplies a document type's rows. The parameter under
        /// the type's short code is used, and otherwise the built-in view name given as the
        /// default. For example, a Route with no "ODC-RVN" entry is handed the default
        /// "TORDENIA_OPEN_DOCUMENT_REPORT_ROUTE".
        /// </summary>
        public string GetViewName(TordeniaDictionary<string, TordeniaParameterValue> parameters, OpenDocumentsScreenDocumentType docType)
        {
            switch (docType)
            {
                case OpenDocumentsScreenDocumentType.Route:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-RVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_ROUTE");
                case OpenDocumentsScreenDocumentType.PickListProposal:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-PVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST_PROPOSAL");
                case OpenDocumentsScreenDocumentType.PickList:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-PLVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST");
                case OpenDocumentsScreenDocumentType.MoveOrder:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-MVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_MOVE_ORDER");
                case OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-SVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_TORDENIA_SALES_SHIPPING");
                case OpenDocumentsScreenDocumentType.Container:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-CVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_CONTAINER");
                case OpenDocumentsScreenDocumentType.WeighOrder:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-WOVN", @"TORDENIA_OPEN_DOCUMENT_REPORT_WEIGH_ORDER");
                // Any enum value not listed above, including one added later, returns null.
                // Callers must check for null before using the view name.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the text of an ORDER BY clause for a document type. A stored parameter overrides
        /// the default, and its text is passed back as it is. Most types default to the escaped
        /// DocEntry column.
        /// </summary>
        public string GetOrderBy(TordeniaDictionary<string, TordeniaParameterValue> parameters, OpenDocumentsScreenDocumentType docType)
        {
            switch (docType)
            {
                case OpenDocumentsScreenDocumentType.Route:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-ROB", SqlCommandHelper.EscapeColumnName("DocEntry"));

                // Pick lists default to sorting by WaveKey rather than DocEntry, so lines from the
                // same wave stay together.
                case OpenDocumentsScreenDocumentType.PickList:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-PLOB", SqlCommandHelper.EscapeColumnName("WaveKey"));

                case OpenDocumentsScreenDocumentType.PickListProposal:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-POB", SqlCommandHelper.EscapeColumnName("DocEntry"));

                case OpenDocumentsScreenDocumentType.MoveOrder:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-MOB", SqlCommandHelper.EscapeColumnName("DocEntry"));
                case OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-SOB", SqlCommandHelper.EscapeColumnName("DocEntry"));
                case OpenDocumentsScreenDocumentType.Container:
                    // The container default joins two escaped column names with ", ". Rows sort by
                    // ContainerType first, and DocEntry only orders rows that share a type.
                    // Changing the order of the two columns changes how the grid is grouped.
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-COB", SqlCommandHelper.EscapeColumnName("ContainerType") + ", " + SqlCommandHelper.EscapeColumnName("DocEntry"));
                case OpenDocumentsScreenDocumentType.WeighOrder:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-WOOB", SqlCommandHelper.EscapeColumnName("DocEntry"));
                // As in GetViewName, unknown types give null rather than a default column. A
                // caller that builds SQL from this result has to handle that case.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the key used to look up the grid's localized caption for a document type. A
        /// parameter under the short code can redirect it, and otherwise the key defaults to
        /// "Logex.AddOn.OpenDocumentsReportForm.Grid." followed by the type name.
        /// </summary>
        public string GetLocalizationKey(TordeniaDictionary<string, TordeniaParameterValue> parameters, OpenDocumentsScreenDocumentType docType)
        {
            switch (docType)
            {
                case OpenDocumentsScreenDocumentType.Route:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-RLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.Route");
                case OpenDocumentsScreenDocumentType.PickList:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-PLLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.PickList");
                case OpenDocumentsScreenDocumentType.PickListProposal:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-PLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.PickListProposal");
                case OpenDocumentsScreenDocumentType.MoveOrder:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-MLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.MoveOrder");
                case OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-SLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.TordeniaSalesShipping");
                case OpenDocumentsScreenDocumentType.Container:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-CLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.Container");
                case OpenDocumentsScreenDocumentType.WeighOrder:
                    return
                        TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "ODC-WOLK", @"Logex.AddOn.OpenDocumentsReportForm.Grid.WeighOrder");
                // Unlisted types return null here too, so all three methods agree on which
                // document types are supported.
                default:
                    return null;
            }
        }
    }
}
