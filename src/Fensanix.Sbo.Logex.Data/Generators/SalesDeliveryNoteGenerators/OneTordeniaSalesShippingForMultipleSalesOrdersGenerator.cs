/*
 * Builds custom sales shipping documents from picked stock. Given pick list entries, it runs one
 * query that returns every line to ship, decides how those rows are split into shipping documents,
 * adds each document with its lines, and links the pick list lines to the shipping lines they
 * produced. The rows are read twice from the same recordset: first to gather item codes and
 * grouping counters, then, after a rewind, to build the documents. Parent sales items whose
 * components are picked get a placeholder line, whose quantity is set from the summed component
 * quantities just before each save, and the parent's other components get zero-quantity lines. All
 * database work runs inside one transaction scope that is only completed at the end: the
 * documents, reason texts on pick lists, return dates on sales orders and invoices, and pick list
 * status updates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using SqlCommands = Fensanix.Sbo.Logex.Data.SboCommands;

namespace Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators
{
    /// <summary>
    /// Overrides hooks of OneSalesDocumentForMultipleSalesOrderGeneratorBase to build the shipping
    /// documents, and carries the IDs and Grouping constant classes with its extension parameter
    /// keys.
    /// </summary>
    public class OneTordeniaSalesShippingForMultipleSalesOrdersGenerator : OneSalesDocumentForMultipleSalesOrderGeneratorBase
    {
        /// <summary>
        /// Leaves all connection setup to the parameterless base constructor.
        /// </summary>
        public OneTordeniaSalesShippingForMultipleSalesOrdersGenerator() : base()
        {
        }

        /// <summary>
        /// Hands the given connection to the base constructor unchanged.
        /// </summary>
        public OneTordeniaSalesShippingForMultipleSalesOrdersGenerator(TordeniaDbConnection conn) : base(conn)
        {
        }

        /// <summary>
        /// Always returns true, which tells the base class to use its one-by-one path with error
        /// logging for waves.
        /// </summary>
        protected override bool AddSalesDeliveryNoteFromWave_OneByOneWithErrorLog
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Adds one or more shipping documents for the given pick lists and appends one DocumentRef
        /// tagged TORDENIA_SSHH to salesDeliveryDocRefs for each document added. Consecutive rows
        /// are split into documents by customer, by sales document type and, when grouping is off,
        /// by sales document entry. Header fields come from deliveryHeaderData, reasonInfo texts
        /// are written to each pick list, and returnDate, when given, is stamped on every sales
        /// order and sales invoice referenced by a shipped line. An exception leaves the
        /// transaction scope uncompleted, so all of these changes roll back together.
        /// </summary>
        protected override void AddSalesDeliveryNoteFromPickList(
            TordeniaDictionary<string, TordeniaParameterValue> parameters,
            Collection<int> pickListEntries,
            ReasonInfo reasonInfo,
            List<DocumentRef> salesDeliveryDocRefs,
            TordeniaDictionary<string, object> deliveryHeaderData,
            DateTime? returnDate,
            bool throwException,
            ref List<Exception> listOfErrors)
        {
            // The parameter keys read here are the suffixes of the IDs constants below, and the
            // defaults apply when a key is absent. SDG-G1D is only a starting value: the Y/N
            // counters and the column check further down can override it.
            bool groupOn1Delivery = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "SDG-G1D", true);
            string groupingTupleColumns = TordeniaParameterValueProvider.GetParameterValue(parameters, "SDG-GFC", string.Empty);
            string joinClause = TordeniaParameterValueProvider.GetParameterValue(parameters, "SDG-JC", string.Empty);
            string joinGroupAdditionOnOrderByValue = TordeniaParameterValueProvider.GetParameterValue(parameters, "SDG-GFOB", string.Empty);
            bool isJoinGroupFilterAdditionOnHeaderLevel = TordeniaParameterValueProvider.GetParameterValue(parameters, "SDG-GFHL", true);

            // A leading '$' on the grouping column list is a flag for the query builder and is
            // stripped before splitting. Example: "$CardCode,U_X" gives the flag true and the list
            // [CardCode, U_X].
            bool groupingTupleColumnsStartsWithDollarSign = !string.IsNullOrEmpty(groupingTupleColumns) && groupingTupleColumns.StartsWith( "$" );
            if (groupingTupleColumnsStartsWithDollarSign)
            {
                groupingTupleColumns = groupingTupleColumns.Substring( 1 );
            }
            // An empty setting still splits into a one-item list holding an empty string, not an
            // empty list.
            IList<string> splittedGroupingTupleList = groupingTupleColumns.Split(',');

            // Declared outside the try so the finally block can dispose whichever shipping
            // document is current when the method leaves, normally or by exception.
            TordeniaSalesShipping tordeniaSalesShipping = null;

            try
            {
                // BEGIN TRANSACTION scope is created here, database work is done inside and scope is completed with Complete method in the end
                using (System.Transactions.TransactionScope trScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Enlists Connection in the ambient transaction opened by trScope, so work
                    // done through it commits or rolls back with the scope.
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                    // Retrieving all necessary data for the generation of the sales shipping for the selected sales order lines
                    var tordeniaSalesDeliveryNoteLinePickListLineProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(SboConnection);
                    var tordeniaSalesShippingProvider = new TordeniaSalesShippingProvider(Connection);
                    var tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                    var tordeniaSalesOrderProvider = new TordeniaSalesOrderProvider(SboConnection);
                    var tordeniaSalesInvoiceProvider = new TordeniaSalesInvoiceProvider(Connection);
                    var salesOrderEntriesToUpdate = new Collection<int>(); // These sales orders will be updated with the return date
                    var salesInvoiceEntriesToUpdate = new Collection<int>(); // These sales invoices will be updated with the return date
                    // Holds, per item code, the first QuantityPerUom seen. For ingredient rows it
                    // also holds, under the parent sales item code, the parent quantity per
                    // component unit. It is filled only in the first pass.
                    var childItemAndParentItemQuantitiesOnShippingLine = new TordeniaDictionary<string, double>();
                    // Pending component lines of the current parent sales item, keyed
                    // 'ItemCode|LineNum' with a reference to the sales document line. Entries
                    // still pending are written as zero-quantity lines before an unrelated line is
                    // added or before a save.
                    var itemToAddNoRealQuantityOnSalesDeliveryNote = new TordeniaDictionary<string, DocumentLineRef>();
                    // Distinct pick list entries touched by the rows. Each one gets its reason and
                    // delivery data handled once, and a status update after the loop.
                    var pickListsToProcess = new Collection<int>();
                    // Runs once for all pick list entries, before the item query is built.
                    tordeniaSalesDeliveryNoteLinePickListLineProvider.LoadAllNonInventoryItems(pickListEntries);
                    var companyInfo = new TordeniaOseCompanyProvider(SboConnection).GetCompanyInfo();
                    var tordeniaExtensionProvider = new TordeniaExtensionProvider(Connection);

                    // These header values are resolved once from the caller's deliveryHeaderData
                    // and copied onto every shipping document this call creates. Later changes to
                    // deliveryHeaderData inside the loop do not reach them.
                    var parsedDriverName = string.Empty;
                    var parsedLicensePlate = string.Empty;
                    var parsedTrackNo = string.Empty;
                    var parsedTrailerNumber = string.Empty;

                    // deliveryHeaderData may be null on entry. Only the four known keys are read
                    // from it, and values that are not strings go through Convert.ToString (a null
                    // value leaves the empty default).
                    if (deliveryHeaderData == null)
                    {
                        deliveryHeaderData = new TordeniaDictionary<string, object>();
                    }

                    if ( deliveryHeaderData.ContainsKey( "U_TORDENIA_DRNA" ) )
                    {
                        parsedDriverName = Convert.ToString(deliveryHeaderData["U_TORDENIA_DRNA"]);
                    }

                    if ( deliveryHeaderData.ContainsKey( "U_TORDENIA_LIPL" ))
                    {
                        parsedLicensePlate = Convert.ToString(deliveryHeaderData["U_TORDENIA_LIPL"]);
                    }

                    if (deliveryHeaderData.ContainsKey("TrackNo"))
                    {
                        parsedTrackNo = Convert.ToString(deliveryHeaderData["TrackNo"]);
                    }

                    if (deliveryHeaderData.ContainsKey("U_TORDENIA_TRNR"))
                    {
                        parsedTrailerNumber = Convert.ToString(deliveryHeaderData["U_TORDENIA_TRNR"]);
                    }

                    // Builds the SQL that returns one row per pick list line to ship, using the
                    // grouping columns, the '$' flag, the join clause, the order-by addition and
                    // the header-level flag. Row order matters, because the loop below only starts
                    // a new document when key values change between consecutive rows.
                    var queryGetItemsToAddAllDataOnSalesDeliveryNote = SqlCommands.GetQueryGetItemsToAddOnSalesDeliveryNote(pickListEntries, groupingTupleColumnsStartsWithDollarSign, splittedGroupingTupleList, joinClause, joinGroupAdditionOnOrderByValue, isJoinGroupFilterAdditionOnHeaderLevel, Connection.DbTool);

                    // Looping over all data
                    using (TordeniaGetAddSalesDeliveryNoteView dbRec = SboRecordsetHelper.RunQuery<TordeniaGetAddSalesDeliveryNoteView>(s_log, queryGetItemsToAddAllDataOnSalesDeliveryNote, Connection))
                    {
                        // Evaluated over the grouped columns of this result. When it is false,
                        // grouping onto one delivery is switched off below, whatever the parameter
                        // or the counters say.
                        bool allGroupedColumnsHaveSameValueInTable = HaveAllFieldsTheSameValueInTheColumns(dbRec, splittedGroupingTupleList);

                        // Last sales document reference seen in the second pass. It stays null
                        // until a row with a SalesDocEntry is read.
                        DocumentRef docRefItemSalesType = null;

                        // Count rows whose U_TORDENIA_GSDL value is 'Y' or 'N'. Together they can
                        // override the SDG-G1D setting.
                        int pickListsWithSalesOrderReferenceValue = 0;
                        int pickListWithoutSalesOrderReference = 0;
                        // Despite its name, this collects distinct item codes. It seeds the item
                        // info cache, so every line's item can later be looked up by code.
                        var pickListsIncludedInSalesDeliveryNote = new Collection<string>();

                        while (!dbRec.EoF)
                        {
                            if (!pickListsIncludedInSalesDeliveryNote.Contains(dbRec.ItemCode))
                            {
                                pickListsIncludedInSalesDeliveryNote.Add(dbRec.ItemCode);
                            }

                            // The first row of an item code sets its value. Later rows of the same
                            // item do not change it.
                            if (!childItemAndParentItemQuantitiesOnShippingLine.ContainsKey(dbRec.ItemCode))
                            {
                                childItemAndParentItemQuantitiesOnShippingLine.Add(dbRec.ItemCode, dbRec.QuantityPerUom);
                            }

                            // Ingredient rows also record, under the parent sales item code,
                            // SalesItemQuantity divided by ComponentQuantity. Example: 2 and 4
                            // store 0.5. Only the first entry per parent code is kept.
                            if (dbRec.SalesItemTreeType != null)
                            {
                                if (dbRec.SalesItemTreeType.Value == SboItemTreeType.Ingredient && !childItemAndParentItemQuantitiesOnShippingLine.ContainsKey(dbRec.SalesItemItemCode))
                                {
                                    childItemAndParentItemQuantitiesOnShippingLine.Add(dbRec.SalesItemItemCode, dbRec.SalesItemQuantity / dbRec.ComponentQuantity);
                                }
                            }

                            // Only rows that have a sales document and a non-empty U_TORDENIA_GSDL
                            // value are counted. Values other than "Y" and "N" are ignored, and
                            // such rows leave the parameter setting unchanged.
                            if (dbRec.SalesDocEntry != null)
                            {
                                var groupingTupleColumnsValue = System.Convert.ToString(dbRec["U_TORDENIA_GSDL"]);
                                if ( !string.IsNullOrEmpty( groupingTupleColumnsValue ))
                                {
                                    switch (groupingTupleColumnsValue)
                                    {
                                        case "Y":
                                            pickListsWithSalesOrderReferenceValue++;
                                            break;
                                        case "N":
                                            pickListWithoutSalesOrderReference++;
                                            break;
                                    }
                                }
                            }

                            dbRec.MoveNext();
                        }

                        // Rewinds the recordset so the second pass sees the same rows from the
                        // start.
                        dbRec.MoveFirst();

                        // Makes one lookup for all item codes from the first pass. Later code
                        // indexes this cache by ItemCode without a check. Parent and component
                        // codes not yet present are fetched and added on demand.
                        TordeniaDictionary<string, Logex.Data.DataObjects.TordeniaItemInfo> itemInfosCache = tordeniaItemAllConnectionsProvider.GetCachedItemInfoInDictionary(pickListsIncludedInSalesDeliveryNote);
                        if (pickListsWithSalesOrderReferenceValue > 0 && pickListWithoutSalesOrderReference == 0)
                        {
                            // In case there are pick lists with (at least 1) sales order reference and no pick list completely without reference, then group the delivery regardless of the global parameter value
                            groupOn1Delivery = true;
                        }
                        else if (pickListsWithSalesOrderReferenceValue == 0 && pickListWithoutSalesOrderReference > 0)
                        {
                            // In case there are no sales orders on the pick lists (including the pick lists without reference value on the SQL level), 
                            // then do not group the delivery regardless of the global parameter value, otherwise an invalid inventory release will be raised 
                            // by SAP B1: 
                            // De documentaire opdracht mag niet gekoppeld zijn aan documenten voor meerdere kopersDe opdracht is reeds volledig uitgeleverd
                            // The document issuance may not be linked to documents for multiple buyers The issuance is already fully despatched
                            groupOn1Delivery = false;
                        }

                        // Check if the group on one delivery needs to be forced
                        if (groupOn1Delivery && !allGroupedColumnsHaveSameValueInTable)
                        {
                            // Example: SDG-G1D is true, but the rows differ in a grouping column,
                            // so the result is false and each change of sales entry starts a new
                            // document. Mixed Y/N counts, or no counted rows at all, leave the
                            // parameter value in place until this check.
                            groupOn1Delivery = false;
                        }

                        // Per-document state, replaced after each save: pick list links for the
                        // document, parent placeholder lines keyed
                        // 'SalesDocType/SalesDocEntry/SalesItemLineNum', and summed parent
                        // quantities keyed by the component line's 'BaseEntry/BaseLine/BaseType'.
                        var linkPickListOnSalesDeliveryNoteLine = new List<LinkDeliveryPickList>();
                        var itemLineSalesItemQuantityAddedOnShippingLine = new TordeniaDictionary<string, TordeniaSalesShippingLine>();
                        var deliveryLineSalesItemQuantities = new TordeniaDictionary<string, KeyValuePair<TordeniaSalesShippingLine, double>>();
                        // Customer of the current document. A change of CardCode between
                        // consecutive rows always starts a new document.
                        string customerBPCode = null;

                        // Second pass. Each row adds exactly one real line, possibly preceded by a
                        // parent placeholder line and by zero lines for pending components.
                        while (!dbRec.EoF)
                        {
                            // We want to add a new sales shipping entry when:
                            // - The Pick List is coming from a sales order
                            // - The sales order is different from the previous pick list
                            // - When we force a delivery order for every pick list which is not coming from the same sales order
                            // - When the card code changes
                            // Otherwise we only added the sales order reference
                            if ((docRefItemSalesType == null && tordeniaSalesShipping == null) || (docRefItemSalesType != null && (docRefItemSalesType.DocType != dbRec.SalesDocTypeLogCar || (dbRec.SalesDocEntryLogCar.HasValue && docRefItemSalesType.DocEntry != dbRec.SalesDocEntryLogCar.Value && !groupOn1Delivery))) || customerBPCode == null || customerBPCode != dbRec.CardCode)
                            {
                                // Persisting the sales shipping
                                if (tordeniaSalesShipping != null && tordeniaSalesShipping.Lines.Count > 0)
                                {
                                     // Group the delivery of all the pick lists in one sales shipping, regardless of the different sales order references
                                    // In case these are different, then the last sales order reference will be added on the header level of the sales shipping
                                    if ((docRefItemSalesType != null && (!groupOn1Delivery || docRefItemSalesType.DocType != dbRec.SalesDocTypeLogCar)) || (customerBPCode != null && customerBPCode != dbRec.CardCode))
                                    {
                                        // Before we can add the sales shipping, we need to check the next extra line we need to add. 
                                        // Look in the dictionary for next keys which can be added.
                                        if (itemToAddNoRealQuantityOnSalesDeliveryNote.Count > 0)
                                        {
                                            // Flushes the pending component lines into the
                                            // document about to be saved. StorageLocationCode is
                                            // taken from the current row, which is the first row
                                            // of the next document.
                                            foreach (var itemToAdd in itemToAddNoRealQuantityOnSalesDeliveryNote)
                                            {
                                                var addedTordeniaSalesShippingLine = tordeniaSalesShippingProvider.GetNewAddedLine(tordeniaSalesShipping);

                                                // An empty document type becomes '-1' in BaseType,
                                                // and the part of the key before '|' is the
                                                // component item code.
                                                addedTordeniaSalesShippingLine.BaseType = string.IsNullOrEmpty(itemToAdd.Value.DocType) ? "-1" : itemToAdd.Value.DocType;
                                                addedTordeniaSalesShippingLine.BaseEntry = itemToAdd.Value.DocEntry;
                                                addedTordeniaSalesShippingLine.BaseLine = itemToAdd.Value.LineNum;
                                                addedTordeniaSalesShippingLine.ItemCode = itemToAdd.Key.Split('|')[0];
                                                addedTordeniaSalesShippingLine.StorageLocationCode = dbRec.StorLocCode;
                                                // A quantity of 0 with QuantityPerUom 1 lists the
                                                // component on the document without a shipped
                                                // quantity.
                                                addedTordeniaSalesShippingLine.Quantity = 0;
                                                addedTordeniaSalesShippingLine.QuantityPerUom = 1;
                                            }

                                            itemToAddNoRealQuantityOnSalesDeliveryNote.Clear();
                                        }

                                        // Must run before AddBO, so parent placeholder lines carry
                                        // their derived quantity instead of -1 when saved.
                                        SetCorrectSalesItemQuantity(deliveryLineSalesItemQuantities, itemInfosCache);

                                        // AddBO returns the new document key. It is converted to
                                        // int for the returned reference and for the link rows.
                                        var shippingEntry = System.Convert.ToInt32(tordeniaSalesShippingProvider.AddBO(tordeniaSalesShipping, itemInfosCache));
                                        var tordeniaSalesShippingRef = new DocumentRef("TORDENIA_SSHH", shippingEntry);
                                        salesDeliveryDocRefs.Add(tordeniaSalesShippingRef);

                                        // Builds one link row per real line of this document,
                                        // pairing the pick list line and move line with the new
                                        // document entry and the line number that line got. Rows
                                        // are matched by DLPLKey when updated.
                                        var linkEntriesArray = new TordeniaLinkSalesDeliveryNoteLinePickListLine[linkPickListOnSalesDeliveryNoteLine.Count];
                                        for (int i = 0; i < linkPickListOnSalesDeliveryNoteLine.Count; i++)
                                        {
                                            linkEntriesArray[i] = new TordeniaLinkSalesDeliveryNoteLinePickListLine();
                                            linkEntriesArray[i].PickListLineDocEntry = linkPickListOnSalesDeliveryNoteLine[i].PickListDocEntry;
                                            linkEntriesArray[i].PickListLineLineNum = linkPickListOnSalesDeliveryNoteLine[i].PickListLineNum;
                                            linkEntriesArray[i].MoveLineDocEntry = linkPickListOnSalesDeliveryNoteLine[i].MoveDocEntry;
                                            linkEntriesArray[i].MoveLineLineNum = linkPickListOnSalesDeliveryNoteLine[i].MoveLineNum;
                                            linkEntriesArray[i].TordeniaSalesShippingDocEntry = shippingEntry;
                                            linkEntriesArray[i].TordeniaSalesShippingLineNum = linkPickListOnSalesDeliveryNoteLine[i].TordeniaDeliveryLineNum;
                                            linkEntriesArray[i].InternalKey = linkPickListOnSalesDeliveryNoteLine[i].DLPLKey;
                                        }

                                        tordeniaSalesDeliveryNoteLinePickListLineProvider.UpdateSalesShippingLinkUsingDLPLKey(linkEntriesArray);
                                        // Starts an empty header data dictionary for the next
                                        // document. Pick lists processed after this point merge
                                        // their delivery data into it.
                                        deliveryHeaderData = new TordeniaDictionary<string, object>();

                                        // Replacing the per-document collections keeps the links,
                                        // placeholders and sums of the saved document out of the
                                        // next one.
                                        linkPickListOnSalesDeliveryNoteLine = new List<LinkDeliveryPickList>();
                                        itemLineSalesItemQuantityAddedOnShippingLine = new TordeniaDictionary<string, TordeniaSalesShippingLine>();
                                        deliveryLineSalesItemQuantities = new TordeniaDictionary<string, KeyValuePair<TordeniaSalesShippingLine, double>>();
                                    }
                                }

                                // New empty document. Header fields are only assigned when a
                                // non-empty value was parsed, so empty values keep whatever
                                // GetNewBO supplied.
                                tordeniaSalesShipping = tordeniaSalesShippingProvider.GetNewBO();
                                if (!string.IsNullOrEmpty(parsedDriverName))
                                {
                                    tordeniaSalesShipping.DriverName = parsedDriverName;
                                }

                                if (!string.IsNullOrEmpty(parsedLicensePlate))
                                {
                                    tordeniaSalesShipping.LicensePlate = parsedLicensePlate;
                                }

                                if (!string.IsNullOrEmpty(parsedTrackNo))
                                {
                                    tordeniaSalesShipping.TrackNo = parsedTrackNo;
                                }
                                if (!string.IsNullOrEmpty(parsedTrailerNumber))
                                {
                                    tordeniaSalesShipping.TrailerNumber = parsedTrailerNumber;
                                }
                                // The document and the tracker both take the row's CardCode, and
                                // the tracker drives the next split decision.
                                tordeniaSalesShipping.CardCode = dbRec.CardCode;
                                customerBPCode = dbRec.CardCode;
                            }

                            // Runs once per pick list entry across all documents of this call,
                            // because pickListsToProcess is never reset.
                            if (!pickListsToProcess.Contains(dbRec.PickListLineDocEntry))
                            {
                                var tordeniaPickListProvider = new TordeniaPickListProvider(SboConnection);
                                // The pick list is loaded through the SboConnection-based provider
                                // and disposed once its reason fields and delivery data are
                                // handled.
                                using (var tordeniaPickList = tordeniaPickListProvider.GetBO(dbRec.PickListLineDocEntry))
                                {
                                    // Reason code and free text are only written when present, and
                                    // the pick list is only updated if at least one of them was
                                    // set. Example: ReasonCode set and ReasonFreeText empty
                                    // updates only the code.
                                    if (reasonInfo != null)
                                    {
                                        var pickListUpdated = false;

                                        if (!string.IsNullOrEmpty(reasonInfo.ReasonCode))
                                        {
                                            tordeniaPickList.ReasonCodeNotFullShipping = reasonInfo.ReasonCode;
                                            pickListUpdated = true;
                                        }

                                        if (!string.IsNullOrEmpty(reasonInfo.ReasonFreeText))
                                        {
                                            tordeniaPickList.ReasonFreeTextNotFullShipping = reasonInfo.ReasonFreeText;
                                            pickListUpdated = true;
                                        }

                                        if (pickListUpdated)
                                        {
                                            tordeniaPickListProvider.UpdateBO(tordeniaPickList);
                                        }
                                    }

                                    if (deliveryHeaderData == null)
                                    {
                                        deliveryHeaderData = new TordeniaDictionary<string, object>();
                                    }

                                    // The delivery header data is always the same for every line, so just overwrite it every time
                                    foreach (var deliveryData in tordeniaPickListProvider.GetDeliveryData(tordeniaPickList.DocEntry.Value))
                                    {
                                        // Only names not already in the dictionary are added, so
                                        // the first pick list that supplies a name keeps its
                                        // value.
                                        if (!deliveryHeaderData.ContainsKey(deliveryData.Name))
                                        {
                                            deliveryHeaderData.Add(deliveryData.Name, deliveryData.ValueObject);
                                        }
                                    }
                                }

                                pickListsToProcess.Add(dbRec.PickListLineDocEntry);
                            }

                            // Rows without a SalesDocEntry keep the previous reference, so the
                            // split check compares against the last row that had one.
                            if (dbRec.SalesDocEntry != null)
                            {
                                docRefItemSalesType = new DocumentRef(dbRec.SalesDocType, dbRec.SalesDocEntry.Value);
                            }

                            if (itemToAddNoRealQuantityOnSalesDeliveryNote.Count > 0)
                            {
                                var key = string.Format("{0}/{1}/{2}", dbRec.SalesDocType, dbRec.SalesDocEntry, dbRec.SalesItemLineNum);

                                if (!itemLineSalesItemQuantityAddedOnShippingLine.ContainsKey(key))
                                {
                                    // These need to be added first

                                    // Before we can add a new sales shipping line, we need to add the results
                                    foreach (var itemToAdd in itemToAddNoRealQuantityOnSalesDeliveryNote)
                                    {
                                        var addedTordeniaSalesShippingLine = tordeniaSalesShippingProvider.GetNewAddedLine(tordeniaSalesShipping);

                                        addedTordeniaSalesShippingLine.BaseType = string.IsNullOrEmpty(itemToAdd.Value.DocType) ? "-1" : itemToAdd.Value.DocType;
                                        addedTordeniaSalesShippingLine.BaseEntry = itemToAdd.Value.DocEntry;
                                        addedTordeniaSalesShippingLine.BaseLine = itemToAdd.Value.LineNum;
                                        addedTordeniaSalesShippingLine.ItemCode = itemToAdd.Key.Split('|')[0];
                                        // Unlike the other flush points, these zero lines get no
                                        // StorageLocationCode.
                                        addedTordeniaSalesShippingLine.Quantity = 0;
                                        addedTordeniaSalesShippingLine.QuantityPerUom = 1;
                                    }

                                    itemToAddNoRealQuantityOnSalesDeliveryNote.Clear();
                                }
                            }

                            // Stays null for rows that are not ingredients. A non-null value later
                            // adds this row's converted quantity to the parent sums.
                            TordeniaSalesShippingLine parentSalesLine = null;

                            if (dbRec.SalesItemTreeType != null)
                            {
                                if (dbRec.SalesItemTreeType.Value == SboItemTreeType.Ingredient)
                                {
                                    // Same key format as the pending flush check above, so both
                                    // recognise a parent already placed in this document.
                                    var itemLineSalesItemQuantityAddedOnShippingLineKey = string.Format("{0}/{1}/{2}", dbRec.SalesDocType, dbRec.SalesDocEntry, dbRec.SalesItemLineNum);

                                     s_log.DebugFormat("The item '{0}' on sales line '{1}' is an ingredient of a sales item. Checking if the sales item '{2}' for sales line '{3}' is already added to this delivery.", dbRec.ItemCode, dbRec.SalesDocLineNum, dbRec.SalesItemItemCode, dbRec.SalesItemLineNum);

                                    if (!itemLineSalesItemQuantityAddedOnShippingLine.TryGetValue(itemLineSalesItemQuantityAddedOnShippingLineKey, out parentSalesLine))
                                    {
                                        // Computed only for the debug message below; it changes no
                                        // line.
                                        var salesItemPreviousQuantity = dbRec.Quantity * dbRec.SalesItemQuantity / dbRec.ComponentQuantity;

                                        s_log.DebugFormat("Adding new delivery line for the sales item '{0}' for sales line num '{2}' with quantity '{1}'. So we don't change anything to the quanity of this line.", dbRec.SalesItemItemCode, salesItemPreviousQuantity, dbRec.SalesItemLineNum);

                                        // Collects the codes of the parent and its components that
                                        // are missing from the cache. They are fetched in one call
                                        // below, so later lookups by code succeed.
                                        var salesItemsNeededInCache = new Collection<string>();
                                        if (!itemInfosCache.ContainsKey(dbRec.SalesItemItemCode) &&
                                            !salesItemsNeededInCache.Contains(dbRec.SalesItemItemCode))
                                        {
                                            salesItemsNeededInCache.Add(dbRec.SalesItemItemCode);
                                        }

                                        parentSalesLine = tordeniaSalesShippingProvider.GetNewAddedLine(tordeniaSalesShipping);
                                        // An empty SalesDocType falls back to the NoLink link type
                                        // as BaseType.
                                        parentSalesLine.BaseType = string.IsNullOrEmpty(dbRec.SalesDocType) ? System.Convert.ToString((int)SboLinkDocumentType.NoLink) : dbRec.SalesDocType;
                                        parentSalesLine.BaseEntry = dbRec.SalesDocEntry.Value;
                                        parentSalesLine.BaseLine = dbRec.SalesItemLineNum;
                                        parentSalesLine.ItemCode = dbRec.SalesItemItemCode;
                                        parentSalesLine.ItemDescription = dbRec.SalesItemItemDescription;
                                        parentSalesLine.StorageLocationCode = dbRec.StorLocCode;
                                        parentSalesLine.Quantity = -1; // Add it as a 'dummy' line on the sales shipping, so don't give it the correct quantity yet
                                        parentSalesLine.Uom = dbRec.Uom;
                                        parentSalesLine.QuantityPerUom = dbRec.QuantityPerUom;
                                        // Registered before the components are read, so later rows
                                        // of the same parent sales line reuse this placeholder
                                        // instead of adding another.
                                        itemLineSalesItemQuantityAddedOnShippingLine.Add(itemLineSalesItemQuantityAddedOnShippingLineKey, parentSalesLine);

                                        // Before we can add a new sales shipping line, we need to add the results
                                        if (itemToAddNoRealQuantityOnSalesDeliveryNote.Count > 0)
                                        {
                                            s_log.Warn("currentSalesItemComponentToAdd should've been empty at this point");
                                        }

                                        // The pending set is cleared regardless of the warning, so
                                        // only this parent's components become pending.
                                        itemToAddNoRealQuantityOnSalesDeliveryNote.Clear();

                                        // Components are only queried when the placeholder has
                                        // both a base entry and a base line.
                                        if (parentSalesLine.BaseLine.HasValue && parentSalesLine.BaseEntry.HasValue)
                                        {
                                            var queryGetSalesComponents = SqlCommands.GetQueryGetSalesComponents(parentSalesLine.BaseEntry.Value, dbRec.SalesDocType, parentSalesLine.BaseLine.Value, Connection.DbCultureInfo);
                                            using (ISboRecordset salesComponentsRec = SboRecordsetHelper.RunQuery(s_log, queryGetSalesComponents, Connection, null))
                                            {
                                                while (!salesComponentsRec.EoF)
                                                {
                                                    itemToAddNoRealQuantityOnSalesDeliveryNote.Add(
                                                        salesComponentsRec.GetTypedValue<string>("ItemCode") + "|" + salesComponentsRec.GetTypedValue<int>("LineNum"),
                                                        new DocumentLineRef(dbRec.SalesDocType, parentSalesLine.BaseEntry.Value, salesComponentsRec.GetTypedValue<int>("LineNum")));

                                                    var componentItemCode = salesComponentsRec.GetTypedValue<string>("ItemCode");
                                                    if (!itemInfosCache.ContainsKey(componentItemCode) &&
                                                        !salesItemsNeededInCache.Contains(componentItemCode))
                                                    {
                                                        salesItemsNeededInCache.Add(componentItemCode);
                                                    }

                                                    salesComponentsRec.MoveNext();
                                                }
                                            }
                                        }

                                        if (salesItemsNeededInCache.Count > 0)
                                        {
                                            // Fetched items are inserted with Add, relying on the
                                            // earlier checks that they were not in the cache yet.
                                            var itemsNotInCache = tordeniaItemAllConnectionsProvider.GetItemInfos(salesItemsNeededInCache);
                                            foreach (var itemNotInCache in itemsNotInCache)
                                            {
                                                itemInfosCache.Add(itemNotInCache.ItemCode, itemNotInCache);
                                            }
                                        }
                                    }
                                }
                            }

                            // Before we can add a new sales shipping line, we need to add the results
                            if (itemToAddNoRealQuantityOnSalesDeliveryNote.Count > 0)
                            {
                                var keysToRemove = new Collection<string>();
                                foreach (var itemToAdd in itemToAddNoRealQuantityOnSalesDeliveryNote)
                                {
                                    keysToRemove.Add(itemToAdd.Key);
                                    if (itemToAdd.Key == dbRec.ItemCode + "|" + dbRec.SalesDocLineNum)
                                    {
                                        break;
                                    }
                                    bool contains = false;
                                    foreach (TordeniaSalesShippingLine line in tordeniaSalesShipping.Lines)
                                    {
                                        // Uses the same '-1' fallback as the added lines, so an
                                        // existing line for that component sales line suppresses a
                                        // duplicate.
                                        if (line.BaseType == (string.IsNullOrEmpty(itemToAdd.Value.DocType) ? "-1" : itemToAdd.Value.DocType) && line.BaseEntry == itemToAdd.Value.DocEntry && line.BaseLine == itemToAdd.Value.LineNum)
                                        {
                                            contains = true;
                                            break;
                                        }
                                    }

                                    if (!contains)
                                    {
                                        var addedTordeniaSalesShippingLine = tordeniaSalesShippingProvider.GetNewAddedLine(tordeniaSalesShipping);

                                        addedTordeniaSalesShippingLine.BaseType = string.IsNullOrEmpty(itemToAdd.Value.DocType) ? "-1" : itemToAdd.Value.DocType;
                                        addedTordeniaSalesShippingLine.BaseEntry = itemToAdd.Value.DocEntry;
                                        addedTordeniaSalesShippingLine.BaseLine = itemToAdd.Value.LineNum;
                                        addedTordeniaSalesShippingLine.ItemCode = itemToAdd.Key.Split('|')[0];
                                        addedTordeniaSalesShippingLine.StorageLocationCode = dbRec.StorLocCode;
                                        addedTordeniaSalesShippingLine.Quantity = 0;
                                        addedTordeniaSalesShippingLine.QuantityPerUom = 1;
                                    }
                                }

                                foreach (var toRemoveKey in keysToRemove)
                                {
                                    itemToAddNoRealQuantityOnSalesDeliveryNote.Remove(toRemoveKey);
                                }
                            }

                            // The real line for this row. Its base references are only set when
                            // the row has a sales document line number.
                            var tordeniaSalesShippingLine = tordeniaSalesShippingProvider.GetNewAddedLine(tordeniaSalesShipping);
                            if (dbRec.SalesDocLineNum != null)
                            {
                                tordeniaSalesShippingLine.BaseType = string.IsNullOrEmpty(dbRec.SalesDocType) ? System.Convert.ToString((int)SboLinkDocumentType.NoLink) : dbRec.SalesDocType;
                                tordeniaSalesShippingLine.BaseEntry = dbRec.SalesDocEntry.Value;
                                tordeniaSalesShippingLine.BaseLine = dbRec.SalesDocLineNum.Value;

                                // Distinct sales order and sales invoice entries are collected
                                // here for the return date update after the loop.
                                if (tordeniaSalesShippingLine.BaseType == System.Convert.ToString((int) SboObjectType.SalesOrder))
                                {
                                    if (tordeniaSalesShippingLine.BaseEntry != null && !salesOrderEntriesToUpdate.Contains(tordeniaSalesShippingLine.BaseEntry.Value))
                                    {
                                        salesOrderEntriesToUpdate.Add(tordeniaSalesShippingLine.BaseEntry.Value);
                                    }
                                }
                                if (tordeniaSalesShippingLine.BaseType == System.Convert.ToString((int) SboObjectType.SalesInvoice))
                                {
                                    if (tordeniaSalesShippingLine.BaseEntry != null && !salesInvoiceEntriesToUpdate.Contains(tordeniaSalesShippingLine.BaseEntry.Value))
                                    {
                                        salesInvoiceEntriesToUpdate.Add(tordeniaSalesShippingLine.BaseEntry.Value);
                                    }
                                }
                            }

                            tordeniaSalesShippingLine.ItemCode = dbRec.ItemCode;
                            tordeniaSalesShippingLine.ItemDescription = dbRec.ItemDescription;
                            tordeniaSalesShippingLine.LogisticUnitIdentKey = dbRec.LogUnitIdentKey;
                            tordeniaSalesShippingLine.QualityStatusCode = dbRec.QualityStatusCode;
                            tordeniaSalesShippingLine.StorageLocationCode = dbRec.StorLocCode;
                            tordeniaSalesShippingLine.ItriKey = dbRec.ItriKey;
                            tordeniaSalesShippingLine.Quantity = dbRec.Quantity;
                            tordeniaSalesShippingLine.Uom = dbRec.Uom;
                            tordeniaSalesShippingLine.QuantityPerUom = dbRec.QuantityPerUom;

                            // The indexer finds the item because the first pass put every row's
                            // ItemCode into the cache. Catch-weight items also take the second
                            // quantity and its unit.
                            if (itemInfosCache[tordeniaSalesShippingLine.ItemCode].IsCatchWeightItem)
                            {
                                tordeniaSalesShippingLine.QuantityUom2 = dbRec.QuantityUom2;
                                tordeniaSalesShippingLine.Uom2 = itemInfosCache[tordeniaSalesShippingLine.ItemCode].Uom2;
                            }

                            tordeniaSalesShippingLine.UnitPrice = dbRec.UnitPrice;

                            // For ingredient rows, converts the picked component quantity into
                            // parent units and sums it per component sales line. Example: Quantity
                            // 6 with SalesItemQuantity 2 and ComponentQuantity 4 gives 3. A second
                            // row of that line with Quantity 2 adds 1, making the sum 4.
                            if (parentSalesLine != null)
                            {
                                // This key is built from the component line's base fields in the
                                // order entry/line/type, unlike the type/entry/line keys used for
                                // placeholders.
                                var key = string.Format("{0}/{1}/{2}", tordeniaSalesShippingLine.BaseEntry, tordeniaSalesShippingLine.BaseLine, tordeniaSalesShippingLine.BaseType);
                                var quantity = tordeniaSalesShippingLine.Quantity * dbRec.SalesItemQuantity / dbRec.ComponentQuantity;

                                KeyValuePair<TordeniaSalesShippingLine, double> itemLineQuantity;
                                if (deliveryLineSalesItemQuantities.TryGetValue(key, out itemLineQuantity))
                                {
                                    deliveryLineSalesItemQuantities[key] = new KeyValuePair<TordeniaSalesShippingLine, double>(parentSalesLine, (itemLineQuantity.Value + quantity));
                                }
                                else
                                {
                                    deliveryLineSalesItemQuantities.Add(key, new KeyValuePair<TordeniaSalesShippingLine, double>(parentSalesLine, quantity));
                                }
                            }

                            // Records the line number the new line received, so the link row can
                            // point at it once the document is saved.
                            linkPickListOnSalesDeliveryNoteLine.Add(new LinkDeliveryPickList(dbRec.PickListLineDocEntry,
                                dbRec.PickListLineLineNum, dbRec.MoveDocEntry, dbRec.MoveLineNum, tordeniaSalesShippingLine.LineNum, null, dbRec.DLPLKey, null));

                            dbRec.MoveNext();
                        } // End of looping over data

                        // Saving the last sales shipping
                        if (tordeniaSalesShipping != null)
                        {
                            if (tordeniaSalesShipping.Lines.Count > 0)
                            {
                                // Persisting the sales shipping
                                // Before we can add the sales shipping, we need to check the next extra line we need to add. 
                                // Look in the dictionary for next keys which can be added.
                                if (itemToAddNoRealQuantityOnSalesDeliveryNote.Count > 0)
                                {
                                    // Components still pending after the last row are added as
                                    // zero lines unless the document already holds their base
                                    // line. The set needs no clearing, since the loop has ended.
                                    foreach (var itemToAdd in itemToAddNoRealQuantityOnSalesDeliveryNote)
                                    {
                                        bool contains = false;
                                        foreach (TordeniaSalesShippingLine line in tordeniaSalesShipping.Lines)
                                        {
                                            if (line.BaseType == (string.IsNullOrEmpty(itemToAdd.Value.DocType) ? "-1" : itemToAdd.Value.DocType) && line.BaseEntry == itemToAdd.Value.DocEntry && line.BaseLine == itemToAdd.Value.LineNum)
                                            {
                                                contains = true;
                                                break;
                                            }
                                        }

                                        if (!contains)
                                        {

                                            var addedTordeniaSalesShippingLine = tordeniaSalesShippingProvider.GetNewAddedLine(tordeniaSalesShipping);

                                            addedTordeniaSalesShippingLine.BaseType = string.IsNullOrEmpty(itemToAdd.Value.DocType) ? "-1" : itemToAdd.Value.DocType;
                                            addedTordeniaSalesShippingLine.BaseEntry = itemToAdd.Value.DocEntry;
                                            addedTordeniaSalesShippingLine.BaseLine = itemToAdd.Value.LineNum;
                                            addedTordeniaSalesShippingLine.ItemCode = itemToAdd.Key.Split('|')[0];
                                            addedTordeniaSalesShippingLine.StorageLocationCode = dbRec.StorLocCode;
                                            addedTordeniaSalesShippingLine.Quantity = 0;
                                            addedTordeniaSalesShippingLine.QuantityPerUom = 1;
                                        }
                                    }
                                }

                                // Same save sequence as inside the loop: derive the parent
                                // quantities, add the document, report its reference, then write
                                // the link rows.
                                SetCorrectSalesItemQuantity(deliveryLineSalesItemQuantities, itemInfosCache);

                                var shippingEntry = System.Convert.ToInt32(tordeniaSalesShippingProvider.AddBO(tordeniaSalesShipping, itemInfosCache));
                                var tordeniaSalesShippingRef = new DocumentRef("TORDENIA_SSHH", shippingEntry);
                                salesDeliveryDocRefs.Add(tordeniaSalesShippingRef);

                                var linkEntriesArray = new TordeniaLinkSalesDeliveryNoteLinePickListLine[linkPickListOnSalesDeliveryNoteLine.Count];
                                for (int i = 0; i < linkPickListOnSalesDeliveryNoteLine.Count; i++)
                                {
                                    linkEntriesArray[i] = new TordeniaLinkSalesDeliveryNoteLinePickListLine();
                                    linkEntriesArray[i].PickListLineDocEntry = linkPickListOnSalesDeliveryNoteLine[i].PickListDocEntry;
                                    linkEntriesArray[i].PickListLineLineNum = linkPickListOnSalesDeliveryNoteLine[i].PickListLineNum;
                                    linkEntriesArray[i].MoveLineDocEntry = linkPickListOnSalesDeliveryNoteLine[i].MoveDocEntry;
                                    linkEntriesArray[i].MoveLineLineNum = linkPickListOnSalesDeliveryNoteLine[i].MoveLineNum;
                                    linkEntriesArray[i].TordeniaSalesShippingDocEntry = shippingEntry;
                                    linkEntriesArray[i].TordeniaSalesShippingLineNum = linkPickListOnSalesDeliveryNoteLine[i].TordeniaDeliveryLineNum;
                                    linkEntriesArray[i].InternalKey = linkPickListOnSalesDeliveryNoteLine[i].DLPLKey;
                                }

                                tordeniaSalesDeliveryNoteLinePickListLineProvider.UpdateSalesShippingLinkUsingDLPLKey(linkEntriesArray);
                            }

                            // Reached only when the second pass read at least one row. Each
                            // collected sales order and sales invoice is loaded, stamped with the
                            // return date and updated.
                            if (returnDate != null)
                            {
                                foreach (int salesOrderDocEntry in salesOrderEntriesToUpdate)
                                {
                                    using (var tordeniaSalesOrder = tordeniaSalesOrderProvider.GetBO(salesOrderDocEntry))
                                    {
                                        tordeniaSalesOrder.ReturnDate = returnDate.Value;
                                        tordeniaSalesOrderProvider.UpdateBO(tordeniaSalesOrder);
                                    }
                                }

                                foreach (int salesInvoiceDocEntry in salesInvoiceEntriesToUpdate)
                                {
                                    using (var tordeniaSalesInvoice = tordeniaSalesInvoiceProvider.GetBO(salesInvoiceDocEntry))
                                    {
                                        tordeniaSalesInvoice.ReturnDate = returnDate.Value;
                                        tordeniaSalesInvoiceProvider.UpdateBO(tordeniaSalesInvoice);
                                    }
                                }
                            }
                        }
                    }

                    // Updating the pick list status to shipped of all the pick lists where all items are completely picked
                    if (pickListsToProcess.Count > 0)
                    {
                        // Built on Connection, which was enlisted in the transaction, so the
                        // status updates commit or roll back with the documents.
                        var tordeniaPickListProvider = new TordeniaPickListProvider(Connection);
                        foreach (int pickListEntry in pickListsToProcess)
                        {
                            tordeniaPickListProvider.UpdatePickListStatusToShippedWhenNeeded(pickListEntry);
                        }
                    }

                    // END TRANSACTION scope. Transaction gets committed in case this gets executed (otherwise transaction gets rolled back)
                    trScope.Complete();
                }
            }
            finally
            {
                // Disposes the document held at exit, whether or not the scope was completed.
                if (tordeniaSalesShipping != null)
                {
                    tordeniaSalesShipping.Dispose();
                }
            }
        }

        /// <summary>
        /// During the creation of the sales delivery, we add all parent/child combinations with the quantity of the child items. 
        /// However, we need to make sure thet in the case that item A is child item and the item B the same item A, only the quantity of item B is correctly added. (If not, too much will be added on the sales shipping)
        /// </summary>
        /// <param name="itemLineSalesItemQuantities"></param>
        private void SetCorrectSalesItemQuantity(TordeniaDictionary<string, KeyValuePair<TordeniaSalesShippingLine, double>> itemLineSalesItemQuantities, TordeniaDictionary<string, Logex.Data.DataObjects.TordeniaItemInfo> itemInfosCache)
        {
            // Copies each key with its summed quantity into a plain map, which is passed whole for
            // every parent line.
            var keyQuantityPairs = new TordeniaDictionary<string, double>();
            itemLineSalesItemQuantities.ToList().ForEach(item => keyQuantityPairs.Add(item.Key, item.Value.Value));

            // Each parent placeholder is visited once even when several component lines point to
            // it, because the parent lines are gathered into a set.
            foreach (var item in itemLineSalesItemQuantities.Values.ToList().Select(salesItemQuantity => salesItemQuantity.Key).ToHashSet())
            {
                // A null BaseEntry or BaseLine is passed as -1. A result of double.MaxValue
                // applies nothing, so the line keeps its current quantity, such as the -1
                // placeholder. Any other result replaces it.
                var quantity = GetCorrectSalesItemQuantity(keyQuantityPairs, itemInfosCache, item.BaseEntry ?? -1, item.BaseLine ?? -1, item.BaseType, item.ItemCode);

                if (quantity != double.MaxValue)
                {
                    item.Quantity = quantity;
                }
            }
        }

        /// <summary>
        /// Extension parameter keys, each made of ExtCode, a dot and a suffix. The suffixes
        /// SDG-G1D, SDG-GFC, SDG-JC, SDG-GFOB and SDG-GFHL are the keys read at the start of
        /// AddSalesDeliveryNoteFromPickList. Example: ExtParamGroupOn1Delivery is
        /// 'PSSMSOGE.SDG-G1D'.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "PSSMSOGE"; // TordeniaSalesShippingSelectionsOneGeneratorExtensionParams

            public const string ExtParamAllowLoadingLUOnNotFullyPackedPL = ExtCode + ".SDG-LLPP";
            public const string ExtParamGroupOn1Delivery = ExtCode + ".SDG-G1D";
            public const string ExtParamGroupSimilarPicklists = ExtCode + ".SDG-GSP";
            public const string ExtParamAllowShippingOfPartialLUID = ExtCode + ".SDG-APSL";
            public const string ExtParamGroupingFilterColumns = ExtCode + ".SDG-GFC";
            public const string ExtParamJoinClauseForAdditionalInfo = ExtCode + ".SDG-JC";
            public const string ExtParamFillPackingInfo = ExtCode + ".SDG-FPI";
            public const string ExtParamCopyTextLines = ExtCode + ".SDG-CTL";
            public const string ExtParamGroupingFilterOrderBy = ExtCode + ".SDG-GFOB";
            public const string ExtParamJoinGroupFilterAdditionOnHeaderLevel = ExtCode + ".SDG-GFHL";
            
        }

        /// <summary>
        /// Holds the two group name constants, General and Grouping.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
            public const string GROUPING = "Grouping";
        }
    }
}
