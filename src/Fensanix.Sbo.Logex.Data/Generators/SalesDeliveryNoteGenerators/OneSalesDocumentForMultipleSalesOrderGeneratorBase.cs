/*
 * Base class for sales delivery note generators that put several sales orders on one delivery
 * note. AddSalesDeliveryNote picks one source: a route, then a wave, then explicit pick list
 * entries. Every path ends in the abstract AddSalesDeliveryNoteFromPickList, which subclasses
 * implement and which appends document keys to one shared list. The route and wave paths open a
 * transaction scope, enlist the connection in it and complete it only if no exception escapes.
 * Further helpers test a view for one value per grouping column, build a grouping key from those
 * columns, and limit a line's deliverable quantity by the quantities of its sales components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators
{
    /// <summary>
    /// This class is a child class for those companies who need 1 delivery note for more sales orders.
    /// </summary>
    public abstract partial class OneSalesDocumentForMultipleSalesOrderGeneratorBase : SboProvider, ISalesDeliveryNoteGenerator
    {
        /// <summary>
        /// One logger shared by all instances and subclasses, named after the declaring type found
        /// by reflection.
        /// </summary>
        protected static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Codes of the generator's extension parameters (registered by the DB version updater).
        public const string ExtParamGroupOn1Delivery = "SDG-G1D";
        public const string ExtParamCopyTextLines = "SDG-CTL";
        public const string ExtParamFillPackingInfo = "SDG-FPI";
        public const string ExtParamGroupingFilterColumns = "SDG-GFC";
        public const string ExtParamJoinClauseForAdditionalInfo = "SDG-JC";
        public const string ExtParamGroupingFilterOrderBy = "SDG-GFOB";
        public const string ExtParamJoinGroupFilterAdditionOnHeaderLevel = "SDG-GFHL";

        /// <summary>
        /// When true, the wave path calls AddSalesDeliveryNoteFromPickList once per pick list entry
        /// and logs which entry failed; when false, it passes all of the wave's entries in one
        /// call.
        /// </summary>
        protected abstract bool AddSalesDeliveryNoteFromWave_OneByOneWithErrorLog { get; }

        /// <summary>
        /// Sets no Connection here; the route and wave paths call Connection.EnlistTransaction, so
        /// a connection must be assigned before they run.
        /// </summary>
        public OneSalesDocumentForMultipleSalesOrderGeneratorBase() { }

        public OneSalesDocumentForMultipleSalesOrderGeneratorBase(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #region ISalesDeliveryNoteGenerator

        /// <summary>
        /// Creates Sales Delivery Note objects
        /// </summary>
        /// <returns></returns>
        public virtual DocumentRef[] AddSalesDeliveryNote(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            int? routeEntry, int? waveKey, Collection<int> pickListEntries, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, bool throwException, ref List<Exception> listOfErrors)
        {
            // Every path appends to this one list, so the caller gets the keys of all documents
            // created in the call.
            List<DocumentRef> salesDeliveryDocRefs = new List<DocumentRef>();

            // Route wins over wave, and wave wins over pick lists; if all three are null or empty,
            // nothing runs and an empty array comes back.
            if (routeEntry != null)
                AddSalesDeliveryNoteFromRoute(parameters, routeEntry.Value, reasonInfo, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
            else if (waveKey != null)
                AddSalesDeliveryNoteFromWave(parameters, waveKey.Value, reasonInfo, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
            else if (pickListEntries != null && pickListEntries.Count > 0)
                AddSalesDeliveryNoteFromPickList(parameters, pickListEntries, reasonInfo, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);

            return salesDeliveryDocRefs.ToArray();
        }

        /// <summary>
        /// Creates the delivery notes for bulk shipped items. Only the generators that deliver
        /// sales orders in bulk do this; the others refuse it.
        /// </summary>
        public virtual DocumentRef[] AddSalesDeliveryNoteForBulkShipping(TordeniaDictionary<string, TordeniaParameterValue> parameters, int? docEntry, List<BulkShipItemInfo> bulkShipItemInfos, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate)
        {
            // Always throws, so a caller that uses this generator for bulk shipping fails at once.
            throw new NotSupportedException(string.Format("{0} does not deliver bulk shipped items.", GetType().Name));
        }

        /// <summary>
        /// Creates the delivery notes for the given pick lists, adding their keys to
        /// salesDeliveryDocRefs.
        /// </summary>
        protected abstract void AddSalesDeliveryNoteFromPickList(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            Collection<int> pickListEntries, ReasonInfo reasonInfo, List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, bool throwException, ref List<Exception> listOfErrors);

        /// <summary>
        /// Either sends a route's pick lists to AddSalesDeliveryNoteFromPickList, or moves a
        /// released proof-of-delivery route to PODPending and queues a notification instead, all in
        /// one transaction.
        /// </summary>
        protected virtual void AddSalesDeliveryNoteFromRoute(TordeniaDictionary<string, TordeniaParameterValue> parameters,
             int routeEntry, ReasonInfo reasonInfo, List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, bool throwException, ref List<Exception> listOfErrors)
        {
            bool isRouteClosed = false;

            // Complete is called only at the end of this block, so an exception anywhere below
            // leaves the scope incomplete and the route update and queue entry are not committed
            // with it.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Enlisting makes the route read and update, the pick list lookup and the later
                // inserts run in the ambient transaction.
                Connection.EnlistTransaction(Transaction.Current);
                // Update Route status if it is possible (enable the deletion from ROCL queue)
                var routeProvider = new TordeniaRouteProvider(Connection);

                // If the route is not found, nothing is updated and isRouteClosed stays false, so
                // the route's pick lists are still processed.
                using (var route = routeProvider.GetBO(routeEntry, true))
                {
                    if (route != null)
                    {
                        // Collects whether any field changed, so UpdateBO runs once for the reason
                        // and status changes together, and not at all when nothing changed.
                        bool forceUpdate = false;
                        //save the reason info
                        if (reasonInfo != null)
                        {
                            if (!String.IsNullOrEmpty(reasonInfo.ReasonCode))
                            {
                                route.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;
                                forceUpdate = true; ;
                            }

                            if (!String.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                            {
                                route.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;
                                forceUpdate = true; ;
                            }
                        }

                        // An in-progress proof-of-delivery route is not turned into delivery notes
                        // here. It moves to PODPending and a print request is queued
                        // instead.
                        if (route.RouteStatus == TordeniaRouteStatus.Released && route.IsPOD)
                        {
                            route.RouteStatus = TordeniaRouteStatus.PODPending;
                            isRouteClosed = true;
                            forceUpdate = true;
                        }

                        if (forceUpdate)
                            routeProvider.UpdateBO(route, true, false);
                    }
                }

                // A route moved to PODPending above takes the else branch, and no delivery notes
                // are created for it in this call.
                if (!isRouteClosed)
                {
                    // Pick list has to be determined in transaction!
                    var pickListEntries = new Collection<int>(routeProvider.GetPickListEntriesForRoute(routeEntry));
                    try
                    {
                        // The reason info is not passed on here; on this path it is only stored on
                        // the route above.
                        AddSalesDeliveryNoteFromPickList(parameters, pickListEntries, null, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
                    }
                    catch (Exception ex)
                    {
                        // The log names only the first pick list entry, or 0 when the route has
                        // none; throw rethrows the original exception and skips Complete.
                        s_log.Error(string.Format("AddSalesDeliveryNoteFromRoute( PLHE {0}, ... ) failed", pickListEntries.Count > 0 ? pickListEntries[0] : 0), ex);
                        throw;
                    }
                }
                else
                {
                    // For a POD route, the caller gets the route's own key with object code
                    // "TORDENIA_RTHE" in place of delivery note keys.
                    var routeDocRef = new DocumentRef("TORDENIA_RTHE", routeEntry);
                    salesDeliveryDocRefs.Add(routeDocRef);
                    var notificationQueueProvider = new TordeniaNotificationQueueProvider(Connection);
                    // The "POD_RTHE" entry is keyed by the route entry and is written through the
                    // same connection, inside the same transaction as the status change.
                    notificationQueueProvider.Enqueue(
                        TordeniaNotificationQueueAction.Add,
                        "POD_RTHE",
                        routeDocRef.DocEntry.ToString(),
                        TordeniaNotificationQueueSource.BusinessObjectProvider,
                        "");
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Creates the delivery notes for every pick list of a wave in one transaction, either in
        /// one batch or one pick list at a time, as
        /// AddSalesDeliveryNoteFromWave_OneByOneWithErrorLog decides.
        /// </summary>
        protected virtual void AddSalesDeliveryNoteFromWave(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            int waveKey, ReasonInfo reasonInfo, List<DocumentRef> salesDeliveryDocRefs, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, bool throwException, ref List<Exception> listOfErrors)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);
                var pickListProvider = new TordeniaPickListProvider(Connection);
                // The wave's pick list entries are read after enlisting, so they come from the
                // same transaction the delivery notes are created in.
                var pickListEntriesCollection = pickListProvider.GetPickListEntriesForWave(waveKey);

                if (!this.AddSalesDeliveryNoteFromWave_OneByOneWithErrorLog)
                {
                    AddSalesDeliveryNoteFromPickList(parameters, pickListEntriesCollection, reasonInfo, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
                }
                else
                {
                    foreach (int pickListEntry in pickListEntriesCollection)
                    {
                        var onePickListEntriesCollection = new Collection<int>();
                        onePickListEntriesCollection.Add(pickListEntry);
                        try
                        {
                            // Each call gets a one-element collection; a failure is logged with
                            // its entry and rethrown, which stops the loop and leaves the scope
                            // incomplete, so the earlier pick lists in this wave are not committed
                            // either.
                            AddSalesDeliveryNoteFromPickList(parameters, onePickListEntriesCollection, reasonInfo, salesDeliveryDocRefs, deliveryHeaderData, returnDate, throwException, ref listOfErrors);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(string.Format("AddSalesDeliveryNoteFromPickList( PLHE {0}, ... ) failed", pickListEntry), ex);
                            throw;
                        }
                    }
                }

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Returns true when each non-empty column holds one value across all rows of the view; a
        /// null or empty column list, or one with only empty names, also gives true.
        /// </summary>
        protected virtual bool HaveAllFieldsTheSameValueInTheColumns(TordeniaGetAddSalesDeliveryNoteView view, IList<string> columns)
        {
            if (columns != null && columns.Count > 0)
            {
                foreach (var column in columns)
                {
                    if (!string.IsNullOrEmpty(column))
                    {
                        // Grouping entries may be SQL column expressions, so each one is first
                        // reduced to the view's column name before the rows are scanned.
                        if (!this.HaveAllFieldsTheSameValueInTheColumn(view, this.GetActualColumnNameForGrouping(column)))
                            return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Builds a grouping key from the current row only: each column's value followed by "|".
        /// With columns T0.CardCode and T1.ShipToCode holding C001 and Main, the key is
        /// "C001|Main|". A null or empty list gives null, not an empty string.
        /// </summary>
        protected string GetGroupingFilterValue(TordeniaGetAddSalesDeliveryNoteView view, IList<string> columns)
        {
            if (columns != null && columns.Count > 0)
            {
                var filterParts = new StringBuilder();
                foreach (var column in columns)
                {
                    var actualColumn = this.GetActualColumnNameForGrouping(column);
                    if (!string.IsNullOrEmpty(actualColumn))
                    {
                        filterParts.Append(Convert.ToString(view[actualColumn.Trim()]));
                        filterParts.Append("|");
                    }
                }                

                return filterParts.ToString();
            }
            else
                return null;
        }

        /// <summary>
        /// Reduces a select-list expression to a bare column name. T0."CardCode" AS "Cust" loses
        /// its quotes, becoming T0.CardCode AS Cust, then keeps what follows AS, giving Cust;
        /// T1.ShipToCode keeps what follows the first dot, giving ShipToCode. A null or empty input
        /// gives null.
        /// </summary>
        protected string GetActualColumnNameForGrouping(string column)
        {
            string actualColumn = null;
            if (!string.IsNullOrEmpty(column))
            {
                actualColumn = column.Replace("\"", "");

                // The match needs a space on both sides of AS, in any case, so a column name
                // merely containing "as" is not split.
                int asIndex = actualColumn.IndexOf(" AS ", StringComparison.OrdinalIgnoreCase);
                if (asIndex >= 0)
                {
                    // 4 is the length of " AS ".
                    actualColumn = actualColumn.Substring(asIndex + 4).Trim();
                }

                int dotIndex = actualColumn.IndexOf(".", StringComparison.Ordinal);
                if (dotIndex >= 0)
                    actualColumn = actualColumn.Substring(dotIndex + 1).Trim();
            }
            return actualColumn;
        }

        /// <summary>
        /// Reads from the view's current position to the end; the first row read becomes the
        /// reference value, and i only marks that it has been taken. An empty view gives true.
        /// </summary>
        protected virtual bool HaveAllFieldsTheSameValueInTheColumn(TordeniaGetAddSalesDeliveryNoteView view, string columnName)
        {
            string columnValue = null;
            int i = 0;

            while (!view.EoF)
            {
                // Values are compared as strings, so a null field and an empty string count as the
                // same value.
                var actualValue = Convert.ToString(view[columnName.Trim()]);
                if (i == 0)
                {
                    columnValue = actualValue;
                    ++i;
                }
                else
                {
                    // On a mismatch the method returns at once, and the view's cursor stays on the
                    // differing row rather than going back to the first.
                    if (!string.Equals(columnValue, actualValue))
                        return false;
                }

                view.MoveNext();
            }

            // Rewinding here lets the next column check, or the caller, scan the view again from
            // the first row.
            view.MoveFirst();

            return true;
        }

        /// <summary>
        /// Calculate the correct sales item quantity which can be delivered (for delivery note base document)
        /// </summary>
        /// <param name="keyQuantityPairs">Current batch sales item document sales component line references</param>
        /// <param name="itemInfosCache">Item information cache</param>
        /// <param name="baseEntry">Base sales order header entry</param>
        /// <param name="baseLine">Base sales order line num</param>
        /// <param name="baseType">Base sales order object type (ONLY SALES ORDER WORKS WITH THIS QUERY!)</param>
        /// <param name="itemCode">Currently processed item code</param>
        /// <returns>Quantity value if the query returns any data. Otherwise "double.MaxValue".</returns>
        protected double GetCorrectSalesItemQuantity(TordeniaDictionary<string, double> keyQuantityPairs, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, int baseEntry, int baseLine, string baseType, string itemCode)
        {
            // double.MaxValue means no limit: it is returned when the base reference is negative
            // or when no component rows other than the base line come back.
            var result = double.MaxValue;

            if (baseEntry >= 0 && baseLine >= 0)
            {
                double minimumOpenQuantity = double.MaxValue;
                double currentOpenQuantity = 0;
                double currentBaseQuantity = 0;

                // The rows include the base line itself, matched below by entry, line number and
                // object type, as well as the other component lines it is compared against.
                string query = SboCommands.GetQueryGetSalesComponentsQuantity(baseEntry, baseType, baseLine, Connection.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    while (!rs.EoF)
                    {
                        double componentOpenQuantity = rs.GetTypedValue<double>("OpenQty");
                        double componentQuantity = rs.GetTypedValue<double>("ComponentQuantity");
                        double componentTotalOrderQuantity = rs.GetTypedValue<double>("Quantity");
                        // Ordered quantity minus open quantity, the amount already delivered for
                        // this component line.
                        double componentDocumentQuantity = componentTotalOrderQuantity - componentOpenQuantity;
                        int docEntry = rs.GetTypedValue<int>("DocEntry");
                        int componentLineNum = rs.GetTypedValue<int>("ComponentLineNum");
                        string objType = rs.GetTypedValue<string>("ObjType");

                        // The key has the form entry/line/objType, the same form as the keys of
                        // keyQuantityPairs, which hold the quantities of the current batch.
                        string key = string.Format("{0}/{1}/{2}", docEntry, componentLineNum, objType);
                        if (keyQuantityPairs.ContainsKey(key))
                        {
                            // Adds the batch quantity scaled by this component's quantity over the
                            // base line's component quantity. currentBaseQuantity is set only when
                            // the base row is read, and is still 0 for any row read before it.
                            componentDocumentQuantity += keyQuantityPairs[key] * (componentQuantity / currentBaseQuantity);
                        }

                        if (baseEntry == docEntry && baseLine == componentLineNum && baseType == objType)
                        {
                            // Keeps the base line's delivered quantity and its component quantity,
                            // used for scaling every later row.
                            currentOpenQuantity = componentTotalOrderQuantity - componentOpenQuantity;
                            currentBaseQuantity = componentQuantity;
                        }
                        else
                        {
                            // Converts the component's delivered quantity to base line units and
                            // keeps the smallest. Example: base component quantity 1; a component
                            // with ComponentQuantity 2, Quantity 10, OpenQty 4 has delivered 6,
                            // plus batch 2 × (2/1) = 10, which gives 10 × 1 / 2 = 5.
                            minimumOpenQuantity = Math.Min(componentDocumentQuantity * currentBaseQuantity / componentQuantity, minimumOpenQuantity);
                        }

                        rs.MoveNext();
                    }

                    if (minimumOpenQuantity != double.MaxValue)
                    {
                        // Continuing the example, with 2 already delivered on the base line the
                        // result is 5 − 2 = 3, rounded to the item's UoM decimals; itemInfosCache
                        // must hold itemCode once any component row has been found.
                        result = FormattingHelper.RoundSAPDecimal(minimumOpenQuantity - currentOpenQuantity, itemInfosCache[itemCode].UomDecimals);
                    }
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Links one delivery line, in both the Tordenia and SBO numbering, to the pick list and move
        /// line it came from, plus the base document line.
        /// </summary>
        protected class LinkDeliveryPickList
        {
            public int PickListDocEntry { get; set; }

            public int? PickListLineNum { get; set; }

            public int? MoveDocEntry { get; set; }

            public int? MoveLineNum { get; set; }

            public int? TordeniaDeliveryLineNum { get; set; }

            public int? SboDeliveryLineNum { get; set; }

            public int DLPLKey { get; set; }

            public DocumentLineRef BaseLineRef { get; set; }

            /// <summary>
            /// Assigns every argument unchanged to the property of the same name; the nullable line
            /// numbers may stay null.
            /// </summary>
            public LinkDeliveryPickList(int pickListDocEntry, int? pickListLineNum, int? moveDocEntry, int? moveLineNum,
                int? tordeniaDeliveryLineNum, int? sboDeliveryLineNum, int dlplKey, DocumentLineRef baseLineRef)
            {
                this.PickListDocEntry = pickListDocEntry;
                this.PickListLineNum = pickListLineNum;
                this.MoveDocEntry = moveDocEntry;
                this.MoveLineNum = moveLineNum;
                this.TordeniaDeliveryLineNum = tordeniaDeliveryLineNum;
                this.SboDeliveryLineNum = sboDeliveryLineNum;
                this.DLPLKey = dlplKey;
                this.BaseLineRef = baseLineRef;
            }
        }

        /// <summary>
        /// Grouping names kept as string constants; General is the only one defined here.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
        }
    }
}
