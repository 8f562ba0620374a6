/*
 * Builds per-customer 3PL invoices for a date range from warehouse activity and stock.
 * GetInvoicesToGenerate filters the customers, loads the fee items enabled in configuration and
 * per location type, and reads the local currency and three parameters. It then calls one adder
 * per fee kind. Each adder queries activity, sums counts or quantities per customer, prices them
 * through GetItemPrice or item prices converted with the partner's currency rate, and appends
 * lines through AddInvoiceLine, which keeps one ThreePLInvoice per customer. Storage fees come
 * from the nested InventoryLevelHandler, which starts from current stock and reverses past
 * movements to count occupied locations back to the start date. A final pass adds missing
 * zero-quantity lines and merges and orders each invoice's lines.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.ThreePLInvoicingController
{
    /// <summary>
    /// The item fields, price-list codes, currency cache and parameters are instance state that
    /// each GetInvoicesToGenerate call rewrites, so one instance should not run two generations at
    /// the same time.
    /// </summary>
    public class ThreePLInvoicingController : SboProvider, IThreePLInvoicingController
    {
        /// <summary>
        /// Shared by the whole type, including the nested handler, and passed to every
        /// SboRecordsetHelper.RunQuery call.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each parameter key is the extension code, a dot and the short parameter name, so
        /// ExtParamAddZeroPriceLinesToInvoices is "3PLINV.3P_ZRLI"; GetInvoicesToGenerate looks
        /// parameters up by the short names 3P_ZRLI, 3P_SPCT and 3P_SHID without the prefix.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "3PLINV";

            public const string ExtParamAddZeroPriceLinesToInvoices = ExtCode + ".3P_ZRLI";
            public const string ExtParamShortestInvoiceableStorageDuration = ExtCode + ".3P_SHID";
            public const string ExtParamStoragePriceCalculationType = ExtCode + ".3P_SPCT";
        }

        public static class Grouping
        {
            public const string General = "General";
        }

        #region Handling invoiced items.
        #region Invoiced items per customers - itemsPerCustomers
        /// <summary>
        /// Fee items for inbound and outbound documents, lines and quantities. LoadItemsFromConfig
        /// sets each one only when its configuration row is active and names an item, and
        /// GetInvoicesToGenerate runs the matching adder only when the field is non-null.
        /// </summary>
        private TordeniaItemInfo m_itemInboundDocs;
        private TordeniaItemInfo m_itemInboundLines;
        private TordeniaItemInfo m_itemInboundQuantity;
        private TordeniaItemInfo m_itemOutboundDocs;
        private TordeniaItemInfo m_itemOutboundLines;
        private TordeniaItemInfo m_itemOutboundQuantity;
        /// <summary>
        /// Maps a location type code to the storage fee item named in the location type table;
        /// AddStorageBins runs once for each entry.
        /// </summary>
        private IDictionary<string, TordeniaItemInfo> m_itemStorageBinsPerLocationType;
        #endregion
        #region Invoiced items - invoicingItems
        /// <summary>
        /// Every fee item in configuration order: the configured items first, then location type
        /// items not already listed. This order drives both the zero-line pass and the final line
        /// order of each invoice.
        /// </summary>
        private IList<TordeniaItemInfo> m_invoicingItems;
        /// <summary>
        /// Item codes priced through the price-list branch of GetItemPrice. The two quantity items
        /// are never added here, so the zero-line pass gives them a unit price of 0.
        /// </summary>
        private IList<string> m_priceListItemCodes;
        /// <summary>
        /// Per-run cache from partner code to currency code, filled by GetBusinessPartnerCurrency
        /// and replaced at the start of each GetInvoicesToGenerate call.
        /// </summary>
        private IDictionary<string, string> m_businessPartnerCurrencies = new TordeniaDictionary<string, string>();
        /// <summary>
        /// Company main currency read from admin info. The currency comparisons call Trim on it, so
        /// it must be set before any price or rate is computed.
        /// </summary>
        private string m_localCurrency;
        #endregion
        #endregion

        #region parameters
        /// <summary>
        /// Read in GetInvoicesToGenerate with defaults true, DailyFinalStock and Day. The storage
        /// type is matched against DailyFinalStock and DailyUsedLocations, and the duration against
        /// Day, Week and Month, each as an exact case-sensitive string.
        /// </summary>
        private bool m_configAddZeroPriceLinesToInvoice;
        private string m_configStoragePriceCalculationType;
        private string m_configShortestInvoiceableStorageDuration;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves Connection unset; it must be assigned before GetInvoicesToGenerate, since every
        /// query here runs on it.
        /// </summary>
        public ThreePLInvoicingController() : base() { }
        public ThreePLInvoicingController(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion

        #region Handling invoice generation
        /// <summary>
        /// Resets both item lists, then fills them from the six configured codes and the location
        /// type table. Each of IN-DOC, IN-LINE, IN-QTY, OU-DOC, OU-LIN and OU-QTY must exist among
        /// the configs, because First throws when nothing matches. Document and line items also
        /// join the price-list codes; the two quantity items do not.
        /// </summary>
        private void LoadItemsFromConfig(TordeniaThreePLInvoicingProvider prov)
        {
            TordeniaItemAllConnectionsProvider itemsProv = new TordeniaItemAllConnectionsProvider(Connection);
            m_invoicingItems = new List<TordeniaItemInfo>();
            m_priceListItemCodes = new List<string>();
            Collection<TordeniaThreePLInvoicingConfig> configs = prov.GetAllThreePLInvoicingItems();
            TordeniaThreePLInvoicingConfig cfgInboundDoc = configs.First(c => c.Code == "IN-DOC");
            TordeniaThreePLInvoicingConfig cfgInboundLine = configs.First(c => c.Code == "IN-LINE");
            TordeniaThreePLInvoicingConfig cfgInboundQuantity = configs.First(c => c.Code == "IN-QTY");
            TordeniaThreePLInvoicingConfig cfgOutboundDoc = configs.First(c => c.Code == "OU-DOC");
            TordeniaThreePLInvoicingConfig cfgOutboundLine = configs.First(c => c.Code == "OU-LIN");
            TordeniaThreePLInvoicingConfig cfgOutboundQuantity = configs.First(c => c.Code == "OU-QTY");

            // Each block sets its field and lists the item only when the row is active and has an
            // item code; an inactive row leaves the field as it was.
            if (cfgInboundDoc != null && cfgInboundDoc.IsActive && !string.IsNullOrEmpty(cfgInboundDoc.ItemCode))
            {
                m_itemInboundDocs = itemsProv.GetItemInfo(cfgInboundDoc.ItemCode);
                m_invoicingItems.Add(m_itemInboundDocs);
                m_priceListItemCodes.Add(m_itemInboundDocs.ItemCode);
            }
            if (cfgInboundLine != null && cfgInboundLine.IsActive && !string.IsNullOrEmpty(cfgInboundLine.ItemCode))
            {
                m_itemInboundLines = itemsProv.GetItemInfo(cfgInboundLine.ItemCode);
                m_invoicingItems.Add(m_itemInboundLines);
                m_priceListItemCodes.Add(m_itemInboundLines.ItemCode);
            }
            // The inbound quantity item is listed for invoicing but kept out of
            // m_priceListItemCodes; its price is computed in AddInboundItemQuantity.
            if (cfgInboundQuantity != null && cfgInboundQuantity.IsActive && !string.IsNullOrEmpty(cfgInboundQuantity.ItemCode))
            {
                m_itemInboundQuantity = itemsProv.GetItemInfo(cfgInboundQuantity.ItemCode);
                m_invoicingItems.Add(m_itemInboundQuantity);
            }
            if (cfgOutboundDoc != null && cfgOutboundDoc.IsActive && !string.IsNullOrEmpty(cfgOutboundDoc.ItemCode))
            {
                m_itemOutboundDocs = itemsProv.GetItemInfo(cfgOutboundDoc.ItemCode);
                m_invoicingItems.Add(m_itemOutboundDocs);
                m_priceListItemCodes.Add(m_itemOutboundDocs.ItemCode);
            }
            if (cfgOutboundLine != null && cfgOutboundLine.IsActive && !string.IsNullOrEmpty(cfgOutboundLine.ItemCode))
            {
                m_itemOutboundLines = itemsProv.GetItemInfo(cfgOutboundLine.ItemCode);
                m_invoicingItems.Add(m_itemOutboundLines);
                m_priceListItemCodes.Add(m_itemOutboundLines.ItemCode);
            }
            if (cfgOutboundQuantity != null && cfgOutboundQuantity.IsActive && !string.IsNullOrEmpty(cfgOutboundQuantity.ItemCode))
            {
                m_itemOutboundQuantity = itemsProv.GetItemInfo(cfgOutboundQuantity.ItemCode);
                m_invoicingItems.Add(m_itemOutboundQuantity);
            }

            // Each row pairs a location type code with its fee item in U_TORDENIA_3PIT. An item
            // code that resolves to no item stops the whole run with a FensanixException.
            m_itemStorageBinsPerLocationType = new TordeniaDictionary<string, TordeniaItemInfo>();
            string queryLocationTypes = SboCommands.GetQueryLocationTypesFor3PL(Connection.DbTool);
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, queryLocationTypes, Connection))
            {
                while (!r.EoF)
                {
                    string locationTypeCode = r.GetTypedValue<string>("Code");
                    string itemCode = r.GetTypedValue<string>("U_TORDENIA_3PIT");
                    TordeniaItemInfo itemInfo = itemsProv.GetItemInfo(itemCode);
                    if (itemInfo == null)
                    {
                        throw new FensanixException($"Item {itemCode} from Location type table does not exist.");
                    }
                    m_itemStorageBinsPerLocationType.Add(locationTypeCode, itemInfo);
                    // Several location types may share one item, and that item may also be a
                    // configured item. These checks keep both lists free of duplicates, while the
                    // map still gets one entry per type.
                    if (!m_priceListItemCodes.Contains(itemInfo.ItemCode))
                    {
                        m_priceListItemCodes.Add(itemInfo.ItemCode);
                    }
                    if (m_invoicingItems.FirstOrDefault(T => T.ItemCode == itemInfo.ItemCode) == null)
                    {
                        m_invoicingItems.Add(itemInfo);
                    }
                    r.MoveNext();
                }
            }
        }

        /// <summary>
        /// Reads the distinct customers that the provider query returns for the period. With no
        /// requested codes, that list is returned. Otherwise the requested collection is edited in
        /// place to drop codes the query did not return, and that same instance is returned.
        /// Example: requested {A, B} and query {B, C} give {B}, and the caller's collection now
        /// holds only B.
        /// </summary>
        private Collection<string> GetCustomersRequiringInvoices(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, TordeniaThreePLInvoicingProvider prov)
        {
            string queryCustomers = prov.GetCustomersRequiring3PLInvoicingQuery(fromDate, toDate);
            Collection<string> customerCodesInStock = new Collection<string>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, queryCustomers, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("CardCode");
                    if (!customerCodesInStock.Contains(customerCode))
                    {
                        customerCodesInStock.Add(customerCode);
                    }
                    r.MoveNext();
                }
            }
            // Null and empty both mean no filter; an empty query result with requested codes
            // leaves an empty collection.
            if (customerCodes == null || customerCodes.Count == 0)
            {
                customerCodes = customerCodesInStock;
            }
            else
            {
                // Codes to drop are gathered first and removed in a second loop, because removing
                // from customerCodes while enumerating it would throw.
                Collection<string> modifiedCustomerCodes = new Collection<string>();
                foreach (string code in customerCodes)
                {
                    if (!customerCodesInStock.Contains(code))
                    {
                        modifiedCustomerCodes.Add(code);
                    }
                }
                foreach (string code in modifiedCustomerCodes)
                {
                    customerCodes.Remove(code);
                }
            }
            return customerCodes;
        }

        /// <summary>
        /// Runs the whole generation inside one transaction scope and returns one ThreePLInvoice
        /// per customer that received a line. The order matters. The customer filter and item
        /// loading set the state the adders read. The local currency and parameters must be in
        /// place before any price or storage count. The zero-line and reorder pass comes last
        /// because it works on all lines. If any step throws, Complete is skipped.
        /// </summary>
        public IList<ThreePLInvoice> GetInvoicesToGenerate(DateTime fromDate, DateTime toDate, Collection<string> customerCodes)
        {
            IList<ThreePLInvoice> invoiceList = new List<ThreePLInvoice>();
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaThreePLInvoicingProvider prov = new TordeniaThreePLInvoicingProvider(Connection);

                // Clears the currency cache, so partner currencies are read again in every run.
                m_businessPartnerCurrencies = new TordeniaDictionary<string, string>();
                // When the caller passed a non-empty collection, that collection itself is
                // filtered.
                customerCodes = GetCustomersRequiringInvoices(fromDate, toDate, customerCodes, prov);
                LoadItemsFromConfig(prov);

                string queryAdminInfo = SboCommands.GetAdminInfo();
                // If the admin query returns no row, m_localCurrency keeps whatever value it held
                // before.
                using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, queryAdminInfo, Connection))
                {
                    if (!r.EoF)
                    {
                        m_localCurrency = r.GetTypedValue<string>("MainCurncy");
                    }
                }

                // A storage type other than the two recognised ones yields no storage counts. A
                // duration other than Day, Week or Month counts no days at all, so no storage
                // lines appear.
                IDictionary<string, TordeniaParameterValue> parameters = prov.GetParametersThreePLInvoicingController();
                m_configAddZeroPriceLinesToInvoice = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "3P_ZRLI", true);
                m_configStoragePriceCalculationType = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "3P_SPCT", "DailyFinalStock");
                m_configShortestInvoiceableStorageDuration = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "3P_SHID", "Day");

                // Every adder appends to the same invoiceList and creates a customer's invoice on
                // its first line.
                if (m_itemInboundDocs != null)
                {
                    AddInboundDocuments(fromDate, toDate, customerCodes, invoiceList);
                }
                if (m_itemInboundLines != null)
                {
                    AddInboundLines(fromDate, toDate, customerCodes, invoiceList);
                }
                if (m_itemInboundQuantity != null)
                {
                    AddInboundItemQuantity(fromDate, toDate, customerCodes, invoiceList);
                }
                if (m_itemOutboundDocs != null)
                {
                    AddOutboundDocuments(fromDate, toDate, customerCodes, invoiceList);
                }
                if (m_itemOutboundLines != null)
                {
                    AddOutboundLines(fromDate, toDate, customerCodes, invoiceList);
                }
                if (m_itemOutboundQuantity != null)
                {
                    AddOutboundItemQuantity(fromDate, toDate, customerCodes, invoiceList);
                }
                if (m_itemStorageBinsPerLocationType != null)
                {
                    // One storage pass per location type, each with its own inventory handler and
                    // its own price item.
                    foreach (KeyValuePair<string, TordeniaItemInfo> pair in m_itemStorageBinsPerLocationType)
                    {
                        AddStorageBins(pair.Key, pair.Value, fromDate, toDate, customerCodes, invoiceList);
                    }
                }

                AddZeroPriceLinesAndReorderLines(invoiceList);
                ts.Complete();
            }
            return invoiceList;
        }

        /// <summary>
        /// When 3P_ZRLI is on, each invoice gets a zero-quantity line for every fee item it lacks,
        /// priced from the price list for price-list items and 0 otherwise. Then every invoice's
        /// lines are rebuilt. For each fee item, in m_invoicingItems order, all its lines are
        /// merged into one. Item codes that are not fee items follow, sorted with the default
        /// string comparer.
        /// </summary>
        private void AddZeroPriceLinesAndReorderLines(IList<ThreePLInvoice> invoiceList)
        {
            if (m_configAddZeroPriceLinesToInvoice)
            {
                foreach (ThreePLInvoice threePLInvoice in invoiceList)
                {
                    foreach (TordeniaItemInfo ii in m_invoicingItems)
                    {
                        // AddInvoiceLine finds this same invoice by customer code, so invoiceList
                        // gains no entry during enumeration, and passing the invoice's own
                        // ReferenceDate leaves it unchanged.
                        if (threePLInvoice.Lines.FirstOrDefault(l => l.ItemCode == ii.ItemCode) == null)
                        {
                            double itemPrice = m_priceListItemCodes.Contains(ii.ItemCode) ? GetItemPrice(ii.ItemCode, threePLInvoice.CustomerCode) : 0; // Items from BP Price list?
                            AddInvoiceLine(invoiceList, threePLInvoice.CustomerCode, threePLInvoice.ReferenceDate, ii.ItemCode, 0, itemPrice);
                        }
                    }
                }
            }
            foreach (ThreePLInvoice threePLInvoice in invoiceList)
            {
                List<string> invoiceItemOrder = new List<string>(); // From BS-3972, the item order is the item order from invoice configuration. 
                // Collects each distinct item code in first-seen order; codes matched to a fee
                // item below are removed, leaving only codes outside m_invoicingItems.
                foreach (ThreePLInvoiceLine line in threePLInvoice.Lines)
                {
                    if (!invoiceItemOrder.Contains(line.ItemCode))
                    {
                        invoiceItemOrder.Add(line.ItemCode);
                    }
                }
                IList<ThreePLInvoiceLine> reorderedLines = new List<ThreePLInvoiceLine>();
                foreach (TordeniaItemInfo ii in m_invoicingItems)
                {
                    List<ThreePLInvoiceLine> oneItemLines = threePLInvoice.Lines.Where(l => l.ItemCode == ii.ItemCode).ToList();
                    if (oneItemLines.Count <= 0)
                    {
                        continue;
                    }
                    // The first line of an item absorbs the quantities of the rest and keeps its
                    // own unit price. Example: lines of one item with quantities 3, 0 and 2 become
                    // that first line object with quantity 5, and the other two are dropped.
                    ThreePLInvoiceLine totalOneItemLine = null;
                    foreach (ThreePLInvoiceLine line in oneItemLines)
                    {
                        if (totalOneItemLine == null)
                        {
                            totalOneItemLine = line;
                        }
                        else
                        {
                            totalOneItemLine.Quantity += line.Quantity;
                        }
                        if (invoiceItemOrder.Contains(line.ItemCode))
                        {
                            invoiceItemOrder.Remove(line.ItemCode);
                        }
                    }
                    reorderedLines.Add(totalOneItemLine);
                }
                // From BS-3972, add invoice lines for unrelated items ordered by their item code.
                invoiceItemOrder.Sort();
                // The leftover codes are merged the same way and appended after the fee items.
                foreach (string itemCode in invoiceItemOrder)
                {
                    List<ThreePLInvoiceLine> oneItemLines = threePLInvoice.Lines.Where(l => l.ItemCode == itemCode).ToList();
                    if (oneItemLines.Count <= 0)
                    {
                        continue;
                    }
                    ThreePLInvoiceLine totalOneItemLine = null;
                    foreach (ThreePLInvoiceLine line in oneItemLines)
                    {
                        if (totalOneItemLine == null)
                        {
                            totalOneItemLine = line;
                        }
                        else
                        {
                            totalOneItemLine.Quantity += line.Quantity;
                        }
                    }
                    reorderedLines.Add(totalOneItemLine);
                }
                // The kept line objects were changed in place; the lines merged into them are
                // discarded here.
                threePLInvoice.Lines = reorderedLines;
            }
        }

        #region Default invoicing
        /// <summary>
        /// Sums the count in column 1 per customer in U_TORDENIA_LBPA, because the query may return
        /// several rows for one customer. It then adds one line per customer on the inbound
        /// document item, with that sum as the quantity and the partner's price. Example: rows (C1,
        /// 2) and (C1, 3) give one C1 line with quantity 5. Lines are dated fromDate.
        /// </summary>
        private void AddInboundDocuments(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            string query = SboCommands.GetQueryGoodsReceiptsPerCustomers(fromDate, toDate, customerCodes, true, Connection.DbCultureInfo);
            IDictionary<string, int> customerInboundDocCountDictionary = new TordeniaDictionary<string, int>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    int count = r.GetTypedValue<int>(1);
                    if (customerInboundDocCountDictionary.ContainsKey(customerCode))
                    {
                        customerInboundDocCountDictionary[customerCode] += count;
                    }
                    else
                    {
                        customerInboundDocCountDictionary.Add(customerCode, count);
                    }
                    r.MoveNext();
                }
            }
            Validate.IsNotNull(m_itemInboundDocs, "m_itemInboundDocs");
            foreach (KeyValuePair<string, int> pair in customerInboundDocCountDictionary)
            {
                string customerCode = pair.Key;
                int totalLotCount = pair.Value;
                double unitPrice = GetItemPrice(m_itemInboundDocs.ItemCode, customerCode);
                AddInvoiceLine(invoiceList, customerCode, fromDate, m_itemInboundDocs.ItemCode, totalLotCount, unitPrice);
            }
        }

        /// <summary>
        /// Same aggregation as AddInboundDocuments over the line-level query, priced with the
        /// inbound line item; totalLotCount holds the summed line count.
        /// </summary>
        private void AddInboundLines(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            string query = SboCommands.GetQueryGoodsReceiptLinesPerCustomers(fromDate, toDate, customerCodes, true, Connection.DbCultureInfo);
            IDictionary<string, int> customerInboundLineCountDictionary = new TordeniaDictionary<string, int>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    int count = r.GetTypedValue<int>(1);
                    if (customerInboundLineCountDictionary.ContainsKey(customerCode))
                    {
                        customerInboundLineCountDictionary[customerCode] += count;
                    }
                    else
                    {
                        customerInboundLineCountDictionary.Add(customerCode, count);
                    }
                    r.MoveNext();
                }
            }
            Validate.IsNotNull(m_itemInboundLines, "m_itemInboundLines");
            foreach (KeyValuePair<string, int> pair in customerInboundLineCountDictionary)
            {
                string customerCode = pair.Key;
                int totalLotCount = pair.Value;
                double unitPrice = GetItemPrice(m_itemInboundLines.ItemCode, customerCode);
                AddInvoiceLine(invoiceList, customerCode, fromDate, m_itemInboundLines.ItemCode, totalLotCount, unitPrice);
            }
        }

        /// <summary>
        /// Sums received quantity per customer and item. Each item is valued at its own
        /// ThreePLInboundPrice times the partner's currency rate, and the customer's total becomes
        /// one line of quantity 1 on the inbound quantity item. Example with rate 1: item A at 10 ×
        /// 2 plus item B at 5 × 4 gives one line with unit price 40. A customer whose total is
        /// exactly 0 gets no line here.
        /// </summary>
        private void AddInboundItemQuantity(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            string query = SboCommands.GetQueryReceivedQuantitiesPerCustomers(fromDate, toDate, customerCodes, true, Connection.DbCultureInfo);
            IDictionary<string, IDictionary<string, double>> customerInboundQuantityDictionary = new TordeniaDictionary<string, IDictionary<string, double>>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    string itemCode = r.GetTypedValue<string>("ItemCode");
                    double receivedQuantity = r.GetTypedValue<double>("Quantity");
                    if (!customerInboundQuantityDictionary.ContainsKey(customerCode))
                    {
                        customerInboundQuantityDictionary.Add(customerCode, new TordeniaDictionary<string, double>());
                    }
                    IDictionary<string, double> itemQuantityDictionary = customerInboundQuantityDictionary[customerCode];
                    if (itemQuantityDictionary.ContainsKey(itemCode))
                    {
                        itemQuantityDictionary[itemCode] += receivedQuantity;
                    }
                    else
                    {
                        itemQuantityDictionary.Add(itemCode, receivedQuantity);
                    }
                    r.MoveNext();
                }
            }

            Validate.IsNotNull(m_itemInboundQuantity, "m_itemInboundQuantity");
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            foreach (KeyValuePair<string, IDictionary<string, double>> pair in customerInboundQuantityDictionary)
            {
                string customerCode = pair.Key;
                // The rate is fetched once per customer and applied to every item of that
                // customer.
                double currencyRate = GetBusinessPartnerCurrencyRate(customerCode);
                double totalPrice = 0;
                foreach (KeyValuePair<string, double> itemPair in pair.Value)
                {
                    string itemCode = itemPair.Key;
                    double quantity = itemPair.Value;
                    TordeniaItemInfo itemInfo = itemProvider.GetItemInfo(itemCode);
                    double unitPrice = itemInfo.ThreePLInboundPrice;
                    totalPrice += (unitPrice * quantity * currencyRate);
                }
                if (totalPrice != 0)
                {
                    AddInvoiceLine(invoiceList, customerCode, fromDate, m_itemInboundQuantity.ItemCode, 1, totalPrice);
                }
            }
        }

        /// <summary>
        /// Mirrors AddInboundDocuments over the outbound document query and prices the lines with
        /// the outbound document item.
        /// </summary>
        private void AddOutboundDocuments(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            string query = SboCommands.GetQueryDeliveriesPerCustomers(fromDate, toDate, customerCodes, true, Connection.DbCultureInfo);
            IDictionary<string, int> customerOutboundDocCountDictionary = new TordeniaDictionary<string, int>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    int count = r.GetTypedValue<int>(1);
                    if (customerOutboundDocCountDictionary.ContainsKey(customerCode))
                    {
                        customerOutboundDocCountDictionary[customerCode] += count;
                    }
                    else
                    {
                        customerOutboundDocCountDictionary.Add(customerCode, count);
                    }
                    r.MoveNext();
                }
            }
            Validate.IsNotNull(m_itemOutboundDocs, "m_itemOutboundDocs");
            foreach (KeyValuePair<string, int> pair in customerOutboundDocCountDictionary)
            {
                string customerCode = pair.Key;
                int totalLotCount = pair.Value;
                double unitPrice = GetItemPrice(m_itemOutboundDocs.ItemCode, customerCode);
                AddInvoiceLine(invoiceList, customerCode, fromDate, m_itemOutboundDocs.ItemCode, totalLotCount, unitPrice);
            }
        }

        /// <summary>
        /// Mirrors AddInboundLines over the outbound line query and prices the lines with the
        /// outbound line item.
        /// </summary>
        private void AddOutboundLines(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            string query = SboCommands.GetQueryDeliveryLinesPerCustomers(fromDate, toDate, customerCodes, true, Connection.DbCultureInfo);
            IDictionary<string, int> customerOutboundLineCountDictionary = new TordeniaDictionary<string, int>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    int count = r.GetTypedValue<int>(1);
                    if (customerOutboundLineCountDictionary.ContainsKey(customerCode))
                    {
                        customerOutboundLineCountDictionary[customerCode] += count;
                    }
                    else
                    {
                        customerOutboundLineCountDictionary.Add(customerCode, count);
                    }
                    r.MoveNext();
                }
            }
            Validate.IsNotNull(m_itemOutboundLines, "m_itemOutboundLines");
            foreach (KeyValuePair<string, int> pair in customerOutboundLineCountDictionary)
            {
                string customerCode = pair.Key;
                int totalLotCount = pair.Value;
                double unitPrice = GetItemPrice(m_itemOutboundLines.ItemCode, customerCode);
                AddInvoiceLine(invoiceList, customerCode, fromDate, m_itemOutboundLines.ItemCode, totalLotCount, unitPrice);
            }
        }

        /// <summary>
        /// Mirrors AddInboundItemQuantity using each item's ThreePLOutboundPrice: one line of
        /// quantity 1 per customer carrying the converted total, skipped when that total is 0.
        /// </summary>
        private void AddOutboundItemQuantity(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            string query = SboCommands.GetQueryDeliveredQuantitiesPerCustomers(fromDate, toDate, customerCodes, true, Connection.DbCultureInfo);
            IDictionary<string, IDictionary<string, double>> customerOutboundQuantityDictionary = new TordeniaDictionary<string, IDictionary<string, double>>();
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    string itemCode = r.GetTypedValue<string>("ItemCode");
                    double quantity = r.GetTypedValue<double>("Quantity");
                    if (!customerOutboundQuantityDictionary.ContainsKey(customerCode))
                    {
                        customerOutboundQuantityDictionary.Add(customerCode, new TordeniaDictionary<string, double>());
                    }
                    IDictionary<string, double> itemQuantityDictionary = customerOutboundQuantityDictionary[customerCode];
                    if (itemQuantityDictionary.ContainsKey(itemCode))
                    {
                        itemQuantityDictionary[itemCode] += quantity;
                    }
                    else
                    {
                        itemQuantityDictionary.Add(itemCode, quantity);
                    }
                    r.MoveNext();
                }
            }

            Validate.IsNotNull(m_itemOutboundQuantity, "m_itemOutboundQuantity");
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            foreach (KeyValuePair<string, IDictionary<string, double>> pair in customerOutboundQuantityDictionary)
            {
                string customerCode = pair.Key;
                double currencyRate = GetBusinessPartnerCurrencyRate(customerCode);
                double totalPrice = 0;
                foreach (KeyValuePair<string, double> itemPair in pair.Value)
                {
                    string itemCode = itemPair.Key;
                    double quantity = itemPair.Value;
                    TordeniaItemInfo itemInfo = itemProvider.GetItemInfo(itemCode);
                    double unitPrice = itemInfo.ThreePLOutboundPrice;
                    totalPrice += (unitPrice * quantity * currencyRate);
                }

                if (totalPrice != 0)
                {
                    AddInvoiceLine(invoiceList, customerCode, fromDate, m_itemOutboundQuantity.ItemCode, 1, totalPrice);
                }
            }
        }

        /// <summary>
        /// Prices storage for one location type. A fresh handler loads current stock for the
        /// filtered customers, and the movement history from fromDate is read.
        /// CalculateTotalStorageLocationCount turns both into summed location counts per customer.
        /// Each total becomes the quantity of a line on the type's item at the partner's price.
        /// </summary>
        private void AddStorageBins(string locationTypeCode, TordeniaItemInfo itemInfo, DateTime fromDate, DateTime toDate, Collection<string> customerCodes, IList<ThreePLInvoice> invoiceList)
        {
            InventoryLevelHandler inventoryLevelHandler = new InventoryLevelHandler(Connection, m_configStoragePriceCalculationType, locationTypeCode);
            inventoryLevelHandler.InitializeWithCurrentStocks(customerCodes);
            IList<InventoryDetailLine> inventoryHistoryData = QueryInventoryHistory(fromDate, customerCodes, locationTypeCode);
            // The week start comes from the current thread culture, so Week mode counting depends
            // on the culture of the running process.
            IDictionary<string, int> totalStorageLocationsPerCustomer = CalculateTotalStorageLocationCount(fromDate, toDate, inventoryLevelHandler, inventoryHistoryData, CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
            Validate.IsNotNull(itemInfo, "itemInfo");
            foreach (KeyValuePair<string, int> pair in totalStorageLocationsPerCustomer)
            {
                string customerCode = pair.Key;
                int totalLotCount = pair.Value;
                double unitPrice = GetItemPrice(itemInfo.ItemCode, customerCode);
                AddInvoiceLine(invoiceList, customerCode, fromDate, itemInfo.ItemCode, totalLotCount, unitPrice);
            }
        }

        /// <summary>
        /// Reads movement rows from fromDate onward for the customers and location type, in the
        /// order the query returns them. CalculateTotalStorageLocationCount only moves its date
        /// backwards, so it needs this history from newest to oldest.
        /// </summary>
        private IList<InventoryDetailLine> QueryInventoryHistory(DateTime fromDate, Collection<string> customerCodes, string locationTypeCode)
        {
            IList<InventoryDetailLine> history = new List<InventoryDetailLine>();
            string query = SboCommands.GetQueryInventoryDetailsForThreePLInvoicing(fromDate, true, customerCodes, locationTypeCode, Connection.DbCultureInfo, Connection.DbTool);
            using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!r.EoF)
                {
                    DateTime docDate = r.GetTypedValue<DateTime>("DocDate");
                    string itemCode = r.GetTypedValue<string>("ItemCode");
                    string storLocCode = r.GetTypedValue<string>("StorLocCode");
                    double quantity = r.GetTypedValue<double>("Quantity");
                    string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                    InventoryDetailLine line = new InventoryDetailLine
                    {
                        Date = docDate,
                        ItemCode = itemCode,
                        StorLocCode = storLocCode,
                        Quantity = quantity,
                        CustomerCode = customerCode
                    };
                    history.Add(line);
                    r.MoveNext();
                }
            }
            return history;
        }

        /// <summary>
        /// Reconstructs stock backwards in time. The handler starts at current stock, and each
        /// history line is undone with its negated quantity. Between lines, the days from
        /// currentDate down to the line's date are counted with the snapshot taken before that line
        /// is undone. Day mode adds a snapshot once per day, Week mode seven times on each
        /// end-of-week day, and Month mode the length of fromDate's month. Days left after the
        /// history are counted from the remaining stock.
        /// </summary>
        private IDictionary<string, int> CalculateTotalStorageLocationCount(DateTime fromDate, DateTime toDate, InventoryLevelHandler invHandler, IList<InventoryDetailLine> history, DayOfWeek firstDayOfWeek)
        {
            // At most one flag is true; with none true the loops only step back a day at a time
            // and nothing is counted.
            bool isShortestInvoiceableStorageDurationDay = m_configShortestInvoiceableStorageDuration == "Day";
            bool isShortestInvoiceableStorageDurationWeek = m_configShortestInvoiceableStorageDuration == "Week";
            bool isShortestInvoiceableStorageDurationMonth = m_configShortestInvoiceableStorageDuration == "Month";
            DayOfWeek firstDayOfWeekOfShortestInvoiceableStorageDuration = DateTimeHelper.GetPreviousDayOfWeek(firstDayOfWeek);
            // Week mode moves toDate back onto the end-of-week day and fromDate back onto the
            // first day of the week, so counting runs in whole weeks and may start before the
            // requested date.
            if (isShortestInvoiceableStorageDurationWeek)
            {
                // Syncronize the first day of the shortest invoicable duration to the all day of previous first day of the week in SetUp.
                while (toDate.DayOfWeek != firstDayOfWeekOfShortestInvoiceableStorageDuration)
                {
                    toDate = toDate.AddDays(-1);
                }

                while (fromDate >= DateTime.MinValue && fromDate.DayOfWeek != firstDayOfWeek)
                {
                    fromDate = fromDate.AddDays(-1);
                }
            }

            // currentDate walks from toDate toward fromDate and is shared by the history loop and
            // the closing loop.
            DateTime currentDate = toDate;
            // Seeds the per-day location list from current stock before anything is counted.
            invHandler.StartDay();
            IDictionary<string, int> totalStorageLocationsPerCustomer = new TordeniaDictionary<string, int>();
            foreach (InventoryDetailLine line in history)
            {
                // Per-customer counts with every newer history line already undone; in
                // DailyUsedLocations mode this is refreshed after each StartDay inside the loop.
                IDictionary<string, int> storageLocationsOneDay = invHandler.GetStorageLocationCountPerCustomer();
                // Counts each day later than this line's date and not before fromDate. A line
                // newer than currentDate, such as a movement after toDate, skips the loop and is
                // only undone, which rolls current stock back to the end of the period.
                while (currentDate >= fromDate && currentDate > line.Date)
                {
                    if (isShortestInvoiceableStorageDurationDay)
                    {
                        AddStorageLocationCount(storageLocationsOneDay, totalStorageLocationsPerCustomer);
                        currentDate = currentDate.AddDays(-1);
                    }
                    else if (isShortestInvoiceableStorageDurationWeek && currentDate.DayOfWeek == firstDayOfWeekOfShortestInvoiceableStorageDuration)
                    {
                        // This branch fires only when currentDate sits on the end-of-week day and
                        // then jumps a whole week; on other days the final else steps back one day
                        // without counting.
                        AddStorageLocationCount(storageLocationsOneDay, totalStorageLocationsPerCustomer, 7);
                        currentDate = currentDate.AddDays(-7);
                    }
                    else if (isShortestInvoiceableStorageDurationMonth)
                    {
                        // The month length comes from fromDate's month; for a 30-day month, each
                        // step adds every count 30 times and moves back 30 days.
                        int daysInMonth = DateTime.DaysInMonth(fromDate.Year, fromDate.Month);
                        AddStorageLocationCount(storageLocationsOneDay, totalStorageLocationsPerCustomer, daysInMonth);
                        currentDate = currentDate.AddDays(-daysInMonth);
                    }
                    else
                    {
                        currentDate = currentDate.AddDays(-1);
                    }

                    // A reset makes the used-location list equal the locations now holding stock;
                    // Month mode never resets here.
                    if (isShortestInvoiceableStorageDurationDay)
                    {
                        invHandler.StartDay();
                    }
                    else if (isShortestInvoiceableStorageDurationWeek && currentDate.DayOfWeek == firstDayOfWeekOfShortestInvoiceableStorageDuration)
                    {
                        invHandler.StartDay();
                    }

                    // Only DailyUsedLocations needs a fresh snapshot after a reset, because its
                    // count reads the per-day list; DailyFinalStock reads quantities, which do not
                    // change inside this loop.
                    if (m_configStoragePriceCalculationType == "DailyUsedLocations"
                        && (isShortestInvoiceableStorageDurationDay || isShortestInvoiceableStorageDurationWeek))
                    {
                        storageLocationsOneDay = invHandler.GetStorageLocationCountPerCustomer();
                    }
                }
                // Adding the negated quantity turns the stock after this movement into the stock
                // before it, and records the location as used in the current day list.
                invHandler.AddQuantity(line.CustomerCode, line.ItemCode, line.StorLocCode, -line.Quantity);
                // When the line is newer than currentDate, the day list is reset so those
                // locations are not counted as used on the next counted day.
                if (currentDate < line.Date)
                {
                    invHandler.StartDay();
                }
            }

            // Day and Week modes continue from the stock left after undoing all history; Month
            // mode starts from an empty map and is counted once after the loop instead.
            IDictionary<string, int> finalStorageLocationCounts = (isShortestInvoiceableStorageDurationDay || isShortestInvoiceableStorageDurationWeek)
                                        ? invHandler.GetStorageLocationCountPerCustomer()
                                        : new TordeniaDictionary<string, int>();
            // Counts the days between currentDate and fromDate that the history did not reach;
            // with no history this covers the whole period. Example in Day mode: over 30 days, a
            // customer holding 4 locations throughout adds 4 per day, 120 in total.
            while (currentDate >= fromDate)
            {
                if (isShortestInvoiceableStorageDurationDay)
                {
                    AddStorageLocationCount(finalStorageLocationCounts, totalStorageLocationsPerCustomer);
                    currentDate = currentDate.AddDays(-1);
                }
                else if (isShortestInvoiceableStorageDurationWeek && currentDate.DayOfWeek == firstDayOfWeek)
                {
                    AddStorageLocationCount(finalStorageLocationCounts, totalStorageLocationsPerCustomer, 7);
                    currentDate = currentDate.AddDays(-7);
                }
                else if (isShortestInvoiceableStorageDurationMonth)
                {
                    int daysInMonth = DateTime.DaysInMonth(fromDate.Year, fromDate.Month);
                    AddStorageLocationCount(finalStorageLocationCounts, totalStorageLocationsPerCustomer, daysInMonth);
                    currentDate = currentDate.AddDays(-daysInMonth);
                }
                else
                {
                    currentDate = currentDate.AddDays(-1);
                }

                if (isShortestInvoiceableStorageDurationDay)
                {
                    invHandler.StartDay();
                }
                else if (isShortestInvoiceableStorageDurationWeek && currentDate.DayOfWeek == firstDayOfWeekOfShortestInvoiceableStorageDuration)
                {
                    invHandler.StartDay();
                }
                
                if (m_configStoragePriceCalculationType == "DailyUsedLocations"
                    && (isShortestInvoiceableStorageDurationDay || isShortestInvoiceableStorageDurationWeek))
                {
                    finalStorageLocationCounts = invHandler.GetStorageLocationCountPerCustomer();
                }                
            }
            // Month mode adds the remaining-stock snapshot once, times fromDate's month length.
            // Example with no history and toDate inside a 31-day month: the closing loop adds
            // nothing from the empty map and leaves after one jump. A customer with 3 locations
            // then gets 3 × 31 = 93.
            if (isShortestInvoiceableStorageDurationMonth)
            {
                int daysInMonth = DateTime.DaysInMonth(fromDate.Year, fromDate.Month);
                IDictionary<string, int> storageLocationsOneDay = invHandler.GetStorageLocationCountPerCustomer();
                AddStorageLocationCount(storageLocationsOneDay, totalStorageLocationsPerCustomer, daysInMonth);                
            }
            return totalStorageLocationsPerCustomer;
        }

        /// <summary>
        /// Single-day form with multiplier 1.
        /// </summary>
        private static void AddStorageLocationCount(IDictionary<string, int> storageLocationsOneDay, IDictionary<string, int> totalStorageLocationsPerCustomer)
        {
            AddStorageLocationCount(storageLocationsOneDay, totalStorageLocationsPerCustomer, 1);
        }

        /// <summary>
        /// Adds each customer's count times multiplier into the running totals and creates the
        /// entry on first use; customers absent from storageLocationsOneDay are left as they are.
        /// Example: {A: 3} with multiplier 7 adds 21 to A.
        /// </summary>
        private static void AddStorageLocationCount(IDictionary<string, int> storageLocationsOneDay, IDictionary<string, int> totalStorageLocationsPerCustomer, int multiplier)
        {
            foreach (KeyValuePair<string, int> pair in storageLocationsOneDay)
            {
                string customerCode = pair.Key;
                int count = pair.Value * multiplier;
                if (totalStorageLocationsPerCustomer.ContainsKey(customerCode))
                {
                    totalStorageLocationsPerCustomer[customerCode] += count;
                }
                else
                {
                    totalStorageLocationsPerCustomer.Add(customerCode, count);
                }
            }
        }

        #endregion

        #region Locals
        /// <summary>
        /// Resolves a partner's currency and caches it. It uses the Currency column when the query
        /// returns a row. When Currency holds "##", it uses U_TORDENIA_DFCU instead. It falls back
        /// to the local currency when that field is empty or no row comes back. The fallback is
        /// cached too, so each partner is queried at most once per run.
        /// </summary>
        private string GetBusinessPartnerCurrency(string cardCode)
        {
            if (!m_businessPartnerCurrencies.ContainsKey(cardCode))
            {
                string currencyCode = m_localCurrency;
                string q = SboCommands.GetQueryBusinessPartnerCurrency(cardCode, Connection.DbCultureInfo);
                using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, q, Connection))
                {
                    if (!r.EoF)
                    {
                        currencyCode = r.GetTypedValue<string>("Currency");
                        if (currencyCode == "##")
                        {
                            currencyCode = r.GetTypedValue<string>("U_TORDENIA_DFCU");
                            if (string.IsNullOrEmpty(currencyCode))
                            {
                                currencyCode = m_localCurrency;
                            }
                        }
                    }
                }
                m_businessPartnerCurrencies.Add(cardCode, currencyCode);
            }
            return m_businessPartnerCurrencies[cardCode];
        }

        /// <summary>
        /// Returns 1 when the partner's currency equals the local currency after trimming and
        /// ignoring case, otherwise the rate for DateTime.Today from SboHelper. A separate SBO
        /// connection is opened and disposed on every call, even when the result is 1.
        /// </summary>
        private double GetBusinessPartnerCurrencyRate(string cardCode)
        {
            double currencyRate;
            using (SboConnection conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
            {
                TordeniaItemProvider itemProvider = new TordeniaItemProvider(conn);
                string bpCurrency = GetBusinessPartnerCurrency(cardCode);
                currencyRate = bpCurrency.Trim().Equals(m_localCurrency.Trim(), StringComparison.InvariantCultureIgnoreCase) ? 1 : SboHelper.GetCurrencyRate(bpCurrency, DateTime.Today, itemProvider.SboConnection);
            }
            return currencyRate;
        }

        /// <summary>
        /// Returns a unit price for one item and partner, converted by the partner's currency rate,
        /// or 0 when no price is found. Price-list items are priced through
        /// TordeniaItemProvider.GetItemPrice for quantity 1 as of today, then converted from the
        /// price list's currency using the DirectRate setting. Other items come from a partner
        /// price query and are only multiplied by the partner rate.
        /// </summary>
        private double GetItemPrice(string itemCode, string cardCode)
        {
            double currencyRate = GetBusinessPartnerCurrencyRate(cardCode);
            string directRate = "";
            double price = 0;
            if (m_priceListItemCodes.Contains(itemCode))
            {
                // This branch runs its lookups and currency rates on its own SBO connection rather
                // than on Connection.
                using (SboConnection conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
                {
                    TordeniaItemProvider itemProvider = new TordeniaItemProvider(conn);
                    ItemPrice itemPrice = itemProvider.GetItemPrice(cardCode, itemCode, 1.0, DateTime.Today);
                    if (itemPrice != null)
                    {
                        double priceListCurrencyRate = m_localCurrency.Trim().Equals(itemPrice.Currency.Trim(), StringComparison.InvariantCultureIgnoreCase) ? 1 : SboHelper.GetCurrencyRate(itemPrice.Currency, DateTime.Today, itemProvider.SboConnection);
                        // DirectRate is read again for each price-list item; if no row comes back,
                        // directRate stays empty and the dividing form below is used.
                        string queryTaxRateTable = SboCommands.GetAdminInfo("DirectRate");
                        using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, queryTaxRateTable, conn))
                        {
                            if (!r.EoF)
                            {
                                directRate = r.GetTypedValue<string>("DirectRate");
                            }
                        }
                        // With DirectRate "Y" the price-list rate multiplies, otherwise it
                        // divides. Example: price 10, price-list rate 2 and partner rate 1 give 20
                        // with "Y" and 5 otherwise; a price list in local currency has rate 1 and
                        // leaves the price as it is before the partner rate.
                        price = directRate == "Y"
                            ? itemPrice.Price * priceListCurrencyRate * currencyRate
                            : itemPrice.Price / priceListCurrencyRate * currencyRate;
                    }
                }
            }
            else
            {
                string query = SboCommands.GetQueryItemPriceForBusinessPartner(itemCode, cardCode, Connection.DbCultureInfo, Connection.DbTool);
                using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!r.EoF)
                    {
                        price = r.GetTypedValue<double>("Price") * currencyRate;
                    }
                }
            }
            return price;
        }

        /// <summary>
        /// Appends one line to the customer's invoice, creating the invoice if needed, and
        /// overwrites the invoice's ReferenceDate on every call; every adder passes fromDate.
        /// </summary>
        private static void AddInvoiceLine(IList<ThreePLInvoice> invoiceList, string customerCode, DateTime referenceDate, string itemCode, double quantity, double unitPrice)
        {
            ThreePLInvoice invoice = FindOrAddInvoiceToList(invoiceList, customerCode);
            invoice.ReferenceDate = referenceDate;
            ThreePLInvoiceLine line = new ThreePLInvoiceLine
            {
                ItemCode = itemCode,
                Quantity = quantity,
                UnitPrice = unitPrice,
            };
            invoice.Lines.Add(line);
        }

        /// <summary>
        /// Compares customer codes ordinally ignoring case, so codes differing only in case share
        /// one invoice; a new invoice is appended to the end of invoiceList.
        /// </summary>
        private static ThreePLInvoice FindOrAddInvoiceToList(IList<ThreePLInvoice> invoiceList, string customerCode)
        {
            ThreePLInvoice invoice = invoiceList.FirstOrDefault(i => string.Compare(i.CustomerCode, customerCode, StringComparison.OrdinalIgnoreCase) == 0);
            if (invoice == null)
            {
                invoice = new ThreePLInvoice { CustomerCode = customerCode };
                invoiceList.Add(invoice);
            }
            return invoice;
        }

        #endregion

        #endregion

        #region InventoryLevelHandler

        /// <summary>
        /// Tracks stock for one location type per customer, both by item and by storage location,
        /// plus a per-day list of used locations. The caller loads current stock first. It then
        /// calls AddQuantity with negated movements to step back in time, StartDay to open a new
        /// counting period, and GetStorageLocationCountPerCustomer to read counts in the configured
        /// mode.
        /// </summary>
        private class InventoryLevelHandler
        {
            private readonly TordeniaDbConnection m_conn;
            private readonly string m_configStoragePriceCalculationType;
            private readonly string m_locationTypeCode;
            /// <summary>
            /// Kept up to date by AddQuantity next to the location map; the location counts are
            /// read from the other two maps.
            /// </summary>
            private readonly IDictionary<string, IDictionary<string, double>> m_itemQuantitiesByCustomerCode;
            /// <summary>
            /// Customer to storage location to quantity; DailyFinalStock counts positive values
            /// here, and StartDay seeds the day list from its keys.
            /// </summary>
            private readonly IDictionary<string, IDictionary<string, double>> m_storLocQuantitiesByCustomerCode;
            /// <summary>
            /// Customer to the locations held at the last StartDay plus those touched since.
            /// StartDay replaces the whole dictionary, which is why it is not readonly.
            /// </summary>
            private IDictionary<string, IList<string>> m_dailyStorLocCodesByCustomerCode = new TordeniaDictionary<string, IList<string>>();


            public InventoryLevelHandler(TordeniaDbConnection conn, string storagePriceCalculationType, string locationTypeCode)
            {
                m_conn = conn;
                m_configStoragePriceCalculationType = storagePriceCalculationType;
                m_locationTypeCode = locationTypeCode;
                m_itemQuantitiesByCustomerCode = new TordeniaDictionary<string, IDictionary<string, double>>();
                m_storLocQuantitiesByCustomerCode = new TordeniaDictionary<string, IDictionary<string, double>>();
            }

            /// <summary>
            /// Loads current totals for the customers and location type. Each row goes through
            /// AddQuantity, so repeated item and location rows accumulate, and every location also
            /// enters the day list.
            /// </summary>
            public void InitializeWithCurrentStocks(Collection<string> customerCodes)
            {
                string query = SboCommands.GetQueryInventoryTotalForThreePLInvoicing(true, customerCodes, m_locationTypeCode, m_conn.DbCultureInfo, m_conn.DbTool);
                using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, query, m_conn))
                {
                    while (!r.EoF)
                    {
                        string itemCode = r.GetTypedValue<string>("ItemCode");
                        string storLocCode = r.GetTypedValue<string>("StorLocCode");
                        double quantity = r.GetTypedValue<double>("Quantity");
                        string customerCode = r.GetTypedValue<string>("U_TORDENIA_LBPA");
                        AddQuantity(customerCode, itemCode, storLocCode, quantity);
                        r.MoveNext();
                    }
                }
            }

            /// <summary>
            /// Updates both quantity maps and marks the location as used in the current day list,
            /// whatever the sign or size of quantity.
            /// </summary>
            public void AddQuantity(string customerCode, string itemCode, string storLocCode, double quantity)
            {
                AddItemQuantity(customerCode, itemCode, quantity);
                AddStorLocQuantity(customerCode, storLocCode, quantity);
                AddStorLocCodeToDailyList(customerCode, storLocCode);
            }

            /// <summary>
            /// Example: +5 and then -5 for the same item removes the item, and removes the customer
            /// too when that was its last item.
            /// </summary>
            private void AddItemQuantity(string customerCode, string itemCode, double quantity)
            {
                if (!m_itemQuantitiesByCustomerCode.ContainsKey(customerCode))
                {
                    m_itemQuantitiesByCustomerCode.Add(customerCode, new TordeniaDictionary<string, double>());
                }
                IDictionary<string, double> itemQuantities = m_itemQuantitiesByCustomerCode[customerCode];
                if (itemQuantities.ContainsKey(itemCode))
                {
                    itemQuantities[itemCode] += quantity;
                    if (itemQuantities[itemCode] == 0) // Remove empty customer+item combinations, we do not need them
                    {
                        itemQuantities.Remove(itemCode);
                    }
                }
                else
                {
                    itemQuantities.Add(itemCode, quantity);
                }
                if (itemQuantities.Count == 0) // Remove customers, if their itemQuantity list is empty so we do not need them
                {
                    m_itemQuantitiesByCustomerCode.Remove(customerCode);
                }
            }

            /// <summary>
            /// Prunes the same way as AddItemQuantity. A location left with a negative balance
            /// stays in the map, but DailyFinalStock does not count it because it takes only values
            /// above zero.
            /// </summary>
            private void AddStorLocQuantity(string customerCode, string storLocCode, double quantity)
            {
                if (!m_storLocQuantitiesByCustomerCode.ContainsKey(customerCode))
                {
                    m_storLocQuantitiesByCustomerCode.Add(customerCode, new TordeniaDictionary<string, double>());
                }
                IDictionary<string, double> storLocQuantities = m_storLocQuantitiesByCustomerCode[customerCode];
                if (storLocQuantities.ContainsKey(storLocCode))
                {
                    storLocQuantities[storLocCode] += quantity;
                    if (storLocQuantities[storLocCode] == 0) // Remove empty customer+storLoc combinations, we do not need them
                    {
                        storLocQuantities.Remove(storLocCode);
                    }
                }
                else
                {
                    storLocQuantities.Add(storLocCode, quantity);
                }
                if (storLocQuantities.Count == 0) // Remove customers, if their storLocQuantityList is empty so we do not need them
                {
                    m_storLocQuantitiesByCustomerCode.Remove(customerCode);
                }
            }

            /// <summary>
            /// Adds each location once per customer and never removes it when stock leaves, so a
            /// location emptied during the day still counts as used until the next StartDay.
            /// </summary>
            private void AddStorLocCodeToDailyList(string customerCode, string storLocCode)
            {
                if (!m_dailyStorLocCodesByCustomerCode.ContainsKey(customerCode))
                {
                    m_dailyStorLocCodesByCustomerCode.Add(customerCode, new List<string>());
                }
                IList<string> storLocCodes = m_dailyStorLocCodesByCustomerCode[customerCode];
                if (!storLocCodes.Contains(storLocCode))
                {
                    storLocCodes.Add(storLocCode);
                }
            }

            /// <summary>
            /// Counts per customer in the configured mode; any other mode value returns an empty
            /// map. Example: locations L1 = 5 and L2 = -1 count 1 under DailyFinalStock, while a
            /// day list of L1, L2 and L3 counts 3 under DailyUsedLocations.
            /// </summary>
            public IDictionary<string, int> GetStorageLocationCountPerCustomer()
            {
                IDictionary<string, int> storageLocationCounts = new TordeniaDictionary<string, int>();
                switch (m_configStoragePriceCalculationType)
                {
                    case "DailyFinalStock":
                        foreach (KeyValuePair<string, IDictionary<string, double>> pair in m_storLocQuantitiesByCustomerCode)
                        {
                            string customerCode = pair.Key;
                            IDictionary<string, double> storLocQuantity = pair.Value;
                            storageLocationCounts.Add(customerCode, storLocQuantity.Count(T => T.Value > 0));
                        }
                        break;
                    case "DailyUsedLocations":
                        foreach (KeyValuePair<string, IList<string>> pair in m_dailyStorLocCodesByCustomerCode)
                        {
                            string customerCode = pair.Key;
                            IList<string> storLocCodes = pair.Value;
                            storageLocationCounts.Add(customerCode, storLocCodes.Count);
                        }
                        break;
                }
                return storageLocationCounts;
            }

            /// <summary>
            /// Opens a new day. Each customer's used-location list becomes a new list of that
            /// customer's current location keys, including locations with negative balances.
            /// Customers without locations get no entry.
            /// </summary>
            public void StartDay()
            {
                m_dailyStorLocCodesByCustomerCode = new TordeniaDictionary<string, IList<string>>();
                foreach (KeyValuePair<string, IDictionary<string, double>> pair in m_storLocQuantitiesByCustomerCode)
                {
                    string customerCode = pair.Key;
                    IDictionary<string, double> storLocQuantityPairs = pair.Value;
                    m_dailyStorLocCodesByCustomerCode.Add(customerCode, new List<string>(storLocQuantityPairs.Keys));
                }
            }
        }

        #endregion

        #region InventoryDetailLine
        /// <summary>
        /// One movement row from QueryInventoryHistory. CalculateTotalStorageLocationCount undoes
        /// its Quantity in the handler and uses Date to decide which days are counted before that.
        /// </summary>
        private class InventoryDetailLine
        {
            public DateTime Date;
            public string ItemCode;
            public string StorLocCode;
            public double Quantity;
            public string CustomerCode;
        }
        #endregion
    }
}
