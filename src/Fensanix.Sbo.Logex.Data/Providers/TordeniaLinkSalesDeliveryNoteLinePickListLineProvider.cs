/*
 * Stores links between pick list lines and sales delivery, shipping or stock transfer lines, and
 * keeps pick list consumption in step with them. Adding or updating a link that already names a
 * delivery line first has a TordeniaPickListProvider consume the pick list line on the same
 * connection. The public Update…Link methods all go through UpdateLink, which runs a per-line
 * sequence of check, update and recheck on HANA and one batched statement on other servers; any
 * line that cannot be linked is reported as already shipped. LoadAllNonInventoryItems creates
 * links for the non-inventory pick list lines returned by its query, inside one transaction scope.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Transactions;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Data provider for TordeniaLinkSalesDeliveryNoteLinePickListLine records; each record ties a
    /// pick list line and a quantity to a sales delivery document line once one is set.
    /// </summary>
    public class TordeniaLinkSalesDeliveryNoteLinePickListLineProvider : TordeniaDataInternalKeyProvider<TordeniaLinkSalesDeliveryNoteLinePickListLine>
    {
        public TordeniaLinkSalesDeliveryNoteLinePickListLineProvider() : base()
        {
        }

        /// <summary>
        /// Sets the connection after base construction, so this provider and the pick list
        /// providers it creates all use the caller's connection.
        /// </summary>
        public TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(TordeniaDbConnection conn)
        {
            base.Connection = conn;
        }


        /// <summary>
        /// Loads a link by a key given as text, through the string overload of GetBO.
        /// </summary>
        public TordeniaLinkSalesDeliveryNoteLinePickListLine GetBOWithString(string key)
        {
            return base.GetBO(key);
        }

        // Ensures that the pick list line is linked to its corresponding sales document line
        public override string AddBO(TordeniaLinkSalesDeliveryNoteLinePickListLine bo)
        {
            // if the tordenia link sales delivery note line pick list line is linked to a document line
            // we have to make sure that the quantity of this line is filled and link the line
            if (bo.SalesDeliveryNoteLineDocEntry.HasValue)
            {
                // Consumption is written before the link itself is inserted; if consumption
                // throws, the link is not added.
                TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(base.Connection);
                pickListProvider.ConsumePickListLineByLinkSalesDeliveryNoteLinePickListLine(bo);
            }
            return base.AddBO(bo);
        }

        // Ensures that the pick list line is linked to its corresponding sales document line
        public override void UpdateBO(TordeniaLinkSalesDeliveryNoteLinePickListLine bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // if the tordenia link sales delivery note line pick list line is linked to a document line
            // we have to make sure that the quantity of this line is filled and link the line
            if (bo.SalesDeliveryNoteLineDocEntry.HasValue)
            {
                // Same step as in AddBO; it runs on every update while a delivery line is set, not
                // only when the link first receives one.
                TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(base.Connection);
                pickListProvider.ConsumePickListLineByLinkSalesDeliveryNoteLinePickListLine(bo);
            }
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
        }

        public TordeniaLinkSalesDeliveryNoteLinePickListLine GetBOByPickList(int pickListDocEntry, int? pickListLineNum, int moveDocEntry, int moveLineNum)
        {
            // Default form: the lookup is not restricted to undelivered links.
            return GetBOByPickList(pickListDocEntry, pickListLineNum, moveDocEntry, moveLineNum, false);
        }

        public TordeniaLinkSalesDeliveryNoteLinePickListLine GetBOByPickList(int pickListDocEntry, int? pickListLineNum, int moveDocEntry, int moveLineNum, bool onlyUndelivered)
        {
            string query = SboCommands.GetQueryGetLinkSalesDeliveryNoteLinePickListLineFromPickList(pickListDocEntry, pickListLineNum, moveDocEntry, moveLineNum, onlyUndelivered, base.Connection.DbCultureInfo);

            using (ISboRecordset r = GetViewProvider().RunQuery(query))
            {
                // Expects at most one matching link: 0 returns null, 1 loads the link by
                // InternalKey, and more than one throws.
                switch (r.RecordCount)
                {
                    case 0:
                        s_log.DebugFormat("No TordeniaLinkSalesDeliveryNoteLinePickListLine found for picklist with docEntry '{0}' and lineNum '{1}'", pickListDocEntry, pickListLineNum);
                        return null;
                    case 1:
                        s_log.DebugFormat("TordeniaLinkSalesDeliveryNoteLinePickListLine found for picklist with docEntry '{0}' and lineNum '{1}'", pickListDocEntry, pickListLineNum);
                        // InternalKey is converted to an int here, unlike the string key taken by
                        // GetBOWithString.
                        return GetBO(Convert.ToInt32(r["InternalKey"], CultureInfo.InvariantCulture));

                    default:
                        s_log.DebugFormat("'{2}' TordeniaLinkSalesDeliveryNoteLinePickListLines found for picklist with docEntry '{0}' and lineNum '{1}'.", pickListDocEntry, pickListLineNum, r.RecordCount);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaLinkSalesDeliveryNoteLinePickListLine).ToString(), r.RecordCount));
                }
            }
        }

        /// <summary>
        /// Returns all links of one pick list, optionally only the undelivered ones, loaded with
        /// updateLock false; the caller disposes the collection.
        /// </summary>
        public CollectionWithDispose<TordeniaLinkSalesDeliveryNoteLinePickListLine> GetBOsByPickList(int pickListDocEntry, bool onlyUndelivered)
        {
            CollectionWithDispose<TordeniaLinkSalesDeliveryNoteLinePickListLine> preAssignedRoutesOffice =
                new CollectionWithDispose<TordeniaLinkSalesDeliveryNoteLinePickListLine>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(
                s_log,
                base.Connection,
                typeof(TordeniaLinkSalesDeliveryNoteLinePickListLine),
                SboCommands.GetWhereClauseLinkSalesDeliveryNoteLinePickListLineFromPickList(pickListDocEntry, onlyUndelivered, base.Connection.DbCultureInfo),
                null,
                false,
                preAssignedRoutesOffice);
            return preAssignedRoutesOffice;
        }

        /// <summary>
        /// Each public Update…Link method chooses the three query builders for one target
        /// (shipping, delivery or stock transfer) and one key (pick list line plus move line, or
        /// DLPL key); UpdateLink does the actual work.
        /// </summary>
        public void UpdateSalesShippingLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate)
        {
            this.UpdateLink(
                linesToUpdate,
                SboCommands.GetQueryUpdateSalesShippingLinkUsingPickListLineAndMoveLine_MSSQL,
                SboCommands.GetQueryUnlinkedSalesShippingLinkUsingPickListLineAndMoveLine,
                SboCommands.GetQueryUpdateSalesShippingLinkUsingPickListLineAndMoveLine);
        }

        public void UpdateSalesShippingLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate)
        {
            this.UpdateLink(
                linesToUpdate,
                SboCommands.GetQueryUpdateSalesShippingLinkUsingDLPLKey_MSSQL,
                SboCommands.GetQueryUnlinkedSalesShippingLinkUsingDLPLKey,
                SboCommands.GetQueryUpdateSalesShippingLinkUsingDLPLKey);
        }

        public void UpdateSalesDeliveryLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate)
        {
            this.UpdateLink(
                linesToUpdate,
                SboCommands.GetQueryUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine_MSSQL,
                SboCommands.GetQueryUnlinkedSalesDeliveryLinkUsingPickListLineAndMoveLine,
                SboCommands.GetQueryUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine);
        }

        public void UpdateSalesDeliveryLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate)
        {
            this.UpdateLink(
                linesToUpdate,
                SboCommands.GetQueryUpdateSalesDeliveryLinkUsingDLPLKey_MSSQL,
                SboCommands.GetQueryUnlinkedSalesDeliveryLinkUsingDLPLKey,
                SboCommands.GetQueryUpdateSalesDeliveryLinkUsingDLPLKey);
        }

        public void UpdatestockTransferLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate)
        {
            this.UpdateLink(
                linesToUpdate,
                SboCommands.GetQueryUpdateStockTransferLinkUsingDLPLKey_MSSQL,
                SboCommands.GetQueryUnlinkedStockTransferLinkUsingDLPLKey,
                SboCommands.GetQueryUpdateStockTransferLinkUsingDLPLKey);
        }

        // This method is used to update a link to a sales shipping line in a pick list.
        // It also performs a check for statuses to make sure that the callers won't be able to update links to closed/fully posted sales shipping documents
        // that can't be altered in SAP
        private void UpdateLink(
            TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate,
            UpdateLinkMSSQLDelegate updateLinkMSSQL,
            QueryUnlinkedHANADelegate queryUnlinkedHANA,
            UpdateLinkHANADelegate updateLinkHANADelegate)
        {
            // An empty array returns at once, before any query runs.
            if (linesToUpdate.Length < 1)
            {
                return;
            }
            // The HANA path works line by line: check that the line is still unlinked, run the
            // update, then check again. The other path sends all lines in one query that returns a
            // count.
            if (base.Connection.DbTool.DbServerType == DbServerType.HANA)
            {
                foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine currentLine in linesToUpdate)
                {
                    string query = queryUnlinkedHANA(currentLine, Connection.DbCultureInfo, Connection.DbTool);
                    bool unlinkedLineFound;

                    using (ISboRecordset r = GetViewProvider().RunQuery(query))
                    {
                        // Any row from the unlinked query means the line can still be linked.
                        unlinkedLineFound = !r.EoF;
                    }

                    // We assume linkage can be done
                    if (unlinkedLineFound)
                    {
                        // we update the TORDENIA_DLPL table
                        query = updateLinkHANADelegate(currentLine, Connection.DbCultureInfo, Connection.DbTool);
                        // Runs without a result set; success is judged only by the recheck that
                        // follows.
                        SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);

                        query = queryUnlinkedHANA(currentLine, Connection.DbCultureInfo, Connection.DbTool);

                        using (ISboRecordset r = GetViewProvider().RunQuery(query))
                        {
                            unlinkedLineFound = !r.EoF;
                        }

                        // A row after the update means the link did not take, so an exception
                        // carrying the line's InternalKey is thrown.
                        if (unlinkedLineFound)
                        {
                            throw new FensanixException("Could not update TORDENIA_DLPL for key " + currentLine.InternalKey.ToString());
                        }
                    }
                    else
                    {
                        // No unlinked row before the update means the line is taken as already
                        // shipped. Lines handled earlier in the loop keep their update unless an
                        // enclosing transaction rolls them back.
                        throw new FensanixException(FensanixErrors.PickListLinesAlreadyShipped(s_log));
                    }
                }
            }
            else
            {
                // One statement covers all lines. It must return a single row with a single column
                // equal to the number of lines (3 lines must give 3); otherwise the batch is
                // reported as already shipped.
                string query = updateLinkMSSQL(linesToUpdate, Connection.DbCultureInfo, Connection.DbTool);

                using (ISboRecordset r = GetViewProvider().RunQuery(query))
                {
                    if (r.RecordCount != 1 || r.FieldCount != 1 || r.GetTypedValue<int>(0) != linesToUpdate.Length)
                    {
                        throw new FensanixException(FensanixErrors.PickListLinesAlreadyShipped(s_log));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a query that UpdateLink reads as "still unlinked" whenever it returns a row.
        /// </summary>
        private delegate string QueryUnlinkedHANADelegate(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool);
        /// <summary>
        /// Builds the HANA update statement for a single line.
        /// </summary>
        private delegate string UpdateLinkHANADelegate(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool);
        /// <summary>
        /// Builds one statement for all lines; UpdateLink compares its single result value with the
        /// number of lines.
        /// </summary>
        private delegate string UpdateLinkMSSQLDelegate(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate, CultureInfo cultureInfo, DbTool dbTool);

        /// <summary>
        /// Shared by all instances; the logger is named after the declaring type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates one link for each row returned for the given pick lists, copying the packed
        /// quantity, the quantity per UoM and the second-UoM quantity. Returns true if at least one
        /// link was added. All inserts commit together, or none do if any AddBO throws.
        /// </summary>
        public bool LoadAllNonInventoryItems(Collection<int> listOfPickListEntries)
        {
            var result = false;
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string queryNonInvPickList = SboCommands.GetPickListLinesNotLoadedForNonInventoryItems(listOfPickListEntries, base.Connection.DbTool);
                using (ISboRecordset r = SboRecordsetHelper.RunQuery(s_log, queryNonInvPickList, base.Connection))
                {
                    while (!r.EoF)
                    {
                        int pickListLineDocEntry = r.GetTypedValue<int>("DocEntry");
                        int pickListLineLineNum = r.GetTypedValue<int>("LineNum");
                        double qteSelected = r.GetTypedValue<double>("QtyPacked");
                        // QtyPackedUom2 is read as nullable, so a database NULL becomes null on
                        // the link rather than 0.
                        double? qteSelectedUom2 = r.GetTypedValue<double?>("QtyPackedUom2");
                        double qtyPerUom = r.GetTypedValue<double>("QuantityPerUom");

                        // Goes through the AddBO override. The consume step there only runs when
                        // SalesDeliveryNoteLineDocEntry has a value, and that field is not set
                        // here.
                        using (TordeniaLinkSalesDeliveryNoteLinePickListLine linkNonInventoryItems = this.GetNewBO())
                        {
                            linkNonInventoryItems.PickListLineDocEntry = pickListLineDocEntry;
                            linkNonInventoryItems.PickListLineLineNum = pickListLineLineNum;
                            linkNonInventoryItems.Quantity = qteSelected;
                            linkNonInventoryItems.QuantityPerUom = qtyPerUom;
                            linkNonInventoryItems.QuantityUom2 = qteSelectedUom2;
                            this.AddBO(linkNonInventoryItems);
                        }
                        // Only set after a successful add; when the query returns no rows, the
                        // result stays false.
                        result = true;
                        // Moving to the next row on every pass is what lets the loop reach EoF.
                        r.MoveNext();
                    }
                }
                ts.Complete();
            }
            return result;
        }
    }
}
