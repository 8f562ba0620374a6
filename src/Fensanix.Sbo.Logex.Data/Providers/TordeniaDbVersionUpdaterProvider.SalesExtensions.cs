/*
 * Registers pick list proposal generators, sales delivery note generators, an inventory controller
 * and open sales order controllers as configurable extensions. Each method follows the same chain
 * of codes. AddUpdateExtensionType registers an interface under a type code. AddUpdateExtension
 * registers an implementation whose last argument is that type code. AddUpdateProperty names the
 * type code and one extension code as its value. AddUpdateExtensionParameter attaches settings to
 * an extension code, and AddUpdateParameterValidValue lists allowed values under a parameter's
 * sixth-argument code. The only inputs are the new-database flags, which change one default and
 * whether discontinued delivery generators are registered.
 */
using System.Linq;

using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers {
  /// <summary>
  /// The provider is used to update the DB.
  /// </summary>
  public partial class TordeniaDbVersionUpdaterProvider : SboProvider {
    /// <summary>
    /// Adds/updates pick list proposal generators.
    /// </summary>
    private void AddPickListProposalGenerator(bool newDb) {
      // "PLP_GEN" is the type code that both generator extensions below pass as their last
      // argument. The property at the end of this block also refers to it.
      AddUpdateExtensionType("PLP_GEN", "IPickListProposalGenerator - Interface used to generate picklist proposals",
                             typeof (Generators.PickListProposalGenerators.IPickListProposalGenerator));
      // The customer-address generator gets the extension code "PLPGENCA". Every parameter
      // registered for it below passes that code as its third argument.
      AddUpdateExtension("PLPGENCA", "PickListProposalGenerator - Generates picklist proposals grouped by customer-address",
                         typeof (Generators.PickListProposalGenerators.CustomerShipToAddressPickListProposalGenerator),
                         "PLP_GEN");
      AddUpdateExtension("DEPLPGEN", "PickListProposalGenerator - Generates picklist proposals", typeof (Generators.PickListProposalGenerators.PickListProposalGenerator), "PLP_GEN");
      // The property's fourth argument is "DEPLPGEN", one of the two extension codes registered
      // just above, so that generator is its value.
      AddUpdateProperty("PLPGEN", "Picklist Proposal generator", "PLP_GEN", "DEPLPGEN");
      // The two generators share each setting through a common sixth argument, here "PPGG-ER". The
      // first argument is the per-extension key and must be unique, so the second generator uses
      // "PPG-GER" instead of a "PLPGENCA." key.
      AddUpdateExtensionParameter("PPG-DER", "Add empty rows for items with insufficient stock? (Y/N)", 
                                  "DEPLPGEN", "CONVBOOL", "False", "PPGG-ER", "General");
      // Apart from the first argument and the owning extension code, this call is identical to the
      // previous one. Text, converter, default, shared code and group all match.
      AddUpdateExtensionParameter("PPG-GER", "Add empty rows for items with insufficient stock? (Y/N)", 
                                  "PLPGENCA", "CONVBOOL", "False", "PPGG-ER", "General");
      // From here each key is built as extension code, a dot, then the sixth argument. For
      // example, "DEPLPGEN" plus "PPGG-ERZ" gives "DEPLPGEN.PPGG-ERZ". Every setting is registered
      // once per generator with identical text, converter, default and group, so a change to one
      // call should be mirrored in its twin.
      AddUpdateExtensionParameter("DEPLPGEN.PPGG-ERZ", "Add empty rows for items with quantity to reserve zero? (Y/N)", 
                                  "DEPLPGEN", "CONVBOOL", "False", "PPGG-ERZ", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPGG-ERZ", "Add empty rows for items with quantity to reserve zero? (Y/N)", 
                                  "PLPGENCA", "CONVBOOL", "False", "PPGG-ERZ", "General");
      // Unlike the neighbouring yes/no settings, this pair defaults to "True".
      AddUpdateExtensionParameter("DEPLPGEN.PPGG-BSB", "Allow broken-up (incomplete) sales-item BOM's? (Y/N)", 
                                  "DEPLPGEN", "CONVBOOL", "True", "PPGG-BSB", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPGG-BSB", "Allow broken-up (incomplete) sales-item BOM's? (Y/N)", 
                                  "PLPGENCA", "CONVBOOL", "True", "PPGG-BSB", "General");
      // "CONVVL" settings are followed by valid-value calls keyed on the sixth argument
      // ("PST-ORDB"). That gives one list for both generators, and the default "FEFO_PickLocation"
      // is the first value in it.
      AddUpdateExtensionParameter("DEPLPGEN.PST-ORDB", "Stock order by", "DEPLPGEN", "CONVVL", 
                                  "FEFO_PickLocation", "PST-ORDB", "General");
      AddUpdateExtensionParameter("PLPGENCA.PST-ORDB", "Stock order by", "PLPGENCA", "CONVVL",
                                  "FEFO_PickLocation", "PST-ORDB", "General");
      // Each valid value is passed as an exact string with a description. A default for "PST-ORDB"
      // therefore has to match one of these six strings character for character.
      AddUpdateParameterValidValue("PST-ORDB", "FEFO_PickLocation", "Order by FEFO");
      AddUpdateParameterValidValue("PST-ORDB", "FEFO_ITRI_PickLocation", "Order by FEFO, Itri");
      AddUpdateParameterValidValue("PST-ORDB", "LUID", "Order by LUID");
      AddUpdateParameterValidValue("PST-ORDB", "BulkFullLuidBBDItri", "Order by Bulk, Full LUID, LUID, BBD, Itri");
      AddUpdateParameterValidValue("PST-ORDB", "BulkFullLuidBBDItriLuid", "Order by Bulk, Full LUID, BBD, Itri, LUID");
      // The free-text "PST-OBCC" setting registered next has an empty default and no valid-value
      // list of its own.
      AddUpdateParameterValidValue("PST-ORDB", "CustomizedCode", "Order by Customization");
      // "CONVSTR" settings in this file get no AddUpdateParameterValidValue calls, so any text may
      // be stored. Here the default is empty.
      AddUpdateExtensionParameter("DEPLPGEN.PST-OBCC", "Stock order by custom code", "DEPLPGEN", "CONVSTR", "", 
                                  "PST-OBCC", "General");
      AddUpdateExtensionParameter("PLPGENCA.PST-OBCC", "Stock order by custom code", "PLPGENCA", "CONVSTR", "",
                                  "PST-OBCC", "General");
      // This yes/no pair defaults to "False" for both generators.
      AddUpdateExtensionParameter("DEPLPGEN.PPGG-PBP", 
                                  "Prioritize pick locations over bulk locations? (Y/N)", 
                                  "DEPLPGEN", "CONVBOOL", "False", "PPGG-PBP", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPGG-PBP", 
                                  "Prioritize pick locations over bulk locations? (Y/N)", 
                                  "PLPGENCA", "CONVBOOL", "False", "PPGG-PBP", "General");
      // This pair is registered in the opposite order from the others, with "PLPGENCA" first. The
      // keys differ, so the order between the two calls does not affect them.
      AddUpdateExtensionParameter("PLPGENCA.PBD-ORDB", "Base document - order by", "PLPGENCA", "CONVVL", 
                                  "DocDueDate", "PBD-ORDB", "General");
      AddUpdateExtensionParameter("DEPLPGEN.PBD-ORDB", "Base document - order by", "DEPLPGEN", "CONVVL", 
                                  "DocDueDate", "PBD-ORDB", "General");
      // The default "DocDueDate" passed just above matches this first valid value of "PBD-ORDB".
      // The other two values are listed right after it.
      AddUpdateParameterValidValue("PBD-ORDB", "DocDueDate", "Order by doc due date");
      AddUpdateParameterValidValue("PBD-ORDB", "LineDeliveryDate_DocEntry",
                                   "Order by line delivery date, doc entry");
      AddUpdateParameterValidValue("PBD-ORDB", "Docentry", "Order by doc entry");

      // The following yes/no pairs all use the "General" group and default to "False", except
      // "PPG-TGIP", which defaults to "True".
      AddUpdateExtensionParameter("DEPLPGEN.PPGG-FB", "Force the proposed batch? (Y/N)", 
                                  "DEPLPGEN", "CONVBOOL", "False", "PPGG-FB", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPGG-FB", "Force the proposed batch? (Y/N)", 
                                  "PLPGENCA", "CONVBOOL", "False", "PPGG-FB", "General");
      AddUpdateExtensionParameter("DEPLPGEN.PPG-SPWP", "Show proposals with pick lists on open doc. report? (Y/N)", 
                                  "DEPLPGEN", "CONVBOOL", "False", "PPG-SPWP", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPG-SPWP", "Show proposals with pick lists on open doc. report? (Y/N)", 
                                  "PLPGENCA", "CONVBOOL", "False", "PPG-SPWP", "General");
      AddUpdateExtensionParameter("DEPLPGEN.PPG-TGIP", "Try to group items on 1 proposal? (Y/N)",
                                  "DEPLPGEN", "CONVBOOL", "True", "PPG-TGIP", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPG-TGIP", "Try to group items on 1 proposal? (Y/N)",
                                  "PLPGENCA", "CONVBOOL", "True", "PPG-TGIP", "General");
      
      // "PST-SNOR" is another "CONVVL" pair. Its default "DEFAULT" is the first of the two valid
      // values registered right after it.
      AddUpdateExtensionParameter("DEPLPGEN.PST-SNOR", "Serial numbers stock order by", "DEPLPGEN", "CONVVL", 
                                  "DEFAULT", "PST-SNOR", "General");
      AddUpdateExtensionParameter("PLPGENCA.PST-SNOR", "Serial numbers stock order by", "PLPGENCA", "CONVVL",
                                  "DEFAULT", "PST-SNOR", "General");
      AddUpdateParameterValidValue("PST-SNOR", "DEFAULT", "Use default order by");
      AddUpdateParameterValidValue("PST-SNOR", "FIFO_SNAL", "Order by serial numbers (alphanumerical)");

      // This yes/no pair defaults to "False" for both generators.
      AddUpdateExtensionParameter("DEPLPGEN.PPG-SPIS", "Show pick list proposal info screen on incomplete proposal? (Y/N)",
                                  "DEPLPGEN", "CONVBOOL", "False", "PPG-SPIS", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPG-SPIS", "Show pick list proposal info screen on incomplete proposal? (Y/N)",
                                  "PLPGENCA", "CONVBOOL", "False", "PPG-SPIS", "General");

      // This is the only default here that depends on the flag. With newDb true the call stores
      // "False"; for an existing database (newDb false) it stores "True". The same expression is
      // repeated for the second generator.
      AddUpdateExtensionParameter("DEPLPGEN.PPG-CSST", "Calculate stock status for expired stock (= slower creation)? (Y/N)",
                                  "DEPLPGEN", "CONVBOOL", (newDb ? "False" : "True"), "PPG-CSST", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPG-CSST", "Calculate stock status for expired stock (= slower creation)? (Y/N)",
                                  "PLPGENCA", "CONVBOOL", (newDb ? "False" : "True"), "PPG-CSST", "General");
      // This is the last pair in the method. It follows the same twin pattern with default
      // "False".
      AddUpdateExtensionParameter("DEPLPGEN.PPG-AGNP", "Avoid generation if stock is reserved but not in pickable locations? (Y/N)",
                                  "DEPLPGEN", "CONVBOOL", "False", "PPG-AGNP", "General");
      AddUpdateExtensionParameter("PLPGENCA.PPG-AGNP", "Avoid generation if stock is reserved but not in pickable locations? (Y/N)",
                                  "PLPGENCA", "CONVBOOL", "False", "PPG-AGNP", "General");
    }


    /// <summary>
    /// Adds/updates sales delivery note generators.
    /// </summary>
    /// <remarks>
    /// For an existing DB the discontinued extensions and their parameters are kept up to date,
    /// for a new DB their creation is avoided.
    /// </remarks>
    private void AddSalesDeliveryNoteGenerator(bool isNewDb) {
      #region base extension
      // "SDN_GEN" is the type code shared by all three delivery extensions in this method,
      // including the two registered only inside the flag check below.
      AddUpdateExtensionType("SDN_GEN", "ISalesDeliveryNoteGenerator - Interface used to generate sales delivery notes", 
                             typeof (Generators.SalesDeliveryNoteGenerators.ISalesDeliveryNoteGenerator));
      AddUpdateExtension("SDNCSOGE", "SalesDeliveryNote Generator - Generates sales delivery notes in separate transactions", 
                         typeof (Generators.SalesDeliveryNoteGenerators.CombinedSalesDeliveryNoteForMultipleSalesOrdersGenerator), 
                         "SDN_GEN");
      // The property value is "SDNCSOGE", the only delivery extension registered whether or not
      // the database is new.
      AddUpdateProperty("SALDELGE", "Sales delivery note generator", "SDN_GEN", "SDNCSOGE");
      // The seventh argument groups the settings of "SDNCSOGE" into "General", "Shipping" and
      // "Grouping" blocks.
      AddUpdateExtensionParameter("SDNCSOGE.SDG-CTL", "Copy text lines from order to delivery? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-CTL", "General");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-FPI", "Fill packing info in delivery? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-FPI", "General");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-UPSH", "Use Tordenia sales shipping? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-UPSH", "General");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-AQNI", 
                                  "Add quantity to non-inventory sales BOM item? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-AQNI", "General");
      // The "Grouping" settings start here. Apart from this one and "SDG-GFHL", which default to
      // "True", they are free-text settings with empty defaults.
      AddUpdateExtensionParameter("SDNCSOGE.SDG-G1D", "Group sales orders for the same customer to 1 delivery? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "True", "SDG-G1D", "Grouping");
      // "CONVSTR" with an empty default and no valid-value list, so any text may be stored.
      AddUpdateExtensionParameter("SDNCSOGE.SDG-GFC", "Grouping filter columns", 
                                  "SDNCSOGE", "CONVSTR", "", "SDG-GFC", "Grouping");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-JC", "Join clause for grouping filter", 
                                  "SDNCSOGE", "CONVSTR", "", 
                                  "SDG-JC", "Grouping");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-JC", "Join clause for grouping filter", 
                                  "SDNCSOGE", "CONVSTR", "", 
                                  "SDG-JC", "Grouping");
      // "SDG-GFHL" defaults to "True", unlike the empty free-text grouping settings around it.
      AddUpdateExtensionParameter("SDNCSOGE.SDG-GFHL", "Add grouping filter to header level?",
                                  "SDNCSOGE", "CONVBOOL", "True", "SDG-GFHL", "Grouping");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-GFOB", "Order by for grouping filter", 
                                  "SDNCSOGE", "CONVSTR", "", "SDG-GFOB", "Grouping");
      // The "Shipping" block starts here. All four of its settings are yes/no, and only "SDG-GSP"
      // defaults to "True".
      AddUpdateExtensionParameter("SDNCSOGE.SDG-APSL", "Allow shipping of partial LUID? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-APSL", "Shipping");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-LLPP", "Allow loading of ready logistic units on not fully packed picklists? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-LLPP", "Shipping");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-GSP", "Group similar picklists? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "True", "SDG-GSP", "Shipping");
      AddUpdateExtensionParameter("SDNCSOGE.SDG-ALS1", "Allow to load all SSCC's in 1 time? (Y/N)", 
                                  "SDNCSOGE", "CONVBOOL", "False", "SDG-ALS1", "Shipping");
      #endregion
      #region discontinued extensions
      // Create this in case of existing DB to avoid creation of unused parameters
      if(isNewDb == false) {
        // "PSSMSOGE" and "SDNMSOGE" reuse the "SDN_GEN" type code, so they are alternatives to
        // "SDNCSOGE" under the same property.
        AddUpdateExtension("PSSMSOGE", "SalesDeliveryNote Generator - Generates TORDENIA sales shipping delivery", 
                           typeof (Generators.SalesDeliveryNoteGenerators.OneTordeniaSalesShippingForMultipleSalesOrdersGenerator), 
                           "SDN_GEN");
        AddUpdateExtension("SDNMSOGE", 
                           "SalesDeliveryNote Generator - Generates sales delivery notes",
                           typeof (Generators.SalesDeliveryNoteGenerators.OneSalesDeliveryNoteForMultipleSalesOrdersGenerator), 
                           "SDN_GEN");
        // The "SDNMSOGE" settings reuse the sixth-argument codes of "SDNCSOGE". Here "SDG-LLPP"
        // and "SDG-GSP" are placed in "General", whereas "SDNCSOGE" puts them in "Shipping".
        AddUpdateExtensionParameter("SDNMSOGE.SDG-LLPP", "Allow loading of ready logistic units on not fully packed picklists? (Y/N)",
                                      "SDNMSOGE", "CONVBOOL", "False", "SDG-LLPP", "General");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-GSP", "Group similar picklists? (Y/N)",
                                    "SDNMSOGE", "CONVBOOL", "True", "SDG-GSP", "General");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-CTL", "Copy text lines from order to delivery? (Y/N)",
                                    "SDNMSOGE", "CONVBOOL", "False", "SDG-CTL", "General");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-APSL", "Allow shipping of partial LUID? (Y/N)",
                                    "SDNMSOGE", "CONVBOOL", "False", "SDG-APSL", "General");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-FPI", "Fill packing info in delivery? (Y/N)",
                                    "SDNMSOGE", "CONVBOOL", "False", "SDG-FPI", "General");
        // As with "SDNCSOGE", "SDG-G1D" and "SDG-GFHL" default to "True" in the "Grouping" block,
        // and the free-text settings default to empty.
        AddUpdateExtensionParameter("SDNMSOGE.SDG-G1D", "Group sales orders for the same customer to 1 delivery? (Y/N)",
                                    "SDNMSOGE", "CONVBOOL", "True", "SDG-G1D", "Grouping");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-GFC", "Grouping filter columns",
                                    "SDNMSOGE", "CONVSTR", "", "SDG-GFC", "Grouping");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-JC", "Join clause for grouping filter",
                                    "SDNMSOGE", "CONVSTR", "", "SDG-JC", "Grouping");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-GFHL", "Add grouping filter to header level?",
                                    "SDNMSOGE", "CONVBOOL", "True", "SDG-GFHL", "Grouping");
        AddUpdateExtensionParameter("SDNMSOGE.SDG-GFOB", "Order by for grouping filter",
                                    "SDNMSOGE", "CONVSTR", "", "SDG-GFOB", "Grouping");
        // The "PSSMSOGE" settings follow the same key pattern, extension code plus dot plus sixth
        // argument, with the same texts and defaults as "SDNMSOGE".
        AddUpdateExtensionParameter("PSSMSOGE.SDG-LLPP",
                                    "Allow loading of ready logistic units on not fully packed picklists? (Y/N)",
                                    "PSSMSOGE", "CONVBOOL", "False", "SDG-LLPP", "General");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-GSP", "Group similar picklists? (Y/N)",
                                    "PSSMSOGE", "CONVBOOL", "True", "SDG-GSP", "General");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-LLPP",
                                    "Allow loading of ready logistic units on not fully packed picklists? (Y/N)",
                                    "PSSMSOGE", "CONVBOOL", "False", "SDG-LLPP", "General");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-APSL", "Allow shipping of partial LUID? (Y/N)",
                                    "PSSMSOGE", "CONVBOOL", "False", "SDG-APSL", "General");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-FPI", "Fill packing info in delivery? (Y/N)",
                                    "PSSMSOGE", "CONVBOOL", "False", "SDG-FPI", "General");
        // These grouping settings mirror those of the other two extensions, with the same codes
        // and defaults.
        AddUpdateExtensionParameter("PSSMSOGE.SDG-G1D",
                                    "Group sales orders for the same customer to 1 delivery? (Y/N)",
                                    "PSSMSOGE", "CONVBOOL", "True", "SDG-G1D", "Grouping");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-GFC", "Grouping filter columns",
                                    "PSSMSOGE", "CONVSTR", "", "SDG-GFC", "Grouping");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-JC", "Join clause for grouping filter",
                                    "PSSMSOGE", "CONVSTR", "", "SDG-JC", "Grouping");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-GFHL", "Add grouping filter to header level?",
                                    "PSSMSOGE", "CONVBOOL", "True", "SDG-GFHL", "Grouping");
        AddUpdateExtensionParameter("PSSMSOGE.SDG-GFOB", "Order by for grouping filter",
                                    "PSSMSOGE", "CONVSTR", "", "SDG-GFOB", "Grouping");
      }
      #endregion
    }
    
    /// <summary>
    /// Registers the inventory controller type and its single extension. It then sets a property to
    /// that extension and adds three settings for the detail view. Unlike the generator settings,
    /// their keys come from constants on the controller class.
    /// </summary>
    private void AddInventoryController() {
      AddUpdateExtensionType("IINVCTRL", "IInventoryController - Interface used to control the inventory", 
                             typeof (Generators.InventoryController.IInventoryController));
      AddUpdateExtension("DEINCTRL", "InventoryController - Controls the inventory report", 
                         typeof (Generators.InventoryController.InventoryController), "IINVCTRL");
      // The property's value is "DEINCTRL", the only extension registered for "IINVCTRL".
      AddUpdateProperty("INVCTRL", "Inventory Controller", "IINVCTRL", "DEINCTRL");
      // The key comes from a member of the controller class rather than a literal. Renaming that
      // member changes the stored key.
      AddUpdateExtensionParameter(Generators.InventoryController.InventoryController.IDs.ExtParamViewNameDetail, "View name - Detail", 
        "DEINCTRL", "CONVSTR", "TORDENIA_INVENTORY_REPORT_DETAIL",
        "IC-VNDE", "General");
      // This call uses an overload with an extra integer before the group: 1 here and 2 for the
      // next parameter. The shown code gives no further meaning to these numbers.
      AddUpdateExtensionParameter(Generators.InventoryController.InventoryController.IDs.ExtParamLocalizationKeyDetail, "Localization key - Detail", 
        "DEINCTRL", "CONVSTR", "Logex.AddOn.InvReportForm.GridResults.Detail", "IC-LKDE", 1, "General");
      // "CONVVV" with an empty default. The allowed values registered next under "IC-ORDE" are SQL
      // ORDER BY fragments.
      AddUpdateExtensionParameter(Generators.InventoryController.InventoryController.IDs.ExtParamOrderbyDetail, "Order by - Detail",
                                  "DEINCTRL",
                                  "CONVVV",
                                  "",
                                  "IC-ORDE",
                                  2, "General");
      // Each value is built from column names passed through EscapeColumnName. For example,
      // escaped ItemCode, then " ASC, ", then escaped InternalKey and " ASC". The stored string is
      // that concatenation.
      AddUpdateParameterValidValue("IC-ORDE", 
                                   Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemCode") + 
                                   " ASC, " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InternalKey") + " ASC", 
                                   "Inventory report, order by itemcode, internalkey");
      // This is a single-column sort: escaped InternalKey followed by " ASC".
      AddUpdateParameterValidValue("IC-ORDE", 
                                   Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InternalKey") + 
                                   " ASC", 
                                   "Inventory report, order by stock sequence");
      // This sorts by escaped StorLocCode, then escaped ItemCode, both ascending.
      AddUpdateParameterValidValue("IC-ORDE", 
                                   Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("StorLocCode") + 
                                   " ASC, " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemCode") + " ASC", 
                                   "Inventory report, order by storage location");
    }
    
    /// <summary>
    /// Registers one type code and four open sales order extensions, each with its own settings.
    /// The property is registered last and points at "OSORWSSC".
    /// </summary>
    private void AddOpenSalesOrderController() {
      AddUpdateExtensionType("OS_ORD_C", 
                             "IOpenSalesOrderController - Interface used to control the open sales orders", 
                             typeof (Generators.OpenSalesOrderController.IOpenSalesOrderController));
      // This extension's description says not to use it. It is still registered with a sort
      // setting, and the property at the end does not point to it.
      AddUpdateExtension("DEOSORDC", "OpenSalesOrderController - Do not use!!!!", 
                         typeof (Generators.OpenSalesOrderController.OpenSalesOrderController), 
                         "OS_ORD_C");
      // The key comes from a constant on the controller class. The default is the escaped CardCode
      // column followed by " ASC".
      AddUpdateExtensionParameter(Generators.OpenSalesOrderController.OpenSalesOrderController.IDs.ExtParamGuiSortFields, "Fields to sort by in GUI",
                                  "DEOSORDC", "CONVVV",
                                  Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode") + " ASC", 
                                  "GUI-SF",
                                  "General");
      // This extension also belongs to "OS_ORD_C" and gets the same sort setting in the next call.
      AddUpdateExtension("OSORDWSC", 
                         "OpenSalesOrderController - Open sales orders that are in stock", 
                         typeof (Generators.OpenSalesOrderController.OpenSalesOrderWithStockController), 
                         "OS_ORD_C");
      // The key comes from the corresponding constant on this extension's own class. Shared code
      // and default match those of "DEOSORDC".
      AddUpdateExtensionParameter(Generators.OpenSalesOrderController.OpenSalesOrderWithStockController.IDs.
                                                                          ExtParamGuiSortFields, "Fields to sort by in GUI",
                                  "OSORDWSC", "CONVVV",
                                  Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode") + " ASC", 
                                  "GUI-SF",
                                  "General");
      AddUpdateExtension("OSORWSSC",
                         "OpenSalesOrderController - Open sales orders with stock status", 
                         typeof (Generators.OpenSalesOrderController.OpenSalesOrderWithStockStatusController), 
                         "OS_ORD_C");
      // This key is written as a literal in the extension-dot-code form, with the same "GUI-SF"
      // code and CardCode default as the two constant-keyed settings above.
      AddUpdateExtensionParameter("OSORWSSC.GUI-SF",
                                  "Fields to sort by in GUI",
                                  "OSORWSSC", "CONVVV",
                                  Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode") + " ASC", 
                                  "GUI-SF",
                                  "General");
      // This yes/no setting exists only for "OSORWSSC" and defaults to "False".
      AddUpdateExtensionParameter("OSORWSSC.OSO-SUDL",
                                  "Show undeliverable orders",
                                  "OSORWSSC", "CONVBOOL",
                                  "False", 
                                  "OSO-SUDL",
                                  "General");
      // The custom controller gets a view name, a localization key and an order-by setting, all
      // stored as free text.
      AddUpdateExtension("OSORCC", 
                         "OpenSalesOrderController - Open sales orders custom", 
                         typeof(Generators.OpenSalesOrderController.OpenSalesOrderCustomController),
                         "OS_ORD_C");
      // The default is a view name passed as a plain string.
      AddUpdateExtensionParameter("OSORCC.OSO-VN", 
                                  "View name", "OSORCC", 
                                  "CONVSTR",
                                  "TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", 
                                  "OSO-VN",
                                  "General");
      // The default is a localization key passed as a plain string.
      AddUpdateExtensionParameter("OSORCC.OSO-LK", 
                                  "Localization key", "OSORCC", 
                                  "CONVSTR",
                                  "Logex.AddOn.OpenSalesOrderForm.MatrixLines",
                                  "OSO-LK",
                                  "General");
      // Unlike the other sort settings in this method, this one is "CONVSTR", not "CONVVV". Its
      // default is escaped DocDueDate ASC, then escaped CardCode ASC.
      AddUpdateExtensionParameter("OSORCC.OSO-OB", "Order by", 
                                  "OSORCC", "CONVSTR",
                                  Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocDueDate") + " ASC, " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode") + " ASC",
                                  "OSO-OB",
                                  "General");

      // The property is registered after all four extensions, and its value "OSORWSSC" is one of
      // the codes registered above.
      AddUpdateProperty("OSOCTRL", "Open Sales Orders Controller", 
                        "OS_ORD_C", "OSORWSSC");
    }
  }
}
