/*
 * Imports advance shipping notices from CSV files, one ASN record per data line, all in one
 * transaction. The constructor fixes the column list, and the Get* helpers turn a cell into a
 * typed value by looking up the column's position in that list. ImportAdvanceShippingNotice first
 * collects purchase order entries and item codes from all lines and looks them up in bulk. It then
 * checks each line, creates batch and pallet data where needed, and adds the record. Any throw
 * before scope.Complete discards every record already added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.ImportExport.Files;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Default importer of advance shipping notices: a CSV file (separator as ImportCsv splits it)
    /// with one line per purchase order line to receive. The file's header names the columns (any
    /// order, optional columns may be left out); the parameter CSVCH of extension DEASINT gives
    /// the names shown for them. Every line becomes one ASN record of one group.
    /// </summary>
    public class TordeniaAdvanceShippingNoticeInterface : ImportCsv, ITordeniaAdvanceShippingNoticeInterface
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "DEASINT";
        }

        private static class ColumnDefs
        {
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
            public const string ItemCode = "ItemCode";
            public const string Quantity = "Quantity";
            public const string BatchNumber = "BatchNumber";
            public const string BatchNumber2 = "BatchNumber2";
            public const string BestBeforeDate = "BestBeforeDate";
            public const string SupplierPalletNumber = "SupplierPalletNumber";
        }

        /// <summary>
        /// Dates in the file are written as yyyyMMdd.
        /// </summary>
        private const string DateFormat = "yyyyMMdd";

        public TordeniaAdvanceShippingNoticeInterface()
            : base()
        {
            // GetString uses the positions 0 to 7 in this list as the column indexes into the
            // field value array. A column missing from this list always reads as null.
            Columns = new List<ColumnDef>
            {
                new ColumnDef(ColumnDefs.DocEntry, 0, true),
                new ColumnDef(ColumnDefs.LineNum, 1, true),
                new ColumnDef(ColumnDefs.ItemCode, 2, true),
                new ColumnDef(ColumnDefs.Quantity, 3, true),
                new ColumnDef(ColumnDefs.BatchNumber, 4),
                new ColumnDef(ColumnDefs.BatchNumber2, 5),
                new ColumnDef(ColumnDefs.BestBeforeDate, 6),
                new ColumnDef(ColumnDefs.SupplierPalletNumber, 7),
            };
        }

        /// <summary>
        /// Only the top folder is searched, and any .csv file there is returned regardless of its
        /// name.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            return Directory.GetFiles(inputPath, "*.csv");
        }

        /// <summary>
        /// Returns one reference (TORDENIA_ASND, key) per ASN record created. Nothing is kept when
        /// a line fails.
        /// </summary>
        public List<DocumentRef> ImportAdvanceShippingNotice(string filePath, TordeniaDbConnection conn)
        {
            s_log.Info("File path: " + filePath);

            // The custom header text is read from the IPMXASN parameter set. When CSVCH is absent,
            // null is passed on as the header.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = new TordeniaParameterValueProvider(conn).GetParameterValuesAsDictionary("IPMXASN", true, true, false, true);
            string customHeader = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "CSVCH", null);

            string[,] fieldValues = GetFieldValuesFromFile(filePath, customHeader, new List<ColumnDef>());

            var createdDocumentRefs = new List<DocumentRef>();
            // An empty file returns an empty list before any transaction or lookup is started.
            if (fieldValues.GetLength(0) == 0)
            {
                return createdDocumentRefs;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection is enlisted in the ambient transaction, so the providers created
                // below write inside the scope.
                conn.EnlistTransaction(Transaction.Current);

                var asnProvider = new TordeniaAdvanceShippingNoticeProvider(conn);
                var itemProvider = new TordeniaItemAllConnectionsProvider(conn);
                var transactionalInfoProvider = new TordeniaItemTransactionalInfoProvider(conn);
                var logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(conn);

                var docEntries = new Collection<int>();
                for (int i = 0; i < fieldValues.GetLength(0); i++)
                {
                    // Distinct entries are collected first so that one query can fetch the
                    // business partner of every purchase order in the file. A blank or non-integer
                    // DocEntry stops the import here, before anything is written.
                    int docEntry = GetInt(fieldValues, i, ColumnDefs.DocEntry);
                    if (!docEntries.Contains(docEntry))
                    {
                        docEntries.Add(docEntry);
                    }
                }

                var cardCodes = new Dictionary<int, KeyValuePair<string, string>>();
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetCardCodeAndNameDocEntries(docEntries, "OPOR", conn.DbCultureInfo), conn))
                {
                    while (!rs.EoF)
                    {
                        // Entries are keyed by DocEntry, so a repeated row for the same entry just
                        // overwrites the same pair.
                        cardCodes[rs.GetTypedValue<int>("DocEntry")] = new KeyValuePair<string, string>(rs.GetTypedValue<string>("CardCode"), rs.GetTypedValue<string>("CardName"));
                        rs.MoveNext();
                    }
                }

                // Item data is loaded once for the distinct item codes of all lines, rather than
                // once per line.
                Dictionary<string, TordeniaItemInfo> itemInfos = itemProvider.GetCachedItemInfoInDictionary(
                    Enumerable.Range(0, fieldValues.GetLength(0)).Select(i => GetString(fieldValues, i, ColumnDefs.ItemCode)).Distinct().ToList());

                // A single group id is taken once and shared by every record created from this
                // file.
                int groupId = asnProvider.GetNextGroupById();

                for (int i = 0; i < fieldValues.GetLength(0); i++)
                {
                    int docEntry = GetInt(fieldValues, i, ColumnDefs.DocEntry);
                    string itemCode = GetString(fieldValues, i, ColumnDefs.ItemCode);
                    string batchNumber = GetString(fieldValues, i, ColumnDefs.BatchNumber);
                    string batchNumber2 = GetString(fieldValues, i, ColumnDefs.BatchNumber2);
                    DateTime? bestBeforeDate = GetDate(fieldValues, i, ColumnDefs.BestBeforeDate);
                    string supplierPalletNumber = GetString(fieldValues, i, ColumnDefs.SupplierPalletNumber);

                    // A DocEntry that the OPOR query did not return fails the whole file, not just
                    // this line.
                    if (!cardCodes.ContainsKey(docEntry))
                    {
                        throw new FensanixException(FensanixErrors.CannotProcessASNMessageForNotExistingDocEntries(s_log, filePath, docEntry));
                    }

                    TordeniaItemInfo itemInfo;
                    if (!itemInfos.TryGetValue(itemCode, out itemInfo))
                    {
                        throw new Exception(string.Format("Line {0}: item '{1}' does not exist", i + 1, itemCode));
                    }

                    int? itemTransactionalInfoKey = null;
                    // Transactional info is only created when a value is given for a property the
                    // item actually tracks. For example, a batch number on an item without batch
                    // tracking, with no other values, leaves the key null. Once the condition
                    // holds, all three values are passed on.
                    if ((!string.IsNullOrEmpty(batchNumber) && itemInfo.HasBatchnumber)
                        || (!string.IsNullOrEmpty(batchNumber2) && itemInfo.HasSecondBatchNumber)
                        || (bestBeforeDate != null && itemInfo.HasBestBeforeDate))
                    {
                        itemTransactionalInfoKey = transactionalInfoProvider.GetCreateItemTransactionalInfoKey(itemCode, batchNumber, batchNumber2, bestBeforeDate);
                    }

                    int? luid = null;
                    string sscc = null;
                    if (!string.IsNullOrEmpty(supplierPalletNumber))
                    {
                        // Each non-empty supplier pallet number gets a new logistic unit, whose
                        // SSCC is returned through the out parameter.
                        luid = logisticUnitIDProvider.GenerateNewLogisticUnitSSCC(supplierPalletNumber, out sscc);
                    }

                    using (TordeniaAdvanceShippingNotice asn = asnProvider.GetNewBO())
                    {
                        asn.BaseType = SboObjectTypes.PurchaseOrder;
                        asn.BaseEntry = docEntry;
                        asn.BaseLine = GetInt(fieldValues, i, ColumnDefs.LineNum);
                        asn.CardCode = cardCodes[docEntry].Key;
                        asn.CardName = cardCodes[docEntry].Value;
                        asn.ItemCode = itemCode;
                        // The file quantity is in purchase units. For example, 3 with 12 items per
                        // purchase unit gives 36, while a factor of 0 is treated as 1 and gives 3.
                        asn.InventoryQuantity = GetDouble(fieldValues, i, ColumnDefs.Quantity)
                            * (itemInfo.NumberOfItemsPerPurchaseUnit != 0 ? itemInfo.NumberOfItemsPerPurchaseUnit : 1);
                        asn.ItemTransactionalInfoKey = itemTransactionalInfoKey;
                        asn.LUID = luid;
                        asn.SSCC = sscc;
                        asn.GroupBy = groupId;

                        // The key returned by AddBO is converted to int for the returned
                        // reference.
                        createdDocumentRefs.Add(new DocumentRef("TORDENIA_ASND", Convert.ToInt32(asnProvider.AddBO(asn))));
                    }
                }

                scope.Complete();
            }

            return createdDocumentRefs;
        }

        /// <summary>
        /// Blank or whitespace-only cells become null, and other values are trimmed, so " 42 "
        /// reads as "42".
        /// </summary>
        private string GetString(string[,] fieldValues, int line, string columnName)
        {
            ColumnDef column = Columns.FirstOrDefault(c => c.Name == columnName);
            if (column == null)
            {
                return null;
            }

            string value = fieldValues[line, column.Position];
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        private int GetInt(string[,] fieldValues, int line, string columnName)
        {
            int value;
            // A null from GetString makes TryParse fail, so an empty required integer cell throws
            // here. The line number in the message is the row index plus one.
            if (!int.TryParse(GetString(fieldValues, line, columnName), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                throw new Exception(string.Format("{0} in line {1} should be an integer", columnName, line + 1));
            }

            return value;
        }

        private double GetDouble(string[,] fieldValues, int line, string columnName)
        {
            double value;
            // Invariant parsing with NumberStyles.Float accepts "1.5" or "2e3" but rejects "1,5"
            // and thousands separators.
            if (!double.TryParse(GetString(fieldValues, line, columnName), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new Exception(string.Format("{0} in line {1} should be an integer or a decimal number", columnName, line + 1));
            }

            return value;
        }

        private DateTime? GetDate(string[,] fieldValues, int line, string columnName)
        {
            string text = GetString(fieldValues, line, columnName);
            // An empty date cell is allowed and yields null, which leaves the best-before date out
            // of the transactional info check.
            if (text == null)
            {
                return null;
            }

            DateTime value;
            // The text must match yyyyMMdd exactly, for example 20240315. "2024-03-15" throws.
            if (!DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                throw new Exception(string.Format("{0} in line {1} should be a date ({2})", columnName, line + 1, DateFormat));
            }

            return value;
        }
    }
}
