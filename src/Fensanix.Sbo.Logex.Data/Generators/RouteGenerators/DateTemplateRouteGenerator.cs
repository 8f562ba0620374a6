/*
 * Builds delivery routes from open sales order lines and the pick list proposals ("stops")
 * generated for them, and can add one business partner's orders to an existing route.
 * MakeRouteForDateTemplateAndWarehouse reads the order lines for a template and date and splits
 * them wherever the "Sequence" value changes between rows. It generates proposals for each group,
 * creates a route with one line per proposal, and then writes each route line's keys back onto its
 * proposal. ExtendRouteWithBusinessPartner loads a route, reserves free stock line by line into a
 * stop per ship-to address, appends route lines for new stops and links them the same way. Both
 * methods do all their work inside one transaction scope and call Complete only as their last
 * step. GetTordeniaWarehouseCode resolves a loading dock to its warehouse, and ProgressChanged
 * reports progress to listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.RouteGenerators
{
    /// <summary>
    /// Generates a route for a date and template
    /// </summary>
    public class DateTemplateRouteGenerator : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Occurs when progress changed.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTemplateRouteGenerator"/> class.
        /// </summary>
        public DateTemplateRouteGenerator()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTemplateRouteGenerator"/> class.
        /// </summary>
        /// <param name="conn">
        /// Database connection.
        /// </param>
        public DateTemplateRouteGenerator(TordeniaDbConnection conn)
        {
            // Every provider both methods create is built on this connection, so it must be set
            // before either method is called.
            Connection = conn;
        }

        /// <summary>
        /// Makes a route for a date and template.
        /// </summary>
        /// <param name="date">
        /// The date.
        /// </param>
        /// <param name="templateCode">
        /// The template code.
        /// </param>
        /// <param name="tordeniaWarehouseCode">
        /// The tordenia warehouse code.
        /// </param>
        /// <returns>
        /// The created tordeniaRouteDocEntry.
        /// </returns>
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Data.DataSetExtensions.dll")]
        public int MakeRouteForDateTemplateAndWarehouse(DateTime date, string templateCode, string tordeniaWarehouseCode)
        {
            s_log.DebugFormat("MakeRouteForDateTemplateAndWarehouse-Starting to generate route for date '{0}', template '{1}' and warehouse '{2}'", date, templateCode, tordeniaWarehouseCode);
            // Assigned only after the route has been added, so an exception before that point
            // leaves the method without a value.
            int result;
            // All reads and writes below share this scope, and Complete is called only after every
            // step has succeeded.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaRouteProvider tordeniaRouteProvider = new TordeniaRouteProvider(Connection);
                // This instance is used only for the UpdateRouteLine calls after the route is
                // added; the one created in the loop section generates the proposals.
                TordeniaPickListProposalProviderBase tordeniaPickListProposalProvider = new TordeniaPickListProposalProviderBase(Connection);

                // The template supplies the route description and the standard loading dock, which
                // is used both for generating proposals and as the preferred route dock.
                using (var tordeniaRouteTemplate = new TordeniaRouteTemplateProvider(Connection).GetBO(templateCode))
                {
                    // The order of this list matters: entry i becomes route line i, and the
                    // back-links at the end depend on that index match.
                    Collection<int> tordeniaPickListProposalsDocEntries = new Collection<int>();
                    string loadingDock = tordeniaRouteTemplate.StandardLoadingDock;

                    s_log.Debug("Getting all sales order lines");
                    TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(Connection);
                    string query = SboCommands.GetQueryGetAllSalesOrderLinesForRouteTemplateAndDate(templateCode, date, Connection.DbTool);
                    using (TordeniaSalesOrderLinesWithNotLockedQuantityView salesOrderLines = cmdProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
                    {
                        // -1 means no row has been read yet; if it is still -1 after the loop, the
                        // query returned nothing and the final flush is skipped.
                        int sequence = -1;
                        Collection<DocumentRef> salesOrders = new Collection<DocumentRef>();
                        TordeniaPickListProposalProviderBase tordeniaPickListProposalDataAccess = new TordeniaPickListProposalProviderBase(Connection);
                        while (!salesOrderLines.EoF)
                        {
                            if (sequence == -1)
                            {
                                sequence = salesOrderLines.GetTypedValue<int>("Sequence");
                            }

                            // A change in Sequence closes the current group. Example: rows with
                            // sequences 1, 1, 2 flush the first two rows' orders when the third
                            // row arrives, and the third row's order is flushed after the loop.
                            // Only these mid-loop flushes pass ProgressChanged.
                            if (sequence != salesOrderLines.GetTypedValue<int>("Sequence"))
                            {
                                foreach (int tordeniaPickListProposalDocEntry in tordeniaPickListProposalDataAccess.GeneratePickListProposalsForSalesOrders(salesOrders, tordeniaWarehouseCode, this.ProgressChanged, null, loadingDock))
                                {
                                    tordeniaPickListProposalsDocEntries.Add(tordeniaPickListProposalDocEntry);
                                }
                                // Start a fresh collection so orders from the group just flushed
                                // are not generated again with the next one.
                                salesOrders = new Collection<DocumentRef>();
                            }

                            var curRecord = new DocumentRef(salesOrderLines.ObjectType, salesOrderLines.DocEntry);
                            // An order with several lines is kept only once per group, by
                            // DocumentRef equality, so each order is passed to the generator one
                            // time.
                            if (!salesOrders.Contains(curRecord))
                            {
                                salesOrders.Add(curRecord);
                            }

                            // Remember this row's Sequence so the next row can be compared with
                            // it.
                            sequence = salesOrderLines.GetTypedValue<int>("Sequence");
                            salesOrderLines.MoveNext();
                        }
                        // Flush the last group, which never meets a Sequence change inside the
                        // loop.
                        if (sequence != -1)
                        {
                            foreach (int tordeniaPickListProposalDocEntry in tordeniaPickListProposalDataAccess.GeneratePickListProposalsForSalesOrders(salesOrders, tordeniaWarehouseCode, null, null, loadingDock))
                            {
                                tordeniaPickListProposalsDocEntries.Add(tordeniaPickListProposalDocEntry);
                            }
                        }
                    }

                    using (TordeniaRoute tordeniaRoute = tordeniaRouteProvider.GetNewBO())
                    {
                        s_log.Debug("Get new route");
                        tordeniaRoute.RouteDate = date;
                        tordeniaRoute.TemplateCode = templateCode;
                        tordeniaRoute.Description = tordeniaRouteTemplate.Name;
                        
                        // Fall back to the target warehouse's active loading docks when the
                        // template has no standard dock or its dock belongs to a different
                        // warehouse than tordeniaWarehouseCode.
                        if (string.IsNullOrEmpty(loadingDock) || GetTordeniaWarehouseCode(loadingDock) != tordeniaWarehouseCode)
                        {
                            using (var dockView = new TordeniaOseDockProvider(Connection).GetAllActiveLoadingDocksOfWarehouse(tordeniaWarehouseCode))
                            {
                                // Code is read from the view's current record, so the first active
                                // dock returned is taken; with no active docks the route gets no
                                // dock.
                                tordeniaRoute.LoadingDock = dockView.RecordCount > 0 ? dockView.Code : null;
                            }
                        }
                        else
                        {
                            tordeniaRoute.LoadingDock = loadingDock;
                        }

                        // Route lines are numbered 1, 2, 3… in the same order as the proposal doc
                        // entries.
                        int sequenceNr = 1;
                        foreach (int tordeniaPickListProposalsDocEntry in tordeniaPickListProposalsDocEntries)
                        {
                            s_log.DebugFormat("Add new route line for stop with doc entry '{0}'", tordeniaPickListProposalsDocEntry.ToString());
                            // Only the sequence is set here; the link between line and proposal is
                            // written after AddBO, because the route's DocEntry and the lines'
                            // LineNum are read from the added route.
                            TordeniaRouteLine tordeniaRouteLine = tordeniaRouteProvider.GetNewAddedRouteLine(tordeniaRoute);

                            tordeniaRouteLine.Sequence = sequenceNr++;
                        }

                        s_log.Debug("Add new route");
                        tordeniaRouteProvider.AddBO(tordeniaRoute);

                        result = tordeniaRoute.DocEntry.Value;

                        // Proposal i is linked to Lines[i], which relies on the lines having been
                        // created in the same loop order as the proposal list.
                        for (int i = 0; i < tordeniaPickListProposalsDocEntries.Count; i++)
                        {
                            tordeniaPickListProposalProvider.UpdateRouteLine(tordeniaPickListProposalsDocEntries[i], tordeniaRoute.Lines[i].DocEntry.Value, tordeniaRoute.Lines[i].LineNum.Value, null);
                        }
                    }
                }

                scope.Complete();
            }
            s_log.DebugFormat("MakeRouteForDateTemplateAndWarehouse-Done generate route for date '{0}', template '{1}' and warehouse '{2}'", date, templateCode, tordeniaWarehouseCode);
            return result;
        }

        /// <summary>
        /// Raises ProgressChanged only when there are subscribers; ExtendRouteWithBusinessPartner
        /// calls it before each order line.
        /// </summary>
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            this.ProgressChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Extends the route with business partner.
        /// </summary>
        /// <param name="routeKey">
        /// The route key.
        /// </param>
        /// <param name="cardCode">
        /// The card code.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Is work in progress")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Is work in progress")]
        public bool ExtendRouteWithBusinessPartner(int routeKey, string cardCode)
        {
            s_log.DebugFormat("ExtendRouteWithBusinessPartner-Start extend the route with key '{0}' with the orders of business partner with card code '{1}'", routeKey, cardCode);
            // Stays true unless the query finds no order lines; even then the route is still
            // updated and the scope completed.
            bool result = true;
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaRouteProvider tordeniaRouteProvider = new TordeniaRouteProvider(Connection);
                TordeniaPickListProposalProviderBase tordeniaPickListProposalProviderBase = new TordeniaPickListProposalProviderBase(Connection);
                TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(Connection);

                TordeniaLogisticUnitIDProvider tordeniaLogisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(Connection);
                TordeniaItemAllConnectionsProvider tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                // Starts empty so the per-line item lookup returns null info when no item codes
                // were collected.
                TordeniaDictionary<string, TordeniaItemInfo> itemsInfoDict = new TordeniaDictionary<string, TordeniaItemInfo>();

                using (TordeniaRoute tordeniaRoute = tordeniaRouteProvider.GetBO(routeKey))
                {
                    // Stops here when routeKey does not load a route, before any line is read.
                    Validate.IsNotNull(tordeniaRoute, "Route");
                    // The next stop's sequence is one more than the highest existing one, and
                    // never below 1. Example: existing sequences 1, 2 and 5 give new stops 6, 7
                    // and so on; an empty route starts at 1.
                    int sequenceNr = 1;
                    foreach (var line in tordeniaRoute.Lines)
                    {
                        sequenceNr = Math.Max(sequenceNr, line.Sequence + 1);
                    }

                    // New route lines are appended after this index, and the back-link loop at the
                    // end uses it as its offset.
                    int currentLine = tordeniaRoute.Lines.Count;

                    // The route's dock decides the warehouse stock is reserved from; an unknown
                    // dock yields null here.
                    string tordeniaWarehouseCode = GetTordeniaWarehouseCode(tordeniaRoute.LoadingDock);

                    List<int> tordeniaPickListProposalDocEntries = new List<int>();

                    // Proposal-generator parameters drive the reservation options below; each
                    // GetParameterValue call supplies the default shown when the parameter is
                    // absent.
                    var parameters = new TordeniaPickListProposalProviderBase(Connection).GetParametersProposalGenerator();

                    PickListProposalHelper.AddProposalLineUsingFreeStockData addProposalLineUsingFreeStockData = new PickListProposalHelper.AddProposalLineUsingFreeStockData();
                    addProposalLineUsingFreeStockData.Parameters = parameters;
                    addProposalLineUsingFreeStockData.CalculateStockStatus = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-CSST", true);
                    addProposalLineUsingFreeStockData.AddEmptyRows = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-ER", false);
                    addProposalLineUsingFreeStockData.AddEmptyRowsWhenQtyIsZero = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-ERZ", false);

                    string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-ORDB", "FEFO_PickLocation");
                    // The same orderBy text is converted twice, once for batch ordering and once
                    // for serial-number ordering, each with its own fallback value.
                    addProposalLineUsingFreeStockData.OrderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(orderBy, FreeStockOrderBy.FEFO_PickLocation);
                    addProposalLineUsingFreeStockData.OrderByCustomCode = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-OBCC", "");
                    addProposalLineUsingFreeStockData.SerialNumberOrderBy = TordeniaFreeStockSerialNumberOrderByConvertor.GetFreeStockOrderByParam(orderBy, FreeStockSerialNumberOrderBy.Default);

                    s_log.Debug("Getting all open sales order lines");
                    // One instance is passed to every reservation call in the loop below, through
                    // the copy built from it.
                    PickListProposalHelper.UsedFreeStock usedFreeStock = new PickListProposalHelper.UsedFreeStock();
                    string query = SboCommands.GetQueryGetAllSalesOrderLinesForBusinessPartnerAndDate(cardCode, tordeniaRoute.RouteDate, Connection.DbTool);
                    using (TordeniaSalesOrderLinesWithNotLockedQuantityView salesOrderLines = cmdProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
                    {
                        if (salesOrderLines.RecordCount > 0)
                        {
                            double currProgress = 0;
                            double progressPart;

                            if (salesOrderLines.RecordCount > 0)
                            {
                                // Each line adds an equal share of 100. Example: 4 lines give 25,
                                // so progress 0, 25, 50 and 75 is reported before the lines in
                                // turn.
                                progressPart = 100.0 / salesOrderLines.RecordCount;
                            }
                            else
                            {
                                progressPart = 50;
                            }

                            Collection<string> itemCodes = new Collection<string>();
                            // First pass: collect each distinct item code so item info can be
                            // fetched in a single call.
                            while (!salesOrderLines.EoF)
                            {
                                string itemCode = salesOrderLines.ItemCode;
                                if (!itemCodes.Contains(itemCode))
                                {
                                    itemCodes.Add(itemCode);
                                }

                                salesOrderLines.MoveNext();
                            }

                            if (itemCodes.Count > 0)
                            {
                                itemsInfoDict = tordeniaItemAllConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);
                            }

                            // Rewind for the second pass, which does the reservations.
                            salesOrderLines.MoveFirst();
                            // Holds the current stop; it is disposed when the address changes and
                            // in the finally block.
                            TordeniaPickListProposal tordeniaPickListProposal = null;

                            PickListProposalHelper.UsedFreeStock usedFreestockForProposalLine = new PickListProposalHelper.UsedFreeStock(usedFreeStock);
                            try
                            {
                                bool addNewStop = false;
                                while (!salesOrderLines.EoF)
                                {
                                    var args = new ProgressChangedEventArgs((int)currProgress, null);
                                    this.OnProgressChanged(args);

                                    // A stop is looked up or created only when the ship-to address
                                    // differs from the previous row's, so consecutive lines for
                                    // one address reuse the same stop object.
                                    if (tordeniaPickListProposal == null || tordeniaPickListProposal.ShipToAddress != salesOrderLines.ShipToAddress)
                                    {
                                        // Release the previous stop before it is replaced.
                                        tordeniaPickListProposal?.Dispose();
                                        s_log.Debug("Check if stop already exists for ");
                                        // The lookup is by route, customer and ship-to code, while
                                        // the change test above compares the ship-to address text.
                                        int? docEntry = tordeniaPickListProposalProviderBase.GetPickListProposalOfRouteForCustomerOnAddress(routeKey, salesOrderLines.CardCode, salesOrderLines.ShipToCode);
                                        if (docEntry.HasValue)
                                        {
                                            s_log.Debug("Get existing stop");
                                            tordeniaPickListProposal = tordeniaPickListProposalProviderBase.GetBO(docEntry.Value);
                                        }
                                        else
                                        {
                                            s_log.Debug("Get new stop");
                                            // Makes the first line of a new stop go through AddBO;
                                            // the flag is cleared there, so later lines of the
                                            // same stop go through UpdateBO.
                                            addNewStop = true;
                                            tordeniaPickListProposal = tordeniaPickListProposalProviderBase.GetNewBO();
                                            tordeniaPickListProposal.CardCode = salesOrderLines.CardCode;
                                            tordeniaPickListProposal.CardName = salesOrderLines.CardName;
                                            tordeniaPickListProposal.ShipToCode = salesOrderLines.ShipToCode;
                                            tordeniaPickListProposal.ShipToAddress = salesOrderLines.ShipToAddress;
                                            // A new stop takes the route's loading dock as its
                                            // destination and the route date as its due date.
                                            tordeniaPickListProposal.DestinationStorageLocation = tordeniaRoute.LoadingDock;
                                            tordeniaPickListProposal.PickListType = salesOrderLines.PickListTypeOnBusinessPartner;
                                            tordeniaPickListProposal.DueDate = tordeniaRoute.RouteDate;
                                        }
                                    }

                                    s_log.Debug("Make reservations for current stop");
                                    PickListProposalHelper pickListProposalHelper = new PickListProposalHelper(Connection);
                                    int? tordeniaLUID = null;
                                    // A logistic unit is resolved only when the line names a
                                    // supplier pallet number; otherwise null is passed.
                                    if (!string.IsNullOrEmpty(salesOrderLines.SupplierPalletNumber))
                                    {
                                        tordeniaLUID = tordeniaLogisticUnitIDProvider.GetLUIDBySupplierPalletNumber(salesOrderLines.SupplierPalletNumber, salesOrderLines.ItemCode, salesOrderLines.BatchNumber);
                                    }

                                    // Recomputed for each line because the allowed quality
                                    // statuses depend on whether it is a production order, its
                                    // shipping quality option and the sample-order flag.
                                    addProposalLineUsingFreeStockData.QualityStatusesThatCanBeShipped = pickListProposalHelper.GetQualityStatusesThatCanBeShipped(salesOrderLines.ObjectType == SboObjectTypes.ProductionOrder, salesOrderLines.ShippingQualityOption, true, salesOrderLines.IsSampleOrder);
                                    double remaingQtyInProposalLine;
                                    // Reserves free stock in the route's warehouse for the line's
                                    // not-locked quantity, adding proposal lines to the current
                                    // stop with the reservation options set above.
                                    pickListProposalHelper.AddProposalLineUsingFreeStock(
                                        addProposalLineUsingFreeStockData,
                                        tordeniaWarehouseCode,
                                        tordeniaPickListProposal,
                                        salesOrderLines.ObjectType,
                                        salesOrderLines.DocEntry,
                                        salesOrderLines.DocNum,
                                        salesOrderLines.DocDueDate,
                                        salesOrderLines.LineNum,
                                        salesOrderLines.ItemCode,
                                        salesOrderLines.Description,
                                        salesOrderLines.NotLockedQuantity,
                                        salesOrderLines.BatchNumber,
                                        tordeniaLUID,
                                        salesOrderLines.Uom,
                                        salesOrderLines.QuantityPerUom,
                                        salesOrderLines.AllowMultipleBatches,
                                        salesOrderLines.PartialSupplyOnLine,
                                        usedFreestockForProposalLine,
                                        itemsInfoDict.ContainsKey(salesOrderLines.ItemCode) ? itemsInfoDict[salesOrderLines.ItemCode] : null,
                                        salesOrderLines.ShipToCountryCode,
                                        salesOrderLines.ShelfLifeOverride,
                                        out remaingQtyInProposalLine);

                                    if (addNewStop)
                                    {
                                        s_log.Debug("Add new stop");
                                        // The stop must be added before its DocEntry is read; the
                                        // appended route line and the recorded doc entry stay in
                                        // the same order for the back-link loop.
                                        tordeniaPickListProposalProviderBase.AddBO(tordeniaPickListProposal);
                                        tordeniaPickListProposalDocEntries.Add(tordeniaPickListProposal.DocEntry.Value);
                                        addNewStop = false;
                                        TordeniaRouteLine newLine = tordeniaRouteProvider.GetNewAddedRouteLine(tordeniaRoute);
                                        newLine.Sequence = sequenceNr++;
                                    }
                                    else
                                    {
                                        s_log.Debug("Updating stop");
                                        // Existing stops, and new stops after their first line,
                                        // are saved in place.
                                        tordeniaPickListProposalProviderBase.UpdateBO(tordeniaPickListProposal, false, false);
                                    }

                                    salesOrderLines.MoveNext();
                                    currProgress += progressPart;
                                }
                            }
                            finally
                            {
                                // Disposes the last stop even when a reservation or save throws.
                                tordeniaPickListProposal?.Dispose();
                            }
                        }
                        else
                        {
                            s_log.DebugFormat("ExtendRouteWithBusinessPartner - Done extend the route with key '{0}' with the orders of business partner with card code '{1}'. No orderlines wher found to add.", routeKey, cardCode);
                            result = false;
                        }
                    }

                    s_log.Debug("Update route");
                    // The route is saved first so the appended lines have keys for the back-links.
                    tordeniaRouteProvider.UpdateBO(tordeniaRoute, false, false);
                    for (int i = 0; i < tordeniaPickListProposalDocEntries.Count; i++)
                    {
                        // The i-th new stop is linked to the line at currentLine + i. Example: a
                        // route with 3 lines that gains 2 stops links them to line indexes 3 and
                        // 4.
                        tordeniaPickListProposalProviderBase.UpdateRouteLine(tordeniaPickListProposalDocEntries[i], tordeniaRoute.Lines[currentLine + i].DocEntry.Value, tordeniaRoute.Lines[currentLine + i].LineNum.Value, null);
                    }
                }

                scope.Complete();
            }
            s_log.DebugFormat("ExtendRouteWithBusinessPartner - Done extend the route with key '{0}' with the orders of business partner with card code '{1}'", routeKey, cardCode);
            return result;
        }

        /// <summary>
        /// Returns null when the dock code has no warehouse info.
        /// </summary>
        private string GetTordeniaWarehouseCode(string dockCode)
        {
            TordeniaOseProvider tordeniaOseProvider = new TordeniaOseProvider(Connection);
            var loadingDockBO = tordeniaOseProvider.GetTordeniaWarehouseInfo(dockCode);
            return loadingDockBO?.TordeniaWarehouseCode;
        }

        /// <summary>
        /// This class contains all the grouping names used in this class.
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// General
            /// </summary>
            public const string General = "General";
        }
    }
}
