/*
 * Registers extension entries for warehouse robots, controllers and generators. Each Add method
 * records an extension type bound to an interface, one or more extensions bound to implementing
 * classes, typed parameters with string defaults, allowed values for choice parameters, and a
 * property that links a type code to an extension code. Every link is made by short code strings:
 * an extension's last argument names its type's code, and a parameter's key prefix and third
 * argument name its extension's code. AddTORDENIAConfig writes plain configuration keys instead.
 * AddUpdateControllerOrGenerator registers a provider from the descriptors it carries, in one
 * call.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System.Data;
    using System.Linq;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;

    using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
    using Fensanix.Sbo.Logex.Data.Generators.TrackAndTraceController;
    using Fensanix.Sbo.Logex.Data.Generators.SampleGenerators;
    using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;
    using Fensanix.Sbo.Logex.Data.Generators.QualityStatusReceptionController;
    using Fensanix.Sbo.Logex.Data.Generators.SerialNumberController;
    using Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators;
    using Fensanix.Sbo.Logex.Data.Generators.CycleCountController;
    using Fensanix.Sbo.Logex.Data.Generators.ContainerManagementController;
    using Fensanix.Sbo.Logex.Data.Generators.FreightChargesController;
    using Fensanix.Sbo.Logex.Data.Generators.OnReleaseOfRouteController;
    using Fensanix.Sbo.Logex.Data.Generators.OnSalesDeliveryCreationController;
    using Fensanix.Sbo.Logex.Data.Generators.DocumentSeriesController;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Sbo.Logex.Data.Generators.PurchaseDeliveryGenerators;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
    using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
    using Fensanix.Sbo.Logex.Data.Generators.SalesReturnGenerators;

    /// <summary>
    /// The TORDENIA DB version updater provider.
    /// </summary>
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        /// <summary>
        /// Add picklist robot
        /// </summary>
        private void AddPicklistRobot()
        {
            // The type code PLRBT ties the following calls together: the extension names it as its
            // last argument, and the property links it to the extension code PLRBTCTR.
            this.AddUpdateExtensionType("PLRBT", "IPickListRobot - Robot for pick lists", typeof(IPickListRobot));
            this.AddUpdateExtension("PLRBTCTR", "Default pick list robot", typeof(PickListRobot), "PLRBT");

            // The property and the type share the code PLRBT. The last argument is the extension
            // code the property points to, so it has to match the code used on the line above.
            this.AddUpdateProperty("PLRBT", "Pick list robot", "PLRBT", "PLRBTCTR");

            // Parameter arguments follow one pattern: key "<extension>.<code>", label, owning
            // extension code, value type, default value as a string, code, and a group name. Here
            // the groups Proposals, Pick lists and Waves split the robot's settings into three
            // blocks of view name, order by and on/off switch.
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CPVN", "View name", "PLRBTCTR", TordeniaParameterType.CONVSTR, "TORDENIA_PICK_LIST_ROBOT_CREATE_PROPOSALS", "PLR-CPVN", "Proposals");
            // The default order-by is built from escaped column names, giving DocDueDate then
            // DocEntry separated by ", ". The text is stored as a plain string parameter value.
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CPOB", "Order by", "PLRBTCTR", TordeniaParameterType.CONVSTR, SqlCommandHelper.EscapeColumnName("DocDueDate") + ", " + SqlCommandHelper.EscapeColumnName("DocEntry"), "PLR-CPOB", "Proposals");
            // Boolean defaults are stored as text: false.ToString() yields "False", not the
            // "Y"/"N" the label mentions, and true.ToString() elsewhere yields "True".
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CP", "Create proposals? (Y/N)", "PLRBTCTR", TordeniaParameterType.CONVBOOL, false.ToString(), "PLR-CP", "Proposals");
            
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CPLV", "View name", "PLRBTCTR", TordeniaParameterType.CONVSTR, "TORDENIA_PICK_LIST_ROBOT_CREATE_PICK_LISTS", "PLR-CPLV", "Pick lists");
            // Pick lists are ordered by DocEntry alone, unlike proposals, which sort by due date
            // first.
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CPLO", "Order by", "PLRBTCTR", TordeniaParameterType.CONVSTR, SqlCommandHelper.EscapeColumnName("DocEntry"), "PLR-CPLO", "Pick lists");
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CPL", "Create pick lists? (Y/N)", "PLRBTCTR", TordeniaParameterType.CONVBOOL, false.ToString(), "PLR-CPL", "Pick lists");

            // The waves group has a view name and a switch but no order-by parameter, unlike the
            // two groups above.
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-GIWV", "Group into waves - View name", "PLRBTCTR", TordeniaParameterType.CONVSTR, "TORDENIA_PICK_LIST_ROBOT_GROUP_INTO_WAVES", "PLR-GIWV", "Waves");
            this.AddUpdateExtensionParameter("PLRBTCTR.PLR-CW", "Group waves? (Y/N)", "PLRBTCTR", TordeniaParameterType.CONVBOOL, false.ToString(), "PLR-CW", "Waves");
        }

        /// <summary>
        /// Add track and trace
        /// </summary>
        private void AddTrackAndTrace()
        {
            // These calls are unqualified but resolve to the same instance methods the other Add
            // methods call through this.
            AddUpdateExtensionType("ITAT_C", "ITackAndTrace - Track and trace controller", typeof(ITrackAndTraceController));

            // The property points to MCTATCTR before that extension is registered on the next
            // lines, because the link is only a code string.
            AddUpdateProperty("TATCTRL", "Track and Trace", "ITAT_C", "MCTATCTR");

            AddUpdateExtension("MCTATCTR", "Movilitas Cloud Track and Trace", typeof(MovilitasCloudTrackAndTraceController), "ITAT_C");
            // The API URL parameter defaults to an empty string, so the extension has no endpoint
            // until one is configured.
            AddUpdateExtensionParameter(
                    "MCTATCTR.TT-APIU",
                    "API URL",
                    "MCTATCTR",
                    TordeniaParameterType.CONVSTR,
                    "",
                    "TT-APIU",
                    "General");
        }

        /// <summary>
        /// Add sample generators
        /// </summary>
        private void AddSamples()
        {
            // A type, one implementing extension and a property linking them, with no parameters.
            // This is the minimal registration pattern used by several methods here.
            AddUpdateExtensionType("ISMPL_GE", "Generates sample orders", typeof(ISampleGenerator));
            AddUpdateExtension("SMPL_GEN", "Generates samples to supplier", typeof(SampleGenerator), "ISMPL_GE");
            AddUpdateProperty("SAMPLEGE", "Sample generator", "ISMPL_GE", "SMPL_GEN");
        }

        /// <summary>
        /// Add best before date
        /// </summary>
        private void AddBestBeforeDate()
        {
            AddUpdateExtensionType("BBD_G", "IBestBeforeDateGenerator - Interface used to generate best before date", typeof(IBestBeforeDateGenerator));
            AddUpdateExtension("DEBBDGEN", "Generates best before date for production", typeof(DefaultBestBeforeDateGenerator), "BBD_G");
            AddUpdateProperty("BBDPRDGE", "Best before for production generator", "BBD_G", "DEBBDGEN");
            // This call has one argument fewer than the others: its key carries no "DEBBDGEN."
            // prefix and no separate code is passed before the group name, so it goes through a
            // different AddUpdateExtensionParameter overload.
            AddUpdateExtensionParameter("BBDP-CU", "Can user change the date (Y,N)", "DEBBDGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "General");
            // The two remaining parameters use the usual prefixed key and code form. Both default
            // to "False".
            AddUpdateExtensionParameter("DEBBDGEN.BBD-CUPG", "Can the user change the bbd number during production? (Y/N)", "DEBBDGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "BBD-CUPG", "General");
            AddUpdateExtensionParameter("DEBBDGEN.BBD-SCOP", "Save changed bbd on production order? (Y/N)", "DEBBDGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "BBD-SCOP", "General");
        }

        /// <summary>
        /// Add parameter for showroom thin client
        /// </summary>
        private void AddShowRoomClient()
        {
            // The extension is tied to the type code IOSE_PS, which this method does not register.
            // The implementing class is TordeniaParameterValue, so the extension carries a set of
            // parameters rather than a controller.
            this.AddUpdateExtension("SHOWRPS", "Showroom ThinClient - ParameterSet", typeof(TordeniaParameterValue), "IOSE_PS");

            // Both parameters use the short overload without a key prefix, like BBDP-CU above. The
            // password default is an ordinary CONVSTR value.
            this.AddUpdateExtensionParameter("SR-PSWD", "Admin password", "SHOWRPS", TordeniaParameterType.CONVSTR, "<admin-password>", "General");
            // The default names the NumInSale column as the number-of-items-in-sales-unit column.
            this.AddUpdateExtensionParameter("SR-NISCN", "Number of items in sales unit column name", "SHOWRPS", TordeniaParameterType.CONVSTR, "NumInSale", "General");
        }

        /// <summary>
        /// Delegates to AddUpdateControllerOrGenerator with the provider instance exposed as
        /// CycleCountController.Me. CycleCountController is passed where an SboProvider is
        /// expected, so it supplies its own type, extension, parameters, valid values and property.
        /// </summary>
        private void AddCycleCountController()
        {
            this.AddUpdateControllerOrGenerator(CycleCountController.Me);
        }

        /// <summary>
        /// Add controller or generator
        /// </summary>
        private void AddUpdateControllerOrGenerator(SboProvider controllerOrGenerator)
        {
            // The five descriptors are read from the given provider and written in this order:
            // type, extension, parameters, valid values, then property. A controller that
            // describes itself therefore needs no hand-written code list like the other methods.
            this.AddUpdateExtensionType(controllerOrGenerator.ExtensionType);
            this.AddUpdateExtension(controllerOrGenerator.Extension);
            this.AddUpdateExtensionParameters(controllerOrGenerator.ExtensionParameters);
            this.AddUpdateParameterValidValues(controllerOrGenerator.ParameterValidValues);
            this.AddUpdateProperty(controllerOrGenerator.Property);
        }

        /// <summary>
        /// Add purchase delivery generator
        /// </summary>
        private void AddPurchaseDeliveryGenerator()
        {
            // The property on the next line points to PDN_GEN before that extension is registered,
            // which works because the link is only a code.
            this.AddUpdateExtensionType("IPDN_GE", "Interface used to generate purchase delivery notes", typeof(IPurchaseDeliveryGenerator));
            this.AddUpdateProperty("PDNGEN", "Purchase delivery generator", "IPDN_GE", "PDN_GEN");

            this.AddUpdateExtension("PDN_GEN", "Purchase delivery generator", typeof(PurchaseDeliveryGenerator), "IPDN_GE");

            this.AddUpdateExtensionParameter("PDN_GEN.PD-RFBD", "Take the rate of the base document?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-RFBD", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-R1T", "Receive all items in one purchase delivery?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-R1T", "General");
            // Two defaults in this list are "True": auto reserve stock, and PD-AEOQ for allowing
            // more than the ordered quantity. Most of the others are "False".
            this.AddUpdateExtensionParameter("PDN_GEN.PD-ARS", "Auto reserve stock when purchase order is linked to sales order?", "PDN_GEN", TordeniaParameterType.CONVBOOL, true.ToString(), "PD-ARS", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-ASBN", "Allow to select batch?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-ASBN", "General");
            // A choice parameter: its default "C" must be one of the valid values added just after
            // it for code PD-CDPLT, which are S for Standard and C for Cross-docking.
            this.AddUpdateExtensionParameter("PDN_GEN.PD-CDPLT", "Cross-docking picklist-type", "PDN_GEN", TordeniaParameterType.CONVVV, "C", "PD-CDPLT", "General");
            // Valid values are keyed by the parameter code, not by the full "PDN_GEN.PD-CDPLT"
            // key.
            this.AddUpdateParameterValidValue("PD-CDPLT", "S", "Standard");
            this.AddUpdateParameterValidValue("PD-CDPLT", "C", "Cross-docking");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-ROL", "Receive on location instead of dock?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-ROL", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-SRI", "Show reserve invoices for purchase order selection?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-SRI", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-AEOQ", "Allow to exceed ordered quantity?", "PDN_GEN", TordeniaParameterType.CONVBOOL, true.ToString(), "PD-AEOQ", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-ASIB", "Auto select internal batch based on batch number?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-ASIB", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-ERBI", "Allow to enter reason on purchase delivery?", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-ERBI", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-SQLU", "Split received quantity into logistic units of default size", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-SQLU", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-CDFP", "Check data in UDF's from PO line? (Y/N)", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-CDFP", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-ATPL", "Ask user to print labels? (Y/N)", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-ATPL", "General");
            // Both remarks view names default to string.Empty, so no view is named until one is
            // configured.
            this.AddUpdateExtensionParameter("PDN_GEN.PD-RWN", "Remarks view name", "PDN_GEN", TordeniaParameterType.CONVSTR, string.Empty, "PD-RWN", "General");
            // This parameter is owned by DEBBDGEN, the best-before-date extension, despite sitting
            // among the purchase delivery settings. It joins the BBD parameters added in
            // AddBestBeforeDate.
            this.AddUpdateExtensionParameter("DEBBDGEN.BBD-GER", "Generate on every receipt", "DEBBDGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "BBD-GER", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-LRVN", "Purchase line remarks view name", "PDN_GEN", TordeniaParameterType.CONVSTR, string.Empty, "PD-LRVN", "General");
            // Grouping purchase deliveries is on by default ("True"), while the remaining-quantity
            // default below is "False".
            this.AddUpdateExtensionParameter("PDN_GEN.PD-GPD", "Group purchase delivery? (Y/N)", "PDN_GEN", TordeniaParameterType.CONVBOOL, true.ToString(), "PD-GPD", "General");
            this.AddUpdateExtensionParameter("PDN_GEN.PD-RQBD", "Remaining quantity by default? (Y/N)", "PDN_GEN", TordeniaParameterType.CONVBOOL, false.ToString(), "PD-RQBD", "General");
        }

        /// <summary>
        /// Add implemenation of IQualityStatusReceptionController.
        /// </summary>
        private void AddQualityStatusReceptionController()
        {
            // The type and both extensions below carry the same description text; only the
            // extension codes and classes tell them apart.
            this.AddUpdateExtensionType("QSRCTRL", "IQualityStatusReceptionController - Gets the quality status for reception", typeof(IQualityStatusReceptionController));

            this.AddUpdateExtension("QSR_CTRL", "IQualityStatusReceptionController - Gets the quality status for reception", typeof(QualityStatusReceptionController), "QSRCTRL");
            // A second implementation for the same type code QSRCTRL, working by batch. Both
            // extensions point to QSRCTRL, so either can be chosen for a property of that type.
            this.AddUpdateExtension("QSRB_CTR", "IQualityStatusReceptionController - Gets the quality status for reception by batch", typeof(QualityStatusReceptionBatchController), "QSRCTRL");

            // These three batch properties refer to the type codes BATCH_RE and BATCH_G and the
            // extension codes EMBAGEN and BGP-EMPT, which this method does not register. Only the
            // link codes are recorded here.
            this.AddUpdateProperty("BATCH1RC", "Batchnumber 1 on company", "BATCH_RE", "EMBAGEN");
            this.AddUpdateProperty("BATCH2RC", "Batchnumber 2 on company", "BATCH_RE", "EMBAGEN");
            this.AddUpdateProperty("BATCHPC", "Batchnumber production company", "BATCH_G", "BGP-EMPT");
            // The company-level property selects QSR_CTRL, not the batch variant QSRB_CTR.
            this.AddUpdateProperty("QSRECC", "QS reception contr. on company", "QSRCTRL", "QSR_CTRL");
        }

        /// <summary>
        /// Add implemenation of IserialNumberController.
        /// </summary>
        private void AddSerialNumberController()
        {
            this.AddUpdateExtensionType("SNCONTR", "ISerialNumberController - Interface used to control serial numbers", typeof(ISerialNumberController));

            this.AddUpdateExtension("DSN_CON", "SerialNumberController - Controls the serial numbers", typeof(SerialNumberController), "SNCONTR");

            // The type and the property share the code SNCONTR. The three parameters are attached
            // to the DSN_CON extension, and each defaults to "False".
            this.AddUpdateProperty("SNCONTR", "Serial number controller", "SNCONTR", "DSN_CON");
            this.AddUpdateExtensionParameter("DSN_CON.SC-ALBS", "Ask for dest. loc. before entering serial numbers? (Y/N)", "DSN_CON", TordeniaParameterType.CONVBOOL, false.ToString(), "SC-ALBS", "General");
            this.AddUpdateExtensionParameter("DSN_CON.SC-AIUC", "Always entering serial numbers in uppercase? (Y/N)", "DSN_CON", TordeniaParameterType.CONVBOOL, false.ToString(), "SC-AIUC", "General");
            this.AddUpdateExtensionParameter("DSN_CON.SC-WSSP", "Picking: Warn when serial number has been sent in the past? (Y/N)", "DSN_CON", TordeniaParameterType.CONVBOOL, false.ToString(), "SC-WSSP", "General");
        }

        /// <summary>
        /// Registers two replenishment extensions under the type REPL_G. IBREPGEN repeats the
        /// DEREPGEN parameter codes and adds RG-SCD (stock coverage, default 15 days) and RG-NDFO.
        /// The property at the end selects DEREPGEN.
        /// </summary>
        private void AddReplenishment()
        {
            this.AddUpdateExtensionType("REPL_G", "IReplenishmentGenerator - Interface used to generate replenishment orders", typeof(IReplenishmentGenerator));
            this.AddUpdateExtension("DEREPGEN", "IReplenishmentGenerator - Generates replenishment orders", typeof(DefaultReplenishmentGenerator), "REPL_G");
            this.AddUpdateExtensionParameter("DEREPGEN.RG-CEF", "Close open orders first? (Y/N)", "DEREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-CEF", "General");
            this.AddUpdateExtensionParameter("DEREPGEN.RG-SLB", "Skip stock when LUID is blocked? (Y/N)", "DEREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-SLB", "General");
            this.AddUpdateExtensionParameter("DEREPGEN.RG-TPL", "Take in account pick lists? (Y/N)", "DEREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-TPL", "General");
            // Integer parameters also take their default as text, here "5" days.
            this.AddUpdateExtensionParameter("DEREPGEN.RG-PLDR", "Pick list due date range (in days)", "DEREPGEN", TordeniaParameterType.CONVINT, "5", "RG-PLDR", "General");
            // The default is the enum name from ReplenishmentStockOrder.FEFO.ToString(), which is
            // "FEFO". It matches the first valid value added below.
            this.AddUpdateExtensionParameter("DEREPGEN.RG-SOB", "Stock order by", "DEREPGEN", TordeniaParameterType.CONVVL, ReplenishmentStockOrder.FEFO.ToString(), "RG-SOB", "General");
            this.AddUpdateExtensionParameter("DEREPGEN.RG-RSOE", "Remove SSCC on execution? (Y/N)", "DEREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-RSOE", "General");
            // The three valid values are keyed by the code RG-SOB, which the stock-order
            // parameters of both DEREPGEN and IBREPGEN carry. The descriptions record the sort
            // keys each option stands for.
            this.AddUpdateParameterValidValue("RG-SOB", ReplenishmentStockOrder.FEFO.ToString(), "Order by BBD, Batch1 Batch2");
            this.AddUpdateParameterValidValue("RG-SOB", ReplenishmentStockOrder.FIFO.ToString(), "Order by Itri key, No LUID, LUID");
            this.AddUpdateParameterValidValue("RG-SOB", ReplenishmentStockOrder.FEFO_ITRI.ToString(), "Order by BBD, ItriKey");
            this.AddUpdateExtensionParameter("DEREPGEN.RG-SZ", "Select zone on replenishment flow? (Y/N)", "DEREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-SZ", "General");
            this.AddUpdateExtensionParameter("DEREPGEN.RG-VN", "Orders view name", "DEREPGEN", TordeniaParameterType.CONVSTR, "TORDENIA_REPLENISHMENT_ORDERS_LIST", "RG-VN", "General");
            // The default order-by sorts ascending by Priority, DueDate, then two columns whose
            // names are read from the MoveOrderDataSet column definitions. Renaming those columns
            // there changes this stored default. Each name is escaped before the pieces are joined
            // with " ASC, ".
            this.AddUpdateExtensionParameter("DEREPGEN.RG-OB", "Orders view order by", "DEREPGEN", TordeniaParameterType.CONVSTR, SqlCommandHelper.EscapeColumnName("Priority") + " ASC, " + SqlCommandHelper.EscapeColumnName("DueDate") + " ASC, " + SqlCommandHelper.EscapeColumnName(Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.MoveOrderDataSet.Columns.MO_DOC_ENTRY.Name) + " ASC, " + SqlCommandHelper.EscapeColumnName(Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.MoveOrderDataSet.Columns.LINEID.Name) + " ASC", "RG-OB", "General");
            // The item-based extension shares the type code REPL_G with DEREPGEN, so both are
            // choices for the REPLGE property.
            this.AddUpdateExtension("IBREPGEN", "IReplenishmentGenerator - Generates item based replenishment orders", typeof(ItemBasedReplenishmentGenerator), "REPL_G");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-CEF", "Close open orders first? (Y/N)", "IBREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-CEF", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-SLB", "Skip stock when LUID is blocked? (Y/N)", "IBREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-SLB", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-SCD", "Stock coverage in days", "IBREPGEN", TordeniaParameterType.CONVINT, "15", "RG-SCD", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-TPL", "Take in account pick lists? (Y/N)", "IBREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-TPL", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-PLDR", "Pick list due date range (in days)", "IBREPGEN", TordeniaParameterType.CONVINT, "5", "RG-PLDR", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-SOB", "Stock order by", "IBREPGEN", TordeniaParameterType.CONVVL, ReplenishmentStockOrder.FEFO.ToString(), "RG-SOB", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-RSOE", "Remove SSCC on execution? (Y/N)", "IBREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-RSOE", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-NDFO", "No destination location on order? (Y/N)", "IBREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-NDFO", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-SZ", "Select zone on replenishment flow? (Y/N)", "IBREPGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "RG-SZ", "General");
            this.AddUpdateExtensionParameter("IBREPGEN.RG-VN", "Orders view name", "IBREPGEN", TordeniaParameterType.CONVSTR, "TORDENIA_REPLENISHMENT_ORDERS_LIST", "RG-VN", "General");
            // This is the same order-by text as the DEREPGEN default, rebuilt here with the same
            // column names.
            this.AddUpdateExtensionParameter("IBREPGEN.RG-OB", "Orders view order by", "IBREPGEN", TordeniaParameterType.CONVSTR, SqlCommandHelper.EscapeColumnName("Priority") + " ASC, " + SqlCommandHelper.EscapeColumnName("DueDate") + " ASC, " + SqlCommandHelper.EscapeColumnName(Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.MoveOrderDataSet.Columns.MO_DOC_ENTRY.Name) + " ASC, " + SqlCommandHelper.EscapeColumnName(Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.MoveOrderDataSet.Columns.LINEID.Name) + " ASC", "RG-OB", "General");
            // The property is registered last and selects DEREPGEN as the extension linked to
            // REPL_G.
            this.AddUpdateProperty("REPLGE", "Replenishment generator", "REPL_G", "DEREPGEN");
        }

        /// <summary>
        /// Writes configuration keys directly, not extension parameters. Each call passes a
        /// slash-separated key, a description, the value type name from
        /// TordeniaParameterType.ToString(), a flag passed as true in every call here, and a string
        /// default.
        /// </summary>
        private void AddTORDENIAConfig()
        {
            // The ASOPLG keys come in two triples, for not-allowed partial delivery (NODL) and
            // partial delivery (DL). Each triple holds an enable flag (AE), receivers (AR) and
            // message text (AT); the flags default to "True" and the receivers to "manager".
            this.AddUpdateTordeniaConfig("ASOPLG/PS_SO_NODL_AE", "ASOPLG - Send message for not allowed partial delivery?", TordeniaParameterType.CONVBOOL.ToString(), true, true.ToString());
            this.AddUpdateTordeniaConfig("ASOPLG/PS_SO_NODL_AR", "ASOPLG - Receivers of message not allowed part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "manager");
            this.AddUpdateTordeniaConfig("ASOPLG/PS_SO_NODL_AT", "ASOPLG - Message content not allowed part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "Not allowed partial delivery");

            this.AddUpdateTordeniaConfig("ASOPLG/PS_SO_DL_AE", "ASOPLG - Send message partial delivery?", TordeniaParameterType.CONVBOOL.ToString(), true, true.ToString());
            this.AddUpdateTordeniaConfig("ASOPLG/PS_SO_DL_AR", "ASOPLG - Receivers of message part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "manager");
            this.AddUpdateTordeniaConfig("ASOPLG/PS_SO_DL_AT", "ASOPLG - Message content part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "Partial delivery made");

            //Create proposal
            this.AddUpdateTordeniaConfig("ASPG/P_PS_SO_NODL_AE", "Create proposal - Send message for not allowed partial delivery?", TordeniaParameterType.CONVBOOL.ToString(), true, true.ToString());
            // The create-proposal keys mirror the ASOPLG set under ASPG/P_, and the texts differ
            // only in the last message.
            this.AddUpdateTordeniaConfig("ASPG/P_PS_SO_NODL_AR", "Create proposal - Receivers of message not allowed part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "manager");
            this.AddUpdateTordeniaConfig("ASPG/P_PS_SO_NODL_AT", "Create proposal - Message content not allowed part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "Not allowed partial delivery");

            this.AddUpdateTordeniaConfig("ASPG/P_PS_SO_DL_AE", "Create proposal - Send message partial delivery?", TordeniaParameterType.CONVBOOL.ToString(), true, true.ToString());
            this.AddUpdateTordeniaConfig("ASPG/P_PS_SO_DL_AR", "Create proposal - Receivers of message part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "manager");
            this.AddUpdateTordeniaConfig("ASPG/P_PS_SO_DL_AT", "Create proposal - Message content part. del.", TordeniaParameterType.CONVSTR.ToString(), true, "Partial delivery to be made");

            // The two sorting-field keys default to empty, leaving the reports' sort fields unset
            // until configured.
            this.AddUpdateTordeniaConfig("GUI/OD_PLP_SRTFLDS", "GUI - Open doc. report 'Picklist proposals' sorting fields", TordeniaParameterType.CONVSTR.ToString(), true, string.Empty);
            this.AddUpdateTordeniaConfig("GUI/OD_PL_SRTFLDS", "GUI - Open doc. report 'Picklists' sorting fields", TordeniaParameterType.CONVSTR.ToString(), true, string.Empty);
            // The API key is stored as a CONVSTR config value with an empty default.
            this.AddUpdateTordeniaConfig("G_APIKEY", "Google API Key", TordeniaParameterType.CONVSTR.ToString(), true, string.Empty);
        }

        /// <summary>
        /// Add implemenation of IContainerManagementController.
        /// </summary>
        private void AddContainerMgmtController()
        {
            // The type, the extension and the property below all use the code CMCONTR. The
            // extension and property find the type through that same string.
            this.AddUpdateExtensionType("CMCONTR", "IContainerManagementController - Controls the containers", typeof(IContainerManagementController));

            this.AddUpdateExtension("CMCONTR", "Container management controller - Controls the containers", typeof(ContainerManagementController), "CMCONTR");
            // The three colour parameters are choice parameters defaulting to YellowGreen, Yellow
            // and Red. Each default appears among the five colours registered below for its code.
            this.AddUpdateExtensionParameter(
                    "CMCONTR.CC-CIR",
                    "Color if values are in range",
                    "CMCONTR",
                    TordeniaParameterType.CONVVV,
                    "YellowGreen",
                    "CC-CIR",
                    "General");
            this.AddUpdateExtensionParameter(
                    "CMCONTR.CC-CL",
                    "Color if values are too low",
                    "CMCONTR",
                    TordeniaParameterType.CONVVV,
                    "Yellow",
                    "CC-CL",
                    "General");
            this.AddUpdateExtensionParameter(
                    "CMCONTR.CC-CU",
                    "Color if values are too high",
                    "CMCONTR",
                    TordeniaParameterType.CONVVV,
                    "Red",
                    "CC-CU",
                    "General");
            // Each of the three colour codes CC-CL, CC-CU and CC-CIR gets the same five choices,
            // stored value equal to description. Adding a colour means adding it under all three
            // codes.
            this.AddUpdateParameterValidValue("CC-CL", "Red", "Red");
            this.AddUpdateParameterValidValue("CC-CL", "Yellow", "Yellow");
            this.AddUpdateParameterValidValue("CC-CL", "YellowGreen", "YellowGreen");
            this.AddUpdateParameterValidValue("CC-CL", "Orange", "Orange");
            this.AddUpdateParameterValidValue("CC-CL", "LightBlue", "LightBlue");
            this.AddUpdateParameterValidValue("CC-CU", "Red", "Red");
            this.AddUpdateParameterValidValue("CC-CU", "Yellow", "Yellow");
            this.AddUpdateParameterValidValue("CC-CU", "YellowGreen", "YellowGreen");
            this.AddUpdateParameterValidValue("CC-CU", "Orange", "Orange");
            this.AddUpdateParameterValidValue("CC-CU", "LightBlue", "LightBlue");
            this.AddUpdateParameterValidValue("CC-CIR", "Red", "Red");
            this.AddUpdateParameterValidValue("CC-CIR", "Yellow", "Yellow");
            this.AddUpdateParameterValidValue("CC-CIR", "YellowGreen", "YellowGreen");
            this.AddUpdateParameterValidValue("CC-CIR", "Orange", "Orange");
            this.AddUpdateParameterValidValue("CC-CIR", "LightBlue", "LightBlue");
            // The thresholds come in lower/upper pairs per measure, stored as integer text: volume
            // 80 and 95, weight 80 and 95, price 90 and 100.
            this.AddUpdateExtensionParameter("CMCONTR.CC-TLV", "Lower threshold: volume (%)", "CMCONTR", TordeniaParameterType.CONVINT, "80", "CC-TLV", "General");
            this.AddUpdateExtensionParameter("CMCONTR.CC-TUV", "Upper threshold: volume (%)", "CMCONTR", TordeniaParameterType.CONVINT, "95", "CC-TUV", "General");
            this.AddUpdateExtensionParameter("CMCONTR.CC-TLW", "Lower threshold: weight (%)", "CMCONTR", TordeniaParameterType.CONVINT, "80", "CC-TLW", "General");
            this.AddUpdateExtensionParameter("CMCONTR.CC-TUW", "Upper threshold: weight (%)", "CMCONTR", TordeniaParameterType.CONVINT, "95", "CC-TUW", "General");
            this.AddUpdateExtensionParameter("CMCONTR.CC-TLP", "Lower threshold: price (%)", "CMCONTR", TordeniaParameterType.CONVINT, "90", "CC-TLP", "General");
            this.AddUpdateExtensionParameter("CMCONTR.CC-TUP", "Upper threshold: price (%)", "CMCONTR", TordeniaParameterType.CONVINT, "100", "CC-TUP", "General");

            // The property is registered before the last parameters of this method, because a
            // parameter links to its extension code, not to the property.
            this.AddUpdateProperty("CMCONTR", "Container management controller", "CMCONTR", "CMCONTR");
            
            this.AddUpdateExtensionParameter("CMCONTR.CC-PRIA", "Allow to show purchase reserve invoices", "CMCONTR", TordeniaParameterType.CONVBOOL, false.ToString(), "CC-PRIA", "General");
            // Lead time between port and warehouse defaults to "0" days.
            this.AddUpdateExtensionParameter("CMCONTR.CC-LTPW", "Lead time in days between port and warehouse", "CMCONTR", TordeniaParameterType.CONVINT, "0", "CC-LTPW", "General");


            // A ContainerLines instance is created only to read its column names, which are joined
            // with ";". For columns A, B and C this gives "A;B;C", and that single string becomes
            // both default and valid value below.
            var customHeaderChoices = string.Join(";", new Data.ImportExport.Files.ContainerLines().Columns.Select(c => c.Name));
            // The purchase header parameter defaults to the joined column list. The one valid
            // value registered next is that same list, labelled Default Header.
            this.AddUpdateExtensionParameter("CMCONTR.COCSVCHP", "CSV purchase custom header", "CMCONTR", TordeniaParameterType.CONVVV, customHeaderChoices, "COCSVCHP", "General");
            this.AddUpdateParameterValidValue("COCSVCHP", customHeaderChoices, "Default Header");
            // The sales header uses the same joined list as default and as its only valid value,
            // under the code COCSVCHS.
            this.AddUpdateExtensionParameter("CMCONTR.COCSVCHS", "CSV sales custom header", "CMCONTR", TordeniaParameterType.CONVVV, customHeaderChoices, "COCSVCHS", "General");
            this.AddUpdateParameterValidValue("COCSVCHS", customHeaderChoices, "Default Header");
        }

        /// <summary>
        /// Add implemenation of IFreightChargesController.
        /// </summary>
        private void AddFreightChargesController()
        {
            this.AddUpdateExtensionType("FC_C", "Freight charges controller", typeof(IFreightChargesController));

            this.AddUpdateExtension("FGCONTR", "Controls the freight charges", typeof(FreightChargesController), "FC_C");
            // The freight charges view name defaults to TORDENIA_FREIGHT_CHARGES.
            this.AddUpdateExtensionParameter("FGCONTR.FC-VN", "View name", "FGCONTR", TordeniaParameterType.CONVSTR, "TORDENIA_FREIGHT_CHARGES", "FC-VN", "General");
            // The price reference defaults to the DOCUMENT_TOTAL code, one of the two valid values
            // added next: document total, or document total before discount.
            this.AddUpdateExtensionParameter("FGCONTR.FC-DPR", "Document price reference", "FGCONTR", TordeniaParameterType.CONVVL, BusinessObjects.Definitions.TordeniaFreightChargesDocumentPriceReferenceCodes.DOCUMENT_TOTAL, "FC-DPR", "General");
            this.AddUpdateParameterValidValue("FC-DPR", BusinessObjects.Definitions.TordeniaFreightChargesDocumentPriceReferenceCodes.DOCUMENT_TOTAL, "Document total");
            this.AddUpdateParameterValidValue("FC-DPR", BusinessObjects.Definitions.TordeniaFreightChargesDocumentPriceReferenceCodes.DOCUMENT_TOTAL_BEFORE_DISCOUNT, "Document total before discount");

            // The property selects FGCONTR for the type FC_C. Property, type and extension codes
            // all differ here.
            this.AddUpdateProperty("FCCTRL", "Freight charges controller", "FC_C", "FGCONTR");
        }

        /// <summary>
        /// Add release controller
        /// </summary>
        private void AddReleaseController()
        {
            // Only the type and a property are registered. No implementing extension is added
            // here.
            this.AddUpdateExtensionType("RR_C", "IOnReleaseOfRouteController - Interface used to control actions on release of route", typeof(IOnReleaseOfRouteController));

            // This property call passes no extension code, so it is not linked to any
            // implementation.
            this.AddUpdateProperty("RRCTRL", "On release of route controller", "RR_C");
        }

        /// <summary>
        /// Add sales delivery creation controller
        /// </summary>
        private void AddSalesDeliveryCreationController()
        {
            this.AddUpdateExtensionType("SD_C", "IOnSalesDeliveryCreationController - Interface used to control actions on sales delivery creation", typeof(IOnSalesDeliveryCreationController));

            // As with RRCTRL, the property is registered for the type SD_C without an extension
            // code.
            this.AddUpdateProperty("SDCTRL", "On sales delivery creation", "SD_C");
        }

        /// <summary>
        /// Add implemenation of IDocumentSeriesController.
        /// </summary>
        private void AddDocumentSeriesController()
        {
            this.AddUpdateExtensionType("DS_C", "IDocumentSeriesController - Interface used to control actions on document series", typeof(IDocumentSeriesController));

            // One extension implements DS_C, and the property DSCTRL points to it.
            this.AddUpdateExtension("DEDOCSER", "Default SAP Document series", typeof(DocumentSeriesController), "DS_C");
            this.AddUpdateProperty("DSCTRL", "Document series controller", "DS_C", "DEDOCSER");
        }

        /// <summary>
        /// Add barcode controller
        /// </summary>
        private void AddBarCodeController()
        {
            // Two barcode extensions implement IBC: GS1BCC with one parameter, and B10AUBCC with
            // none.
            this.AddUpdateExtensionType("IBC", "IBarcodeController - Interface for barcode interpretation", typeof(IBarcodeController));

            this.AddUpdateExtension("GS1BCC", "GS1 Barcode", typeof(GS1BarcodeController), "IBC");
            // Defaults to "False". When switched on, the label says AI(17) is read as AI(15), two
            // GS1 application identifiers.
            this.AddUpdateExtensionParameter("GS1BCC.BC-1715", "Set AI(17) as AI(15) (Y/N)", "GS1BCC", TordeniaParameterType.CONVBOOL, false.ToString(), "BC-1715", "General");

            this.AddUpdateExtension("B10AUBCC", "B10 Automotive Barcode", typeof(B10AutomotiveBarcodeController), "IBC");

            // The property selects GS1BCC. B10AUBCC is registered but not linked here.
            this.AddUpdateProperty("BCCTRL", "Barcode controller", "IBC", "GS1BCC");
        }

        /// <summary>
        /// Add create delivery controller
        /// </summary>
        private void AddCreateDeliveryController()
        {
            // The type code ICDCTRL is bound to ICreateSAPDeliveryFromTORDENIADeliveryController,
            // although its description names ICreateDeliveryController.
            this.AddUpdateExtensionType("ICDCTRL", "ICreateDeliveryController - Interface for creating deliveries", typeof(ICreateSAPDeliveryFromTORDENIADeliveryController));

            // The controller turns a TORDENIA delivery into an SAP delivery and is the default for
            // CDCCTRL.
            this.AddUpdateExtension("CDCTRL", "Create SAP delivery", typeof(CreateSAPDeliveryFromTORDENIADeliveryController), "ICDCTRL");

            this.AddUpdateProperty("CDCCTRL", "Create SAP delivery from TORDENIA delivery controller", "ICDCTRL", "CDCTRL");
        }

        /// <summary>
        /// Add sales return generator
        /// </summary>
        private void AddSalesReturnGenerator()
        {
            // The type code SR_GEN and the extension code SRGEN differ only by the underscore, so
            // each call has to use the right one.
            this.AddUpdateExtensionType("SR_GEN", "Sales Return Generator", typeof(ISalesReturnGenerator));
            this.AddUpdateExtension("SRGEN", "Default sales return generator", typeof(SalesReturnGenerator), "SR_GEN");
            // This call passes Ordinal.General before the group name, so it uses a different
            // AddUpdateExtensionParameter overload from the other parameter calls in this class.
            this.AddUpdateExtensionParameter("SRGEN.SRG-FMP", "Force mono lot pallet? (Y/N)", "SRGEN", TordeniaParameterType.CONVBOOL, false.ToString(), "SRG-FMP", Ordinal.General, "General");

            // The property selects SRGEN for the type SR_GEN.
            this.AddUpdateProperty("SALRETGE", "Sales return generator", "SR_GEN", "SRGEN");
        }
    }
}
