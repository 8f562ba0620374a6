/*
 * Reads, creates, validates, closes and deletes the records that tie serial numbers to documents,
 * using an SBO-style database connection. Every read method asks an SboCommands builder for a
 * query or where clause, runs it on Connection through SboRecordsetHelper or
 * TordeniaInternalBusinessObjectHelper, and copies each row into a collection, a list or a
 * case-insensitive dictionary. The validation overrides add quantity and duplicate checks on top
 * of the base provider's checks before a link is saved. Connection must be set before any method
 * runs, because every query reads its DbTool, DbCultureInfo or user key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Adds document-link queries and sales-order and purchase-delivery validation to the generic
    /// internal-key provider for TordeniaSerialNumberLinkToDocument.
    /// </summary>
    public class TordeniaSerialNumberLinkToDocumentProvider
        : TordeniaDataInternalKeyProvider<TordeniaSerialNumberLinkToDocument>
    {
        /// <summary>
        /// One logger shared by all instances; it is passed to every recordset run and every error
        /// factory call.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Does not assign Connection, so the caller must set it before calling any query method.
        /// </summary>
        public TordeniaSerialNumberLinkToDocumentProvider()
        {
        }

        public TordeniaSerialNumberLinkToDocumentProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Sets LinkStatus to NotProcessed on top of the base defaults; LinkSerialNumbers gets its
        /// links from here, so they start in that state.
        /// </summary>
        public override TordeniaSerialNumberLinkToDocument GetNewBO()
        {
            TordeniaSerialNumberLinkToDocument result = base.GetNewBO();
            result.LinkStatus = TordeniaSerialNumberLinkStatus.NotProcessed;

            return result;
        }

        /// <summary>
        /// Returns the InternalKey of each matching link row in the order the query yields them, or
        /// an empty collection when nothing matches. The three trailing nulls fill the builder's
        /// extra parameters.
        /// </summary>
        public Collection<int> GetLinkedDocumentSerialNumberKey(int? serialKey, string serialNumber,
            int? itriKey, string baseType, int? baseEntry, int? baseLine, bool? inStock,
            string tordeniaWarehouseCode, string itemCode)
        {
            Collection<int> result = new Collection<int>();

            var query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumber,
                itriKey, baseType, baseEntry, baseLine, inStock, tordeniaWarehouseCode,
                itemCode, null, null, null, Connection.DbTool);

            // The using block disposes the recordset even if reading a row throws.
            using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Each pass reads the current row and then calls MoveNext. Without MoveNext, EoF
                // never becomes true and the loop never ends.
                while (!rec.EoF)
                {
                    result.Add(rec.GetTypedValue<int>("InternalKey"));
                    rec.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns whole business objects rather than keys. The caller owns the returned
        /// CollectionWithDispose. Null is passed in place of the status list.
        /// </summary>
        public CollectionWithDispose<TordeniaSerialNumberLinkToDocument>
            GetLinkedDocumentSerialNumberObject(string baseType, int baseEntry, int? baseLine)
        {
            CollectionWithDispose<TordeniaSerialNumberLinkToDocument> result
                = new CollectionWithDispose<TordeniaSerialNumberLinkToDocument>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log,
                Connection, typeof(TordeniaSerialNumberLinkToDocument),
                SboCommands.GetWhereClauseGetLinkedDocumentSerialNumberObject(baseType, baseEntry,
                    baseLine, null, Connection.DbCultureInfo),
                null, false, result);

            return result;
        }

        /// <summary>
        /// Same lookup as the overload above, but first turns each requested link status into the
        /// string stored in the status column.
        /// </summary>
        public CollectionWithDispose<TordeniaSerialNumberLinkToDocument>
            GetLinkedDocumentSerialNumberObject(string baseType, int baseEntry, int? baseLine,
                Collection<TordeniaSerialNumberLinkStatus> linkStatuses)
        {
            CollectionWithDispose<TordeniaSerialNumberLinkToDocument> result
                = new CollectionWithDispose<TordeniaSerialNumberLinkToDocument>();

            var linkStatusConvertor = new TordeniaSerialNumberLinkStatusConvertor();
            Collection<string> linkStatusColumnValues = new Collection<string>();
            // A null status list becomes an empty collection here, so the builder gets an empty
            // list rather than null, unlike the overload above.
            if (linkStatuses != null)
            {
                foreach (var item in linkStatuses)
                {
                    // The converter's result is cast to string, so a non-string column value would
                    // throw InvalidCastException.
                    linkStatusColumnValues.Add((string)linkStatusConvertor.ConvertBOPropertyToColumn(item));
                }
            }

            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log,
                Connection, typeof(TordeniaSerialNumberLinkToDocument),
                SboCommands.GetWhereClauseGetLinkedDocumentSerialNumberObject(baseType, baseEntry,
                    baseLine, linkStatusColumnValues, Connection.DbCultureInfo),
                null, false, result);

            return result;
        }

        /// <summary>
        /// Groups link keys under their serial number, ignoring case. For example, rows ("ab",5),
        /// ("AB",7) and ("cd",9) give {"ab":[5,7], "cd":[9]}, and each key keeps the casing of the
        /// first row seen.
        /// </summary>
        public TordeniaDictionary<string, List<int>> GetLinkedDocumentSerialNumber(
            int? serialKey, Collection<string> serialNumbers, int? itriKey, string baseType, int? baseEntry,
            int? baseLine, bool? inStock, string tordeniaWarehouseCode, string itemCode)
        {
            TordeniaDictionary<string, List<int>> result
                = new TordeniaDictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

            // Uses the builder overload that takes a collection of serial numbers and more
            // parameters than the single-number call in GetLinkedDocumentSerialNumberKey.
            var query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers,
                itriKey, baseType, baseEntry, baseLine, inStock, tordeniaWarehouseCode,
                itemCode, null, null, null, null, false, null, null, Connection.DbTool);

            using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rec.EoF)
                {
                    string serialNumber = rec.GetTypedValue<string>("SerialNumber");
                    int serialLinkKey = rec.GetTypedValue<int>("InternalKey");
                    List<int> serialKeys;
                    // The first row for a serial number creates its list and stores it. Later rows
                    // append to the same list object.
                    if (!result.TryGetValue(serialNumber, out serialKeys))
                    {
                        serialKeys = new List<int>();
                        result.Add(serialNumber, serialKeys);
                    }

                    serialKeys.Add(serialLinkKey);
                    rec.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Maps each serial number on the document to its serial key and system number. Unlike the
        /// grouping method above, it uses Add, so it expects each serial number, ignoring case,
        /// only once in the result. The statuses here are already column strings and go to the
        /// builder unconverted.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetSerialNumbersLinkedToDocument(
            string baseType, int baseEntry, int? baseLine,
            Collection<string> linkStatuses = null)
        {
            var result = new TordeniaDictionary<string, SerialNumberDetails>(StringComparer.OrdinalIgnoreCase);

            var query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(null, null, null, baseType,
                baseEntry, baseLine, null, null, null, null, null, null, linkStatuses, false, null,
                null, Connection.DbTool);

            using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rec.EoF)
                {
                    // SysNumber is read as nullable, so rows without a system serial number still
                    // load.
                    result.Add(rec.GetTypedValue<string>("SerialNumber"),
                        new SerialNumberDetails
                        {
                            TordeniaInternalKey = rec.GetTypedValue<int>("SerialKey"),
                            SystemSerialNumber = rec.GetTypedValue<int?>("SysNumber")
                        });
                    rec.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one statement for all the given serials and runs it inside a new transaction
        /// scope from the connection.
        /// </summary>
        public void RemoveSerialsFromLuid(Collection<string> serialsToRemoveFromLuid)
        {
            var query = SboCommands.RemoveSerialsFromLuid(serialsToRemoveFromLuid, Connection.DbTool);
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                // Complete is reached only when the statement ran without throwing, so a failed
                // run leaves the scope uncompleted when it is disposed.
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Passes null statuses, which the overload below turns into an empty status list.
        /// </summary>
        public SerialNumberInfoList GetSerialNumbersInfoLinkedToDocument(string baseType, int? baseEntry, int? baseLine)
        {
            return GetSerialNumbersInfoLinkedToDocument(baseType, baseEntry, baseLine, null);
        }

        /// <summary>
        /// Loads full serial details for every link on the document, after converting the status
        /// filter as GetLinkedDocumentSerialNumberObject does. Each row adds one SerialNumberInfo
        /// to the list through AddInfo.
        /// </summary>
        public SerialNumberInfoList GetSerialNumbersInfoLinkedToDocument(string baseType, int? baseEntry,
            int? baseLine, Collection<TordeniaSerialNumberLinkStatus> linkStatuses)
        {
            var result = new SerialNumberInfoList();

            var linkStatusConvertor = new TordeniaSerialNumberLinkStatusConvertor();
            Collection<string> linkStatusColumnValues = new Collection<string>();
            if (linkStatuses != null)
            {
                foreach (var item in linkStatuses)
                {
                    linkStatusColumnValues.Add((string)linkStatusConvertor.ConvertBOPropertyToColumn(item));
                }
            }

            string query
                = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(null, null, null, baseType, baseEntry,
                    baseLine, null, null, null, null, null, null, linkStatusColumnValues, false, null, null,
                    Connection.DbTool);

            using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rec.EoF)
                {
                    SerialNumberInfo serialNumberInfo = new SerialNumberInfo();
                    // BatchNumber2 is filled from the InternalBatchNumber column.
                    serialNumberInfo.BatchNumber = rec.GetTypedValue<string>(
                        "BatchNumber");
                    serialNumberInfo.BatchNumber2 = rec.GetTypedValue<string>(
                        "InternalBatchNumber");
                    serialNumberInfo.BestBeforeDate = rec.GetTypedValue<DateTime?>(
                        "BestBeforeDate");
                    serialNumberInfo.Information1 = rec.GetTypedValue<string>(
                        "Information1");
                    serialNumberInfo.Information2 = rec.GetTypedValue<string>(
                        "Information2");
                    serialNumberInfo.ItemCode = rec.GetTypedValue<string>(
                        "ItemCode");
                    serialNumberInfo.ItriKey = rec.GetTypedValue<int?>(
                        "ItriKey");
                    serialNumberInfo.LUID = rec.GetTypedValue<int?>(
                        "LUID");
                    serialNumberInfo.SerialNumber = rec.GetTypedValue<string>(
                        "SerialNumber");
                    serialNumberInfo.SerialKey = rec.GetTypedValue<int>(
                        "SerialKey");

                    // SerialLinkKey is the link row's own InternalKey. SerialKey above is the key
                    // of the serial number itself.
                    serialNumberInfo.SerialLinkKey = rec.GetTypedValue<int?>(
                        "InternalKey");
                    serialNumberInfo.BaseType = rec.GetTypedValue<string>(
                        "BaseType");
                    serialNumberInfo.BaseEntry = rec.GetTypedValue<int?>(
                        "BaseEntry");
                    serialNumberInfo.BaseLine = rec.GetTypedValue<int?>(
                        "BaseLine");

                    result.AddInfo(serialNumberInfo);

                    rec.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the sales serial numbers of a document that are not linked to an open proposal,
        /// keyed by serial key. It maps each row with the same column-to-property steps as
        /// GetSerialNumbersInfoLinkedToDocument.
        /// </summary>
        public TordeniaDictionary<int, SerialNumberInfo>
            GetSalesSerialNumbersInfoNotLinkedToOpenProposal(string baseType, int baseEntry, int? baseLine)
        {
            var result = new TordeniaDictionary<int, SerialNumberInfo>();
            // This builder takes the culture info, not DbTool, and gets nulls for its first three
            // filters.
            string query = SboCommands.GeSalesSerialNumbersNotLinkedToProposal(null, null, null,
                baseType, baseEntry, baseLine, null, null, null, Connection.DbCultureInfo);

            using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rec.EoF)
                {
                    SerialNumberInfo serialNumberInfo = new SerialNumberInfo();
                    serialNumberInfo.BatchNumber = rec.GetTypedValue<string>(
                        "BatchNumber");
                    serialNumberInfo.BatchNumber2 = rec.GetTypedValue<string>(
                        "InternalBatchNumber");
                    serialNumberInfo.BestBeforeDate = rec.GetTypedValue<DateTime?>(
                        "BestBeforeDate");
                    serialNumberInfo.Information1 = rec.GetTypedValue<string>(
                        "Information1");
                    serialNumberInfo.Information2 = rec.GetTypedValue<string>(
                        "Information2");
                    serialNumberInfo.ItemCode = rec.GetTypedValue<string>(
                        "ItemCode");
                    serialNumberInfo.ItriKey = rec.GetTypedValue<int?>(
                        "ItriKey");
                    serialNumberInfo.LUID = rec.GetTypedValue<int?>(
                        "LUID");
                    serialNumberInfo.SerialNumber = rec.GetTypedValue<string>(
                        "SerialNumber");
                    serialNumberInfo.SerialKey = rec.GetTypedValue<int>(
                        "SerialKey");

                    serialNumberInfo.SerialLinkKey = rec.GetTypedValue<int?>(
                        "InternalKey");
                    serialNumberInfo.BaseType = rec.GetTypedValue<string>(
                        "BaseType");
                    serialNumberInfo.BaseEntry = rec.GetTypedValue<int?>(
                        "BaseEntry");
                    serialNumberInfo.BaseLine = rec.GetTypedValue<int?>(
                        "BaseLine");

                    // The dictionary key is the SerialKey column read again, so it equals
                    // serialNumberInfo.SerialKey.
                    result.Add(rec.GetTypedValue<int>("SerialKey"), serialNumberInfo);

                    rec.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the delete directly through CreateCommand, with no transaction scope and no
        /// recordset helper, so nothing is logged through s_log here.
        /// </summary>
        public void DeleteAllSerialNumberLinks(string baseType, int? baseEntry, int? baseLine)
        {
            string query = SboCommands.GetQueryDeleteSerialNumberLinkToDocument(baseType, baseEntry, baseLine,
                Connection.DbCultureInfo);
            Connection.CreateCommand(query).ExecuteNonQuery();
        }

        /// <summary>
        /// Marks all links of the document, or of a single line when baseLine is given, as closed.
        /// The current SBO user's internal key is passed to the builder with them.
        /// </summary>
        public void CloseAllSerialNumberLinks(string baseType, int? baseEntry, int? baseLine = null)
        {
            string query = SboCommands.GetQueryCloseSerialNumberLinkToDocument(baseType, baseEntry,
                baseLine, Connection.DbCultureInfo, Connection.InternalKeySboUser);
            Connection.CreateCommand(query).ExecuteNonQuery();
        }

        /// <summary>
        /// Maps each serial number picked for the given sales deliveries to its link InternalKey,
        /// ignoring the case of the serial number.
        /// </summary>
        public TordeniaDictionary<string, int> GetSerialNumbersLinkedToPickListForDelivery(
            Collection<int> listOfSalesDeliveryDocEntries)
        {
            var result = new TordeniaDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            string query = SboCommands.GetQueryGetSerialNumbersLinkedToPickListForDelivery(
                listOfSalesDeliveryDocEntries, Connection.DbCultureInfo);
            using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rec.EoF)
                {
                    result.Add(rec.GetTypedValue<string>("SerialNumber"),
                        rec.GetTypedValue<int>("InternalKey"));
                    rec.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from the base errors, then checks only sales-order and purchase-delivery links.
        /// Any other BaseType gets no extra check. A link is refused when the line already has at
        /// least as many links as its quantity. For example, with an open quantity of 3, a third
        /// link is accepted when 2 exist, and a fourth is refused when 3 exist.
        /// </summary>
        public override Collection<FensanixError> IsNewBOValid(TordeniaSerialNumberLinkToDocument bo)
        {
            Collection <FensanixError> errors = base.IsNewBOValid(bo);

            switch (bo.BaseType)
            {
                case SboObjectTypes.SalesOrder:
                    string query = SboCommands.GetSerialNumbersLinkCountForSalesOrder(
                        bo.BaseEntry, bo.BaseLine, Connection.DbCultureInfo);

                    using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        // No row means the count check is skipped and no error is added.
                        if (!rec.EoF)
                        {
                            // The link count comes back in the InternalKey column. It is converted
                            // to double to compare with the quantity.
                            double serialNumbersCount = Convert.ToDouble(rec.GetTypedValue<int>(
                                "InternalKey"));
                            double openQuantity = rec.GetTypedValue<double>("OpenQty");
                            if (serialNumbersCount >= openQuantity)
                            {
                                errors.Add(FensanixErrors.SerialNumberLinkCannotBeMoreThanOpenQuantity(
                                    s_log, bo.BaseType, bo.BaseEntry, bo.BaseLine));
                            }
                        }
                    }

                    break;

                case SboObjectTypes.PurchaseDelivery:
                    // Reuses the query variable declared in the sales-order section, since switch
                    // sections share one scope. Purchase deliveries compare against the line's
                    // Quantity column rather than OpenQty, and the PDN1 table name is passed to
                    // the builder.
                    query = SboCommands.GetSerialNumbersLinkCountForSAPDocument(
                        bo.BaseEntry, bo.BaseLine, false, false, "PDN1", Connection.DbCultureInfo);

                    using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        if (!rec.EoF)
                        {
                            double serialNumbersCount = Convert.ToDouble(rec.GetTypedValue<int>(
                                "InternalKey"));
                            double openQuantity = rec.GetTypedValue<double>("Quantity");
                            if (serialNumbersCount >= openQuantity)
                            {
                                errors.Add(FensanixErrors.SerialNumberLinkCannotBeMoreThanOpenQuantity(
                                    s_log, bo.BaseType, bo.BaseEntry, bo.BaseLine));
                            }
                        }
                    }
                    break;
            }

            return errors;
        }

        /// <summary>
        /// Runs the base checks, then two extra checks for sales-order links only. Each check adds
        /// an error when its query returns any row.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaSerialNumberLinkToDocument bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (bo.BaseType == SboObjectTypes.SalesOrder)
            {
                // A returned row adds the multiple-batches error for this line.
                string query = SboCommands.GetSerialNumbersWithDifferentItriForSalesOrder(
                    bo.SerialKey, bo.BaseEntry, bo.BaseLine, Connection.DbCultureInfo);

                using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!rec.EoF)
                    {
                        errors.Add(FensanixErrors.SerialNumberLinkMultipleBatchesNotAllowed(s_log,
                            bo.BaseType, bo.BaseEntry, bo.BaseLine));
                    }
                }

                // BaseLine.Value throws InvalidOperationException when BaseLine is null, so
                // sales-order links must carry a line. A returned row means this serial is already
                // linked to that document and line.
                query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(bo.SerialKey, null, null,
                    bo.BaseType, null, null, null, null, null, bo.BaseType, bo.BaseEntry,
                    new Collection<int>() { bo.BaseLine.Value }, null, true, null, null, Connection.DbTool);

                using (var rec = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!rec.EoF)
                    {
                        errors.Add(FensanixErrors.SerialNumberLinkAlreadyLinkedToDocument(s_log,
                            bo.BaseType, bo.BaseEntry, bo.BaseLine));
                    }
                }
            }
        }

        /// <summary>
        /// Creates one link per serial number. Each link ties the whole document to the serial, so
        /// BaseLine stays null, and BaseType is the fixed "TORDENIA_MOHE" rather than a document type
        /// number.
        /// </summary>
        public void LinkSerialNumbers(int docEntry, TordeniaDictionary<string, SerialNumberDetails> listOfCreatedSerialNumbers)
        {
            foreach (var serialNumber in listOfCreatedSerialNumbers.Keys)
            {
                // Each link comes from GetNewBO, so it starts as NotProcessed, and it is disposed
                // right after AddBO.
                using (TordeniaSerialNumberLinkToDocument newLink = GetNewBO())
                {
                    newLink.BaseEntry = docEntry;
                    newLink.BaseLine = null;
                    newLink.BaseType = "TORDENIA_MOHE";
                    // The stored serial key is the TordeniaInternalKey of the created serial
                    // number's details.
                    newLink.SerialKey = listOfCreatedSerialNumbers[serialNumber].TordeniaInternalKey;
                    AddBO(newLink);
                }
            }
        }
    }
}
