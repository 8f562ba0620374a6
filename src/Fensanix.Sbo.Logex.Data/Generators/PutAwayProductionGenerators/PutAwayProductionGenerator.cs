/*
 * Turns a production receipt into put-away move orders: one line for each inventory detail row
 * that carries a logistic unit identification, plus at most one carrier line for each logistic
 * unit. Inside one transaction scope it reads the receipt's inventory detail rows. It stops early
 * when every row's location is linked and the company provider's check passes for that location.
 * Otherwise it walks the rows a second time, optionally only those at one location, and either
 * reuses an open put-away order for the same logistic unit or creates a new one.
 * AreAllSourceLogisticUnitsEqualAndFilledIn recomputes the move-in-one-time mode of a reused
 * order. The scope is completed only after all orders are saved, so an exception rolls them all
 * back.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayProductionGenerators
{
    public class PutAwayProductionGenerator : SboProvider, IPutAwayProductionGenerator
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        #region Constructors

        public PutAwayProductionGenerator()
        {
        }

        /// <summary>
        /// Every provider and query in GeneratePutAwayOrdersUsingProductionReceipt is built on this
        /// connection.
        /// </summary>
        public PutAwayProductionGenerator(SboConnection conn)
        {
            Connection = conn;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Checks if all of the lines on this move order are from the same source Logistic Unit identification and that there is one.
        /// </summary>
        /// <param name="moveOrder">Move order to be checked.</param>
        /// <returns>CannotBeMovedInOneTime if condition is not met else CanBeInOneTime.</returns>
        private static TordeniaMoveInOneTime AreAllSourceLogisticUnitsEqualAndFilledIn(TordeniaMoveOrder moveOrder)
        {
            // Holds the first line's source key, which may itself be null; every later line is
            // compared against it.
            int? logisticUnitIdentKey = null;

            for (int i = 0; i < moveOrder.Lines.Count; i++)
            {
                TordeniaMoveOrderLine moveOrderLine = moveOrder.Lines[i];

                // The first line only seeds the reference key, so an order with zero lines or one
                // line is reported as CanBeInOneTime whatever its key is.
                if (i == 0)
                {
                    logisticUnitIdentKey = moveOrderLine.SourceLogisticUnitIdentKey;
                    continue;
                }

                // A later line passes only when it has a key equal to the first line's key. For
                // example, keys 5, 5 pass, while 5, null and null, 5 both fall through to
                // CannotBeMovedInOneTime.
                if (moveOrderLine.SourceLogisticUnitIdentKey.HasValue)
                {
                    if (moveOrderLine.SourceLogisticUnitIdentKey.Equals(logisticUnitIdentKey))
                    {
                        continue;
                    }
                }

                return TordeniaMoveInOneTime.CannotBeMovedInOneTime;
            }

            // Reached only when every line after the first has a key equal to the first line's
            // key.
            return TordeniaMoveInOneTime.CanBeInOneTime;
        }
        #endregion

        /// <summary>
        /// Generate move orders for PutAwayProduction using a Production receipt.
        /// The method will try to search for already existing PutAwayProduction
        /// move orders to add the lines to. If no existing move order is found, 
        /// a new one will be created
        /// </summary>
        /// <param name="productionReceiptDocEntry">The Production receipt doc entry.</param>
        /// <param name="priority">The priority to save on resulting move orders.</param>
        /// <param name="dueDate">The due date of the resulting move order.</param>
        /// <param name="checkForExisting">Check if an existing move order can be reused.</param>
        /// <param name="currentLocation">Current storage location.</param>
        public void GeneratePutAwayOrdersUsingProductionReceipt(int productionReceiptDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
        {
            // This one command provider runs the receipt query and every lookup for existing
            // orders.
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
            // Remembers which logistic units have already received a carrier line during this
            // call, so that a unit spread over several receipt rows gets only one carrier line.
            TordeniaDictionary<int, string> savedLogisticCarrierCodes = new TordeniaDictionary<int, string>();

            // Selects the inventory detail rows of the receipt, using its DocEntry and the
            // inventory-gen-entry object type. Each row supplies the location, item, quantity,
            // unit of measure and logistic unit data used below.
            string query = SboCommands.GetQueryGetInventoryDetail(productionReceiptDocEntry, ((int)BoObjectTypes.oInventoryGenEntry).ToString(), false, Connection.DbCultureInfo, Connection.DbTool);

            // Scope without promotion due to prepared statement not working appropietly with it on HANA
            using (TransactionScope tScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // These providers are created inside the scope, so their work is part of the same
                // transaction.
                TordeniaMoveOrderProvider mop = new TordeniaMoveOrderProvider(Connection);
                TordeniaOseProvider oseProvider = new TordeniaOseProvider(Connection);
                TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

                using (var records = commandProvider.RunQuery(query))
                {
                    // Starts as linked until a row says otherwise; with no rows it stays true and
                    // locCode stays null.
                    bool loacationsAreLinked = true;
                    string locCode = null;

                    while(!records.EoF)
                    {
                        // locCode ends as the location of the last row read, which is the final
                        // row whenever every row is linked.
                        locCode = records.GetTypedValue<string>("StorLocCode");

                        // A single row whose U_TORDENIA_LOCA value is "N" is enough to skip the
                        // early exit.
                        if(records.GetTypedValue<string>("U_TORDENIA_LOCA") == "N")
                        {
                            loacationsAreLinked = false;
                            break;
                        }

                        records.MoveNext();
                    }

                    TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
                    string tordeniaWhsCode;
                    // When every location is linked and the company provider's check returns true
                    // for that location, no put-away orders are created. The scope is still
                    // completed before returning.
                    if(loacationsAreLinked && oseCompanyProvider.AreAllLogisticCarriersStoredOnOneStorageLocation(locCode, out tordeniaWhsCode))
                    {
                        tScope.Complete();
                        return;
                    }

                    // Rewinds the recordset, because the first pass may have read to the end or
                    // stopped partway.
                    records.MoveFirst();

                    while (!records.EoF)
                    {
                        // A null or empty currentLocation processes every row; otherwise, rows at
                        // any other storage location are skipped.
                        if (!string.IsNullOrEmpty(currentLocation) && records.GetTypedValue<string>("StorLocCode") != currentLocation)
                        {
                            records.MoveNext();
                            continue;
                        }

                        // The warehouse info of the row's location supplies the warehouse code for
                        // both ends of a new order.
                        TordeniaOseWarehouseInfo ose = oseProvider.GetTordeniaWarehouseInfo(records.GetTypedValue<string>("StorLocCode"));

                        bool freshlyAdded = false;
                        int? lunitId = records.GetTypedValue<int?>("LogUnitIdentKey");

                        // Rows whose logistic unit identification is null or 0 produce no move
                        // order line at all.
                        if (lunitId != null && lunitId != 0)
                        {
                            int docEntryToUse = 0;
                            bool isMoveOrderMixed = false;
                            TordeniaMoveOrder mo;
                            // Only when checkForExisting is set does the code search for a
                            // put-away order of this unit with nothing moved yet. Without it,
                            // every qualifying row gets its own new order.
                            if (lunitId != null && lunitId != 0 && checkForExisting)
                            {
                                s_log.DebugFormat("GeneratePutAwayProduction - Checking for existing move orders of type 'Put Away Production' that contain the logistic unit identification '{0}'", lunitId.Value);
                                using (ISboRecordset moveOrderRecordset = commandProvider.RunQuery(SboCommands.GetMoveOrderDocEntryForLUID(lunitId.Value, TordeniaMoveOrderType.PutAwayProduction, TordeniaMoveOrderStatus.NothingMoved, Connection.DbCultureInfo)))
                                {
                                    s_log.DebugFormat("GeneratePutAwayProduction - Found {0} move orders of type 'Put Away Production' for LUID '{1}'.", moveOrderRecordset.RecordCount, lunitId);
                                    if (moveOrderRecordset.RecordCount > 0)
                                    {
                                        // When several orders match, only the first returned
                                        // record is used.
                                        docEntryToUse = Convert.ToInt32(moveOrderRecordset["DocEntry"]);
                                        s_log.InfoFormat("GeneratePutAwayProduction- Taking the first found move order '{0}'.", docEntryToUse);
                                    }
                                }

                                TordeniaLogisticUnitIDProvider logisticUnitIdentProvider = new TordeniaLogisticUnitIDProvider(Connection);
                                // isMoveOrderMixed is true when
                                // AreThereDifferentItemsOnLogisticUnit returns false for this
                                // unit; it only matters when an existing order is reused.
                                isMoveOrderMixed = !logisticUnitIdentProvider.AreThereDifferentItemsOnLogisticUnit(lunitId.Value);
                            }
                            else
                            {
                                s_log.Debug("GeneratePutAwayProduction - No search needed for existing move order of type 'Put Away Production'. So creating a new move order.");
                            }

                            // A new order stays within one Tordenia warehouse, so its source and
                            // destination warehouse codes are equal, and its unit must be moved in
                            // one go.
                            if (docEntryToUse == 0)
                            {
                                freshlyAdded = true;
                                mo = mop.GetNewBO();
                                mo.MoveOrderType = TordeniaMoveOrderType.PutAwayProduction;
                                mo.Priority = priority;
                                mo.FromTordeniaWhsCode = ose.TordeniaWarehouseCode;
                                mo.ToTordeniaWhsCode = ose.TordeniaWarehouseCode;
                                mo.MoveLogUnitIn1Time = TordeniaMoveInOneTime.MustBeMovedInOneTime;
                                // A missing due date defaults to the current local time.
                                mo.DueDate = dueDate ?? DateTime.Now;
                            }
                            else
                            {
                                freshlyAdded = false;
                                // When the search returns a DocEntry that the provider cannot
                                // load, the whole run aborts and the scope is rolled back.
                                mo = mop.GetBO(docEntryToUse);
                                if (mo == null)
                                {
                                    throw new FensanixException(FensanixErrors.MoveOrderNotFoundWithDocEntry(s_log, docEntryToUse));
                                }
                                // A reused order keeps the earliest due date and the lowest
                                // priority number. For example, an order at priority 5 becomes 2
                                // on a call with priority 2, but stays at 5 on a call with
                                // priority 7.
                                if (dueDate != null && mo.DueDate > dueDate.Value)
                                {
                                    mo.DueDate = dueDate.Value;
                                }
                                if (priority < mo.Priority)
                                {
                                    mo.Priority = priority;
                                }

                                // The mode is recomputed from the order's existing lines only,
                                // because the new line below has not been added yet.
                                if (isMoveOrderMixed)
                                {
                                    mo.MoveLogUnitIn1Time = AreAllSourceLogisticUnitsEqualAndFilledIn(mo);
                                }
                            }

                            // The main line copies the receipt row's base document reference,
                            // item, quantity and unit of measure data, and takes the unit as its
                            // source.
                            TordeniaMoveOrderLine line = mop.GetNewAddedLine(mo);
                            line.BaseType = records.GetTypedValue<string>("TransType");
                            line.BaseEntry = records.GetTypedValue<int?>("DocEntry");
                            line.BaseLine = records.GetTypedValue<int?>("DocLineNum");
                            line.ItemTransactionalInfoKey = records.GetTypedValue<int?>("ItemTransactionalInfoKey");
                            line.ItemCode = records.GetTypedValue<string>("ItemCode");
                            line.ItemDescription = records.GetTypedValue<string>("ItemName");
                            line.SourceLogisticUnitIdentKey = lunitId;
                            line.Quantity = records.GetTypedValue<double>("Quantity");
                            line.SourceStorageLocationCode = records.GetTypedValue<string>("StorLocCode");

                            line.Uom = records.GetTypedValue<string>("Uom");
                            line.QuantityPerUom = records.GetTypedValue<double>("QuantityPerUom");
                            line.QuantityUom2 = records.GetTypedValue<double?>("QuantityUom2");
                            line.Uom2 = records.GetTypedValue<string>("Uom2");

                            // lunitId to LogisticCarrierCode
                            int logUnitId = records.GetTypedValue<int>("LogUnitIdentKey");
                            // A carrier line is added only for the first row of each unit that
                            // names a carrier code. A row without a code does not stop a later row
                            // of the same unit from adding one.
                            if (!savedLogisticCarrierCodes.ContainsKey(logUnitId) 
                                && !string.IsNullOrEmpty(records.GetTypedValue<string>("LogisticCarrierCode")))
                            {
                                savedLogisticCarrierCodes.Add(logUnitId, records.GetTypedValue<string>("LogisticCarrierCode"));

                                // The carrier is recorded as an item with quantity 1 in its
                                // inventory unit, taken from the cached item info, on the same
                                // base document row as the main line.
                                TordeniaMoveOrderLine line2 = mop.GetNewAddedLine(mo);
                                TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(records.GetTypedValue<string>("LogisticCarrierCode"));
                                line2.BaseType = records.GetTypedValue<string>("TransType");
                                line2.BaseEntry = records.GetTypedValue<int?>("DocEntry");
                                line2.BaseLine = records.GetTypedValue<int?>("DocLineNum");
                                line2.ItemCode = records.GetTypedValue<string>("LogisticCarrierCode");
                                line2.ItemDescription = itemInfo.Description;
                                line2.SourceLogisticUnitIdentKey = lunitId;
                                line2.Quantity = 1;
                                line2.SourceStorageLocationCode = records.GetTypedValue<string>("StorLocCode");

                                line2.Uom = itemInfo.InventoryUom;
                                line2.QuantityPerUom = 1;
                            }

                            // This covers every line of the order, old and new. In CanBeInOneTime
                            // or MustBeMovedInOneTime mode, each line keeps its unit
                            // identification at the destination; in any other mode, the
                            // destination key is cleared.
                            foreach (TordeniaMoveOrderLine moline in mo.Lines)
                            {
                                if (mo.MoveLogUnitIn1Time == TordeniaMoveInOneTime.CanBeInOneTime || mo.MoveLogUnitIn1Time == TordeniaMoveInOneTime.MustBeMovedInOneTime)
                                {
                                    moline.DestinationLogisticUnitIdentKey = moline.SourceLogisticUnitIdentKey;
                                }
                                else
                                {
                                    moline.DestinationLogisticUnitIdentKey = null;
                                }
                            }

                            s_log.DebugFormat("GeneratePutAwayProduction - Adding move order of type put away production for LUID '{0}'.", lunitId);

                            // Orders loaded from the database are updated, and newly created ones
                            // are added.
                            if (!freshlyAdded)
                            {
                                mop.UpdateBO(mo, false, false);
                            }
                            else
                            {
                                mop.AddBO(mo);
                            }
                        }
                        records.MoveNext();
                    }
                    // Reached only after every row has been processed. An exception before this
                    // point leaves the scope uncompleted, so disposing it rolls back every added
                    // or updated order.
                    tScope.Complete();
                }
            }
        }
    }
}
