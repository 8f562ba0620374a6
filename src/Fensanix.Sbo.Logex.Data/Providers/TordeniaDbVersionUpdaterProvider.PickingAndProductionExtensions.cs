/*
 * Seeds the configuration records for six warehouse controllers: pick lists, receive from WHS,
 * picking for production, production, proof of delivery and packing. Each Add method registers an
 * extension type bound to a .NET interface, then an extension bound to a concrete class that
 * points back to that type code. It then adds parameters with a converter code, a string default
 * and a group, plus a property joining the type code to the extension code. All links between
 * these records are plain string codes. Every valid value is added after the parameter whose short
 * code it uses, and only the ad hoc location lookups depend on the database server type.
 */
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public partial class TordeniaDbVersionUpdaterProvider : SboProvider
	{
		/// <summary>
		/// Registers the pick list controller under type code PLCONTR and extension code DPLCONTR,
		/// with every parameter below attached to DPLCONTR through its third argument.
		/// </summary>
		private void AddPickListController()
		{
			this.AddUpdateExtensionType("PLCONTR", "IPickListController - Interface used to control picklists", typeof(IPickListController));
			// The last argument, PLCONTR, ties this concrete class to the type registered just
			// above. Renaming either code means changing every place that passes it, including the
			// property at the end of the method.
			this.AddUpdateExtension("DPLCONTR", "Pick list controller - Controls the pick list",
				typeof(Generators.PickListController.PickListController), "PLCONTR");
			// The first parameters pass only six arguments, with no separate short code. The group
			// name follows the default directly, so the identifier PLC-CABU serves on its own.
			this.AddUpdateExtensionParameter("PLC-CABU", "Can the user pick full pallet from bulk location? (Y/N)", "DPLCONTR",
				"CONVBOOL", "True", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("PLC-BULK", "Must the user first pick full pallet from bulk location? (Y/N)", "DPLCONTR",
				"CONVBOOL", "True", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("PLC-FPFL", "Force the user to pick full pallet? (Y/N)", "DPLCONTR",
				"CONVBOOL", "True", "General");
			this.AddUpdateExtensionParameter("PLC-OIUD", "Only pick items on location on same or lower level as dock? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "General");
			this.AddUpdateExtensionParameter("PLC-CBAT", "Copy batch number when selecting alternate item? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("PLC-MRBP", "Make picklist ready before print? (Y/N)", "DPLCONTR",
			"CONVBOOL", "True", "PLC-MRBP", "General");
			this.AddUpdateExtensionParameter("PLC-CWDJ", "JOIN-sql for custom wave description for scanner", "DPLCONTR",
				"CONVSTR", null, "PLC-CWDJ", 900, "General");
			this.AddUpdateExtensionParameter("PLC-CWDF", "Custom wave description fields for scanner", "DPLCONTR",
				"CONVSTR", null, "PLC-CWDF", 901, "General");
			#region Picking
			this.AddUpdateExtensionParameter("DPLCONTR.PC-CNIRI", "Copy non-inventory items to reserve invoice?", "DPLCONTR",
				"CONVBOOL", "False", "PC-CNIRI", "General");
			// A value-list parameter whose default, FullLocationNoPick, is the first of the four
			// valid values registered right after it.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-PIOB", "Pick items order by", "DPLCONTR",
				"CONVVL", "FullLocationNoPick", "PC-PIOB", 900, "NotAdHocPicking");
			// Valid values are keyed by the short code PC-PIOB, not by the qualified identifier
			// DPLCONTR.PC-PIOB. Any new option must use the short code passed as the parameter's
			// code argument.
			this.AddUpdateParameterValidValue("PC-PIOB",
				"FullLocationNoPick", "Order by Full LUID, sequence, no location");
			this.AddUpdateParameterValidValue("PC-PIOB",
				"FullPickedItemLocation", "Order by Full LUID, picked item, locationcode");
			this.AddUpdateParameterValidValue("PC-PIOB",
				"SequenceLocationFullLUID", "Order by Sequence, location code, full LUID");
			this.AddUpdateParameterValidValue("PC-PIOB",
				"CustomSP", "Order by Custom stored procedure");

			// Holds a stored procedure name for the same pick item ordering setting, next to the
			// CustomSP choice just registered. Its default is a procedure name, not empty.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-PIOBS", "Pick items order by - Stored procedure name", "DPLCONTR",
				"CONVSTR", "TORDENIA_SP_PickItemsOrderByLineNum", "PC-PIOBS", 901, "NotAdHocPicking");

			this.AddUpdateExtensionParameter("DPLCONTR.PC-AAI", "Ad hoc alternate item? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "PC-AAI", 0, "NotAdHocPicking");
			// The final argument places each parameter in a group such as AdHocPicking,
			// NotAdHocPicking or General. Here the integer before it is 1, matching other ad hoc
			// entries.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AAGPC", "Allow confirmation that ALL goods were picked", "DPLCONTR", "CONVBOOL", "True", "PC-AAGPC", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AMSCC", "Auto move SSCC on a customer-collected related move", "DPLCONTR", "CONVBOOL", "False", "PC-AMSCC", 1, "AdHocPicking");
			// The default RequiresNoReason must match one of the three codes registered on the
			// following lines for PC-ERSFL.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ERSFL", "Reason requirements when skipping first location (Ad hoc picking)", "DPLCONTR", "CONVVL", "RequiresNoReason", "PC-ERSFL", 1, "AdHocPicking");
			this.AddUpdateParameterValidValue("PC-ERSFL", "RequiresNoReason", "No reason is necessary.");
			this.AddUpdateParameterValidValue("PC-ERSFL", "RequiresReasonFreeText", "Requires user-entered reasontext");
			this.AddUpdateParameterValidValue("PC-ERSFL", "RequiresSelectedReason",
				"Requires selected reason from list");


			// Another ad hoc boolean, stored like the others as the string "False", not as a bool
			// value.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AHPWS", "Ad hoc: Force to scan SSCC? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-AHPWS",
				1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ACMS", "Allow to create master SSCC? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-ACMS", "General");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AMCS", "Allow multiple customers on SSCC?", "DPLCONTR", "CONVBOOL", "False", "PC-AMCS", "General");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AFQ", "Auto fill quantity for packaging types?", "DPLCONTR", "CONVBOOL", "False", "PC-AFQ", "General");

			// PC-WOB offers the same two ordering codes that the packing controller later
			// registers for PAC-ORD. Each set is stored under its own short code, so changing one
			// does not change the other.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-WOB", "Wave order by", "DPLCONTR",
				"CONVVL", "PriorityDueDateWaveKey", "PC-WOB", "NotAdHocPicking");
			this.AddUpdateParameterValidValue("PC-WOB",
				"PriorityDueDateWaveKey", "Order by priority, due date, wave key");
			this.AddUpdateParameterValidValue("PC-WOB", "DueDatePriorityWaveKey", "Order by due date, priority, wave key");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ASW", "Auto select the wave?", "DPLCONTR", "CONVBOOL", "False", "PC-ASW", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ASI", "Auto select batch/BBD on picking?", "DPLCONTR", "CONVBOOL", "False", "PC-ASI", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AISP", "Allow to identify the SSCC to pick on?", "DPLCONTR", "CONVBOOL", "False", "PC-AISP", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ASIP", "Allow to select the item to pick?", "DPLCONTR", "CONVBOOL", "False", "PC-ASIP", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-CITP", "Consolidate items to pick?", "DPLCONTR", "CONVBOOL", "False", "PC-CITP", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-DSI", "Disable selection of items? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-DSI", "General");

			this.AddUpdateExtensionParameter("DPLCONTR.PC-POROB", "Route picking picklist order by", "DPLCONTR",
				"CONVVL", "Priority-DueDate-DocEntry", "PC-POROB", "AdHocPicking");
			// Unlike the other value lists, these options are read from a type rather than listed
			// as strings. Adding an option means changing
			// TordeniaRoutePickingPickListOrderByCodes, and the default Priority-DueDate-DocEntry
			// is passed here as a literal.
			this.AddUpdateParameterValidValues("PC-POROB", typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaRoutePickingPickListOrderByCodes));

			this.AddUpdateExtensionParameter("DPLCONTR.PC-CCOL", "Allow cycle count on alternate picking? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-CCOL", 0, "NotAdHocPicking");

			// Zone picking settings use group ZonePicking and integer 2, apart from the general
			// and ad hoc entries.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-LWZU", "Lock wave by zone/user (Zone picking)", "DPLCONTR",
				"CONVBOOL", "False", "PC-LWZU", 2, "ZonePicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-OSUW", "Only show completely unlocked waves in case of zone picking?", "DPLCONTR", "CONVBOOL", "False", "PC-OSUW", 2, "ZonePicking");
			// An integer parameter whose default is passed as the text "0" under converter
			// CONVINT. Its short code uses an underscore, PC_IPTI, where most nearby codes use a
			// hyphen.
			this.AddUpdateExtensionParameter("DPLCONTR.PC_IPTI", "Time to show 'item is picked' message?",
				"DPLCONTR", "CONVINT", "0", "PC_IPTI", 0, "General");
			// Although registered on the pick list controller, this entry is grouped under
			// Packing. Its default is the text "-1", unlike the "0" used for PC_IPTI just above.
			this.AddUpdateExtensionParameter("DPLCONTR.PC_PPTI", "Time to show pick/pack remarks on packing?",
				"DPLCONTR", "CONVINT", "-1", "PC_PPTI", 10, "Packing");
			// Registered in the older six-argument form, so PLC-CABQ has no separate short code,
			// like the PLC- entries at the top of the method.
			this.AddUpdateExtensionParameter("PLC-CABQ", "Can the user pick bulk quantity from bulk location? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "NotAdHocPicking");

			this.AddUpdateExtensionParameter("DPLCONTR.PC_PBAH", "Allow ad hoc picking from bulk locations?", "DPLCONTR",
				"CONVBOOL", "False", "PC_PBAH", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC_CDAP", "Choose dock on ad hoc picking?", "DPLCONTR",
				"CONVBOOL", "False", "PC_CDAP", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC_MLAP", "Allow to select a moveable location during ad hoc picking", "DPLCONTR",
				"CONVBOOL", "False", "PC_MLAP", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-KPSI", "Ad hoc picking: Keep picking same item? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-KPSI", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-KPSL", "Picking: Keep picking same location? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-KPSL", 0, "Picking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AHIQ", "Ad hoc: Auto fill pick quantity? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-AHIQ", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-SLSA", "Alternate: Show locked quantity for current line? (Y/N)", "DPLCONTR", "CONVBOOL", "True", "PC-SLSA", 0, "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ASML", "Auto selection of moveable location during picking? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-ASML", 0, "General");

			// Uses converter CONVVV, not CONVVL. Its three valid values mix starred tokens with a
			// literal column list.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-SOB", "Stock order by",
				"DPLCONTR", "CONVVV", "*DEFAULT*", "PC-SOB", 0, "NotAdHocPicking");
			this.AddUpdateParameterValidValue("PC-SOB", "*DEFAULT*", "Default Order by");
			// The escaped quotes produce double-quoted column names in the stored value. The list
			// runs Quantity ascending, then IsPickLoc and LogUnitIdentKey_IsNull descending, then
			// LogUnitIdentKey and InternalKey.
			this.AddUpdateParameterValidValue("PC-SOB", "\"Quantity\", \"IsPickLoc\" DESC, \"LogUnitIdentKey_IsNull\" DESC, \"LogUnitIdentKey\", \"InternalKey\"",
				"Order by lowest quantity");
			this.AddUpdateParameterValidValue("PC-SOB", "*BIGGEST PALLET FIRST*", "Order by Highest quantity, oldest LUID");

			this.AddUpdateExtensionParameter("DPLCONTR.PC-PFSS", "Item picking: Force user to scan SSCC when stock is on SSCC? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-PFSS", 0, "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AFQN", "Auto fill quantity (No packaging types)? (Y/N)", "DPLCONTR", "CONVBOOL", "True", "PC-AFQN", 0, "NotAdHocPicking");
			// Group MultiPicking holds this entry and PC-MASW below, the only two multi picking
			// settings here.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-MSMS", "Multi picking: Set movable locations at start of picking? (Y/N)", "DPLCONTR",
				"CONVBOOL", "True", "PC-MSMS", 0, "MultiPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-SILS", "Skip screen to identify the pick location? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "PC-SILS", 0, "NotAdHocPicking");
			// Registered without the integer argument, unlike its MultiPicking neighbour PC-MSMS.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-MASW", "Multi picking: Allow to select wave? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "PC-MASW", "MultiPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-OP1S", "Only pick on 1 SSCC? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "PC-OP1S", 1, "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-CRAP", "Create replenishment orders after picking? (Y/N)", "DPLCONTR",
				"CONVBOOL", "False", "PC-CRAP", 1, "General");


			#region AHP
			// Only one branch runs, so PC-AFGL and PC-AFLS are registered once, with the same
			// identifiers, codes and integers 120 and 121. On MSSQL the defaults name stored
			// procedures (SP_ prefix); on any other server they name functions (FN_ prefix), and
			// the descriptions say so.
			if (this.Connection.DbTool.DbServerType == DbServerType.MSSQL)
			{
				this.AddUpdateExtensionParameter("DPLCONTR.PC-AFGL", "SP name to get the locations", "DPLCONTR", "CONVSTR", "TORDENIA_SP_GetAllLocationsForItemForAdHocPickingInTmp", "PC-AFGL", 120, "AdHocPicking");
				this.AddUpdateExtensionParameter("DPLCONTR.PC-AFLS", "SP name to get the location sequence", "DPLCONTR", "CONVSTR", "TORDENIA_SP_GetFirstSequenceForLocationsForItemForAdHocPicking", "PC-AFLS", 121, "AdHocPicking");
			}
			else
			{
				this.AddUpdateExtensionParameter("DPLCONTR.PC-AFGL", "Function name to get the locations", "DPLCONTR", "CONVSTR", "TORDENIA_FN_GetAllLocationsForItemForAdHocPicking", "PC-AFGL", 120, "AdHocPicking");
				this.AddUpdateExtensionParameter("DPLCONTR.PC-AFLS", "Function name to get the location sequence", "DPLCONTR", "CONVSTR", "TORDENIA_FN_GetFirstSequenceForLocationsForItemForAdHocPicking", "PC-AFLS", 121, "AdHocPicking");
			}
			// Outside the server-type branch, so this view name parameter is registered on every
			// server, with an empty default.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AVGP", "View name to get the products", "DPLCONTR", "CONVSTR", "", "PC-AVGP", 122, "AdHocPicking");
			#endregion

			this.AddUpdateExtensionParameter("DPLCONTR.PC-MPRS", "Make pick list ready for selected line? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-MPRS", 0, "Picking");

			#region PrepareCarts
			// Cart preparation settings use group PrepareCarts and integers 1 to 3, following the
			// order view, wave order, pick list order.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-PCWV", "Wave - View name", "DPLCONTR", "CONVSTR", "TORDENIA_PREPARE_CARTS_WAVE", "PC-PCWV", 1, "PrepareCarts");
			// The default is built from two escaped columns of TORDENIA_PREPARE_CARTS_WAVE,
			// Priority then WaveKey, joined by a comma. Building it with SqlCommandHelper, not a
			// literal, gives it the same escaping as the helper applies elsewhere.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-PCWO", "Wave - Order by", "DPLCONTR", "CONVSTR", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PREPARE_CARTS_WAVE", "Priority") + "," + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PREPARE_CARTS_WAVE", "WaveKey"),
				"PC-PCWO", 2, "PrepareCarts");
			// The default is a comma-separated list of three escaped columns of TORDENIA_PLHE:
			// Priority, then DueDate, then DocEntry.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-PCPO", "Pick list - Order by", "DPLCONTR", "CONVSTR", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "Priority") + "," + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DueDate") + "," + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"),
				"PC-PCPO", 3, "PrepareCarts");
			#endregion PrepareCarts

			// An empty default view name, grouped with the non ad hoc settings.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-SWVN", "Select wave - View name", "DPLCONTR", "CONVSTR", "", "PC-SWVN", 1, "NotAdHocPicking");

			this.AddUpdateExtensionParameter("DPLCONTR.PC-AFFB", "Force first available batch on selecting alternate item? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-AFFB", 0, "NotAdHocPicking");

			// Express ad hoc picking and the stock-for-location setting share group AdHocPicking
			// and integer 1 with the other ad hoc entries.
			this.AddUpdateExtensionParameter("DPLCONTR.PC-EAHP", "Express Ad hoc picking", "DPLCONTR", "CONVBOOL", "False", "PC-EAHP", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-SSFL", "Show stock for location", "DPLCONTR", "CONVBOOL", "False", "PC-SSFL", 1, "AdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-ASDL", "Allow to select destination location? (Y/N)", "DPLCONTR", "CONVBOOL", "False", "PC-ASDL", "NotAdHocPicking");
			this.AddUpdateExtensionParameter("DPLCONTR.PC-AASPB", "Allow alternate stock to pick from bulk locations? (Y/N)", "DPLCONTR", "CONVBOOL", "True", "PC-AASPB", "NotAdHocPicking");
			#endregion
			// Binds property PLCONTR to type PLCONTR and extension DPLCONTR. Here it comes after
			// all parameters, while the proof of delivery and packing methods register their
			// property before their parameters.
			this.AddUpdateProperty("PLCONTR", "Picklist controller", "PLCONTR", "DPLCONTR");
		}
		/// <summary>
		/// Uses RFWCONTR as both the type code and the extension code, while the property gets its
		/// own code, RFWCTRL.
		/// </summary>
		private void AddReceiveFromWHSController()
		{
			this.AddUpdateExtensionType("RFWCONTR", "IReceiveFromWHSController - Interface used to control Receive from WHS flow", typeof(Generators.ReceiveFromWHSController.IReceiveFromWHSController));
			this.AddUpdateExtension("RFWCONTR", "Receive from WHS controller - Controls the Receive from WHS flow", typeof(Generators.ReceiveFromWHSController.ReceiveFromWHSController), "RFWCONTR");
			// These three calls omit "this." but call the same instance method as everywhere else,
			// with no integer argument and all in group General.
			AddUpdateExtensionParameter("RFWCONTR.RFW-VN", "Remarks view name", "RFWCONTR", "CONVSTR", "", "RFW-VN", "General");
			AddUpdateExtensionParameter("RFWCONTR.RFW-LVN", "Line remarks view name", "RFWCONTR", "CONVSTR", "", "RFW-LVN", "General");
			AddUpdateExtensionParameter("RFWCONTR.RFW-MI1T", "Move all items in 1 stock transfer?", "RFWCONTR", "CONVBOOL", "True", "RFW-MI1T", "General");

			this.AddUpdateProperty("RFWCTRL", "Receive from WHS controller", "RFWCONTR", "RFWCONTR");
		}
		/// <summary>
		/// The picking for production controller uses type code PI_PRD_C and extension code
		/// DEPIPRDC, joined by property PPRDCTRL at the end.
		/// </summary>
		private void AddPickingForProductionController()
		{
			this.AddUpdateExtensionType("PI_PRD_C",
				"IPickingForProductionController - Interface used to control the picking for production",
				typeof(Generators.PickingForProductionController.IPickingForProductionController));
			this.AddUpdateExtension("DEPIPRDC", "IPickingForProductionController - Controls the picking for production",
				typeof(Generators.PickingForProductionController.PickingForProductionController), "PI_PRD_C");

			// A value-list parameter with default FEFO_LUID_PickProduction; this method registers
			// no valid values for PFP-ORDB.
			this.AddUpdateExtensionParameter("DEPIPRDC.PFP-ORDB", "Picking order by", "DEPIPRDC", "CONVVL", "FEFO_LUID_PickProduction", "PFP-ORDB", "General");
			this.AddUpdateExtensionParameter("DEPIPRDC.PPC_CPFP", "Create proposal for picking?", "DEPIPRDC", "CONVBOOL", "False", "PPC_CPFP", 1, "General");
			// The calls in this method mix short codes with a PPC_ underscore prefix, a PFP-
			// prefix and a PC- prefix, all qualified by DEPIPRDC.
			this.AddUpdateExtensionParameter("DEPIPRDC.PPC_ACPI", "Allow continuous picking for production?",
				"DEPIPRDC", "CONVBOOL", "False", "PPC_ACPI", "General");
			this.AddUpdateExtensionParameter("DEPIPRDC.PC-FIPP", "Force all ingredients to be on a proposal before creating a pick list?",
				"DEPIPRDC", "CONVBOOL", "False", "PC-FIPP", 1, "General");
			this.AddUpdateProperty("PPRDCTRL", "Picking for production controller", "PI_PRD_C", "DEPIPRDC");
		}
		/// <summary>
		/// The production controller uses type code IPRD_C and extension PRDCONTR, and registers
		/// parameters both before and after the PRDCTRL property.
		/// </summary>
		private void AddProductionController()
		{
			this.AddUpdateExtensionType("IPRD_C", "IProductionController - Production controller", typeof(Generators.ProductionController.IProductionController));
			this.AddUpdateExtension("PRDCONTR", "IProductionController - Controls production orders",
				typeof(Generators.ProductionController.ProductionController), "IPRD_C");

			this.AddUpdateExtensionParameter("PRDCONTR.PRDC-UW", "Use waste? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PRDC-UW", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PRDC-CQ", "Confirm produced quantity after production? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PRDC-CQ", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-MR", "Allow to move stock to prod. line from rest location? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PC-MR", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-ASPR", "Allow starting production order on production receipt flow? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PC-ASPR", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-AMLI", "Auto move all linked items to BOM? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PC-AMLI", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-AFPQ", "Auto fill consumed qty from prepared qty on stop production? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PC-AFPQ", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-SQLU", "Split produced quantity into logistic units of default size", "PRDCONTR", "CONVBOOL", "False", "PC-SQLU", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-SCSL", "Skip consumption screen on flow for linked components?", "PRDCONTR", "CONVBOOL", "False", "PC-SCSL", "General");
			// Takes three answers, Yes, No or Ask, registered below under PC_PLPW with the default
			// No. Each code is its own display text.
			this.AddUpdateExtensionParameter("PRDCONTR.PC_PLPW", "Print labels for open partial weighings when doing Complete weighing? (Yes/No/Ask)",
				"PRDCONTR", "CONVVL", "No", "PC_PLPW", 1, "General");
			this.AddUpdateParameterValidValue("PC_PLPW", "Yes", "Yes");
			this.AddUpdateParameterValidValue("PC_PLPW", "No", "No");
			this.AddUpdateParameterValidValue("PC_PLPW", "Ask", "Ask");

			this.AddUpdateExtensionParameter("PRDCONTR.PC_HMIB", "Hide move all item buttons? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PC_HMIB", "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC_EWPM", "Allow waste to be editable when finishing production on production manager? (Y/N)",
				"PRDCONTR", "CONVBOOL", "False", "PC_EWPM", 1, "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-CCPR", "Proceed with current production order after entering quantity on prod. receipt flow?", "PRDCONTR", "CONVBOOL", "False", "PC-CCPR", 1, "General");
			// An integer limit whose default is the text "5", under converter CONVINT like the
			// timing parameters of the pick list controller.
			this.AddUpdateExtensionParameter("PRDCONTR.PC_SRLS", "Stock row limitation on stop PRD (PRD manager)", "PRDCONTR", "CONVINT", "5", "PC_SRLS", 1, "General");
			this.AddUpdateExtensionParameter("PRDCONTR.PC-ACOC", "Automatically close production orders on completion? (Y/N)", "PRDCONTR", "CONVBOOL", "False", "PC-ACOC", "General");

			//Integration Fensanix Manufacturing
			this.AddUpdateExtensionParameter("PRDCONTR.PC-ISRL", "Integration Fensanix Manufacturing: SP name for removing locks", "PRDCONTR",
				"CONVSTR", "TORDENIA_SP_RemoveLocksForProductionOrderLine", "PC-ISRL", 3, "General");
			// This entry and PC-ISRL above are the only ones with integer 3, and both default to
			// stored procedure names.
			this.AddUpdateExtensionParameter("PRDCONTR.PC-ISIC", "Integration Fensanix Manufacturing: SP name for getting items to consume",
				"PRDCONTR", "CONVSTR", "TORDENIA_SP_GetProductionComponentsToConsume", "PC-ISIC", 3, "General");

			this.AddUpdateProperty("PRDCTRL", "Production controller", "IPRD_C", "PRDCONTR");
			// Registered after the PRDCTRL property, unlike the other production parameters. Its
			// default is "True".
			this.AddUpdateExtensionParameter("PRDCONTR.PC-CPOFS", "Block closing production order from the SAP production order screen? (Y/N)", "PRDCONTR", "CONVBOOL", "True", "PC-CPOFS", "General");
		}
		/// <summary>
		/// Registers the proof of delivery type and binds EldeNorPODController to it as extension
		/// IM2PODC. The property is added before any parameter.
		/// </summary>
		private void AddProofOfDeliveryController()
		{
			this.AddUpdateExtensionType("IPODCTRL", "IProofOfDeliveryController - Interface used for 'Proof of Delivery'", typeof(Fensanix.Sbo.Logex.Data.Generators.ProofOfDeliveryController.IProofOfDeliveryController));
			this.AddUpdateExtension("IM2PODC", "POD Controller - For IM2 ePOD", typeof(Fensanix.Sbo.Logex.Data.Generators.ProofOfDeliveryController.EldeNorPODController), "IPODCTRL");
			this.AddUpdateProperty("PODCTRL", "Proof of delivery Controller", "IPODCTRL", "IM2PODC");
			// Parameter identifiers come from constants on EldeNorPODController.IDs, so renaming
			// one there changes the stored identifier. The short codes, such as PDC-IMPA, are
			// literals here.
			this.AddUpdateExtensionParameter(Generators.ProofOfDeliveryController.EldeNorPODController.IDs.ExtParamImagePath, "Image path",
				"IM2PODC", "CONVSTR", "", "PDC-IMPA", "General");
			// The default SSCC is one of the three codes, SSCC, Item and Batch, registered below
			// under PDC-REM.
			this.AddUpdateExtensionParameter(Generators.ProofOfDeliveryController.EldeNorPODController.IDs.ExtParamRouteExportMode, "Route export mode",
				"IM2PODC", "CONVVL", "SSCC", "PDC-REM", "General");
			this.AddUpdateExtensionParameter(Generators.ProofOfDeliveryController.EldeNorPODController.IDs.ExtParamAllowOnlyFullQuantity, "Allow only full quantity to be delivered? (Y/N)",
				"IM2PODC", "CONVBOOL", "False", "PDC-AFQ", "General");
			this.AddUpdateParameterValidValue("PDC-REM", "SSCC", "SSCC");
			this.AddUpdateParameterValidValue("PDC-REM", "Item", "Item");
			this.AddUpdateParameterValidValue("PDC-REM", "Batch", "Batch");
		}
		/// <summary>
		/// Registers the packing controller as extension DEPC for type IPCTRL and binds them with
		/// property PCTRL before adding parameters.
		/// </summary>
		private void AddPackingController()
		{
			this.AddUpdateExtensionType("IPCTRL", "IPackingController - Interface used for packing controller", typeof(Fensanix.Sbo.Logex.Data.Generators.PackingController.IPackingController));
			this.AddUpdateExtension("DEPC", "Packing Controller - controls the packaging", typeof(Fensanix.Sbo.Logex.Data.Generators.PackingController.PackingController), "IPCTRL");
			this.AddUpdateProperty("PCTRL", "Packing Controller", "IPCTRL", "DEPC");
			// Like the proof of delivery entries, identifiers come from PackingController.IDs
			// constants, while short codes such as PC-ASP are literals.
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamAutomaticShippingCustomerAddress, "Perform automatic shipping per customer/address? (Y/N)",
				"DEPC", "CONVBOOL", "False", "PC-ASP", "General");
			// The default grouping CARD_SHIPTOCODE_ADDRESS is one of the two codes registered
			// below. The other, CARD_ADDRESS, drops ShipToCode from the grouping key.
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamPickListGrouping, "Pick list grouping",
				"DEPC", "CONVVL", "CARD_SHIPTOCODE_ADDRESS", "PAC-PLG", "General");
			this.AddUpdateParameterValidValue("PAC-PLG", "CARD_SHIPTOCODE_ADDRESS", "Grouping on CardCode, ShipToCode, ShipToAddress");
			this.AddUpdateParameterValidValue("PAC-PLG", "CARD_ADDRESS", "Grouping on CardCode, ShipToAddress");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamPackingOrderBy, "Pick list order by",
				"DEPC", "CONVVL", "PriorityDueDateWaveKey", "PAC-ORD", "General");
			this.AddUpdateParameterValidValue("PAC-ORD", "PriorityDueDateWaveKey", "Order by priority, due date, wave key");
			this.AddUpdateParameterValidValue("PAC-ORD", "DueDatePriorityWaveKey", "Order by due date, priority, wave key");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamAskLogisticCarrierOnLUIDFinished, "Ask logistic carrier when LUID is finished?", "DEPC", "CONVBOOL", "False", "PAC-ALLF", "General");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamUsePalletPackingTypeFromCustomer, "Use pallet packing type from customer master data?", "DEPC", "CONVBOOL", "False", "PAC-UPPC", "General");
			// Packing parameters use groups beyond General, such as CombinePackedSSCC,
			// ConsolidatedPacking and ItemAndCashRegisterPacking.
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamCombinePackedSSCCStartWithSSCC, "Start by scanning SSCC?", "DEPC", "CONVBOOL", "False", "PAC-CPSS", "CombinePackedSSCC");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamFinishedLUIDScreenViewName, "Finished LUID screen: View name", "DEPC", "CONVSTR", "", "PAC-FLSV", "General");
			// The default display time is the text "0", under converter CONVINT.
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamTimeToShowFinishedLUIDScreen, "Time to show ‘Packing LUID finished’ message", "DEPC", "CONVINT", "0", "PAC-TSFL", "General");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamAllowPartialPickedPickLsitToBePacked, "Allow partially picked pick lists to be packed (Y/N)", "DEPC", "CONVBOOL", "False", "PAC-APPP", "ConsolidatedPacking");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamAddLogisticCarrierToAllSubSSCC, "Add logistic carriers to all Sub SSCC's (Y/N)", "DEPC", "CONVBOOL", "False", "PAC-ALCS", "General");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamForceScanningItem, "Force user to only scan items? (Y/N)", "DEPC", "CONVBOOL", "False", "PAC-FSIT", "ItemAndCashRegisterPacking");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamAllowExternalSSCC, "Allow the input of an external SSCC? (Y/N)", "DEPC", "CONVBOOL", "False", "PAC-AES", "General");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamForceRescanSSCC, "Force user to rescan SSCC? (Y/N)", "DEPC", "CONVBOOL", "False", "PAC-FRS", "General");
			this.AddUpdateExtensionParameter(Generators.PackingController.PackingController.IDs.ExtParamAllowChangingShippingTypeForLogisticUnit, "Allow changing shipping type for Logistic Unit (Y/N)", "DEPC", "CONVBOOL", "False", "PAC-CSTL", "General");
		}
	}
}
