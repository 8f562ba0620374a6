/*
 * Sets up the SBO company's Logex database objects by calling helper methods of the partial
 * TordeniaDbVersionUpdaterProvider class with fixed codes, texts and types. AddUpdateInterfacing
 * passes interface type codes, interface monitor folder paths and, for each document kind, an
 * extension type key. That key is reused as the property key and as the owner of any default
 * extension and its parameters. AddUpdateViews and AddUpdateViewsAfterUpdate create views from
 * LogexDataSboAssembly on Connection, and AddUpdateTemporaryTables creates HANA-only user types,
 * functions and temp-table procedures on a passed connection. AddUpdateUserQuery and GetUserQuery
 * find an SBO user query by name; the first creates or updates it and the second only reads its
 * key.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using System.Linq.Expressions;
using Fensanix.Sbo.Logex.Data.Extensions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        /// <summary>
        /// Passes the interfacing setup to the AddUpdate helpers in a fixed order: the first batch
        /// of interface types, then the monitor folder settings, then one block per document kind.
        /// Most blocks pass an interface type code, an extension type with its interface Type, and
        /// a property keyed by the same string. Some blocks also add a default implementation, and
        /// a few tie that implementation to the property through a fourth argument. Nothing is
        /// returned; any exception thrown by a helper leaves the calls after it unmade.
        /// </summary>
        private void AddUpdateInterfacing()
        {
            // The WA group pairs the bare code "WA" with dotted sub-codes, each passed with its
            // display text.
            AddUpdateInterfaceType("WA", "WA messages");
            AddUpdateInterfaceType("WA.PLHE", "WA TORDENIA PickList");
            AddUpdateInterfaceType("WA.MVHE", "WA Move");
            AddUpdateInterfaceType("WA.CYCO", "WA cyclecount request");


            // Interface type codes are plain strings, so numeric codes, suffixed forms such as
            // "15_AllDt" and named codes such as "TORDENIA_INVT" are passed the same way.
            AddUpdateInterfaceType("15", "Sales Delivery");
            AddUpdateInterfaceType("15_AllDt", "Sales Delivery (All by date)");
            AddUpdateInterfaceType("15_2", "Sales Delivery 2");
            AddUpdateInterfaceType("22", "Purchase Order");
            AddUpdateInterfaceType("TORDENIA_INVT", "Stock");
            AddUpdateInterfaceType("202", "Production Order");
            AddUpdateInterfaceType("TT_DECS", "Track and trace: Decommissioning");

            //// IMPORT OUT PATH/INPTUT/ERROR PATH/ARCHIVE PATH/
            AddUpdateTordeniaConfig("IM_I_PTH", "Interface monitor input path", "CONVSTR", true, @"C:\Fensanix\Interface\In");
            // Each folder group holds three settings passed with "CONVSTR" and true: a base
            // folder, then archive and error folders whose defaults sit beneath that base folder.
            AddUpdateTordeniaConfig("IM_I_A_P", "Interface monitor input archive path", "CONVSTR", true, @"C:\Fensanix\Interface\In\Archive");
            AddUpdateTordeniaConfig("IM_I_E_P", "Interface monitor input error path", "CONVSTR", true, @"C:\Fensanix\Interface\In\Error");

            // The output group keeps the input group's three-setting layout with its own keys and
            // an Out base folder.
            AddUpdateTordeniaConfig("IM_O_PTH", "Interface monitor output path", "CONVSTR", true, @"C:\Fensanix\Interface\Out");
            AddUpdateTordeniaConfig("IM_O_A_P", "Interface monitor output archive path", "CONVSTR", true, @"C:\Fensanix\Interface\Out\Archive");
            AddUpdateTordeniaConfig("IM_O_E_P", "Interface monitor output error path", "CONVSTR", true, @"C:\Fensanix\Interface\Out\Error");

            //// WA
            AddUpdateTordeniaConfig("IW_I_PTH", "WA: Interface monitor input path", "CONVSTR", true, @"C:\Fensanix\Interface\WA\In");
            // The WA settings repeat the same base, archive and error layout under a WA subfolder,
            // with keys starting "IW_" in place of "IM_".
            AddUpdateTordeniaConfig("IW_I_A_P", "WA: Interface monitor input archive path", "CONVSTR", true, @"C:\Fensanix\Interface\WA\In\Archive");
            AddUpdateTordeniaConfig("IW_I_E_P", "WA: Interface monitor input error path", "CONVSTR", true, @"C:\Fensanix\Interface\WA\In\Error");

            AddUpdateTordeniaConfig("IW_O_PTH", "WA: Interface monitor output path", "CONVSTR", true, @"C:\Fensanix\Interface\WA\Out");
            // The WA output archive and error defaults sit beneath the WA output folder, matching
            // the input side.
            AddUpdateTordeniaConfig("IW_O_A_P", "WA: Interface monitor output archive path", "CONVSTR", true, @"C:\Fensanix\Interface\WA\Out\Archive");
            AddUpdateTordeniaConfig("IW_O_E_P", "WA: Interface monitor output error path", "CONVSTR", true, @"C:\Fensanix\Interface\WA\Out\Error");

            // From here each document kind gets its own block, which passes its interface type
            // code ahead of the extension type, property and default extension for that kind.
            AddUpdateInterfaceType("22", "Purchase Order");
            //// ISboPurchaseOrderInterface
            AddUpdateExtensionType("ISBOPURO", "ISboPurchaseOrderInterface - SBO purchase order im-/exporter", typeof(ISboPurchaseOrderInterface));
            // The property key, its description and its last argument all refer back to the
            // extension type key passed just above.
            AddUpdateProperty("ISBOPURO", "Interface for SBO purchase order im-/export", "ISBOPURO");
            // The default implementation is a concrete class whose last argument names the
            // extension type key, linking it to ISboPurchaseOrderInterface under ISBOPURO.
            AddUpdateExtension("DEPOINT", "ISboPurchaseOrderInterface - Default", typeof(SboPurchaseOrderInterface), "ISBOPURO");

            AddUpdateInterfaceType("20", "Purchase Delivery");
            //// ISboPurchaseDeliveryInterface
            AddUpdateExtensionType("ISBOPDLN", "ISboPurchaseDeliveryInterface - SBO purchase delivery im-/exporter", typeof(ISboPurchaseDeliveryInterface));
            AddUpdateProperty("ISBOPDLN", "Interface for SBO purchase delivery im-/export", "ISBOPDLN");
            // Same three-step pattern as purchase orders, keyed by ISBOPDLN with
            // SboPurchaseDeliveryInterface as the default.
            AddUpdateExtension("DEPDINT", "ISboPurchaseDeliveryInterface - Default", typeof(SboPurchaseDeliveryInterface), "ISBOPDLN");

            AddUpdateInterfaceType("18", "Purchase Invoice");
            //// ISboPurchaseInvoiceInterface
            AddUpdateExtensionType("ISBOPINV", "ISboPurchaseInvoiceInterface - SBO purchase invoice im-/exporter", typeof(ISboPurchaseInvoiceInterface));
            AddUpdateProperty("ISBOPINV", "Interface for SBO purchase invoice im-/export", "ISBOPINV");
            // Purchase invoices follow the pattern with key ISBOPINV and
            // SboPurchaseInvoiceInterface as the default.
            AddUpdateExtension("DEPIINT", "ISboPurchaseInvoiceInterface - Default", typeof(SboPurchaseInvoiceInterface), "ISBOPINV");

            AddUpdateInterfaceType("19", "Purchase CreditNote");
            //// ISboPurchaseCreditNoteInterface
            AddUpdateExtensionType("ISBOPCN", "ISboPurchaseCreditNoteInterface - SBO purchase credit note im-/exporter", typeof(ISboPurchaseCreditNoteInterface));
            AddUpdateProperty("ISBOPCN", "Interface for SBO purchase credit note im-/export", "ISBOPCN");
            // Purchase credit notes use the key ISBOPCN and SboPurchaseCreditNoteInterface as the
            // default.
            AddUpdateExtension("DEPCINT", "ISboPurchaseCreditNoteInterface - Default", typeof(SboPurchaseCreditNoteInterface), "ISBOPCN");

            AddUpdateInterfaceType("21", "Purchase Return");
            //// ISboPurchaseReturnInterface
            AddUpdateExtensionType("ISBOPRTN", "ISboPurchaseReturnInterface - SBO purchase return im-/exporter", typeof(ISboPurchaseReturnInterface));
            AddUpdateProperty("ISBOPRTN", "Interface for SBO purchase return im-/export", "ISBOPRTN");
            // Purchase returns use the key ISBOPRTN and SboPurchaseReturnInterface as the default.
            AddUpdateExtension("DEPRINT", "ISboPurchaseReturnInterface - Default", typeof(SboPurchaseReturnInterface), "ISBOPRTN");

            AddUpdateInterfaceType("TORDENIA_INVT", "Stock");
            // The stock block passes only an extension type and a property, with no default
            // implementation in this method.
            AddUpdateExtensionType("IPSTOCK", "ITordeniaStockInterface - Tordenia stock im-/exporter", typeof(ITordeniaStockInterface));
            AddUpdateProperty("IPSTOCK", "ITordeniaStockInterface - Tordenia stock im-/exporter", "IPSTOCK");

            AddUpdateInterfaceType("PINVTQSC", "Stock QS Change");
            // The stock QS change block, like stock, has an extension type and a property but no
            // default extension.
            AddUpdateExtensionType("IPSTKQSC", "ITordeniaStockQSChangeInterface - TORDENIA stock QS change importer", typeof(ITordeniaStockQSChangeInterface));
            AddUpdateProperty("IPSTKQSC", "Interface for TORDENIA stock QS change import", "IPSTKQSC");

            AddUpdateInterfaceType("15", "Sales Delivery");
            AddUpdateInterfaceType("15_AllDt", "Sales Delivery (All by date)");
            AddUpdateExtensionType("ISBOSDLN", "ISboSalesDeliveryInterface - SBO sales delivery im-/exporter", typeof(ISboSalesDeliveryInterface));
            // Here the default extension is passed before its property, the reverse of the
            // purchase blocks; both still name ISBOSDLN.
            AddUpdateExtension("DESDINT", "ISboSalesDeliveryInterface - Default", typeof(SboSalesDeliveryInterface), "ISBOSDLN");
            AddUpdateProperty("ISBOSDLN", "Interface for SBO sales delivery im-/export", "ISBOSDLN");

            AddUpdateInterfaceType("15_2", "Sales Delivery 2");
            // The second sales delivery kind has its own extension type key ISBOSDL2 and no
            // default extension in this method.
            AddUpdateExtensionType("ISBOSDL2", "ISboSalesDelivery2Interface - SBO sales delivery 2 im-/exporter", typeof(ISboSalesDelivery2Interface));
            AddUpdateProperty("ISBOSDL2", "Interface for SBO sales delivery 2 im-/export", "ISBOSDL2");

            AddUpdateInterfaceType("59", "Goods receipt");
            // Goods receipt and goods issue blocks below pass only an extension type and a
            // property.
            AddUpdateExtensionType("ISBOGR", "ISboGoodsReceiptInterface - SBO goods receipt im-/exporter", typeof(ISboGoodsReceiptInterface));
            AddUpdateProperty("ISBOGR", "Interface for SBO goods receipt im-/export", "ISBOGR");

            AddUpdateInterfaceType("60", "Goods issue");
            AddUpdateExtensionType("ISBOGI", "ISboGoodsIssueInterface - SBO goods issue im-/exporter", typeof(ISboGoodsIssueInterface));
            AddUpdateProperty("ISBOGI", "Interface for SBO goods issue im-/export", "ISBOGI");

            AddUpdateInterfaceType("16", "Sales return");
            AddUpdateExtensionType("ISBOSR", "ISboSalesReturnInterface - SBO sales return im-/exporter", typeof(ISboSalesReturnInterface));
            AddUpdateProperty("ISBOSR", "Interface for SBO sales return im-/export", "ISBOSR");
            // The sales return default is SboSalesReturnInterface under key ISBOSR; the second
            // sales return kind after it has no default.
            AddUpdateExtension("DESRINT", "ISboSalesReturnInterface - Default", typeof(SboSalesReturnInterface), "ISBOSR");

            AddUpdateInterfaceType("16_2", "Sales return 2");
            AddUpdateExtensionType("ISBOSR2", "ISboSalesReturn2Interface - SBO sales return 2 im-/exporter", typeof(ISboSalesReturn2Interface));
            AddUpdateProperty("ISBOSR2", "Interface for SBO sales return 2 im-/export", "ISBOSR2");

            AddUpdateInterfaceType("17", "Sales Order");
            AddUpdateExtensionType("ISBOSRDR", "ISboSalesOrderInterface - SBO sales order im-/exporter", typeof(ISboSalesOrderInterface));
            // The sales order default SboSalesOrderInterface is passed before the property, as in
            // the sales delivery block.
            AddUpdateExtension("DESOINT", "ISboSalesOrderInterface - Default", typeof(SboSalesOrderInterface), "ISBOSRDR");
            AddUpdateProperty("ISBOSRDR", "Interface for SBO sales order im-/export", "ISBOSRDR");

            // The report mailer is the only extension block here with no interface type code
            // before it.
            AddUpdateExtensionType("IREPMAIL", "IReportMailerInterface - Report mailer", typeof(IReportMailerInterface));
            AddUpdateProperty("IREPMAIL", "Report mailer", "IREPMAIL");
            AddUpdateExtension("DEREPMLR", "IReportMailerInterface - Default", typeof(ReportMailerInterface), "IREPMAIL");
            // Each mailer parameter names DEREPMLR as its owning extension, so it is passed after
            // that extension. Each call also gives a value type code, a default value and the
            // group text "General".
            AddUpdateExtensionParameter("DEFEMSS", "Default e-mail send server", "DEREPMLR", "CONVSTR", "smtp.company.com", "General");
            AddUpdateExtensionParameter("DEFEMSUN", "Default e-mail send user name", "DEREPMLR", "CONVSTR", "user@company.com", "General");
            // The password parameter is passed with "CONVPW" as its value type instead of
            // "CONVSTR".
            AddUpdateExtensionParameter("DEFEMSPW", "Default e-mail send password", "DEREPMLR", "CONVPW", "", "General");
            AddUpdateExtensionParameter("DEFEMSDR", "Default e-mail sender", "DEREPMLR", "CONVSTR", "from@company.com", "General");
            AddUpdateExtensionParameter("DEFEMREC", "Default e-mail recipient", "DEREPMLR", "CONVSTR", "to@company.com", "General");
            AddUpdateExtensionParameter("DEFEMBFL", "Default e-mail body file", "DEREPMLR", "CONVSTR", "\\\\server\\shared\\email-body.txt", "General");

            AddUpdateInterfaceType("TORDENIA_MOHE", "Move Order");
            AddUpdateExtensionType("IPMXMO", "ITordeniaMoveOrderInterface - TORDENIA Move order im-/exporter", typeof(ITordeniaMoveOrderInterface));
            // The move order default extension DEMOINT is passed before its property, because the
            // property call names DEMOINT as its fourth argument.
            AddUpdateExtension("DEMOINT", "ITordeniaMoveOrderInterface - Default", typeof(TordeniaMoveOrderInterface), "IPMXMO");
            AddUpdateProperty("IPMXMO", "Interface for TORDENIA move order im-/export", "IPMXMO", "DEMOINT");

            AddUpdateInterfaceType("TORDENIA_MVHE", "Move");
            AddUpdateExtensionType("IPMXMV", "ITordeniaMoveInterface - TORDENIA Move im-/exporter", typeof(ITordeniaMoveInterface));
            // Same ordering as move orders: DEMVINT is passed first and then named by the IPMXMV
            // property.
            AddUpdateExtension("DEMVINT", "ITordeniaMoveInterface - Default", typeof(TordeniaMoveInterface), "IPMXMV");
            AddUpdateProperty("IPMXMV", "Interface for TORDENIA move im-/export", "IPMXMV", "DEMVINT");

            AddUpdateInterfaceType("13", "Sales Invoice");
            AddUpdateExtensionType("ISBOSINV", "ISboSalesInvoiceInterface - SBO sales invoice im-/exporter", typeof(ISboSalesInvoiceInterface));
            AddUpdateProperty("ISBOSINV", "Interface for SBO sales invoice im-/export", "ISBOSINV");
            // Sales invoices follow the three-step pattern with key ISBOSINV and
            // SboSalesInvoiceInterface as the default.
            AddUpdateExtension("DESIINT", "ISboSalesInvoiceInterface - Default", typeof(SboSalesInvoiceInterface), "ISBOSINV");

            AddUpdateInterfaceType("14", "Sales Credit Note");
            AddUpdateExtensionType("ISBOSCN", "ISboSalesCreditNoteInterface - SBO sales invoice im-/exporter", typeof(ISboSalesCreditNoteInterface));
            // The sales credit note default SboSalesCreditNoteInterface is passed before its
            // property under key ISBOSCN.
            AddUpdateExtension("DESCINT", "ISboSalesCreditNoteInterface - Default", typeof(SboSalesCreditNoteInterface), "ISBOSCN");
            AddUpdateProperty("ISBOSCN", "Interface for SBO sales credit note im-/export", "ISBOSCN");

            AddUpdateInterfaceType("24", "Incoming Payment");
            // Incoming payments get only an extension type and a property.
            AddUpdateExtensionType("ISBOIPAY", "ISboIncomingPaymentInterface - SBO incoming payment im-/exporter", typeof(ISboIncomingPaymentInterface));
            AddUpdateProperty("ISBOIPAY", "Interface for SBO incoming payment im-/export", "ISBOIPAY");

            AddUpdateInterfaceType("2", "Business partner");
            // Two business partner interface type codes share the single ISBOBP extension type and
            // property below them.
            AddUpdateInterfaceType("2_ALL", "Business partner (All)");
            AddUpdateExtensionType("ISBOBP", "ISboBusinessPartnerInterface - SBO sales invoice im-/exporter", typeof(ISboBusinessPartnerInterface));
            AddUpdateProperty("ISBOBP", "Interface for SBO business partner im-/export", "ISBOBP");

            AddUpdateInterfaceType("4_ALL", "All items");
            AddUpdateExtensionType("ISBOIMD", "ISboItemMasterDataInterface - Item master data im-/exporter", typeof(ISboItemMasterDataInterface));
            // The item master data default DIMINT is passed before the property that names it as
            // its fourth argument.
            AddUpdateExtension("DIMINT", "ISboItemMasterDataInterface - Default", typeof(SboItemMasterDataInterface), "ISBOIMD");
            AddUpdateProperty("ISBOIMD", "Interface for sbo item master data im-/export", "ISBOIMD", "DIMINT");

            AddUpdateInterfaceType("202.60", "Production issue");
            // Production issue and production receipt blocks each pass only an extension type and
            // a property.
            AddUpdateExtensionType("ISBOPRDI", "ISboProductionIssueInterface - SBO production issue im-/exporter", typeof(ISboProductionIssueInterface));
            AddUpdateProperty("ISBOPRDI", "Interface for SBO production issue im-/export", "ISBOPRDI");

            AddUpdateInterfaceType("202.59", "Production receipt");
            AddUpdateExtensionType("ISBOPRDR", "ISboProductionReceiptInterface - SBO production receipt im-/exporter", typeof(ISboProductionReceiptInterface));
            AddUpdateProperty("ISBOPRDR", "Interface for SBO production receipt im-/export", "ISBOPRDR");

            AddUpdateInterfaceType("TORDENIA_SENU", "Serial number");
            // The serial number block has no default extension in this method.
            AddUpdateExtensionType("IPMXSN", "ITordeniaSerialNumberInterface - TORDENIA serial number im-/exporter", typeof(ITordeniaSerialNumberInterface));
            AddUpdateProperty("IPMXSN", "Interface for TORDENIA serial number im-/export", "IPMXSN");

            AddUpdateInterfaceType("TORDENIA_ASND", "TORDENIA Advance Shipping Notice");
            AddUpdateExtensionType("IPMXASN", "ITordeniaAdvanceShippingNoticeInterface - TORDENIA Advance Shipping Notice im-/exporter", typeof(ITordeniaAdvanceShippingNoticeInterface));
            // The advance shipping notice default DEASINT must exist before the CSVCH parameter
            // and the IPMXASN property below, since both name it.
            AddUpdateExtension("DEASINT", "ITordeniaAdvanceShippingNoticeInterface - Default", typeof(TordeniaAdvanceShippingNoticeInterface), "IPMXASN");
            // The header is every column name of a fresh TordeniaAdvanceShippingNoticeInterface joined
            // with semicolons, in column order. For example, columns A, B and C give "A;B;C".
            // Adding, removing or reordering columns changes this default.
            var customHeader = string.Join(";", new TordeniaAdvanceShippingNoticeInterface().Columns.Select(c => c.Name));
            // CSVCH belongs to DEASINT and uses "CONVVV" as its value type, with the computed
            // header as its default value.
            AddUpdateExtensionParameter("CSVCH", "CSV custom header", "DEASINT", "CONVVV", customHeader, "General");
            // The same header string is passed as an allowed value of CSVCH labelled "Default
            // Header", so the default value is also one of the listed choices.
            AddUpdateParameterValidValue("CSVCH", customHeader, "Default Header");
            // The property names DEASINT as its fourth argument, after both the extension and its
            // parameter have been passed.
            AddUpdateProperty("IPMXASN", "Interface for TORDENIA Advance Shipping Notice im-/exporter", "IPMXASN", "DEASINT");

            AddUpdateInterfaceType("67", "Warehouse transfer");
            // The warehouse transfer block passes ISboWarehouseTransferInterface under key ISBOWT,
            // with no default extension.
            AddUpdateExtensionType("ISBOWT", "ISboWhsTransferInterface - SBO whs transfer im-/exporter", typeof(ISboWarehouseTransferInterface));
            AddUpdateProperty("ISBOWT", "Interface for SBO whs transfer im-/export", "ISBOWT");

            AddUpdateInterfaceType("TORDENIA_PLHE", "Pick list");
            // The pick list block passes only an extension type and a property.
            AddUpdateExtensionType("IPMXPL", "ITordeniaPickListInterface - TORDENIA pick list im-/exporter", typeof(ITordeniaPickListInterface));
            AddUpdateProperty("IPMXPL", "Interface for TORDENIA pick list im-/export", "IPMXPL");


            // The last interface type code is passed with no extension type, property or extension
            // after it.
            AddUpdateInterfaceType("POD_RTHE", "POD for route");

        }

        /// <summary>
        /// Adds the update user query.
        /// </summary>
        /// <param name="qryName">Name of the qurey.</param>
        /// <param name="categoryCode">The category code.</param>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        public int AddUpdateUserQuery(String qryName, int categoryCode, String query)
        {
            // Stays 0 only if neither branch assigns it; both branches below set it.
            int intResultKey = 0;
            // A new SboUserQueryProvider is built on this provider's SboConnection for each call.
            SboUserQueryProvider prov = new SboUserQueryProvider(SboConnection);

            // The name is the lookup key; a null result means no query with that name was found
            // and a new one is created.
            using (SboUserQuery bo = prov.GetUserQueryByName(qryName))
            {
                if (bo == null)
                {
                    using (SboUserQuery newBo = prov.GetNewBO())
                    {
                        // Name, category and query text are all set on the new object before it is
                        // added.
                        newBo.Name = qryName;
                        newBo.Category = categoryCode;
                        newBo.Query = query;

                        // AddBO returns a string and its first tab-separated field is taken as the
                        // key, so "42\tmore" gives 42. A string with no tab is converted whole,
                        // and a field that is not an integer makes Convert.ToInt32 throw
                        // FormatException.
                        intResultKey = Convert.ToInt32(prov.AddBO(newBo).Split('\t')[0]);
                    }
                }
                else
                {
                    // For an existing query only category and query text are overwritten; the name
                    // stays the lookup value.
                    bo.Category = categoryCode;
                    bo.Query = query;
                    prov.UpdateBO(bo, false, false);
                    // The existing object's InternalKey is returned, so both branches give the
                    // caller the query's key.
                    intResultKey = bo.InternalKey;
                }
            }

            return intResultKey;
        }

        /// <summary>
        /// Gets the user query.
        /// </summary>
        /// <param name="qryName">Name of the qurey.</param>
        /// <returns></returns>
        public int? GetUserQuery(String qryName)
        {
            // Returns null when no query has the given name, otherwise its InternalKey; the query
            // text is not read.
            int? intResultKey = null;
            SboUserQueryProvider prov = new SboUserQueryProvider(SboConnection);

            // The found object is disposed once its key is copied out, on both the found and the
            // not-found path.
            using (SboUserQuery bo = prov.GetUserQueryByName(qryName))
            {
                if (bo != null)
                {
                    intResultKey = bo.InternalKey;
                }
            }

            return intResultKey;
        }

        /// <summary>
        /// The index call, the views and the non-HANA function all use this provider's Connection
        /// and LogexDataSboAssembly. The calls run in the order written, so a failure partway
        /// leaves the later views uncreated.
        /// </summary>
        private void AddUpdateViews()
        {
            // The index on OITM column U_TORDENIA_IMBP is added before any view is created.
            Connection.DbTool.AddUpdateIndex("OITM", 0, new[] { "U_TORDENIA_IMBP" }, null);

            // These two views are created before the server type check, so they are made ahead of
            // the function on every server type.
            CreateUpdateView("TORDENIA_OITM_MANAGED_BY_TORDENIA", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", LogexDataSboAssembly, Connection);

            // On HANA this function is not created. The views below are created on every server
            // type (the open sales orders controllers read them on HANA).
            if (Connection.ConnectionStringObject.ServerType != SboServerType.HANA)
            {
                // The function is created before the views.
                CreateUpdateFunction("TORDENIA_FN_GetOpenSalesOrdersWithStockStatus", LogexDataSboAssembly, Connection);
            }

            // This view and the next are created after the function on non-HANA servers.
            CreateUpdateView("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED", LogexDataSboAssembly, Connection);

            CreateUpdateView("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", LogexDataSboAssembly, Connection);

            // The remaining views come from the same assembly and connection, one call each, in
            // the listed order.
            CreateUpdateView("TORDENIA_COMPONENT_SALES_ITEM", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_ADD_SALES_DELIVERY_NOTE", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_FREE_STOCK", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_FREIGHT_CHARGES", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_INVENTORY_LUID_STORLOC", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_ITEMS_TO_REPLENISH", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_LOCATIONS_TO_REPLENISH", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OITM_MEASUREMENTS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OSE_NUMBER_OF_LEAVES", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OSE_WITH_TYPE_INFO_AND_COUNT", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICKING_LUID_BY_CUSTOMER", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_REPLENISH_ITEMS_BY_LOCATION", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_SHIPPING_LUID", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_ROUTE_PLANNING_DETAILS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_STOCK_ALLOCATION_SCREEN_SALES_DOCUMENT", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_STOCK_ALLOCATION_SCREEN_CUSTOMER", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICKLIST_PROPOSAL_MANAGER_SALES", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICKLIST_PROPOSAL_MANAGER_TRANSFER", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICKLIST_PROPOSAL_MANAGER_PRODUCTION", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_KPI_PICKING", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_KPI_PACKING", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_ROUTE_PLANNING_OPEN_ROUTES", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICKED_LUID_IN_STOCK", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_ROUTE", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_MOVE_ORDER", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_CONTAINER", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_WEIGH_ORDER", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_RECEPTION_REMARKS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PACKED_LUID_TO_BE_COMBINED", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_RECEPTION_LINE_REMARKS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_LUID_TO_BE_UNPICKED", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_RECEIVE_FROM_WHS_LINE_REMARKS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_RECEIVE_FROM_WHS_REMARKS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_RECEIVE_FROM_WHS_REMARKS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PREPARE_CARTS_WAVE", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_DELIVERY_INFO_LABEL", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_SSCC_GOODSRECEIPT_LABEL", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_SSCC_SHIPPING_LABEL", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_REPLENISHMENT_ORDERS_LIST", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_BEAS_RESERVATIONS_FOR_PARTIAL_MOVE", LogexDataSboAssembly, Connection);
            // The cycle count and inventory locking views are the last created by this method.
            CreateUpdateView("TORDENIA_CYCLE_COUNT_JOB", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_INVENTORY_LOCKING_EXTENSION", LogexDataSboAssembly, Connection);
        }

        /// <summary>
        /// Creates seven more views with the same assembly and connection as AddUpdateViews.
        /// Covering open document report and pick list robot names, it runs whenever its caller
        /// invokes it, separately from AddUpdateViews.
        /// </summary>
        private void AddUpdateViewsAfterUpdate()
        {
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_TORDENIA_SALES_SHIPPING", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST_PROPOSAL", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_INVENTORY_REPORT_DETAIL", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_CREATE_PROPOSALS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_CREATE_PICK_LISTS", LogexDataSboAssembly, Connection);
            CreateUpdateView("TORDENIA_PICK_LIST_ROBOT_GROUP_INTO_WAVES", LogexDataSboAssembly, Connection);
        }

        /// <summary>
        /// Works on the dbConn argument rather than the provider's Connection property, both for
        /// the server type check and for every create call. On any server type other than HANA
        /// nothing is created.
        /// </summary>
        private void AddUpdateTemporaryTables(TordeniaDbConnectionDirect dbConn)
        {
            // A local alias for LogexDataSboAssembly, used by the two function calls below.
            var temporaryTablesAssembly = LogexDataSboAssembly;
            // technically only for HANA
            if (dbConn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                // Two table user types: CharListTable holds an integer idx column and an
                // NVARCHAR(4000) nstr column, and CharListTableNoIndex holds nstr alone.
                CreateUpdateUserType("CharListTable", "TABLE ( \"idx\" INT, \"nstr\" NVARCHAR(4000) )", dbConn);
                CreateUpdateUserType("CharListTableNoIndex", "TABLE ( \"nstr\" NVARCHAR(4000) )", dbConn);

                // The user types are created before the temporary tables and TORDENIA_FN_XOR, which are
                // made in the same HANA-only block.
                CreateTempTablesForHANA(dbConn);
                // Made after the temporary tables, from the same assembly as the views.
                CreateUpdateFunction("TORDENIA_FN_XOR", temporaryTablesAssembly, dbConn);
                // The wave workload's pick status and users locking a wave (its list is SQL Server's, on the company served as SQL Server).
                CreateUpdateFunction(Functions.Definitions.GetWaveWorkLoadStatusFunction.NAME, temporaryTablesAssembly, dbConn);
                // Like the wave workload function above, its name comes from a NAME constant in
                // Functions.Definitions and not from a literal.
                CreateUpdateFunction(Functions.Definitions.GetAllUsersLockingWaveFunction.NAME, temporaryTablesAssembly, dbConn);

                // The procedures that fill a temporary table for the statement after their CALL, each
                // after its table.
                CreateUpdateInTmpProcedure(Functions.Definitions.GetLocationTreeInTmpHanaProcedure.NAME, Functions.Definitions.GetLocationTreeInTmpHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetLocationsForParentInTmpHanaProcedure.NAME, Functions.Definitions.GetLocationsForParentInTmpHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetLocationSearchTreeInTmpHanaProcedure.NAME, Functions.Definitions.GetLocationSearchTreeInTmpHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetWhsLocationsInTmpHanaProcedure.NAME, Functions.Definitions.GetWhsLocationsInTmpHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetRecursiveBoMInTmpHanaProcedure.NAME, Functions.Definitions.GetRecursiveBoMInTmpHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetFirstPurchaseDeliveryNoteDocEntryHanaProcedure.NAME, Functions.Definitions.GetFirstPurchaseDeliveryNoteDocEntryHanaProcedure.TMP_TABLE, dbConn);
                // A HANA procedure for open sales orders with stock status, created on the same
                // HANA path that skips the non-HANA function of that name in AddUpdateViews.
                CreateUpdateInTmpProcedure(Functions.Definitions.GetOpenSalesOrdersWithStockStatusInTmpHanaProcedure.NAME, Functions.Definitions.GetOpenSalesOrdersWithStockStatusInTmpHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetGroupedInfoOpenTordeniaSalesShippingDocsHanaProcedure.NAME, Functions.Definitions.GetGroupedInfoOpenTordeniaSalesShippingDocsHanaProcedure.TMP_TABLE, dbConn);
                CreateUpdateInTmpProcedure(Functions.Definitions.GetGroupedInfoOpenPickListsHanaProcedure.NAME, Functions.Definitions.GetGroupedInfoOpenPickListsHanaProcedure.TMP_TABLE, dbConn);
                // The three grouped-info procedures for open documents are the last objects
                // created in this HANA block.
                CreateUpdateInTmpProcedure(Functions.Definitions.GetGroupedInfoOpenPickListProposalsHanaProcedure.NAME, Functions.Definitions.GetGroupedInfoOpenPickListProposalsHanaProcedure.TMP_TABLE, dbConn);
            }
        }
    }
}
