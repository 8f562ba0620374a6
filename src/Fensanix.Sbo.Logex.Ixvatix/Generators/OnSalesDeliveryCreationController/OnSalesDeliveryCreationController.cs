/*
 * Adds lines to a delivery note document built from SAP data. It collects the sales orders the
 * incoming lines are based on, then reads the open delivery stock records of those orders and the
 * given pick lists. Each record becomes a negative-quantity line with warehouse, location,
 * logistic unit and quality status, and the record is closed right after its line is added. It
 * then appends the open non-inventory lines of the same orders with their open quantity. Item
 * information for each item code seen is put into the shared cache, and the same DocumentInfo
 * instance is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.OnSalesDeliveryCreationController;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Ixvatix.Providers;

namespace Fensanix.Sbo.Logex.Ixvatix.Generators.OnSalesDeliveryCreationController
{
    public class OnSalesDeliveryCreationController : IOnSalesDeliveryCreationController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaDbConnection Connection { private get; set; }

        /// <summary>
        /// Performs Fensanix-specific actions related to the document
        /// </summary>
        /// <param name="pickListEntries">List of Pick list entries</param>
        /// <param name="itemInfosCache">Cache of item infos</param>
        /// <param name="delNoteDocumentInfo">Document info populated with data from SAP</param>
        /// <returns>Updated document info</returns>
        public DocumentInfo PerformActions(List<int> pickListEntries, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, DocumentInfo delNoteDocumentInfo)
        {
            var salesOrderDocEntries = new List<int>();

            // Taken before any line is appended, so only lines present on entry decide which sales
            // orders are read. Lines without a positive BaseEntry, or not based on a sales order,
            // are ignored, and duplicate entries are removed.
            salesOrderDocEntries = delNoteDocumentInfo.DocumentLines
                .Where(x => x.BaseEntry != null && x.BaseEntry > 0 && x.BaseType == SboLinkDocumentType.SalesOrder)
                .Select(x => x.BaseEntry.Value)
                .Distinct()
                .ToList();

            var query = SboCommands.SalesOrderLinesForDeliveryStockCreation(pickListEntries, salesOrderDocEntries, Connection.DbTool);

            var deliveryStockProvider = new TordeniaDeliveryStockCreationIxvatixProvider(Connection);
            var tordeniaOseWarehouseProvider = new TordeniaOseWarehouseProvider(Connection);
            var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                    
            // Read once and used for the quality status of every delivery stock line.
            var companyInfo = new TordeniaOseCompanyProvider(Connection).GetCompanyInfo();

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    // The column names read here must match those selected by
                    // SalesOrderLinesForDeliveryStockCreation.
                    int salesOrderDocEntry = recordset.GetTypedValue<int>("DocEntry");
                    var salesOrderLineNum = recordset.GetTypedValue<int>("LineNum");
                    var itemCode = recordset.GetTypedValue<string>("ItemCode");
                    var itemName = recordset.GetTypedValue<string>("Dscription");
                    var quantity = recordset.GetTypedValue<double>("Quantity");
                    var numPerMsr = recordset.GetTypedValue<double>("NumPerMsr");
                    var luId = recordset.GetTypedValue<int?>("LUID");
                    var sscc = recordset.GetTypedValue<string>("SSCC");
                    var locationCode = recordset.GetTypedValue<string>("LocationCode");
                    var internalkey = recordset.GetTypedValue<int>("InternalKey");


                    // The warehouse is found from the storage location, then mapped to its SAP
                    // warehouse code for the line.
                    var warehouse = tordeniaOseWarehouseProvider.GetWarehouseOfElement(locationCode);
                    var sboWarehouse = tordeniaOseWarehouseProvider.GetSboWarehouseCodeForTordeniaWarehouse(warehouse);

                    // The quantity is always made negative from the stored amount: 12 becomes -12
                    // and -3 stays -3. A LUID that is null, zero or below is stored as null, so a
                    // LUID of 0 gives a line with no logistic unit.
                    var documentLine = new DocumentLineInfo
                    {
                        BaseEntry = salesOrderDocEntry,
                        BaseLine = salesOrderLineNum,
                        BaseType = SboLinkDocumentType.SalesOrder,
                        ItemCode = itemCode,
                        ItemDescription = itemName,
                        Quantity = -1 * Math.Abs(quantity),
                        QuantityPerUom = numPerMsr,
                        LogisticUnitIdentKey = luId != null && luId > 0 ? luId : null,
                        SSCC = sscc,
                        WarehouseCode = sboWarehouse,
                        StorageLocationCode = locationCode
                    };

                    // Item info is fetched for every row, but only the first value for an item
                    // code is kept in the cache. An existing entry is never replaced.
                    TordeniaItemInfo cachedItem = itemProvider.GetCachedItemInfo(itemCode);

                    if (!itemInfosCache.ContainsKey(itemCode))
                    {
                        itemInfosCache[itemCode] = cachedItem;
                    }

                    documentLine.QualityStatusCode = companyInfo.DefaultReleasedQualityStatusCodeReception;

                    delNoteDocumentInfo.DocumentLines.Add(documentLine);

                    // Each record is updated inside the read loop, right after its line is added,
                    // with open quantity 0 and status Closed. Because the query selects only
                    // status 'O', a record delivered here is not returned by a later call. If
                    // UpdateBO throws, the line has already been added to the document info.
                    var slsOrdr = deliveryStockProvider.GetBO(internalkey);
                    slsOrdr.OpenQuantity = 0;
                    slsOrdr.LineStatus = TordeniaDocumentLineStatus.Closed;
                    deliveryStockProvider.UpdateBO(slsOrdr);

                    recordset.MoveNext();
                }
            }

            // Reuses the sales order list taken on entry, not the lines just added.
            query = SboCommands.OpenNoninventorySalesOrderLines(salesOrderDocEntries, Connection.DbTool);

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    int docEntry = recordset.GetTypedValue<int>("DocEntry");
                    int lineNum = recordset.GetTypedValue<int>("LineNum");
                    string itemCode = recordset.GetTypedValue<string>("ItemCode");
                    string itemName = recordset.GetTypedValue<string>("ItemName");
                    double openQty = recordset.GetTypedValue<double>("OpenQty");
                    double numPerMsr = recordset.GetTypedValue<double>("NumPerMsr");

                    // These lines keep the positive open quantity. Unlike the stock lines above,
                    // they get no warehouse, location, logistic unit or quality status.
                    var documentLine = new DocumentLineInfo
                    {
                        BaseEntry = docEntry,
                        BaseLine = lineNum,
                        BaseType = SboLinkDocumentType.SalesOrder,
                        ItemCode = itemCode,
                        ItemDescription = itemName,
                        Quantity = openQty,
                        QuantityPerUom = numPerMsr,
                    };

                    TordeniaItemInfo cachedItem = itemProvider.GetCachedItemInfo(itemCode);
                    
                    if (!itemInfosCache.ContainsKey(itemCode))
                    {
                        itemInfosCache[itemCode] = cachedItem;
                    }

                    delNoteDocumentInfo.DocumentLines.Add(documentLine);

                    recordset.MoveNext();
                }
            }

            // Returns the instance that was passed in, now holding the added lines.
            return delNoteDocumentInfo;
        }
    }
}
