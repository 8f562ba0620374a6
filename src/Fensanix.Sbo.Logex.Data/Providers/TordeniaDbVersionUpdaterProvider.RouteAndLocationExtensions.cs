/*
 * Registers the add-on's configurable parts in the database. For each controller or generator, the
 * code adds an extension type tied to an interface and a default implementation tied to that type
 * by its key. It also adds a property that joins the type to its default implementation, and a set
 * of extension parameters. Each parameter carries a converter code, a default value, a short code,
 * an optional sort number and a group. Parameters using CONVVV are paired with valid-value rows
 * under the same short code, and AddParameterValidValues adds such rows for two codes on their
 * own. The methods share no state except the inherited connection, which AddLocationController
 * reads to choose between HANA and non-HANA SQL text.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;
using Fensanix.Sbo.Logex.Data.Generators.InvoiceController;
using Fensanix.Sbo.Logex.Data.Generators.ChecksController;
using Fensanix.Sbo.Logex.Data.Generators.LocationController;
using Fensanix.Sbo.Logex.Data.Generators.OnConsumeForProductionController;
using Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.Generators.RouteController;
using Fensanix.Sbo.Logex.Data.Generators.StockAllocationScreenController;
using System;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public partial class TordeniaDbVersionUpdaterProvider : SboProvider
	{
		#region Methods

		/// <summary>
		/// Adds the default values to the TORDENIA_OPSP table
		/// </summary>
		private void AddParameterValidValues()
		{
			// PFP-ORDB values are named ordering keys rather than SQL text, and the description
			// spells out each ordering. For example, FEFO_FullPallet_PickProduction sorts by FEFO,
			// then full LUID, then LUID.
			AddUpdateParameterValidValue("PFP-ORDB", "FEFO_LUID_PickProduction", "Order by FEFO, LUID");
			AddUpdateParameterValidValue("PFP-ORDB", "LUID_PickProduction", "Order by LUID for picking for production");
			AddUpdateParameterValidValue("PFP-ORDB", "FEFO_FullPallet_PickProduction", "Order by FEFO, Full LUID, LUID");
			AddUpdateParameterValidValue("PFP-ORDB", "FEFO_PickProduction", "Order by FEFO, no LUID");
			// Unlike the keys above, GUI-SF values are raw ORDER BY fragments written without
			// SqlCommandHelper escaping. The second value sorts by due date first and uses the
			// customer code only to break ties between equal dates.
			AddUpdateParameterValidValue("GUI-SF", "CardCode ASC", "Open sales order, order by customer");
			AddUpdateParameterValidValue("GUI-SF", "DocDueDate ASC, CardCode ASC", "Open sales order, order by due date, customer");
		}

		/// <summary>
		/// Add best before date for reception generator
		/// </summary>
		private void AddBestBeforeDateReceptionGenerator()
		{
			// The type key IBBDRPG links the interface registered here to the implementation on
			// the next line and to the property below.
			AddUpdateExtensionType("IBBDRPG", "IBestBeforeDateReceptionGenerator -Interface used to generate BBD for reception", typeof(IBestBeforeDateReceptionGenerator));
			AddUpdateExtension("BBDGENRP", "Default BBD generator for reception", typeof(BestBeforeDateReceptionGenerator),"IBBDRPG");
			// The parameter key is the extension key, a dot and the short code, so BBDGENRP plus
			// BBDR-CU gives BBDGENRP.BBDR-CU. This CONVBOOL flag defaults to True and passes sort
			// number 0.
			AddUpdateExtensionParameter("BBDGENRP.BBDR-CU", "Can the user change the generated best before date? (Y/N)", "BBDGENRP", "CONVBOOL", "True", "BBDR-CU", 0, "General");
			AddUpdateProperty("BBDRCPGE", "Best before for reception generator", "IBBDRPG", "BBDGENRP");
			// This overload passes no sort number, unlike BBDR-CU above. Calculation from the
			// manufacturing date defaults to False.
			AddUpdateExtensionParameter("BBDGENRP.BBD-CBM", "Allow to calculate based on manufacturing date", "BBDGENRP", "CONVBOOL", "False", "BBD-CBM", "General");
		}

		/// <summary>
		/// Adds the route controller and its parameters to the Logex Add-On tables.
		/// </summary>
		private void AddRouteController()
		{
			// Add the controller extension type.
			AddUpdateExtensionType("IRTCTRL", "IRouteController - Controller type for routes", typeof(IRouteController));

			// Add the default route controller.
			AddUpdateExtension("DERC", "RouteController - Controls the routes", typeof(RouteController), "IRTCTRL");

			// Add the property of "route controller" for the above controller type.
			AddUpdateProperty("RTCTRL", "Route Controller", "IRTCTRL", "DERC");

			// Add the view name for an open picklist, that has no route assigned to it,
			// to the editing form of the picklist.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamViewNameOpenPL, "View name - Open pick list (proposals)", "DERC", "CONVSTR", "TORDENIA_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS", "RC-VNOP", 100, "General");

			// Add the SQL order by part for the open picklist grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamOrderbyOpenPL, "Order by - Open pick list (proposals)", "DERC", "CONVSTR", String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("DocType"), SqlCommandHelper.EscapeColumnName("DocEntry")), "RC-OBOP", 101, "General");

			// Add the localization key for the open picklist grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamLocalizationKeyOpenPL, "Localization key - Open pick list (proposals)", "DERC", "CONVSTR", "Logex.AddOn.RoutePlanningControl.GrdPicklistsWithoutRoute", "RC-LKOP", 102, "General");
			
			// Add the view name for the editing grid of the route.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamViewNameRouteDetails, "View name - Route details", "DERC", "CONVSTR", "TORDENIA_ROUTE_PLANNING_DETAILS", "RC-VNRD", 200, "General");
			
			// Add the localization key for the picklist grid during route editing.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamLocalizationKeyRouteDetails, "Localization key - Route details", "DERC", "CONVSTR", "Logex.AddOn.RouteEditorControl.GrdRouteLines", "RC-LKRD", 202, "General");

			// Add the flag for default POD routes.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamRouteByDefaultPOD, "Routes are by default POD? (Y/N)", "DERC", "CONVBOOL", "False", "RC-PODD", 400, "General");

			// Add the view name for the open routes grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamViewNameOpenRoutes, "View name - Open routes", "DERC", "CONVSTR", "TORDENIA_ROUTE_PLANNING_OPEN_ROUTES", "RC-VNOR", 500, "General");

			// Add the SQL order by part for the open routes grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamOrderbyOpenRoutes, "Order by - Open routes", "DERC", "CONVSTR", SqlCommandHelper.EscapeColumnName("DocEntry"), "RC-OBOR", 501, "General");
			
			// Add the localization key for the open routes grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamLocalizationKeyOpenRoutes, "Localization key - Open routes", "DERC", "CONVSTR", "Logex.AddOn.RoutePlanningControl.GrdOpenRoutes", "RC-LKOR", 502, "General");
			
			// Add the view name of the header document grid on the route planning window
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamViewNameRouteDetailHeader, "View name - Route detail header", "DERC", "CONVSTR", "", "RC-VNRDH", 600, "General");

			// Add SQL order by part for the route detail header grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamOrderbyRouteDetailHeader, "Order by - Route detail header", "DERC", "CONVSTR", "", "RC-OBRDH", 601, "General");

			// Add the column separator in the underlying pick list grid for the header docs grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamColumnSeparatorRouteDetailHeader, "Column separator - Route detail header", "DERC", "CONVSTR", ":", "RC-CSRDH", 700, "General");
			
			// Add the row separator in the underlying pick list grid of the header docs grid.
			AddUpdateExtensionParameter(RouteController.IDs.ExtParamRowSeparatorRouteDetailHeader, "Row separator - Route detail header", "DERC", "CONVSTR", ",", "RC-RSRDH", 701, "General");
		}

		/// <summary>
		/// Stock allocation screen controller
		/// - Controlling of the freezing mechanism
		/// - Evaluation of WarehouseLocationSuggestions per customer during the adding of stock allocations
		/// </summary>
		private void AddStockAllocationController()
		{
			// Stock allocation registration follows the same chain: ISASCTRL names the interface
			// type, DESASCTR the implementation, and SASCTRL the property that joins them.
			AddUpdateExtensionType("ISASCTRL", "IStockAllocationScreenController - Controller type for the stock allocation screen", typeof(IStockAllocationScreenController));
			AddUpdateExtension("DESASCTR", "Controller for the stock allocation screen", typeof(StockAllocationScreenController), "ISASCTRL");

			AddUpdateProperty("SASCTRL", "Stock allocation screen controller", "ISASCTRL", "DESASCTR");

			// Each CONVVV parameter here is followed by a valid-value row under its short code
			// whose value equals the default. For example, SC-COB gets the escaped CardCode
			// column, labelled Customer number.
			AddUpdateExtensionParameter(StockAllocationScreenController.IDs.ExtParamCustomerOrderBy, "Order by (Customer info)", "DESASCTR", "CONVVV", SqlCommandHelper.EscapeColumnName("CardCode"), "SC-COB", "General");
			AddUpdateParameterValidValue("SC-COB", SqlCommandHelper.EscapeColumnName("CardCode"), "Customer number");

			// The default is two escaped columns joined by a comma and a space, ObjType then
			// DocEntry, so rows sort by document type before document entry.
			AddUpdateExtensionParameter(StockAllocationScreenController.IDs.ExtParamSalesOrderOrderBy, "Order by (Sales order info)", "DESASCTR", "CONVVV", String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("ObjType"), SqlCommandHelper.EscapeColumnName("DocEntry")), "SC-SOOB", "General");
			// This repeats the exact String.Format expression used for the default above, so
			// changing one without the other makes the two texts stop matching.
			AddUpdateParameterValidValue("SC-SOOB", String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("ObjType"), SqlCommandHelper.EscapeColumnName("DocEntry")), "Document number");

			// View and localization-key parameters use CONVSTR and get no valid-value rows.
			// Customer and sales-order parameters pair up: SC-CV with SC-SOV, and SC-CLK with
			// SC-SOLK.
			AddUpdateExtensionParameter(
				StockAllocationScreenController.IDs.ExtParamCustomerView,
				"View name (Customer info)",
				"DESASCTR",
				"CONVSTR",
				"TORDENIA_STOCK_ALLOCATION_SCREEN_CUSTOMER",
				"SC-CV",
				"General");

			// This is the view for the sales document side, the counterpart of SC-CV for
			// customers.
			AddUpdateExtensionParameter(
				StockAllocationScreenController.IDs.ExtParamSalesOrderView,
				"View name (Sales order info)",
				"DESASCTR",
				"CONVSTR",
				"TORDENIA_STOCK_ALLOCATION_SCREEN_SALES_DOCUMENT",
				"SC-SOV",
				"General");

			// Localization keys are Logex.AddOn.StockAllocationForm. followed by a grid name; this
			// one ends in CustomerGrid.
			AddUpdateExtensionParameter(
				StockAllocationScreenController.IDs.ExtParamCustomerLocalizationKey,
				"Grid localization key (Customer info)",
				"DESASCTR",
				"CONVSTR",
				"Logex.AddOn.StockAllocationForm.CustomerGrid",
				"SC-CLK",
				"General");

			// This key ends in SalesDocumentGrid, matching the
			// TORDENIA_STOCK_ALLOCATION_SCREEN_SALES_DOCUMENT view above.
			AddUpdateExtensionParameter(
				StockAllocationScreenController.IDs.ExtParamSalesOrderLocalizationKey,
				"Grid localization key (Sales order info)",
				"DESASCTR",
				"CONVSTR",
				"Logex.AddOn.StockAllocationForm.SalesDocumentGrid",
				"SC-SOLK",
				"General");

		}

		/// <summary>
		/// Registers the picklist proposal manager controller. Each of three document kinds gets
		/// one order-by, one view and one localization-key parameter, grouped as PLP_SalesOrder,
		/// PLP_WhsTransfer or PLP_ProductionOrder instead of General.
		/// </summary>
		private void AddPicklistProposalManagerController()
		{
			// IPPMCTRL is the type key that the implementation DEPPMCTR and the property PPMCTRL
			// below refer back to.
			AddUpdateExtensionType("IPPMCTRL", "IPicklistProposalManagerController - Controller type for the picklist proposal manager screen", typeof(IPicklistProposalManagerController));
			AddUpdateExtension("DEPPMCTR", "Controller for the picklist proposal manager screen", typeof(PicklistProposalManagerController), "IPPMCTRL");

			AddUpdateProperty("PPMCTRL", "Picklist proposal manager screen controller", "IPPMCTRL", "DEPPMCTR");

			// The sales default sorts by ObjType then DocEntry, like the stock allocation sales
			// order parameter. The next line repeats that same text as the valid value for
			// PPM-SOOB.
			AddUpdateExtensionParameter(PicklistProposalManagerController.IDs.ExtParamSalesOrderBy, "Order by (Sales order info)", "DEPPMCTR", "CONVVV", String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("ObjType"), SqlCommandHelper.EscapeColumnName("DocEntry")), "PPM-SOOB", "PLP_SalesOrder");
			AddUpdateParameterValidValue("PPM-SOOB", String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("ObjType"), SqlCommandHelper.EscapeColumnName("DocEntry")), "Document number");

			// Transfers and production orders sort on DocEntry alone, and each default is repeated
			// as the valid value for its own short code.
			AddUpdateExtensionParameter(PicklistProposalManagerController.IDs.ExtParamTransferOrderBy, "Order by (Inv. transfer info)", "DEPPMCTR", "CONVVV", SqlCommandHelper.EscapeColumnName("DocEntry"), "PPM-TROB", "PLP_WhsTransfer");
			AddUpdateParameterValidValue("PPM-TROB", SqlCommandHelper.EscapeColumnName("DocEntry"), "Document number");

			AddUpdateExtensionParameter(PicklistProposalManagerController.IDs.ExtParamProductionOrderBy, "Order by (Production info)", "DEPPMCTR", "CONVVV", SqlCommandHelper.EscapeColumnName("DocEntry"), "PPM-PROB", "PLP_ProductionOrder");
			AddUpdateParameterValidValue("PPM-PROB", SqlCommandHelper.EscapeColumnName("DocEntry"), "Document number");

			// The three view defaults differ only in their suffix: SALES, TRANSFER and PRODUCTION.
			// Each sits in the same group as its order-by parameter.
			AddUpdateExtensionParameter(
				PicklistProposalManagerController.IDs.ExtParamSalesView,
				"View name (Sales order info)",
				"DEPPMCTR",
				"CONVSTR",
				"TORDENIA_PICKLIST_PROPOSAL_MANAGER_SALES",
				"PPM-SV",
				"PLP_SalesOrder");

			AddUpdateExtensionParameter(
				PicklistProposalManagerController.IDs.ExtParamTransferView,
				"View name (Inv. transfer info)",
				"DEPPMCTR",
				"CONVSTR",
				"TORDENIA_PICKLIST_PROPOSAL_MANAGER_TRANSFER",
				"PPM-TV",
				"PLP_WhsTransfer");

			AddUpdateExtensionParameter(
				PicklistProposalManagerController.IDs.ExtParamProductionView,
				"View name (Production info)",
				"DEPPMCTR",
				"CONVSTR",
				"TORDENIA_PICKLIST_PROPOSAL_MANAGER_PRODUCTION",
				"PPM-PV",
				"PLP_ProductionOrder");

			// Localization keys end in SalesGrid, TransferGrid and ProductionGrid, one for each
			// group.
			AddUpdateExtensionParameter(
				PicklistProposalManagerController.IDs.ExtParamSalesLocalizationKey,
				"Grid localization key (Sales order info)",
				"DEPPMCTR",
				"CONVSTR",
				"Logex.AddOn.PicklistProposalManagerForm.SalesGrid",
				"PPM-SLK",
				"PLP_SalesOrder");

			AddUpdateExtensionParameter(
				PicklistProposalManagerController.IDs.ExtParamTransferLocalizationKey,
				"Grid localization key (Transfer info)",
				"DEPPMCTR",
				"CONVSTR",
				"Logex.AddOn.PicklistProposalManagerForm.TransferGrid",
				"PPM-TLK",
				"PLP_WhsTransfer");

			AddUpdateExtensionParameter(
				PicklistProposalManagerController.IDs.ExtParamProductionLocalizationKey,
				"Grid localization key (Production info)",
				"DEPPMCTR",
				"CONVSTR",
				"Logex.AddOn.PicklistProposalManagerForm.ProductionGrid",
				"PPM-PLK",
				"PLP_ProductionOrder");
		}

		/// <summary>
		/// New controller used to handle location suggestions
		/// </summary>
		private void AddLocationController()
		{
			// Here the type key is LCONTR and the implementation key is LOCCONTR, so every
			// parameter key below starts with LOCCONTR. followed by its short code.
			AddUpdateExtensionType("LCONTR", "ILocationController - Controller for location suggestions", typeof(ILocationController));
			AddUpdateExtension("LOCCONTR", "Location controller - Handle location suggestions", typeof(LocationController), "LCONTR");
			// The property LCTRL binds type LCONTR to LOCCONTR as its default implementation.
			AddUpdateProperty("LCTRL", "Location controller", "LCONTR", "LOCCONTR");

			//Dynamic use of suggested locations
			AddUpdateExtensionParameter("LOCCONTR.LC-USL", "Use suggested locations?", "LOCCONTR", "CONVBOOL", "False", "LC-USL", -1, "General");
			//Force to use first suggested location during put away
			AddUpdateExtensionParameter("LOCCONTR.LC-FFSLP", "Force to use first suggested location during put away?", "LOCCONTR", "CONVBOOL", "True", "LC-FFSLP", "General");
			//Force to use first suggested location during moves
			AddUpdateExtensionParameter("LOCCONTR.LC-FFSLM", "Force to use first suggested location during moves?", "LOCCONTR", "CONVBOOL", "True", "LC-FFSLM", "General");
			//Allows to suggest empty fixed pick locations
			AddUpdateExtensionParameter("LOCCONTR.LC-ASEFP", "Allow to suggest an empty fixed pick location?", "LOCCONTR", "CONVBOOL", "True", "LC-ASEFP", "General");
			//Allow to suggest pick location during put away
			AddUpdateExtensionParameter("LOCCONTR.LC-ASPP", "Allow to suggest pick locations during put away?", "LOCCONTR", "CONVBOOL", "False", "LC-ASPP", "General");
			//Allow to suggest pick location during moves
			AddUpdateExtensionParameter("LOCCONTR.LC-ASPM", "Allow to suggest pick locations during moves?", "LOCCONTR", "CONVBOOL", "False", "LC-ASPM", "General");
			//Order by default
			String orderByDefault = String.Format("CASE COUNT( \"TORDENIA_INVT\".\"InternalKey\" ) WHEN 0 THEN 0 ELSE 1 END, ISNULL(\"PAZ\".\"Sequence\", 999999999)," +
							   "CASE WHEN \"PAZ\".\"SortPickSequenceDescending\" = 'Y' THEN \"TORDENIA_OSSL\".\"Sequence\" *-1 ELSE \"TORDENIA_OSSL\".\"Sequence\"  END," +
							   "\"TORDENIA_OSSL\".\"Code\"");
			// HANA SQL uses IFNULL where the default text uses ISNULL, so for HANA connections the
			// whole expression is rebuilt with that one function swapped.
			if (this.Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
			{
				// Apart from IFNULL, this text matches the version above, including the 999999999
				// fallback. Any edit to the sort keys has to be made in both strings.
				orderByDefault = String.Format("CASE COUNT( \"TORDENIA_INVT\".\"InternalKey\" ) WHEN 0 THEN 0 ELSE 1 END, IFNULL(\"PAZ\".\"Sequence\", 999999999)," +
											   "CASE WHEN \"PAZ\".\"SortPickSequenceDescending\" = 'Y' THEN \"TORDENIA_OSSL\".\"Sequence\" *-1 ELSE \"TORDENIA_OSSL\".\"Sequence\"  END," +
											   "\"TORDENIA_OSSL\".\"Code\"");
			}
			// Put away and moves share one default expression. Rows holding no TORDENIA_INVT key (COUNT
			// = 0) sort before occupied ones. Zones without a sequence fall back to 999999999 and
			// sort last. When SortPickSequenceDescending is 'Y', location sequences 3 and 5 become
			// -3 and -5, so 5 comes first. The location code breaks the remaining ties.
			AddUpdateExtensionParameter("LOCCONTR.LC-OBPA", "Order by (Put away)", "LOCCONTR", "CONVVV", orderByDefault, "LC-OBPA", "General");
			// Moves reuse orderByDefault, so both order-by parameters start from the same
			// server-specific expression chosen above.
			AddUpdateExtensionParameter("LOCCONTR.LC-OBM", "Order by (Moves)", "LOCCONTR", "CONVVV", orderByDefault, "LC-OBM", "General");

			// Both order-by parameters list that expression as a valid value labelled Default
			// Order by, each under its own short code.
			AddUpdateParameterValidValue("LC-OBPA", orderByDefault, "Default Order by");
			AddUpdateParameterValidValue("LC-OBM", orderByDefault, "Default Order by");
		}

		/// <summary>
		/// Checks controller:
		///   Eliminate checks from the general settings form to the parameters of checks controller 
		/// </summary>
		private void AddChecksController()
		{
			// Checks controller registration follows the type, implementation and property chain,
			// with ICCTRL as the type key.
			AddUpdateExtensionType("ICCTRL", "IChecksController - Interface used to control the checks", typeof(IChecksController));
			AddUpdateExtension("CCTRL", "ChecksController - Controls the checks", typeof(ChecksController), "ICCTRL");
			// The property key CCTRL is the same text as the implementation key passed on the line
			// above.
			AddUpdateProperty("CCTRL", "Checks controller", "ICCTRL", "CCTRL");

			//SSCC: Show global SSCC information? (Y/N)
			AddUpdateExtensionParameter("CC-SGSI", "Check SSCC: Show global SSCC information? (Y/N)", "CCTRL", "CONVBOOL", "False", "General");
		}

		/// <summary>
		/// New controller used to handle actions on consume for production
		/// </summary>
		private void AddConsumeProductionController()
		{
			// Only the interface type and a property are registered here. The property call passes
			// no default implementation key, unlike the other property calls in this file.
			AddUpdateExtensionType("ICPCTRL", "IOnConsumeForProductionController - Interface used to control actions on consume for production", typeof(IOnConsumeForProductionController));
			AddUpdateProperty("OCFPCTRL", "On consume for production controller", "ICPCTRL");
		}

		/// <summary>
		/// Registers the open documents screen controller for seven document kinds. Each kind gets
		/// an order-by parameter with a matching valid value, a view name and a grid localization
		/// key, all in its own OD_ group.
		/// </summary>
		private void AddOpenDocumentScreenController()
		{
			// IODOCTRL is the type key that the implementation DEDOCCTR and the property ODOCTRL
			// refer to.
			AddUpdateExtensionType("IODOCTRL", "IOpenDocumentScreenController - Controller type for the open documment screen", typeof(IOpenDocumentsScreenController));
			AddUpdateExtension("DEDOCCTR", "Controller for the open documents screen", typeof(OpenDocumentsScreenController), "IODOCTRL");

			AddUpdateProperty("ODOCTRL", "Open documents screen controller", "IODOCTRL", "DEDOCCTR");

			//Route
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamRouteOrderBy,
				"Order by (Route)",
				"DEDOCCTR",
				"CONVVV",
				SqlCommandHelper.EscapeColumnName("DocEntry"),
				"ODC-ROB",
				101,
				"OD_Route");

			// Valid values on this screen pass an empty description, unlike the labelled ones in
			// the other methods.
			AddUpdateParameterValidValue("ODC-ROB", SqlCommandHelper.EscapeColumnName("DocEntry"), "");

			// Within a kind, the order-by, view and localization-key parameters get sort numbers
			// ending in 01, 05 and 10; route uses 101, 105 and 110.
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamRouteView,
				"View name (Route)",
				"DEDOCCTR",
				"CONVSTR",
				"TORDENIA_OPEN_DOCUMENT_REPORT_ROUTE",
				"ODC-RVN",
				105,
				"OD_Route");

			// Localization keys for this screen share the prefix
			// Logex.AddOn.OpenDocumentsReportForm.Grid. and end with the document kind.
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamRouteLocalizationKey,
				"Grid localization key (Route)",
				"DEDOCCTR",
				"CONVSTR",
				"Logex.AddOn.OpenDocumentsReportForm.Grid.Route",
				"ODC-RLK",
				110,
				"OD_Route");

			//Pick list
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamPickListOrderBy,
				"Order by (Pick list)",
				"DEDOCCTR",
				"CONVVV",
				SqlCommandHelper.EscapeColumnName("WaveKey"),
				"ODC-PLOB",
				201,
				"OD_PickList");

			// Pick lists sort on the escaped WaveKey column instead of DocEntry, and that same
			// text is the one valid value added for ODC-PLOB.
			AddUpdateParameterValidValue("ODC-PLOB", SqlCommandHelper.EscapeColumnName("WaveKey"), "");

			// View names are TORDENIA_OPEN_DOCUMENT_REPORT_ followed by the document kind, here
			// PICKLIST.
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamPickListView,
				"View name (Pick list)",
				"DEDOCCTR",
				"CONVSTR",
				"TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST",
				"ODC-PLVN",
				205,
				"OD_PickList");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamPickListLocalizationKey,
				"Grid localization key (Pick list)",
				"DEDOCCTR",
				"CONVSTR",
				"Logex.AddOn.OpenDocumentsReportForm.Grid.PickList",
				"ODC-PLLK",
				210,
				"OD_PickList");

			//PickListProposal
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamPickListProposalOrderBy,
				"Order by (Proposal)",
				"DEDOCCTR",
				"CONVVV",
				SqlCommandHelper.EscapeColumnName("DocEntry"),
				"ODC-POB",
				301,
				"OD_PickListProposal");

			// Proposals, move orders and sales shipping all default to DocEntry, each with that
			// same text as its one valid value.
			AddUpdateParameterValidValue("ODC-POB", SqlCommandHelper.EscapeColumnName("DocEntry"), "");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamPickListProposalView,
				"View name (Proposal)",
				"DEDOCCTR",
				"CONVSTR",
				"TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST_PROPOSAL",
				"ODC-PVN",
				305,
				"OD_PickListProposal");

			// The proposal localization key uses short code ODC-PLK, which differs from ODC-PLLK
			// used for pick lists.
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamPickListProposalLocalizationKey,
				"Grid localization key (Proposal)",
				"DEDOCCTR",
				"CONVSTR",
				"Logex.AddOn.OpenDocumentsReportForm.Grid.PickListProposal",
				"ODC-PLK",
				310,
				"OD_PickListProposal");

			//MoveOrder
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamMoveOrderOrderBy,
				"Order by (Move order)",
				"DEDOCCTR",
				"CONVVV",
				SqlCommandHelper.EscapeColumnName("DocEntry"),
				"ODC-MOB",
				401,
				"OD_MoveOrders");

			AddUpdateParameterValidValue("ODC-MOB", SqlCommandHelper.EscapeColumnName("DocEntry"), "");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamMoveOrderView,
				"View name (Move order)",
				"DEDOCCTR",
				"CONVSTR",
				"TORDENIA_OPEN_DOCUMENT_REPORT_MOVE_ORDER",
				"ODC-MVN",
				405,
				"OD_MoveOrders");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamMoveOrderLocalizationKey,
				"Grid localization key (Move order)",
				"DEDOCCTR",
				"CONVSTR",
				"Logex.AddOn.OpenDocumentsReportForm.Grid.MoveOrder",
				"ODC-MLK",
				410,
				"OD_MoveOrders");

			//TordeniaSalesShipping
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamTordeniaSalesShippingOrderBy,
				"Order by (Tordenia sales shipping)",
				"DEDOCCTR",
				"CONVVV",
				SqlCommandHelper.EscapeColumnName("DocEntry"),
				"ODC-SOB",
				501,
				"OD_TordeniaSalesShipping");

			AddUpdateParameterValidValue("ODC-SOB", SqlCommandHelper.EscapeColumnName("DocEntry"), "");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamTordeniaSalesShippingView,
				"View name (Tordenia sales shipping)",
				"DEDOCCTR",
				"CONVSTR",
				"TORDENIA_OPEN_DOCUMENT_REPORT_TORDENIA_SALES_SHIPPING",
				"ODC-SVN",
				505,
				"OD_TordeniaSalesShipping");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamTordeniaSalesShippingLocalizationKey,
				"Grid localization key (Tordenia sales shipping)",
				"DEDOCCTR",
				"CONVSTR",
				"Logex.AddOn.OpenDocumentsReportForm.Grid.TordeniaSalesShipping",
				"ODC-SLK",
				510,
				"OD_TordeniaSalesShipping");

			//Container
			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamContainerOrderBy,
				"Order by (Container)",
				"DEDOCCTR",
				"CONVVV",
				String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("ContainerType"), SqlCommandHelper.EscapeColumnName("DocEntry")),
				"ODC-COB",
				601,
				"OD_Container");

			// Containers sort by ContainerType then DocEntry. The valid value repeats the
			// String.Format text, so the two must be changed together.
			AddUpdateParameterValidValue("ODC-COB", String.Format("{0}, {1}", SqlCommandHelper.EscapeColumnName("ContainerType"), SqlCommandHelper.EscapeColumnName("DocEntry")), "");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamContainerView,
				"View name (Container)",
				"DEDOCCTR",
				"CONVSTR",
				"TORDENIA_OPEN_DOCUMENT_REPORT_CONTAINER",
				"ODC-CVN",
				605,
				"OD_Container");

			AddUpdateExtensionParameter(
				OpenDocumentsScreenController.IDs.ExtParamContainerLocalizationKey,
				"Grid localization key (Container)",
				"DEDOCCTR",
				"CONVSTR",
				"Logex.AddOn.OpenDocumentsReportForm.Grid.Container",
				"ODC-CLK",
				610,
				"OD_Container");

            //Weighorder
            AddUpdateExtensionParameter(
                OpenDocumentsScreenController.IDs.ExtParamWeighOrderOrderBy,
                "Order by (Weigh order)",
                "DEDOCCTR",
                "CONVVV",
                SqlCommandHelper.EscapeColumnName("DocEntry"),
                "ODC-WOOB",
                201,
                "OD_WeighOrders");

            // Weigh order parameters sit in group OD_WeighOrders and use sort numbers 201, 205 and
            // 210.
            AddUpdateParameterValidValue("ODC-WOOB", SqlCommandHelper.EscapeColumnName("DocEntry"), "");

            AddUpdateExtensionParameter(
                OpenDocumentsScreenController.IDs.ExtParamWeighOrderView,
                "View name (Weigh order)",
                "DEDOCCTR",
                "CONVSTR",
                "TORDENIA_OPEN_DOCUMENT_REPORT_WEIGH_ORDER",
                "ODC-WOVN",
                205,
                "OD_WeighOrders");

            AddUpdateExtensionParameter(
                OpenDocumentsScreenController.IDs.ExtParamWeighOrderLocalizationKey,
                "Grid localization key (Weigh order)",
                "DEDOCCTR",
                "CONVSTR",
                "Logex.AddOn.OpenDocumentsReportForm.Grid.WeighOrder",
                "ODC-WOLK",
                210,
                "OD_WeighOrders");
        }
        /// <summary>
        /// Registers the invoice controller by passing the static InvoiceController.Me to
        /// AddUpdateControllerOrGenerator, rather than making separate type, extension and property
        /// calls here.
        /// </summary>
        private void AddInvoiceController()
        {
            this.AddUpdateControllerOrGenerator(InvoiceController.Me);
        }
        #endregion Methods
    }
}
