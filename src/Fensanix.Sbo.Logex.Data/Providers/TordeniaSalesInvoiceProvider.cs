/*
 * Creates, imports and exports SAP Business One sales invoices on top of the generic
 * SboSalesInvoiceProvider. Reserve invoices are built from picked lines: rows are grouped into one
 * invoice per sales order or per pick list, bill-of-materials sales items get a quantity derived
 * from their picked ingredients, catch-weight lines are repriced by weight, and document line
 * locks on the sales order lines are then moved onto the new invoice lines. Invoices from
 * deliveries each run in their own transaction scope, with retries on deadlock or timeout. File
 * import and export go through an interface type resolved once from configuration, and each run is
 * tracked in an interface monitor record that is written in separate transactions. Invoices built
 * here are added through AddSalesInvoice and so through the overridden AddBOXml, which picks a
 * document series from the lines' items before the base class adds the document.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators;
using Fensanix.Sbo.Logex.Data.Utilities;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Adds series selection, reserve invoice generation, invoicing from deliveries and file
    /// interfacing to the generic sales invoice provider. Instances work on the connection held by
    /// the base class. The two nullable static fields below cache values for the whole process, so
    /// they are shared by every instance and every connection.
    /// </summary>
    public class TordeniaSalesInvoiceProvider : SboSalesInvoiceProvider<TordeniaSalesInvoice, TordeniaSalesInvoiceLine>
    {
        /// <summary>
        /// Besides logging, this static instance is the lock object used when the interface type is
        /// resolved in GetSboSalesInvoiceInterface, so it has to stay one shared reference for that
        /// locking to work.
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled by NeedToCopyNonInventoryItemsToReserveInvoice on its first call and never reset,
        /// so a change to the pick list setting is only seen after the process restarts. Null means
        /// the setting has not been read yet.
        /// </summary>
        static bool? s_copyNonInventoryItemsToReserveInvoice = null;
        /// <summary>
        /// Type of the sales invoice interface extension, resolved by GetSboSalesInvoiceInterface.
        /// It stays null while resolution fails, so each later call tries again; once set it is
        /// kept for the process and used for all connections.
        /// </summary>
        static Type s_sboSalesInvoiceInterface = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSalesInvoiceProvider"/> class.
        /// </summary>
        public TordeniaSalesInvoiceProvider() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSalesInvoiceProvider" /> class.
        /// </summary>
        public TordeniaSalesInvoiceProvider(TordeniaDbConnection conn) { Connection = conn; }

        /// <summary>
        /// Chooses the document series before the base class adds the invoice. The first line's
        /// item code is the fallback handed to GetFirstNonLogisticCarrierItemCode together with the
        /// logistic-carrier check, so the invoice must have at least one line. AddBOXml repeats the
        /// same steps for invoices added as XML rows.
        /// </summary>
        public override string AddBO(TordeniaSalesInvoice bo)
        {
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var allConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            string docObjectType = null;
            string itemCode;

            docObjectType = bo.DocObjectCodeEx;
            itemCode = bo.Lines[0].ItemCode;
            itemCode = GetFirstNonLogisticCarrierItemCode(bo, allConnectionsProvider.IsLogisticCarrier, itemCode);

            // The series lookup is passed as a delegate together with the object type and the
            // chosen item code; this runs before base.AddBO so the series is on the document when
            // it is added.
            SetDocumentSeriesIfNeeded(bo, generalProvider.GetDocumentSeries, docObjectType, itemCode);

            return base.AddBO(bo);
        }

        /// <summary>
        /// Creates the reserve invoices.
        /// </summary>
        /// <param name="pickListDocEntries">The pick list doc entries.</param>
        /// <returns>The DocEntries of the reserve invoices if any are created.</returns>
        public List<int> GenerateReserveInvoices(IList<int> pickListDocEntries, bool groupBySalesOrder)
        {
            // DocEntries of the invoices added by this call, in creation order. It comes back
            // empty when the pick list query returns no rows, and the lock transfer at the end
            // walks it.
            var invoicesCreated = new List<int>();
            // Components of the sales item last added that still wait for a picked row: component
            // item code mapped to its sales order line number. It is filled after a parent line is
            // added, drained as rows for those items arrive, and not reset when a new invoice
            // starts.
            var salesItemLineNumsAdded = new TordeniaDictionary<string, int>();
            DataSet ds;
            // Rows must arrive grouped by the grouping key, because a new invoice starts whenever
            // a row's sales order (or pick list) differs from the previous row's. The RDR1_1
            // argument is handed to the command builder as is.
            var query = SboCommands.GetPickListLinesWithFullBaseInfo(pickListDocEntries, groupBySalesOrder, "RDR1_1", SboConnection.DbCultureInfo);
            using (var invoiceLines = SboRecordsetHelper.RunQuery(s_log, query, SboConnection, null))
            {
                // The recordset is copied into a DataSet and disposed at once, so the rows can be
                // walked twice below: once to collect item codes and once to build the invoice
                // lines.
                ds = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, invoiceLines);
            }

            // With no rows nothing is created, no base references are remapped and no locks are
            // touched; the empty list is returned.
            if (DataSetHelper.GetNumberOfRows(ds) > 0)
            {

                var listOfSalesLines = ds.Tables[0].Rows;
                // Both trackers start at -1, so the first row counts as a group change and creates
                // the first invoice as long as its own key is not -1.
                var currentSalesOrderEntry = -1;
                var currentPickListDocEntry = -1;
                // The invoice being built. It is converted and added when the grouping key changes
                // and once more after the loop for the last group.
                var invoice = (DocumentInfo)null;
                var listOfItemCodes = new Collection<string>();

                // Distinct item codes are collected first so the item info for all of them can be
                // loaded with one cached lookup instead of one per row.
                foreach (DataRow salesLine in listOfSalesLines)
                {
                    var item = Convert.ToString(salesLine["ItemCode"]);
                    if (!listOfItemCodes.Contains(item))
                    {
                        listOfItemCodes.Add(item);
                    }
                }

                var allConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                // Item info keyed by item code; later steps index it directly, so any item code
                // that reaches those steps has to be in it, which is why sales item codes are
                // added further down.
                var itemInfosCache = allConnectionsProvider.GetCachedItemInfoInDictionary(listOfItemCodes);
                // salesItemLines maps 'type/order/sales item line' to the parent line already on
                // the current invoice; itemLineSalesItemQuantities maps 'entry/line/type' of each
                // ingredient line to its parent line and to the number of sales items its pick
                // covers.
                var salesItemLines = new TordeniaDictionary<string, DocumentLineInfo>();
                var itemLineSalesItemQuantities = new TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>>();
                // Last sales order read from a row with a positive entry. It is only used as the
                // base of the zero-quantity component lines added for components that were not
                // picked.
                DocumentRef currentSalesDocRef = null;

                string currentWarehouse = null;
                // Keys 'DocEntry|LineNum' of the non-inventory sales order lines already copied,
                // and the sales orders met so far. Neither is reset per invoice, so with the
                // setting on each non-inventory line is copied to the first invoice finalized
                // after a row of its order was read, and to no later invoice of this run.
                var listOfAddedNonInventoryItems = new Collection<string>();
                var salesDocEntries = new Collection<int>();
                // Unit price per inventory unit for each sales order base line of the current
                // invoice, read by SetCatchWeightPrice when the invoice is finalized.
                var itemByBaseLine = new TordeniaDictionary<DocumentLineRef, double>();

                foreach (DataRow line in listOfSalesLines)
                {
                    // Only a positive integer entry moves currentSalesDocRef; other values leave
                    // the previously seen order as the base for component lines.
                    if (line["SalesDocEntry"] is int && Convert.ToInt32(line["SalesDocEntry"]) > 0)
                    {
                        currentSalesDocRef = new DocumentRef(((int)SboLinkDocumentType.SalesOrder).ToString(), Convert.ToInt32(line["SalesDocEntry"]));
                    }
                    currentWarehouse = Convert.ToString(line["SboWhsCode"]);
                    var itemCode = Convert.ToString(line["ItemCode"]);
                    var salesOrderLinenum = Convert.ToInt32(line["SalesLineNum"]);
                    var quantity = Convert.ToDouble(line["Quantity"]);
                    var quantityUom2 = Convertor.ConvertToDoubleNullable(line["QuantityUom2"]);
                    var tordeniaQuantityUom2 = Convert.ToString(line["Uom"]);
                    var price = Convert.ToDouble(line["UnitPrice"]);
                    // An item without cached info counts as one item per sales unit.
                    var numberOfItemsPerSalesUnit = itemInfosCache.ContainsKey(itemCode) ? itemInfosCache[itemCode].NumberOfItemsPerSalesUnit : 1;
                    var batchNumber = Convert.ToString(line["BatchNumber"]);
                    var batchNumber2 = Convert.ToString(line["BatchNumber2"]);
                    var bestBeforeDate = SystemDateTimeConvertor.ObjectToDateTimeOrNull(line["BestBeforeDate"], true);

                    DocumentLineInfo salesInvoiceLine = null;
                    var currentSalesOrder = Convert.ToInt32(line["SalesDocEntry"]);
                    var currentPickList = Convert.ToInt32(line["DocEntry"]);

                    // The grouping key is the sales order entry when groupBySalesOrder is set,
                    // otherwise the pick list DocEntry. Example: rows for orders 5, 5, 7 with
                    // grouping by order give one invoice for 5 and one for 7; rows for 5, 7, 5
                    // give three invoices, because only the previous row is compared.
                    if (groupBySalesOrder ? currentSalesOrderEntry != currentSalesOrder : currentPickListDocEntry != currentPickList)
                    {
                        // The order of the finalizing steps matters: parent quantities are set
                        // before conversion, non-inventory lines are appended, the DocumentInfo is
                        // converted, marked as a reserve invoice, repriced for catch weight and
                        // only then added. The same sequence runs after the loop for the last
                        // group.
                        if (invoice != null)
                        {
                            SetCorrectSalesItemQuantity(itemLineSalesItemQuantities, itemInfosCache);
                            // The returned collection replaces the local one so keys of lines
                            // already copied stay known for the following invoices.
                            listOfAddedNonInventoryItems = CopyNonInventoryItemsToReserveInvoice(invoice, listOfAddedNonInventoryItems, salesDocEntries);

                            var invoiceBO = ConvertDocumentInfoToTordeniaBOM(invoice, itemInfosCache);
                            invoiceBO.BO.Head.ReserveInvoice = BoYesNoEnum.tYES.ToString();
                            SetCatchWeightPrice(invoiceBO, itemByBaseLine, itemInfosCache);
                            var docRef = AddSalesInvoice(invoiceBO);
                            invoicesCreated.Add(docRef.DocEntry);
                        }
                        currentSalesOrderEntry = currentSalesOrder;
                        currentPickListDocEntry = currentPickList;
                        // A new price map per invoice, so SetCatchWeightPrice for the next invoice
                        // only sees the base lines of its own rows.
                        itemByBaseLine = new TordeniaDictionary<DocumentLineRef, double>();
                        // The sales item lines and their quantities belong to the invoice being
                        // built, so a sales item picked again in a later group gets its own line.
                        salesItemLines = new TordeniaDictionary<string, DocumentLineInfo>();
                        itemLineSalesItemQuantities = new TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>>();

                        invoice = new DocumentInfo();
                    }

                    // Only ingredient rows use the sales item line number, and for them it has to
                    // be an integer, because the parent key below reads its Value.
                    int? salesItemLinenum = null;
                    if (line["SalesItemLineNum"] is int)
                    {
                        salesItemLinenum = Convert.ToInt32(line["SalesItemLineNum"]);
                    }

                    // An empty SalesItemQuantity counts as zero, which makes both quantities
                    // derived from it zero as well.
                    var salesItemQuantity = 0.0;
                    if (!string.IsNullOrEmpty(Convert.ToString(line["SalesItemQuantity"])))
                    {
                        salesItemQuantity = Convert.ToDouble(line["SalesItemQuantity"]);
                    }
                    // ComponentQuantity is the divisor of both derived quantities below. Example:
                    // 10 picked, sales item quantity 5 and component quantity 20 give 10 * 5 / 20
                    // = 2.5 sales items.
                    var ingredientQuantity = Convert.ToDouble(line["ComponentQuantity"]);

                    Collection<string> removeItems;
                    // An ingredient row belongs to a sales item (BOM parent). The parent line is
                    // created once per sales order line on each invoice and shared by all of its
                    // ingredients there through salesItemLines.
                    if (line["TreeType"] as string == TordeniaPropertiesConstants.TreeTypeValueIngredientUpper)
                    {
                        var salesItemLineKey = String.Format("{0}/{1}/{2}", ((int)SboLinkDocumentType.SalesOrder).ToString(), currentSalesOrder.ToString(), salesItemLinenum.Value.ToString());

                        var salesItemItemCode = line["SalesItemItemCode"] as string;
                        s_log.DebugFormat("The item '{0}' on sales line '{1}' is an ingredient of a sales item. Checking if the sales item '{2}' for sales line '{3}' is already added to this delivery.", itemCode, salesOrderLinenum, salesItemItemCode, salesItemLinenum);
                        // Only the first ingredient of a parent on this invoice adds the parent
                        // line; later ingredients get the same line object through
                        // salesInvoiceLine, which also links them to it in
                        // itemLineSalesItemQuantities.
                        if (!salesItemLines.TryGetValue(salesItemLineKey, out salesInvoiceLine))
                        {
                            // Components still pending from the previous parent are flushed before
                            // the new parent is added: each one met before the current item code
                            // in the map's enumeration gets a zero-quantity line based on that
                            // component's sales order line, the walk stops at the current item
                            // code, and every key walked is removed.
                            removeItems = new Collection<string>();
                            if (salesItemLineNumsAdded.Count > 0)
                            {
                                foreach (var itemToAdd in salesItemLineNumsAdded.Keys)
                                {
                                    if (itemToAdd != itemCode)
                                    {
                                        var lineToAdd = new DocumentLineInfo()
                                        {
                                            BaseType = (SboLinkDocumentType)(string.IsNullOrEmpty(currentSalesDocRef.DocType) ? -1 : Convert.ToInt32(currentSalesDocRef.DocType)),
                                            BaseEntry = currentSalesDocRef.DocEntry,
                                            BaseLine = salesItemLineNumsAdded[itemToAdd],
                                            ItemCode = itemToAdd,
                                            WarehouseCode = currentWarehouse,
                                            Quantity = 0.0,
                                            QuantityPerUom = 1.0
                                        };
                                        invoice.DocumentLines.Add(lineToAdd);
                                        removeItems.Add(itemToAdd);
                                    }
                                    else
                                    {
                                        removeItems.Add(itemToAdd);
                                        break;
                                    }
                                }
                            }
                            // Removal runs after the walk so the key collection is not changed
                            // while it is being enumerated.
                            foreach (var itemToAdd in removeItems)
                            {
                                salesItemLineNumsAdded.Remove(itemToAdd);
                            }

                            // Only logged. With 10 picked, sales item quantity 5 and component
                            // quantity 20 this is 2.5.
                            var componentQuantity = quantity * salesItemQuantity / ingredientQuantity;
                            s_log.DebugFormat("Adding new delivery line for the sales item '{0}' for sales line num '{2}' with quantity '{1}'. So we don't change anything to the quanity of this line.", salesItemItemCode, componentQuantity, salesItemLinenum);

                            // The parent line gets no quantity here; SetCorrectSalesItemQuantity
                            // sets it from all its ingredients when the invoice is finalized. Its
                            // warehouse comes from SalesItemSboWhsCode rather than from the picked
                            // row, and its base is the parent's sales order line.
                            salesInvoiceLine = new DocumentLineInfo()
                            {
                                ItemCode = salesItemItemCode,
                                Uom = tordeniaQuantityUom2,
                                QuantityPerUom = numberOfItemsPerSalesUnit,
                                BaseType = SboLinkDocumentType.SalesOrder,
                                BaseEntry = currentSalesOrder,
                                BaseLine = salesItemLinenum,
                                WarehouseCode = line["SalesItemSboWhsCode"] as string
                            };

                            // The sales item code does not come from the pick list rows, so it may
                            // not be in the cache yet. ConvertDocumentInfoToTordeniaBOM and the
                            // catch-weight step need it there.
                            if (!itemInfosCache.ContainsKey(salesInvoiceLine.ItemCode))
                            {
                                // The parent's item code does not come from the picked rows, so
                                // its info is fetched here one item at a time.
                                itemInfosCache.Add(salesInvoiceLine.ItemCode, allConnectionsProvider.GetCachedItemInfo(salesInvoiceLine.ItemCode));
                            }

                            invoice.DocumentLines.Add(salesInvoiceLine);

                            // Registered under the parent key so the following ingredients of the
                            // same parent on this invoice reuse the line.
                            salesItemLines.Add(salesItemLineKey, salesInvoiceLine);

                            // The pending map is replaced by the components of this parent's sales
                            // order line, read fresh from the order; the following rows remove
                            // each component as it is picked, and those never picked end up as
                            // zero-quantity lines.
                            salesItemLineNumsAdded.Clear();
                            //We need to add the additional positions from Stuecklistpositionen tab
                            var query1 = SboCommands.GetQueryGetSalesComponents(currentSalesOrder, ((int)SboLinkDocumentType.SalesOrder).ToString(), salesInvoiceLine.BaseLine ?? -1, Connection.DbCultureInfo);
                            using (var salesItemComponents = SboRecordsetHelper.RunQuery(s_log, query1, Connection, null))
                            {
                                while (!salesItemComponents.EoF)
                                {
                                    salesItemLineNumsAdded.Add(salesItemComponents.GetTypedValue<string>("ItemCode"), salesItemComponents.GetTypedValue<int>("LineNum"));

                                    salesItemComponents.MoveNext();
                                }
                            }
                        }
                    }

                    // Runs for every row: pending components met before this row's item get
                    // zero-quantity lines and are removed, and this row's item is removed when
                    // reached. If the item is not pending at all, every pending component gets a
                    // line and the map is emptied, so a row of another item ends the previous
                    // parent's components.
                    removeItems = new Collection<string>();
                    if (salesItemLineNumsAdded.Count > 0)
                    {
                        foreach (var itemToAdd in salesItemLineNumsAdded.Keys)
                        {
                            if (itemToAdd != itemCode)
                            {
                                var lineToAdd = new DocumentLineInfo()
                                {
                                    BaseType = (SboLinkDocumentType)(string.IsNullOrEmpty(currentSalesDocRef.DocType) ? -1 : Convert.ToInt32(currentSalesDocRef.DocType)),
                                    BaseEntry = currentSalesDocRef.DocEntry,
                                    BaseLine = salesItemLineNumsAdded[itemToAdd],
                                    ItemCode = itemToAdd,
                                    WarehouseCode = currentWarehouse,
                                    Quantity = 0.0,
                                    QuantityPerUom = 1.0
                                };

                                invoice.DocumentLines.Add(lineToAdd);
                                removeItems.Add(itemToAdd);
                            }
                            else
                            {
                                removeItems.Add(itemToAdd);
                                break;
                            }
                        }
                    }
                    foreach (var itemToAdd in removeItems)
                    {
                        salesItemLineNumsAdded.Remove(itemToAdd);
                    }

                    // Feeds the non-inventory copy, which queries all sales orders collected so
                    // far in this run.
                    if (!salesDocEntries.Contains(currentSalesOrder))
                    {
                        salesDocEntries.Add(currentSalesOrder);
                    }

                    // One invoice line per picked row, based on the sales order line; a sales
                    // order line picked in several rows therefore gets several invoice lines, each
                    // with its own batch data.
                    var invoiceLine = new DocumentLineInfo();
                    invoiceLine.BaseType = SboLinkDocumentType.SalesOrder;
                    invoiceLine.BaseEntry = currentSalesOrder;
                    invoiceLine.BaseLine = Convert.ToInt32(line["SalesLineNum"]);
                    invoiceLine.ItemCode = Convert.ToString(line["ItemCode"]);
                    invoiceLine.Quantity = Convert.ToDouble(line["Quantity"]);
                    invoiceLine.Uom = Convert.ToString(line["Uom"]);
                    // Same fallback as above: without cached item info one item per sales unit is
                    // assumed.
                    invoiceLine.QuantityPerUom = itemInfosCache.ContainsKey(invoiceLine.ItemCode) ? itemInfosCache[invoiceLine.ItemCode].NumberOfItemsPerSalesUnit : 1;
                    invoiceLine.BatchNumber1 = batchNumber;
                    invoiceLine.BatchNumber2 = batchNumber2;
                    invoiceLine.BestBeforeDate = bestBeforeDate;
                    invoiceLine.WarehouseCode = Convert.ToString(line["SboWhsCode"]);
                    invoiceLine.AllowMultipleBatches = true;

                    // The indexer needs info for this row's item code in the cache. Only
                    // catch-weight items carry the second-UoM quantity and unit over to the
                    // invoice line.
                    if (itemInfosCache[invoiceLine.ItemCode].IsCatchWeightItem)
                    {
                        invoiceLine.QuantityUom2 = quantityUom2;
                        invoiceLine.Uom2 = itemInfosCache[invoiceLine.ItemCode].Uom2;
                    }

                    invoice.DocumentLines.Add(invoiceLine);

                    // Only the first row of a base line sets its price. Example: unit price 12 for
                    // a sales unit of 6 pieces stores 12 / 6 = 2 per piece.
                    if (!itemByBaseLine.ContainsKey(new DocumentLineRef(((int)invoiceLine.BaseType).ToString(), invoiceLine.BaseEntry ?? -1, invoiceLine.BaseLine ?? -1)))
                    {
                        itemByBaseLine.Add(new DocumentLineRef(((int)invoiceLine.BaseType).ToString(), invoiceLine.BaseEntry ?? -1, invoiceLine.BaseLine ?? -1), price / invoiceLine.QuantityPerUom);
                    }

                    // For ingredient rows, records how many sales items this pick covers under
                    // 'entry/line/type' of the ingredient line, the same format
                    // SetCorrectSalesItemQuantity builds from DocEntry, ComponentLineNum and
                    // ObjType. A later row for the same ingredient line replaces the value instead
                    // of adding to it.
                    if (salesInvoiceLine != null)
                    {
                        var quantityBasedOnItem = invoiceLine.Quantity * salesItemQuantity / ingredientQuantity;
                        itemLineSalesItemQuantities[String.Format("{0}/{1}/{2}", invoiceLine.BaseEntry, invoiceLine.BaseLine, ((int)invoiceLine.BaseType).ToString())] = new KeyValuePair<DocumentLineInfo, double>(salesInvoiceLine, quantityBasedOnItem);
                    }
                }

                // After the last row, every component still pending gets a zero-quantity line on
                // the last invoice, based on currentSalesDocRef and the component's order line.
                if (salesItemLineNumsAdded.Count > 0)
                {
                    foreach (var itemToAdd in salesItemLineNumsAdded.Keys)
                    {
                        var lineToAdd = new DocumentLineInfo()
                        {
                            BaseType = (SboLinkDocumentType)(string.IsNullOrEmpty(currentSalesDocRef.DocType) ? -1 : Convert.ToInt32(currentSalesDocRef.DocType)),
                            BaseEntry = currentSalesDocRef.DocEntry,
                            BaseLine = salesItemLineNumsAdded[itemToAdd],
                            ItemCode = itemToAdd,
                            WarehouseCode = currentWarehouse,
                            Quantity = 0.0,
                            QuantityPerUom = 1.0
                        };

                        invoice.DocumentLines.Add(lineToAdd);
                    }
                }

                // Finalizes the last group with the same steps as a group change; the list
                // returned by the copy is not needed any more.
                if (invoice != null)
                {
                    SetCorrectSalesItemQuantity(itemLineSalesItemQuantities, itemInfosCache);
                    CopyNonInventoryItemsToReserveInvoice(invoice, listOfAddedNonInventoryItems, salesDocEntries);
                    var invoiceBO = ConvertDocumentInfoToTordeniaBOM(invoice, itemInfosCache);
                    invoiceBO.BO.Head.ReserveInvoice = BoYesNoEnum.tYES.ToString();
                    SetCatchWeightPrice(invoiceBO, itemByBaseLine, itemInfosCache);
                    var docRef = AddSalesInvoice(invoiceBO);
                    invoicesCreated.Add(docRef.DocEntry);
                }

                //---- Descendant Pick list stock lines FRM_SALES_INVOICE.srf fBaseLines OnPopulateBaseDocLines ----
                query = SboCommands.RemapBaseRefsForPickListsFromSalesOrderToSalesInvoice(pickListDocEntries, invoicesCreated, Connection.DbCultureInfo);
                // Runs once after all invoices exist, with a command built from both the pick list
                // entries and the created invoice entries, remapping the pick lists' base
                // references from the sales orders to the invoices.
                SboRecordsetHelperCommon.RunQueryNoReturn(s_log, query, Connection);


                // extra locking for serial batch managed items

                //----------------------------------------------------------------------
                var documentLineLockProvider = new TordeniaDocumentLineLockProvider(Connection);
                // Moves document line locks from each sales order line onto the invoice lines
                // based on it. For each invoice line, locks on its base line are taken in the
                // order the provider returns them until the line quantity is covered: a lock that
                // fits is repointed to the invoice line, and the first lock larger than what is
                // left is split in two.
                foreach (int newlyCreatedInvoice in invoicesCreated)
                {
                    var invoiceLineInfoQuery = SboCommands.GetSalesInvoiceLineInfo(newlyCreatedInvoice, Connection.DbTool);
                    using (ISboRecordset invoiceLines = SboRecordsetHelper.RunQuery(s_log, invoiceLineInfoQuery, Connection))
                    {
                        while (!invoiceLines.EoF)
                        {
                            // Locks are looked up by the invoice line's base type, entry and line,
                            // that is by the sales order line the invoice line came from; the null
                            // and true arguments are passed to the provider as is.
                            using (var currentLinelocks = documentLineLockProvider.GetDocumentLineLocksByDocument(
                                                                                    invoiceLines.GetTypedValue<int>("BaseType").ToString(),
                                                                                    invoiceLines.GetTypedValue<int>("BaseEntry"),
                                                                                    invoiceLines.GetTypedValue<int>("BaseLine"),
                                                                                    null,
                                                                                    true))
                            {
                                if (currentLinelocks != null)
                                {
                                    // Example: invoice line quantity 10 with locks 4 and 8 on the
                                    // base line: the 4 is moved (6 left), the 8 drops to 2 and a
                                    // new lock of 6 carries its batch and second-UoM data onto the
                                    // invoice line. Quantity left after the last lock gets no
                                    // lock.
                                    double remainingQuantity = invoiceLines.GetTypedValue<double>("Quantity");
                                    //oldest locks to the last processed row
                                    foreach (TordeniaDocumentLineLock olderLock in currentLinelocks)
                                    {
                                        if (remainingQuantity <= 0)
                                        {
                                            break;
                                        }
                                        if (olderLock != null) //probably no null in use, but better be safe then sorry
                                        {

                                            // A lock equal to what is left is moved whole and
                                            // leaves zero, which ends the walk at the next lock.
                                            if (olderLock.LockedQuantity <= remainingQuantity)
                                            {
                                                olderLock.LineNum = invoiceLines.GetTypedValue<int>("LineNum");
                                                olderLock.DocEntry = newlyCreatedInvoice;
                                                olderLock.ObjType = ((int)SboLinkDocumentType.SalesInvoice).ToString();
                                                documentLineLockProvider.UpdateBO(olderLock);
                                                remainingQuantity -= olderLock.LockedQuantity;
                                            }
                                            else
                                            {
                                                //the older lock - where the invoice part is lower than the lock quantity part

                                                //decrease old value, split, add a new one, create copy of old lck, with the originl batchnumber
                                                olderLock.LockedQuantity -= remainingQuantity;
                                                // The reduced older lock stays on the sales order
                                                // line and is saved before the new lock for the
                                                // invoice line is added.
                                                documentLineLockProvider.UpdateBO(olderLock);
                                                using (var newLock = documentLineLockProvider.GetNewBO())
                                                {
                                                    newLock.LineNum = invoiceLines.GetTypedValue<int>("LineNum");
                                                    newLock.DocEntry = newlyCreatedInvoice;
                                                    newLock.ObjType = ((int)SboLinkDocumentType.SalesInvoice).ToString();

                                                    // The new lock takes the batch, second-UoM quantity
                                                    // and second unit of the older lock, so batch
                                                    // tracking follows the split.
                                                    newLock.LockedQuantity = remainingQuantity;
                                                    newLock.BatchNum = olderLock.BatchNum;
                                                    newLock.LockedQuantityUom2 = olderLock.LockedQuantityUom2;
                                                    newLock.Uom2 = olderLock.Uom2;

                                                    documentLineLockProvider.AddBO(newLock);
                                                }

                                                break; //no further processing  required
                                            }
                                        }
                                    }
                                }
                                else //no one existed previously, simplest case 
                                {
                                    // With no existing locks there is no batch to copy, so the new
                                    // lock only records the invoice line and its full quantity.
                                    using (var newLock = documentLineLockProvider.GetNewBO())
                                    {
                                        newLock.LineNum = invoiceLines.GetTypedValue<int>("LineNum");
                                        newLock.DocEntry = newlyCreatedInvoice;
                                        newLock.ObjType = ((int)SboLinkDocumentType.SalesInvoice).ToString();

                                        newLock.LockedQuantity = invoiceLines.GetTypedValue<double>("Quantity");

                                        documentLineLockProvider.AddBO(newLock);
                                    }
                                }
                            }
                            // MoveNext runs after the lock collection is disposed, once per
                            // invoice line.
                            invoiceLines.MoveNext();
                        }
                    }
                }
            }

            return invoicesCreated;
        }

        /// <summary>
        /// Reprices the lines whose base line has a stored unit price; lines with no entry in the
        /// map, such as non-inventory lines on other base lines, keep their price. A null invoice,
        /// BO or line list does nothing. Item info must be cached for the item code of every line
        /// that is found in the map.
        /// </summary>
        private static void SetCatchWeightPrice(TordeniaXmlSalesInvoice invoice, TordeniaDictionary<DocumentLineRef, double> listOfUnitPriceByBaseRef, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            if (invoice?.BO?.Document_Lines != null)
            {
                foreach (var invoiceLine in invoice.BO.Document_Lines)
                {
                    // The key must match the DocumentLineRef built in GenerateReserveInvoices from
                    // base type number, entry and line, or the lookup misses and the line keeps
                    // its price.
                    var lineRef = new DocumentLineRef(((int)invoiceLine.BaseType).ToString(), (int)invoiceLine.BaseEntry, (int)invoiceLine.BaseLine);
                    var unitPriceFromSales = 0.0;
                    if (listOfUnitPriceByBaseRef.TryGetValue(lineRef, out unitPriceFromSales))
                    {
                        SetCatchWeightPriceForLine(invoiceLine, unitPriceFromSales, itemInfosCache[invoiceLine.ItemCode]);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a price per inventory unit into a unit price for the weighed quantity: the price
        /// per weight unit (unitPrice divided by the item's default piece weight) times the total
        /// picked weight, spread over the line quantity.
        /// </summary>
        private static void SetCatchWeightPriceForLine(TordeniaBOMBODocumentLinesRow line, double? unitPrice, TordeniaItemInfo itemInfo)
        {
            // Only lines based on a sales order get repriced, and only for catch-weight items
            // priced by weight that carry a second-UoM quantity. All other
            // lines keep the price set on them.
            if (unitPrice.HasValue && itemInfo.IsCatchWeightItem && itemInfo.CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByWeight &&
                !string.IsNullOrEmpty(line.TordeniaQuantityUOM2) && line.BaseType == ((int)SboLinkDocumentType.SalesOrder))
            {
                // TordeniaQuantityUOM2 holds one weight per pick, separated by '|'. The parts are
                // parsed with the invariant culture, so they must use '.' as the decimal separator
                // whatever the database culture is.
                var quantities = line.TordeniaQuantityUOM2.Split(new char[] { '|' });
                double quantityInUom2 = 0.0;
                foreach (var quantity in quantities)
                {
                    quantityInUom2 += Convert.ToDouble(quantity, CultureInfo.InvariantCulture);
                }

                // Example: 2.0 per piece with a default piece weight of 0.5 gives 4.0 per weight
                // unit; weights '1.2|0.9|1.1' sum to 3.2, so a line of 4 pieces gets 4.0 * 3.2 / 4
                // = 3.2 per piece.
                line.UnitPrice = (unitPrice.Value / itemInfo.DefaultWeightForPiece) * quantityInUom2 / line.Quantity;
            }
        }

        /// <summary>
        /// Sets the quantity of each sales item parent line on the current invoice to the number of
        /// complete sales items its ingredients allow. For each parent it reads the parent line and
        /// its component lines from the sales order, counts per component the units no longer open
        /// plus those picked now, converts that to sales items by the component ratio, and takes
        /// the minimum, minus the parent's own quantity no longer open.
        /// </summary>
        private void SetCorrectSalesItemQuantity(TordeniaDictionary<string, KeyValuePair<DocumentLineInfo, double>> itemLineSalesItemQuantities, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            Collection<DocumentLineInfo> salesItemLines = new Collection<DocumentLineInfo>();
            //retrieve each unique sales item
            foreach (var itemQuantity in itemLineSalesItemQuantities.Values)
            {
                // Contains decides whether a parent is already listed, so ingredients pointing at
                // the same parent line object yield one entry.
                if (!salesItemLines.Contains(itemQuantity.Key))
                {
                    salesItemLines.Add(itemQuantity.Key);
                }
            }

            //calculate the quantity based on the remaining ingredients in all sales items
            foreach (var salesItemLine in salesItemLines)
            {
                //retrieve the total open quantity of the sales order per ingredient line
                var minQuantity = Double.MaxValue;
                // A parent without base entry or line uses -1 in the query.
                int salesOrderEntry = salesItemLine.BaseEntry ?? -1;
                //request the sales order based on the first line;
                var query = SboCommands.GetQueryGetSalesComponentsQuantity(salesOrderEntry, ((int)salesItemLine.BaseType).ToString(), salesItemLine.BaseLine ?? -1, Connection.DbCultureInfo);
                // Both stay zero until the parent's own row is read; the parent's row has to come
                // before its components in the query result for the ratios below to use its
                // component quantity.
                var requestedItemQuantity = 0.0;
                var requestedItemQuantityUom2 = 0.0;
                //retrieve again each component of a sales item to get the OpenQty
                using (var ingredientLines = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    while (!ingredientLines.EoF)
                    {
                        var openQty = ingredientLines.GetTypedValue<double>("OpenQty");
                        var componentQuantity = ingredientLines.GetTypedValue<double>("ComponentQuantity");
                        var salesItemQuantity = ingredientLines.GetTypedValue<double>("Quantity");
                        // Units of this order line no longer open.
                        var salesItems = salesItemQuantity - openQty;
                        var docEntry = ingredientLines.GetTypedValue<int>("DocEntry");
                        var lineNum = ingredientLines.GetTypedValue<int>("ComponentLineNum");
                        var objType = ingredientLines.GetTypedValue<string>("ObjType");

                        var key = String.Format("{0}/{1}/{2}", docEntry, lineNum, objType);
                        if (itemLineSalesItemQuantities.ContainsKey(key))
                        {
                            // Adds the sales items picked now for this ingredient, converted into
                            // ingredient units by the ratio of its component quantity to the
                            // parent's.
                            salesItems += (itemLineSalesItemQuantities[key].Value * (componentQuantity / requestedItemQuantityUom2));
                        }

                        // The parent row sets the base values, its quantity no longer open and its
                        // component quantity; each other row gives a candidate number of complete
                        // sales items.
                        if (salesItemLine.BaseEntry == docEntry && salesItemLine.BaseLine == lineNum && ((int)salesItemLine.BaseType).ToString() == objType)
                        {
                            requestedItemQuantity = salesItemQuantity - openQty;
                            requestedItemQuantityUom2 = componentQuantity;
                        }
                        else
                        {
                            minQuantity = Math.Min((salesItems * requestedItemQuantityUom2 / componentQuantity), minQuantity);
                        }

                        ingredientLines.MoveNext();
                    }

                    // Without component rows the parent line is left unchanged. Example: parent
                    // row Quantity 10, OpenQty 10, ComponentQuantity 1; component A with
                    // ComponentQuantity 2, nothing closed and 3 sales items picked gives 6 units,
                    // so 3 sales items; component B with ComponentQuantity 1 and 2 picked gives 2.
                    // The minimum 2 minus 0 gives 2, rounded to the item's UoM decimals.
                    if (minQuantity != Double.MaxValue)
                    {
                        salesItemLine.Quantity = FormattingHelper.RoundSAPDecimal(minQuantity - requestedItemQuantity, itemInfosCache[salesItemLine.ItemCode].UomDecimals);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the pick list setting once per process through a pick list provider on this
        /// instance's connection and keeps it in the static field for all later calls.
        /// </summary>
        public bool NeedToCopyNonInventoryItemsToReserveInvoice()
        {
            if (!s_copyNonInventoryItemsToReserveInvoice.HasValue)
            {
                var pickListProvider = new TordeniaPickListProvider(SboConnection);
                s_copyNonInventoryItemsToReserveInvoice = pickListProvider.CopyNonInventoryItemsToReserveInvoice();
            }

            return s_copyNonInventoryItemsToReserveInvoice.Value;
        }

        /// <summary>
        /// Copies the non inventory items to reserve invoice.
        /// </summary>
        /// <param name="invoice">The invoice.</param>
        /// <param name="listOfAddedNonInventoryItems">The list of non inventory items added.</param>
        /// <param name="listOfSalesOrders">The list of sales orders.</param>
        /// <returns>The updated list of non inventory items added.</returns>
        public Collection<string> CopyNonInventoryItemsToReserveInvoice(DocumentInfo invoice, Collection<string> listOfAddedNonInventoryItems, Collection<int> listOfSalesOrders)
        {
            // A null list is replaced, so callers may pass null and keep using the returned
            // collection.
            if (listOfAddedNonInventoryItems == null)
            {
                listOfAddedNonInventoryItems = new Collection<string>();
            }

            // When the setting is off nothing is added and the list comes back unchanged.
            if (NeedToCopyNonInventoryItemsToReserveInvoice())
            {
                // One query covers all given sales orders. Each non-inventory line found is copied
                // at most once, keyed by 'DocEntry|LineNum', with its open quantity, one unit per
                // UoM and the sales order line as its base; no warehouse is set on these lines.
                var query = SboCommands.GetQueryGetSalesOrderLinesNonInventory(listOfSalesOrders, Connection.DbCultureInfo, Connection.DbTool);
                using (var invoiceLines = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    while (!invoiceLines.EoF)
                    {
                        string itemInfoKey = string.Format("{0}|{1}", invoiceLines.GetTypedValue<int>("DocEntry"), invoiceLines.GetTypedValue<int>("LineNum"));

                        if (!listOfAddedNonInventoryItems.Contains(itemInfoKey))
                        {
                            var documentLineInfo = new DocumentLineInfo()
                            {
                                ItemCode = invoiceLines.GetTypedValue<string>("ItemCode"),
                                BaseEntry = invoiceLines.GetTypedValue<int>("DocEntry"),
                                BaseLine = invoiceLines.GetTypedValue<int>("LineNum"),
                                BaseType = SboLinkDocumentType.SalesOrder,
                                Quantity = invoiceLines.GetTypedValue<double>("OpenQty"),
                                QuantityPerUom = 1.0
                            };

                            invoice.DocumentLines.Add(documentLineInfo);

                            // The key is recorded so later calls with the same collection skip
                            // this order line.
                            listOfAddedNonInventoryItems.Add(itemInfoKey);
                        }
                        invoiceLines.MoveNext();
                    }
                }
            }

            return listOfAddedNonInventoryItems;
        }

        /// <summary>
        /// Batch overload that creates an incoming payment for each invoice it makes.
        /// </summary>
        public Collection<DocumentRef> CreateInvoiceFromDelivery(DocumentRef[] listOfSalesDeliveries, bool throwException, ref List<Exception> listOfErrors)
        {
            return CreateInvoiceFromDelivery(listOfSalesDeliveries, true, throwException, ref listOfErrors);
        }

        /// <summary>
        /// Makes one invoice from one open sales delivery inside its own transaction scope,
        /// optionally with an incoming payment for it. Returns null when the reference is not a
        /// delivery, the delivery is not found or it is closed; in those cases the scope still
        /// completes.
        /// </summary>
        public DocumentRef CreateInvoiceFromDelivery(DocumentRef docRef, bool createPayment)
        {
            var newDocEntry = (DocumentRef)null;

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection joins the ambient transaction, so the invoice, its expenses and
                // the payment are written in this scope and are rolled back together when Complete
                // is not reached.
                Connection.EnlistTransaction(Transaction.Current);

                var companyInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();
                // The expenses generator type comes from the company's configured generator code;
                // a null type means no additional expenses are generated.
                var expenseGeneratorType = new TordeniaExtensionProvider(Connection).GetTypeForExpense(companyInfo.AdditionalExpensesGeneratorCode);

                var incomingPaymentProvider = new TordeniaIncomingPaymentProvider(SboConnection);

                var allConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                var listOfItems = new List<string>();
                if (docRef.DocType == ((int)SboLinkDocumentType.SalesDeliveryNote).ToString())
                {
                    var query = SboCommands.GetSalesDeliveryInfoForCreatingSalesInvoice(docRef.DocEntry, Connection.DbTool);
                    DataSet ds;
                    using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                    {
                        ds = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs);
                    }

                    if (DataSetHelper.GetNumberOfRows(ds) > 0)
                    {
                        // The delivery status is read from the first row only.
                        if ((ds.Tables[0].Rows[0]["DocStatus"] as string) == TordeniaPropertiesConstants.DocstatusValueOpen)
                        {
                            // listOfItems is filled by GetInvoiceInfoObject and then used to load
                            // the item info the conversion needs.
                            DocumentInfo invoice = GetInvoiceInfoObject(docRef, listOfItems, ds);

                            var itemInfosCache = allConnectionsProvider.GetCachedItemInfoInDictionary(listOfItems);
                            var invoiceBO = ConvertDocumentInfoToTordeniaBOM(invoice, itemInfosCache);

                            if (expenseGeneratorType != null)
                            {
                                // The generator is created through its parameterless constructor
                                // and gets this connection before it fills the invoice's header
                                // and line expense collections from the converted lines.
                                var expensesGenerator = (IAdditionalExpensesGenerator)Activator.CreateInstance(expenseGeneratorType);
                                expensesGenerator.Connection = Connection;
                                expensesGenerator.GenerateAdditionalExpensesForSalesInvoice(invoiceBO.BO.Document_Lines,
                                                                                            invoiceBO.BO.DocumentsAdditionalExpenses,
                                                                                            invoiceBO.BO.Document_LinesAdditionalExpenses);
                            }

                            // The payment is only created after the invoice exists, for the new
                            // invoice's DocEntry, inside the same scope.
                            newDocEntry = AddSalesInvoice(invoiceBO);
                            if (createPayment)
                            {
                                incomingPaymentProvider.AddIncomingPayment(newDocEntry.DocEntry, null, ((int)SboLinkDocumentType.SalesInvoice).ToString());
                            }
                        }
                        else
                        {
                            // A closed delivery is skipped with a warning and no exception, so the
                            // batch overload moves on to the next delivery.
                            s_log.WarnFormat("The sales delivery '{0}' was closed, so no invoice is made.", docRef.DocEntry);
                        }
                    }
                    else
                    {
                        s_log.WarnFormat("The sales delivery '{0}' was not found, so no invoice is made.", docRef.DocEntry);
                    }
                }

                // Reached only without an exception; an exception leaves the scope uncompleted, so
                // disposing it rolls back everything done in it.
                scope.Complete();
            }

            return newDocEntry;
        }

        /// <summary>
        /// Lines are converted with onlyConvertHeader set to false. Serial
        /// and logistic unit details come back from the helper but are not used here.
        /// </summary>
        private TordeniaXmlSalesInvoice ConvertDocumentInfoToTordeniaBOM(DocumentInfo invoiceDocInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            // Creates an empty XML invoice and its head, then lets the helper fill the head,
            // lines, batch and serial number rows from the DocumentInfo, using the cached item
            // info for item data.
            var invoice = new TordeniaXmlSalesInvoice();
            var document = invoice.GetNewAddedDocument();
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> logisticUnitsAndReasonInfo;
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumberDetails;

            DocumentInfoHelper.ConvertDocumentInfoToNewStructure(invoiceDocInfo, document, invoice.BO.Document_Lines, invoice.BO.BatchNumbers, invoice.BO.SerialNumbers, Connection, itemInfosCache, false,
                                                                 invoice.BO.AdmInfo.Object, out serialNumberDetails, out logisticUnitsAndReasonInfo);

            return invoice;
        }

        /// <summary>
        /// Builds the invoice lines for one delivery from its rows: one line per row, based on the
        /// delivery line, with quantity, batch and best before date. CardCode comes from the first
        /// row, so the caller must pass at least one row. Item codes not yet in itemCodes are
        /// appended to the caller's list.
        /// </summary>
        private static DocumentInfo GetInvoiceInfoObject(DocumentRef docRef, List<string> itemCodes, DataSet dsSalesOrderInfo)
        {
            var invoice = new DocumentInfo();
            invoice.CardCode = dsSalesOrderInfo.Tables[0].Rows[0]["CardCode"] as string;

            foreach (DataRow salesDeliveryRow in dsSalesOrderInfo.Tables[0].Rows)
            {
                string itemCode = Convert.ToString(salesDeliveryRow["ItemCode"]);

                if (!itemCodes.Contains(itemCode))
                {
                    itemCodes.Add(itemCode);
                }

                var row = new DocumentLineInfo()
                {
                    ItemCode = itemCode,
                    BaseEntry = docRef.DocEntry,
                    BaseLine = Convert.ToInt32(salesDeliveryRow["LineNum"]),
                    BaseType = SboLinkDocumentType.SalesDeliveryNote,
                    QuantityPerUom = Convert.ToDouble(salesDeliveryRow["NumPerMsr"])
                };

                var allocQuantity = Convertor.ConvertToDoubleNullable(salesDeliveryRow["AllocQty"]);
                // A non-zero allocated quantity wins over the row quantity: its absolute value is
                // the inventory quantity, divided by units per UoM for the sales quantity.
                // Example: AllocQty -12 with NumPerMsr 6 gives inventory 12 and quantity 2. Zero
                // or null falls back to Quantity.
                if (allocQuantity.GetValueOrDefault() != 0)
                {
                    row.InventoryQuantity = Math.Abs(allocQuantity.Value);
                    row.Quantity = row.InventoryQuantity / row.QuantityPerUom;
                }
                else
                {
                    row.Quantity = Convert.ToDouble(salesDeliveryRow["Quantity"]);
                }

                row.BatchNumber1 = Convert.ToString(salesDeliveryRow["DistNumber"]);
                row.BestBeforeDate = Convertor.ConvertToDateTimeNullable(salesDeliveryRow["ExpDate"]);

                DateTime bestBeforeDate;
                // If the batch has no expiry date, the best before date falls back to U_TORDENIA_BBDT
                // in yyyyMMdd form. A value that cannot be parsed leaves the date empty.
                if (!row.BestBeforeDate.HasValue && DateTime.TryParseExact((string)salesDeliveryRow["U_TORDENIA_BBDT"], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out bestBeforeDate))
                {
                    row.BestBeforeDate = bestBeforeDate;
                }

                invoice.DocumentLines.Add(row);
            }
            return invoice;
        }


        /// <summary>
        /// Adds the XML invoice through AddBOXml, so the series selection of the override runs, and
        /// wraps the returned key as a sales invoice reference. The key string has to convert to an
        /// integer.
        /// </summary>
        private DocumentRef AddSalesInvoice(TordeniaXmlSalesInvoice invoice)
        {
            int invoiceDocEntry = Convert.ToInt32(AddBOXml(invoice.BO.Head, invoice.BO.Document_Lines, ((int)SboLinkDocumentType.SalesInvoice).ToString(), invoice.Serialize));

            return new DocumentRef(((int)SboLinkDocumentType.SalesInvoice).ToString(), invoiceDocEntry);
        }

        /// <summary>
        /// Same series selection as AddBO, but for XML head and line rows; documentLines needs at
        /// least one line because the first line's item code is the fallback.
        /// </summary>
        public override string AddBOXml(TordeniaBOMBODocumentRow document, List<TordeniaBOMBODocumentLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var allConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            var itemCode = documentLines[0].ItemCode;
            itemCode = GetFirstNonLogisticCarrierItemCode(documentLines, allConnectionsProvider.IsLogisticCarrier, itemCode);

            SetDocumentSeriesIfNeeded(document, generalProvider.GetDocumentSeries, docObjectType, itemCode);

            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }

        /// <summary>
        /// Creates one invoice per delivery through the single-delivery overload, each in its own
        /// transaction scope. A deadlock or timeout is retried at once up to three times, so a
        /// delivery gets at most four attempts. Any other failure, or the last one, is logged and
        /// then either rethrown, which stops the loop without returning the collection, or added to
        /// listOfErrors, created if null, before moving on.
        /// </summary>
        public Collection<DocumentRef> CreateInvoiceFromDelivery(DocumentRef[] listOfSalesDeliveries, bool createPayment, bool throwException, ref List<Exception> listOfErrors)
        {
            var listOfInvoices = new Collection<DocumentRef>();
            foreach (var docRef in listOfSalesDeliveries)
            {
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        var resultDocRef = CreateInvoiceFromDelivery(docRef, createPayment);
                        // Null results, for references skipped as closed, missing or not a
                        // delivery, are not added.
                        if (resultDocRef != null)
                        {
                            listOfInvoices.Add(resultDocRef);
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        // retryCount is per delivery, so each delivery gets its own three retries.
                        if (ExceptionsHelper.IsErrorDeadlockOrTimeout(ex) && retryCount < 3)
                        {
                            retryCount++;
                        }
                        else
                        {
                            s_log.Error(string.Format("CreateInvoiceFromDelivery({0}, ... ) failed", docRef.DocEntry), ex);
                            if (throwException)
                            {
                                throw;
                            }

                            if (listOfErrors == null)
                            {
                                listOfErrors = new List<Exception>();
                            }
                            listOfErrors.Add(ex);
                            break;
                        }
                    }
                }
            }

            return listOfInvoices;
        }

        /// <summary>
        /// Resolves the interface type once with double-checked locking on the logger, from the
        /// extension named by the ISBOSINV property. Each call returns a new instance made through
        /// the type's parameterless constructor, or null when no type could be resolved; the error
        /// is logged on every failed try because a null type is looked up again on the next call.
        /// </summary>
        private static ISboSalesInvoiceInterface GetSboSalesInvoiceInterface(TordeniaDbConnection conn)
        {
            if ((s_sboSalesInvoiceInterface == null))
            {
                lock (s_log)
                {
                    if ((s_sboSalesInvoiceInterface == null))
                    {
                        var globalConfigProvider = new TordeniaPropertyProvider(conn);
                        var property = globalConfigProvider.GetBO("ISBOSINV");

                        // The extension object is disposed after its type name has been read.
                        using (var extension = new TordeniaExtensionProvider(conn).GetBO(property.ExtensionCode))
                        {
                            if ((extension != null))
                            {
                                var fileType = extension.Type;
                                s_sboSalesInvoiceInterface = TypeResolver.GetType(fileType, false);
                                if ((s_sboSalesInvoiceInterface == null))
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", new object[] { fileType });
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }


            return s_sboSalesInvoiceInterface != null ? (ISboSalesInvoiceInterface)Activator.CreateInstance(s_sboSalesInvoiceInterface) : null;
        }
        /// <summary>
        /// Imports sales invoice files through the interface extension, one monitor record per
        /// file. Without intfLogDocEntry each file the interface lists in the input folder is
        /// imported; with it, the file named on that monitor record is taken again from the error
        /// folder. Imported files move to the analyzed folder, failed ones to the error folder. An
        /// exception outside the per-file handler is only logged and ends the run, leaving the
        /// remaining files.
        /// </summary>
        public void ImportSalesInvoice(int? intfLogDocEntry)
        {
            try
            {
                var conn = this.Connection;
                var configProvider = new TordeniaConfigProvider(conn);
                // The three configured folders are input, analyzed and error. The convertor of the
                // input path entry is reused to turn the other two entries into strings.
                var impPath = configProvider.GetBO("IM_I_PTH");
                var convertor = new TordeniaConvertorProvider(conn).GetConvertor(impPath.ConvertorCode);
                var inputFolder = Convert.ToString(convertor.ConvertStringToObject(impPath.ConfigValue));
                impPath = configProvider.GetBO("IM_I_A_P");
                var anaylzedTempFolder = Convert.ToString(convertor.ConvertStringToObject(impPath.ConfigValue));
                impPath = configProvider.GetBO("IM_I_E_P");
                var errorPath = Convert.ToString(convertor.ConvertStringToObject(impPath.ConfigValue));

                var intf = GetSboSalesInvoiceInterface(conn);
                // The folders are created if missing; an existing folder is left as it is.
                Directory.CreateDirectory(inputFolder);
                Directory.CreateDirectory(anaylzedTempFolder);
                Directory.CreateDirectory(errorPath);

                // For reprocessing the list has a single entry, so the loop runs once; the
                // FileInfo built from it is replaced inside the first transaction by the monitor
                // record's file in the error folder.
                var files = intfLogDocEntry.HasValue ? new[] { "REPROCESSING" } : intf.GetFiles(inputFolder);
                foreach (var file in files)
                {
                    var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;
                    var fi = new FileInfo(file);
                    // First transaction: a new monitor record (status New, direction Import, sales
                    // invoice type, file name) is added, or the existing record is loaded and its
                    // retry count raised. The raised count is only in memory until the final
                    // UpdateBO.
                    conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection c, object[] parameters)
                    {
                        if (!intfLogDocEntry.HasValue)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = ((int)SboLinkDocumentType.SalesInvoice).ToString();
                            intfMon.FileName = fi.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries += 1;
                        }
                        return true;
                    });

                    // Set only after the import transaction returns, so the handler below can tell
                    // a failed import from a failure while moving the file afterwards.
                    bool imported = false;
                    try
                    {
                        int? linkedDocEntry = null;
                        // The import runs in its own transaction; the connection handed to the
                        // delegate must be an SboConnection, which the interface receives together
                        // with the full file path.
                        base.Connection.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            var sboConn = (SboConnection)connInDelegate;

                            linkedDocEntry = intf.ImportSalesInvoice(fi.FullName, sboConn);

                            return true;
                        });
                        imported = true;
                        // Status, linked DocEntry and the Processed line are set in memory here
                        // and saved by the UpdateBO in the last transaction.
                        intfMon.LinkedDocEntry = linkedDocEntry;
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        var line = intfMonProv.GetNewAddedLine(intfMon);
                        line.CreateDateTime = System.DateTime.Now;
                        line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        string moveTo = Path.Combine(anaylzedTempFolder, fi.Name);
                        // A missing file here counts as an error even though the import succeeded;
                        // the handler then keeps status Processed, because imported is true, but
                        // adds an Error line.
                        if (File.Exists(fi.FullName))
                        {
                            File.Move(fi.FullName, moveTo);
                        }
                        else
                        {
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("", ex);
                        try
                        {
                            // Error status only when the import itself failed. The file goes to
                            // the error folder, which is where reprocessing by monitor entry looks
                            // for it.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var line = intfMonProv.GetNewAddedLine(intfMon);
                            line.CreateDateTime = System.DateTime.Now;
                            line.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            line.Message = SboProvider.GetErrorMessage(ex);

                            string moveTo = Path.Combine(errorPath, fi.Name);
                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, moveTo);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }
                        }
                        catch (Exception ex2)
                        {
                            // If adding the error line or moving the file fails, a second Error
                            // line with that exception's message is added, so the loop goes on to
                            // the next file.
                            s_log.Error("", ex2);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var line = intfMonProv.GetNewAddedLine(intfMon);
                            line.CreateDateTime = System.DateTime.Now;
                            line.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            line.Message = ex2.Message;
                        }
                    }
                    // Last transaction: looks up the DocNum of the linked invoice, if any, and
                    // saves the monitor record with all changes made above, whether the file
                    // succeeded or failed.
                    conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                    {
                        if (intfMon.LinkedDocEntry.HasValue)
                        {
                            var query = SboCommands.GetQueryGetSalesInvoice(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
                            using (var salesInvoice = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null))
                            {
                                // If the invoice is not found the monitor's DocNum is left as it
                                // was.
                                if (!salesInvoice.EoF)
                                {
                                    intfMon.LinkedDocNum = salesInvoice.GetTypedValue<int>("DocNum");
                                }
                            }
                        }
                        intfMonProv.UpdateBO(intfMon);
                        return true;
                    });
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }
        }

        /// <summary>
        /// Builds and adds a sales invoice from interface data: head fields and non-null user
        /// fields, a ship-to address code matched against the business partner's ship-to addresses,
        /// and lines based on sales deliveries or sales orders named by document number. Returns
        /// the new invoice's DocEntry.
        /// </summary>
        public int ImportSalesInvoiceData(SboSalesInvoiceData salesInvoiceData)
        {
            // These three start as null and are passed by reference to each
            // AddDocumentLineInfoToBOMBO call of this invoice.
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> logisticUnitsAndReasonInfo = null;
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumberDetails = null;
            TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> dictionaryOfSBODocLineByLineKey = null;

            var doc = new TordeniaXmlSalesInvoice();
            var head = doc.GetNewAddedDocument();

            head.CardCode = salesInvoiceData.CardCode;
            head.Comments = salesInvoiceData.Comments;
            head.DocDueDate = TordeniaXmlBOHelper.DateAsString(salesInvoiceData.DocDueDate);
            head.NumAtCard = salesInvoiceData.NumAtCard;

            // Null user field values are not written to the head.
            foreach (string fieldName in salesInvoiceData.UserFields.Keys)
            {
                if (salesInvoiceData.UserFields[fieldName] != null)
                {
                    head[fieldName] = salesInvoiceData.UserFields[fieldName];
                }
            }

            // Cleared first, so an empty ShipToCode after the walk means no address matched.
            head.ShipToCode = null;
            //get correct shipto code from address list
            var queryForShipAddrCodeFinding = SboCommands.GetQueryGetAddresses(head.CardCode, "S", null, Connection.DbCultureInfo);
            using (var address = SboRecordsetHelper.RunQuery(s_log, queryForShipAddrCodeFinding, Connection, null))
            {
                FensanixError currentError = null;
                // An address matches when country, street, city and zip code are all equal
                // ignoring case; the first match sets ShipToCode and ends the walk. Otherwise
                // currentError holds the first differing field of the last address checked.
                // Example: the only address differs in city and zip code, so the city error is
                // thrown.
                while (!address.EoF)
                {
                    if (string.Compare(address.GetTypedValue<string>("Country"), salesInvoiceData.ShipTo.CountryCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        currentError = FensanixErrors.IncorrectCountryImportedShipToAddressFoundForBP(null, head.CardCode, address.GetTypedValue<string>("Country"), salesInvoiceData.ShipTo.CountryCode);
                    }
                    else if (string.Compare(address.GetTypedValue<string>("Street"), salesInvoiceData.ShipTo.Street, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        currentError = FensanixErrors.IncorrectStreetImportedShipToAddressFoundForBP(null, head.CardCode, address.GetTypedValue<string>("Street"), salesInvoiceData.ShipTo.Street);
                    }
                    else if (string.Compare(address.GetTypedValue<string>("City"), salesInvoiceData.ShipTo.City, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        currentError = FensanixErrors.IncorrectCityImportedShipToAddressFoundForBP(null, head.CardCode, address.GetTypedValue<string>("City"), salesInvoiceData.ShipTo.City);
                    }
                    else if (string.Compare(address.GetTypedValue<string>("ZipCode"), salesInvoiceData.ShipTo.PostalCode, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        currentError = FensanixErrors.IncorrectZipCodeImportedShipToAddressFoundForBP(null, head.CardCode, address.GetTypedValue<string>("ZipCode"), salesInvoiceData.ShipTo.PostalCode);
                    }
                    else
                    {
                        head.ShipToCode = address.GetTypedValue<string>("Address");
                        break;
                    }

                    address.MoveNext();
                }

                // No addresses at all gives the no-ship-to error; addresses that all differ give
                // the last mismatch, which is also logged before it is thrown.
                if (string.IsNullOrEmpty(head.ShipToCode))
                {
                    if (currentError == null)
                    {
                        throw new FensanixException(FensanixErrors.NoShipToAddressFoundForBP(s_log, head.CardCode));
                    }
                    else
                    {
                        s_log.Error(currentError);
                        throw new FensanixException(currentError);
                    }
                }
            }

            foreach (SboSalesInvoiceLineData salesInvoiceLineData in salesInvoiceData.Lines)
            {
                // BaseEntry starts as the document number from the data and is replaced by the
                // DocEntry when the base line is found; the price taken is the price after
                // discount.
                var invoiceLine = new DocumentLineInfo()
                {
                    WarehouseCode = salesInvoiceLineData.WarehouseCode,
                    ItemCode = salesInvoiceLineData.ItemCode,
                    Uom = salesInvoiceLineData.Uom,
                    Quantity = salesInvoiceLineData.Quantity,
                    UnitPrice = salesInvoiceLineData.UnitPriceWithDiscount,
                    BaseEntry = salesInvoiceLineData.BaseDocNum,
                    BaseLine = salesInvoiceLineData.BaseLine,
                    BaseType = (SboLinkDocumentType)salesInvoiceLineData.BaseType
                };

                TordeniaBOMBODocumentLinesRow invoiceBOLine;
                // Lines based on a delivery get the delivery line's units per UoM, or 1 if the
                // line is not found, and the DocEntry of the delivery its DocNum names. There is one
                // invoice line per warehouse line of the delivery, each with its own batch data.
                if (salesInvoiceLineData.BaseType == (int)SboLinkDocumentType.SalesDeliveryNote)
                {
                    var qtyPerUomQuery = BuildQuery.GetSalesDeliveryQuantityPerUom(salesInvoiceLineData.BaseDocNum, salesInvoiceLineData.BaseLine, Connection.DbCultureInfo);
                    var qtyPerUomRecordset = SboRecordsetHelper.RunQuery(s_log, qtyPerUomQuery, Connection, null);

                    if (!qtyPerUomRecordset.EoF)
                    {
                        invoiceLine.QuantityPerUom = qtyPerUomRecordset.GetTypedValue<double>("NumPerMsr");
                        invoiceLine.BaseEntry = qtyPerUomRecordset.GetTypedValue<int>("DocEntry");
                    }
                    else
                    {
                        invoiceLine.QuantityPerUom = 1.0;
                    }

                    var deliveryTordeniaLinesQuery = BuildQuery.GetSboSalesDeliveryTordeniaLines(salesInvoiceLineData.BaseDocNum, salesInvoiceLineData.BaseLine, Connection.DbCultureInfo);
                    using (var deliveryTordeniaLines = SboRecordsetHelper.RunQuery(s_log, deliveryTordeniaLinesQuery, Connection, null))
                    {
                        // The query left-joins the detail table, so a delivery line that exists
                        // returns at least one row; the else branch runs only when no delivery
                        // line has that DocNum and line number.
                        if (!deliveryTordeniaLines.EoF)
                        {
                            // The same invoiceLine object is reused for each detail row; only
                            // batch numbers and best before date change between calls, and each
                            // call adds one BO line that then gets the line's non-null user
                            // fields.
                            while (!deliveryTordeniaLines.EoF)
                            {
                                invoiceLine.BatchNumber1 = deliveryTordeniaLines.GetTypedValue<string>("BatchNumber");
                                invoiceLine.BatchNumber2 = deliveryTordeniaLines.GetTypedValue<string>("InternalBatchNumber");
                                invoiceLine.BestBeforeDate = deliveryTordeniaLines.GetTypedValue<DateTime>("BestBeforeDate");

                                invoiceBOLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(invoiceLine, (int)doc.BO.AdmInfo.Object, doc.BO.Document_Lines,
                                                               null, null, this.Connection, null, ref serialNumberDetails, ref logisticUnitsAndReasonInfo, ref dictionaryOfSBODocLineByLineKey, true);

                                //add UDFs
                                foreach (string fieldName in salesInvoiceLineData.UserFields.Keys)
                                {
                                    if (salesInvoiceLineData.UserFields[fieldName] != null)
                                    {
                                        invoiceBOLine.UserFields[fieldName] = salesInvoiceLineData.UserFields[fieldName];
                                    }
                                }
                                deliveryTordeniaLines.MoveNext();
                            }
                        }
                        else
                        {
                            invoiceBOLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(invoiceLine, (int)doc.BO.AdmInfo.Object, doc.BO.Document_Lines,
                                                               null, null, this.Connection, null, ref serialNumberDetails, ref logisticUnitsAndReasonInfo, ref dictionaryOfSBODocLineByLineKey, true);

                            //add UDFs
                            foreach (string fieldName in salesInvoiceLineData.UserFields.Keys)
                            {
                                if (salesInvoiceLineData.UserFields[fieldName] != null)
                                {
                                    invoiceBOLine.UserFields[fieldName] = salesInvoiceLineData.UserFields[fieldName];
                                }
                            }
                        }
                    }
                }

                // Lines based on a sales order get the DocEntry of the order its DocNum names, and
                // one invoice line per detail line, each with its own quantity, quality status,
                // logistic unit, location and batch. Lines based on other document types add
                // nothing to the invoice.
                if (salesInvoiceLineData.BaseType == (int)SboLinkDocumentType.SalesOrder)
                {
                    var qtyPerUomQuery = BuildQuery.GetSalesOrderQuantityPerUom(salesInvoiceLineData.BaseDocNum, salesInvoiceLineData.BaseLine, Connection.DbCultureInfo);
                    var qtyPerUomRecordset = SboRecordsetHelper.RunQuery(s_log, qtyPerUomQuery, Connection, null);

                    if (!qtyPerUomRecordset.EoF)
                    {
                        invoiceLine.QuantityPerUom = qtyPerUomRecordset.GetTypedValue<double>("NumPerMsr");
                        invoiceLine.BaseEntry = qtyPerUomRecordset.GetTypedValue<int>("DocEntry");
                    }
                    else
                    {
                        invoiceLine.QuantityPerUom = 1.0;
                    }

                    // The key held by invoiceLine before the loop is restored for each detail row,
                    // so a row whose SSCC finds no logistic unit does not keep the previous row's
                    // key.
                    var initialLogUnitIdentKey = invoiceLine.LogisticUnitIdentKey;
                    foreach (TordeniaDocumentLineData tordeniaDocumentLineData in salesInvoiceLineData.Lines)
                    {
                        // Quantity and quality status come from each detail row, so the invoice
                        // gets one line per detail row rather than one for the whole order line.
                        invoiceLine.Quantity = tordeniaDocumentLineData.Quantity;
                        invoiceLine.QualityStatusCode = tordeniaDocumentLineData.QualityStatusCode;

                        invoiceLine.LogisticUnitIdentKey = initialLogUnitIdentKey;
                        var logUnitTypeQuery = SboCommands.GetLuidbySSCC(tordeniaDocumentLineData.SSCC, Connection.DbCultureInfo);
                        var logUnitTypeQueryRecordset = SboRecordsetHelper.RunQuery(s_log, logUnitTypeQuery, Connection, null);

                        if (!logUnitTypeQueryRecordset.EoF)
                        {
                            invoiceLine.LogisticUnitIdentKey = logUnitTypeQueryRecordset.GetTypedValue<int>("LogUnitIdentKey");
                        }

                        invoiceLine.StorageLocationCode = tordeniaDocumentLineData.StorageLocationCode;
                        invoiceLine.BatchNumber1 = tordeniaDocumentLineData.BatchNumber;
                        invoiceLine.BatchNumber2 = tordeniaDocumentLineData.BatchNumber2;
                        // Reset per row; a missing expiry date or the default DateTime value
                        // (0001-01-01) leaves the line without a best before date.
                        invoiceLine.BestBeforeDate = null;
                        if (tordeniaDocumentLineData.ExpiryDate.HasValue)
                        {
                            if (!tordeniaDocumentLineData.ExpiryDate.Value.ToString("yyyyMMdd").Equals("00010101"))
                            {
                                invoiceLine.BestBeforeDate = tordeniaDocumentLineData.ExpiryDate;
                            }

                        }

                        invoiceBOLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(invoiceLine, (int)doc.BO.AdmInfo.Object, doc.BO.Document_Lines,
                                       null, null, this.Connection, null, ref serialNumberDetails, ref logisticUnitsAndReasonInfo, ref dictionaryOfSBODocLineByLineKey, true);

                        //add UDFs
                        foreach (string fieldName in salesInvoiceLineData.UserFields.Keys)
                        {
                            if (salesInvoiceLineData.UserFields[fieldName] != null)
                            {
                                invoiceBOLine.UserFields[fieldName] = salesInvoiceLineData.UserFields[fieldName];
                            }
                        }
                    }
                }
            }

            // AddSalesInvoice goes through AddBOXml, which reads the first line's item code, so
            // the data must yield at least one delivery or sales order line.
            return AddSalesInvoice(doc).DocEntry;
        }

        /// <summary>
        /// Exports one sales invoice through the interface extension and tracks it in a monitor
        /// record, in three transactions: create or load the record, build the data and write the
        /// file, then save or delete the record. The record is deleted when no interface type is
        /// resolved or its Export returns false, so invoices the interface does not export leave no
        /// record.
        /// </summary>
        public void Export(int salesInvoiceDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            // A new record (New, Export, sales invoice type, linked to the invoice) is added, or
            // the record being retried is loaded with its retry count raised in memory.
            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection c, object[] e)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = ((int)SboLinkDocumentType.SalesInvoice).ToString();
                    intfMon.LinkedDocEntry = salesInvoiceDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries += 1;
                }
                return true;
            });
            // Stays true unless the interface declines, so a failure still saves the record with
            // its Error line.
            var doExportDocument = true;

            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
            {
                // Exceptions are handled inside the delegate, so they do not propagate out of
                // InvokeMethodInTransactionWithRetries; the record is marked Error instead and the
                // transaction call returns normally.
                try
                {
                    var configProvider = new TordeniaConfigProvider(connInDelegate);
                    var expPath = configProvider.GetBO("IM_O_PTH");
                    var convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(expPath.ConvertorCode);
                    var outputFolder = Convert.ToString(convertor.ConvertStringToObject(expPath.ConfigValue));

                    var intfData = new SboSalesInvoiceData();

                    string query = BuildQuery.GetSboSalesInvoiceHeader(salesInvoiceDocEntry, connInDelegate.DbCultureInfo);
                    using (var salesInvoices = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null))
                    {
                        intfData.DocEntry = salesInvoices.GetTypedValue<int>("DocEntry");
                        intfData.DocCur = salesInvoices.GetTypedValue<string>("DocCur");
                        intfData.DocNum = salesInvoices.GetTypedValue<int>("DocNum");
                        intfData.CardCode = salesInvoices.GetTypedValue<string>("CardCode");
                        intfData.CardName = salesInvoices.GetTypedValue<string>("CardName");
                        intfData.NumAtCard = salesInvoices.GetTypedValue<string>("NumAtCard");
                        intfData.DocDueDate = salesInvoices.GetTypedValue<DateTime>("DocDueDate");
                        intfData.DocDate = salesInvoices.GetTypedValue<DateTime>("DocDate");
                        intfData.Comments = salesInvoices.GetTypedValue<string>("Comments");
                        intfData.FederalTaxID = salesInvoices.GetTypedValue<string>("LicTradNum");
                        intfData.GLN = salesInvoices.GetTypedValue<string>("GlblLocNum");
                        intfData.DocTotal = salesInvoices.GetTypedValue<double>("DocTotal");
                        intfData.VatSum = salesInvoices.GetTypedValue<double>("VatSum");
                        intfData.DiscSum = salesInvoices.GetTypedValue<double>("DiscSum");
                        intfData.DocCur = salesInvoices.GetTypedValue<string>("DocCur");
                        intfData.PaymentGroup = salesInvoices.GetTypedValue<string>("PymntGroup");

                        intfData.ShipTo.CardCode = intfData.CardCode;
                        intfData.ShipTo.ContactName = salesInvoices.GetTypedValue<string>("Name");
                        intfData.ShipTo.CardName = salesInvoices.GetTypedValue<string>("CardName");
                        // Street and house number are joined with a space and trimmed, so an empty
                        // house number leaves no trailing space; the S columns feed the ship-to
                        // and the B columns the bill-to address.
                        intfData.ShipTo.Street = string.Format("{0} {1}", salesInvoices.GetTypedValue<string>("StreetS"), salesInvoices.GetTypedValue<string>("StreetNoS")).Trim();
                        intfData.ShipTo.PostalCode = salesInvoices.GetTypedValue<string>("ZipCodeS");
                        intfData.ShipTo.City = salesInvoices.GetTypedValue<string>("CityS");
                        intfData.ShipTo.CountryCode = salesInvoices.GetTypedValue<string>("CountryS");
                        intfData.ShipTo.GLN = salesInvoices.GetTypedValue<string>("GlbLocNumS");

                        intfData.BillTo.CardCode = intfData.CardCode;
                        intfData.BillTo.ContactName = salesInvoices.GetTypedValue<string>("Name");
                        intfData.BillTo.CardName = salesInvoices.GetTypedValue<string>("CardName");
                        intfData.BillTo.Street = string.Format("{0} {1}", salesInvoices.GetTypedValue<string>("StreetB"), salesInvoices.GetTypedValue<string>("StreetNoB")).Trim();
                        intfData.BillTo.PostalCode = salesInvoices.GetTypedValue<string>("ZipCodeB");
                        intfData.BillTo.City = salesInvoices.GetTypedValue<string>("CityB");
                        intfData.BillTo.CountryCode = salesInvoices.GetTypedValue<string>("CountryB");
                        intfData.BillTo.GLN = salesInvoices.GetTypedValue<string>("GlbLocNumB");

                        // Each header column whose name starts with U_ is passed on as a user
                        // field with its raw value.
                        for (int i = 0; i < salesInvoices.FieldCount; i++)
                        {
                            var columnName = salesInvoices.GetFieldName(i);
                            if (columnName.StartsWith("U_"))
                            {
                                intfData.UserFields.Add(columnName, salesInvoices[i]);
                            }
                        }
                    }

                    query = BuildQuery.GetSboSalesInvoiceLines(salesInvoiceDocEntry, connInDelegate.DbCultureInfo);
                    using (var salesInvoiceLines = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null))
                    {
                        // User field names are collected once from the field list and then read
                        // for each row. A line drawn from several batches comes back as one row
                        // per batch, and each row becomes its own line entry.
                        if (!salesInvoiceLines.EoF)
                        {
                            var listOfUserFields = new List<string>();
                            for (int i = 0; i < salesInvoiceLines.FieldCount; i++)
                            {
                                var columnName = salesInvoiceLines.GetFieldName(i);
                                if (columnName.StartsWith("U_"))
                                {
                                    listOfUserFields.Add(columnName);
                                }
                            }

                            while (!salesInvoiceLines.EoF)
                            {
                                var lineData = new SboSalesInvoiceLineData()
                                {
                                    LineNr = salesInvoiceLines.GetTypedValue<int>("LineNum"),
                                    ItemCode = salesInvoiceLines.GetTypedValue<string>("ItemCode"),
                                    ItemDescr = salesInvoiceLines.GetTypedValue<string>("Dscription"),
                                    Quantity = salesInvoiceLines.GetTypedValue<double>("Quantity"),
                                    Uom = salesInvoiceLines.GetTypedValue<string>("unitMsr"),
                                    UnitPriceWithDiscount = salesInvoiceLines.GetTypedValue<double>("Price"),
                                    VatPct = salesInvoiceLines.GetTypedValue<double>("VatPrcnt"),
                                    DiscPct = salesInvoiceLines.GetTypedValue<double>("DiscPrcnt"),
                                    Currency = salesInvoiceLines.GetTypedValue<string>("Currency"),
                                    LineTotal = salesInvoiceLines.GetTypedValue<double>("LineTotal"),
                                    LineVat = salesInvoiceLines.GetTypedValue<double>("LineVat"),
                                    PriceBeforeDiscount = salesInvoiceLines.GetTypedValue<double>("PriceBefDi"),
                                    WarehouseCode = salesInvoiceLines.GetTypedValue<string>("WhsCode"),
                                    BaseEntry = salesInvoiceLines.GetTypedValue<int>("BaseEntry"),
                                    BaseLine = salesInvoiceLines.GetTypedValue<int>("BaseLine"),
                                    BaseType = salesInvoiceLines.GetTypedValue<int>("BaseType"),
                                    BaseRef = salesInvoiceLines.GetTypedValue<string>("BaseRef"),
                                    BaseDocNum = salesInvoiceLines.GetTypedValue<int>("BaseDocNum")
                                };

                                foreach (var column in listOfUserFields)
                                {
                                    lineData.UserFields.Add(column, salesInvoiceLines[column]);
                                }

                                intfData.Lines.Add(lineData);

                                salesInvoiceLines.MoveNext();
                            }
                        }
                    }

                    var intf = GetSboSalesInvoiceInterface(connInDelegate);
                    // The interface returns the file content and name; no interface, or Export
                    // returning false, counts as nothing to export.
                    if (intf != null && intf.Export(intfData, out byte[] content, out string fileName, connInDelegate))
                    {
                        // The first file name is stored on the record and reused on retries, so a
                        // retried export targets the same file and an existing file is not written
                        // again.
                        if (String.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            fileName = intfMon.FileName;
                        }
                        Directory.CreateDirectory(outputFolder);
                        string outputFile = Path.Combine(outputFolder, fileName);
                        if (!File.Exists(outputFile))
                        {
                            // Writing to a .tmp name and then moving it means the final name only
                            // appears once the content is complete; a .tmp left by an earlier run
                            // is overwritten.
                            File.WriteAllBytes(outputFile + ".tmp", content);
                            File.Move(outputFile + ".tmp", outputFile);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // Marked Processed also when the file already existed and nothing was written.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    var line = intfMonProv.GetNewAddedLine(intfMon);
                    line.CreateDateTime = System.DateTime.Now;
                    line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var line2 = intfMonProv.GetNewAddedLine(intfMon);
                    line2.CreateDateTime = System.DateTime.Now;
                    line2.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    line2.Message = ex.Message;
                }
                return true;
            });

            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection c, object[] e)
            {
                // Saves the record with its new status and line, or deletes it when nothing was
                // exported.
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });
        }

        /// <summary>
        /// Builds the SQL text used by the import and export paths, with table and column names
        /// escaped and values formatted for the given culture.
        /// </summary>
        static class BuildQuery
        {
            /// <summary>
            /// One row for the invoice: all header columns plus the bill-to and ship-to address
            /// columns, the partner's global location number, the contact's code and Name, and the
            /// payment terms' PymntGroup, which Export reads by those names. The partner join is
            /// inner, so an invoice whose CardCode has no partner returns no row; the other joins
            /// are left joins and give nulls when the row is missing.
            /// </summary>
            internal static string GetSboSalesInvoiceHeader(int docEntry, CultureInfo cultInfo)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OINVName));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "StreetB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "StreetS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "StreetNoB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "StreetNoS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "CityB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "CityS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "ZipCodeB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "ZipCodeS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "CountryB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "CountryS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "GlbLocNumB"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, "GlbLocNumS"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCRDName, TordeniaPropertiesConstants.GlblLocNum));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCPRName, TordeniaPropertiesConstants.CntctCode));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCPRName, TordeniaPropertiesConstants.Name));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCTGName, TordeniaPropertiesConstants.PymntGroup));
                sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OINVName));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OCRDName));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCRDName, TordeniaPropertiesConstants.CardCode), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OINVName, TordeniaPropertiesConstants.CardCode));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.INV12Name));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV12Name, TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OINVName, TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OCPRName));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCPRName, TordeniaPropertiesConstants.CntctCode), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OINVName, TordeniaPropertiesConstants.CntctCode));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OCTGName));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OINVName, TordeniaPropertiesConstants.GroupNum), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OCTGName, TordeniaPropertiesConstants.GroupNum));
                sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OINVName, TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));

                return sb.ToString();
            }

            /// <summary>
            /// One row per detail row of the delivery line found by delivery DocNum and line
            /// number, matched on object type, DocEntry and line, with batch number, internal batch
            /// number and best before date from the item transactional info row. The importer reads
            /// them as BatchNumber, InternalBatchNumber and BestBeforeDate.
            /// </summary>
            internal static string GetSboSalesDeliveryTordeniaLines(int docNum, int lineNr, CultureInfo cultInfo)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", TordeniaPropertiesConstants.BatchNumberName));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", TordeniaPropertiesConstants.InternalBatchNumberName));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", TordeniaPropertiesConstants.BestBeforeDateName));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DLN1Name));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.ODLNName));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ODLNName, TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "TransType"), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.ObjType));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", TordeniaPropertiesConstants.DocLineNum), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.LineNum));
                sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "ItemTransactionalInfoKey"));
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ODLNName, TordeniaPropertiesConstants.DocNum), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.LineNum), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Invoice lines with the batches they drew from: the subquery sums allocated
            /// quantities per document line, type, batch and expiry date from the inventory
            /// transaction log, keeps only StockEff 2 rows and positive sums, and is left-joined on
            /// entry, line and object type. A line with two batches appears twice, a line without
            /// batches once with null batch columns; rows come ordered by line number.
            /// </summary>
            internal static string GetSboSalesInvoiceLines(int docEntry, CultureInfo cultInfo)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.INV1Name));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", TordeniaPropertiesConstants.DistNumber));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", TordeniaPropertiesConstants.ExpDate));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("batches", TordeniaPropertiesConstants.AllocQtyColumnName));
                sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.INV1Name));
                //link the other TordeniaLines table to get BatchNum, AllocQty for Batch Management, and InternalSerialNum and SerialNum for Serial number managed items.
                sb.Append("\r\n LEFT JOIN (");
                sb.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OITLName, TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OITLName, TordeniaPropertiesConstants.DocLineColumnName));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OITLName, TordeniaPropertiesConstants.DocType));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OBTNName, TordeniaPropertiesConstants.DistNumber));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OBTNName, TordeniaPropertiesConstants.ExpDate));
                sb.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ITL1Name, TordeniaPropertiesConstants.AllocQtyColumnName), SqlCommandHelper.EscapeColumnName(TordeniaPropertiesConstants.AllocQtyColumnName));
                sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OITLName));
                sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.ITL1Name));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ITL1Name, TordeniaPropertiesConstants.LogEntryColumnName), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OITLName, TordeniaPropertiesConstants.LogEntryColumnName));
                sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.OBTNName));
                sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OBTNName, TordeniaPropertiesConstants.ItemCodeName), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ITL1Name, TordeniaPropertiesConstants.ItemCodeName));
                sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OBTNName, TordeniaPropertiesConstants.SysNumber), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ITL1Name, TordeniaPropertiesConstants.SysNumberColumnName));
                sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OITLName, TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                // The document type is not filtered inside the subquery; the outer join on ObjType
                // drops log rows of other documents with the same DocEntry.
                sb.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.OITLName, TordeniaPropertiesConstants.StockEff));
                sb.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DocLine));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DocType));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DistNumber));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.ExpDate));
                sb.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ITL1Name, TordeniaPropertiesConstants.AllocQtyColumnName));
                sb.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("batches"), SqlCommandHelper.EscapeTableColumnName("batches", TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV1Name, TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", TordeniaPropertiesConstants.DocLine), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV1Name, TordeniaPropertiesConstants.LineNum));
                sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("batches", TordeniaPropertiesConstants.DocType), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV1Name, TordeniaPropertiesConstants.ObjType));

                sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV1Name, TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                sb.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV1Name, TordeniaPropertiesConstants.DocEntry));
                sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.INV1Name, TordeniaPropertiesConstants.LineNum));

                return sb.ToString();
            }

            /// <summary>
            /// Returns the delivery line filtered on ODLN.DocNum and LineNum. The caller reads
            /// NumPerMsr and DocEntry from it.
            /// </summary>
            internal static string GetSalesDeliveryQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DLN1Name));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.DLN1Name));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.ODLNName));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ODLNName, TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.DocEntry));
                // The filter is on the delivery's DocNum, so the header join is what lets the
                // caller read the DocEntry from the same row.
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.ODLNName, TordeniaPropertiesConstants.DocNum), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.DLN1Name, TordeniaPropertiesConstants.LineNum), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }

            /// <summary>
            /// Returns the sales order line filtered on ORDR.DocNum and LineNum. The caller reads
            /// NumPerMsr and DocEntry from it.
            /// </summary>
            internal static string GetSalesOrderQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
            {
                var sb = new StringBuilder();
                sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.RDR1Name));
                sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPropertiesConstants.RDR1Name));
                sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ORDR"));
                sb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", TordeniaPropertiesConstants.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.RDR1Name, TordeniaPropertiesConstants.DocEntry));
                // Filters on the order's DocNum through the header join, so the caller reads the
                // order's DocEntry and units per UoM from the same row.
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", TordeniaPropertiesConstants.DocNum), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
                sb.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPropertiesConstants.RDR1Name, TordeniaPropertiesConstants.LineNum), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
                return sb.ToString();
            }
        }
    }
}
