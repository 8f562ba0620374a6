/*
 * Creates or extends put-away move orders for the logistic units found in a document's inventory
 * detail, all inside one transaction. A first scan of the detail rows checks U_TORDENIA_LOCA. If
 * no row reads "N" and the company provider reports every carrier on one storage location, the
 * method finishes without creating anything. Otherwise each row with a non-zero LUID, optionally
 * limited to one current location, reuses a NothingMoved put-away order for that LUID when
 * checkForExisting is set, or starts a new one. It then gets a new line copied from the row and is
 * saved. AreAllSourceLogisticUnitsEqualAndFilledIn decides whether a reused order can still move
 * its unit in one go.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Diagnostics;
using System.Transactions;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayGenerator
{
    public static class PutAwayGeneratorBase
    {
        /// <summary>
        /// Logger for this static class, used for the debug and info traces and for the missing
        /// move order error.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// When an order is reused, its priority only drops to a smaller number and its due date
        /// only moves earlier. An empty currentLocation means rows from every storage location are
        /// handled.
        /// </summary>
        public static void GenerateMoveOrderForWholeLogisticUnit(TordeniaDbConnection connection, int documentEntry, SboLinkDocumentType documentType, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation, bool mustBeMovedInOneTime)
        {
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(connection);

            // The document type enum is passed as its integer value in text form.
            string query = SboCommands.GetQueryGetInventoryDetail(documentEntry, ((int)documentType).ToString(), false, connection.DbCultureInfo, connection.DbTool);

            // Every query, update and add below shares this scope; leaving it through an exception
            // without Complete rolls the whole batch back.
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(connection);
                TordeniaOseProvider tordeniaOseProvider = new TordeniaOseProvider(connection);

                using (ISboRecordset rs = commandProvider.RunQuery(query))
                {
                    // Stays true only while every row reads U_TORDENIA_LOCA other than "N"; the first
                    // "N" stops the scan and forces order generation.
                    bool onlyLoca = true;
                    // After the scan this holds the location of the last row read, which is the
                    // only location passed to the single-location check; with no rows it stays
                    // null.
                    string storLocCode = null;
                    while (!rs.EoF)
                    {
                        storLocCode = rs.GetTypedValue<string>("StorLocCode");
                        if (rs.GetTypedValue<string>("U_TORDENIA_LOCA") == "N")
                        {
                            onlyLoca = false;
                            break;
                        }
                        rs.MoveNext();
                    }
                    TordeniaOseCompanyProvider tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(connection);
                    string returnMessage;
                    // Early exit: the transaction is completed with no move orders created.
                    if (onlyLoca == true && tordeniaOseCompanyProvider.AreAllLogisticCarriersStoredOnOneStorageLocation(storLocCode, out returnMessage) == true)
                    {
                        transaction.Complete();
                        return;
                    }

                    // Rewinds because the first scan ended at EoF or at the first "N" row.
                    rs.MoveFirst();
                    while (!rs.EoF)
                    {
                        // With currentLocation "A", for example, rows at "B" are skipped but still
                        // passed over by MoveNext.
                        if (string.IsNullOrEmpty(currentLocation) || rs.GetTypedValue<string>("StorLocCode") == currentLocation)
                        {
                            // The warehouse code is used only when a new order is created, as both
                            // its source and its destination warehouse.
                            TordeniaOseWarehouseInfo tordeniaOseWarehouseInfo = tordeniaOseProvider.GetTordeniaWarehouseInfo(rs.GetTypedValue<string>("StorLocCode"));
                            bool logisticUnitContainsOnlyConsistedItem = false;
                            int? LUID = rs.GetTypedValue<int?>("LogUnitIdentKey");
                            // Rows with a null or zero LUID get no move order line.
                            if (LUID != null && LUID != 0)
                            {
                                int moveOrder_docEntry = 0;
                                // When checkForExisting is false the consistency check below is
                                // skipped too, so logisticUnitContainsOnlyConsistedItem stays
                                // false and a new order gets CannotBeMovedInOneTime unless
                                // mustBeMovedInOneTime is set.
                                if ((LUID != null && LUID != 0) && checkForExisting == true)
                                {
                                    s_log.DebugFormat("GeneratePutAwayOrder - Checking for existing move orders of type 'Put Away' that contain the logistic unit identification '{0}'", LUID.Value);
                                    using (ISboRecordset rs_DocEntry = commandProvider.RunQuery(SboCommands.GetMoveOrderDocEntryForLUID(LUID.Value, TordeniaMoveOrderType.PutAway, TordeniaMoveOrderStatus.NothingMoved, connection.DbCultureInfo)))
                                    {
                                        s_log.DebugFormat("GeneratePutAwayOrders - Found {0} move orders of type 'Put Away' for LUID '{1}'.", rs_DocEntry.RecordCount, LUID);
                                        if (rs_DocEntry.RecordCount > 0)
                                        {
                                            // Several matching orders are possible; the indexer
                                            // reads the current row, which is the first one
                                            // returned.
                                            moveOrder_docEntry = Convert.ToInt32(rs_DocEntry["DocEntry"]);
                                            s_log.InfoFormat("GeneratePutAwayOrders - Taking the first found move order '{0}'.", moveOrder_docEntry);
                                        }
                                    }
                                    if (mustBeMovedInOneTime == false)
                                    {
                                        // Skipped under mustBeMovedInOneTime, where the result
                                        // would not be read.
                                        TordeniaLogisticUnitIDProvider physicalAttrProvider = new TordeniaLogisticUnitIDProvider(connection);

                                        logisticUnitContainsOnlyConsistedItem = !physicalAttrProvider.AreThereDifferentItemsOnLogisticUnit(LUID.Value);
                                    }
                                }
                                else
                                {
                                    s_log.Debug("GeneratePutAwayOrders - No search needed for existing move order of type 'Put Away'. So creating a new move order.");
                                }

                                bool newMoveOrder;
                                TordeniaMoveOrder moveOrder;
                                // Zero means no reusable order was found or none was searched for.
                                if (moveOrder_docEntry == 0)
                                {
                                    newMoveOrder = true;
                                    moveOrder = moveOrderProvider.GetNewBO();
                                    moveOrder.MoveOrderType = TordeniaMoveOrderType.PutAway;
                                    moveOrder.Priority = priority;
                                    moveOrder.FromTordeniaWhsCode = tordeniaOseWarehouseInfo.TordeniaWarehouseCode;
                                    moveOrder.ToTordeniaWhsCode = tordeniaOseWarehouseInfo.TordeniaWarehouseCode;

                                    //if mustBeMovedInOneTime setting is on it has a priority over the consistency check

                                    if (mustBeMovedInOneTime)
                                    {
                                        moveOrder.MoveLogUnitIn1Time = TordeniaMoveInOneTime.MustBeMovedInOneTime;
                                    }
                                    else
                                    {
                                        moveOrder.MoveLogUnitIn1Time = logisticUnitContainsOnlyConsistedItem ? TordeniaMoveInOneTime.CanBeInOneTime : TordeniaMoveInOneTime.CannotBeMovedInOneTime;
                                    }

                                    // Without a due date, the new order is due at the current
                                    // local time.
                                    moveOrder.DueDate = dueDate.HasValue ? dueDate.GetValueOrDefault() : DateTime.Now;
                                }
                                else
                                {
                                    newMoveOrder = false;
                                    moveOrder = moveOrderProvider.GetBO(moveOrder_docEntry);
                                    if (moveOrder == null)
                                        throw new FensanixException(FensanixErrors.MoveOrderNotFoundWithDocEntry(s_log, moveOrder_docEntry));

                                    // Merging keeps the earlier due date and the smaller priority
                                    // number: an order at priority 5 drops to 3 for a request of 3
                                    // but stays at 5 for a request of 7.
                                    if (dueDate.HasValue == true && moveOrder.DueDate > dueDate.Value)
                                        moveOrder.DueDate = dueDate.Value;
                                    if (priority < moveOrder.Priority)
                                        moveOrder.Priority = priority;

                                    // The check runs over the lines already on the order, before
                                    // this row's line is added. With neither flag set, the order
                                    // keeps its previous setting.
                                    if (mustBeMovedInOneTime)
                                    {
                                        moveOrder.MoveLogUnitIn1Time = AreAllSourceLogisticUnitsEqualAndFilledIn(moveOrder, TordeniaMoveInOneTime.MustBeMovedInOneTime);
                                    }
                                    else if (logisticUnitContainsOnlyConsistedItem == true)
                                    {
                                        moveOrder.MoveLogUnitIn1Time = AreAllSourceLogisticUnitsEqualAndFilledIn(moveOrder, TordeniaMoveInOneTime.CanBeInOneTime);
                                    }
                                }

                                TordeniaMoveOrderLine moveOrderLine = moveOrderProvider.GetNewAddedLine(moveOrder);
                                // The new line copies the document link, item, quantity, units and
                                // source location straight from the current row, and the LUID
                                // becomes its source logistic unit.
                                moveOrderLine.BaseType = rs.GetTypedValue<string>("TransType");
                                moveOrderLine.BaseEntry = rs.GetTypedValue<int?>("DocEntry");
                                moveOrderLine.BaseLine = rs.GetTypedValue<int?>("DocLineNum");
                                moveOrderLine.ItemTransactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
                                moveOrderLine.ItemCode = rs.GetTypedValue<string>("ItemCode");
                                moveOrderLine.ItemDescription = rs.GetTypedValue<string>("ItemName");
                                moveOrderLine.SourceLogisticUnitIdentKey = LUID;
                                moveOrderLine.Quantity = rs.GetTypedValue<double>("Quantity");
                                moveOrderLine.SourceStorageLocationCode = rs.GetTypedValue<string>("StorLocCode");
                                moveOrderLine.Uom = rs.GetTypedValue<string>("Uom");
                                moveOrderLine.QuantityPerUom = rs.GetTypedValue<double>("QuantityPerUom");
                                moveOrderLine.QuantityUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                                moveOrderLine.Uom2 = rs.GetTypedValue<string>("Uom2");

                                //setting puaway destination lucided based on move in one time setting
                                foreach (TordeniaMoveOrderLine line in moveOrder.Lines)
                                {
                                    // Applies to every line of the order, including lines saved
                                    // earlier, so reusing an order can set or clear their
                                    // destination LUID.
                                    if (moveOrder.MoveLogUnitIn1Time == TordeniaMoveInOneTime.CanBeInOneTime || moveOrder.MoveLogUnitIn1Time == TordeniaMoveInOneTime.MustBeMovedInOneTime)
                                    {
                                        line.DestinationLogisticUnitIdentKey = line.SourceLogisticUnitIdentKey;
                                    }
                                    else
                                    {
                                        line.DestinationLogisticUnitIdentKey = null;
                                    }
                                }

                                s_log.DebugFormat("GeneratePutAwayOrders - Adding move order of type put away for LUID '{0}'.", LUID);
                                // Existing orders are updated in place and new ones are added;
                                // either way the save happens for each row before the next row is
                                // read.
                                if (newMoveOrder == false)
                                {
                                    moveOrderProvider.UpdateBO(moveOrder, false);
                                }
                                else
                                {
                                    moveOrderProvider.AddBO(moveOrder);
                                }
                            }
                        }

                        rs.MoveNext();
                    }
                    // Completed only after every row is handled, so one failing row discards all
                    // orders from this call.
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Returns defaultResult when the order has no lines or one line, or when every later line
        /// has a non-null source LUID equal to the first line's; otherwise it returns
        /// CannotBeMovedInOneTime. For example, keys 7, 7 give the default, while 7, null or null,
        /// null give CannotBeMovedInOneTime.
        /// </summary>
        private static TordeniaMoveInOneTime AreAllSourceLogisticUnitsEqualAndFilledIn(TordeniaMoveOrder moveOrder, TordeniaMoveInOneTime defaultResult)
        {
            int? logisticUnitKey = null;
            for (int i = 0; i < moveOrder.Lines.Count; i++)
            {
                TordeniaMoveOrderLine line = moveOrder.Lines[i];
                if (i == 0)
                {
                    logisticUnitKey = line.SourceLogisticUnitIdentKey;
                }
                else
                {
                    // The non-null test means a null key fails even when the first line's key is
                    // also null.
                    if (line.SourceLogisticUnitIdentKey != null && line.SourceLogisticUnitIdentKey.Equals(logisticUnitKey))
                    {
                        continue;
                    }
                    else
                    {
                        return TordeniaMoveInOneTime.CannotBeMovedInOneTime;
                    }
                }
            }
            return defaultResult;
        }
    }
}
