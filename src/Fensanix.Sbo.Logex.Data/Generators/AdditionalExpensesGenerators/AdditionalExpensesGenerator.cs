/*
 * Copies additional expenses onto sales and purchase documents from the documents their lines were
 * based on. There are two kinds of entry point. The overloads that take a typed document work
 * through a document provider and return the same document. The list-based
 * ...ForSales.../...ForPurchase... methods fill XML row lists in place. Each entry point first
 * collects the distinct base entries of its lines, split by base document type. It then runs a
 * header-level query from SboCommands and turns each result row into a document-level expense that
 * points at the base document line. Last, it runs a line-level query built by
 * BuildQueryExpenseLines to attach expense groups to each line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators
{
    /// <summary>
    /// Derives from SboProvider to get the Connection that every query here runs against. Both
    /// database lookups of an operation go through that one connection.
    /// </summary>
    public class AdditionalExpensesGenerator : SboProvider, IAdditionalExpensesGenerator
    {
        /// <summary>
        /// Passed to SboRecordsetHelper when the line-level expense queries run and when their
        /// recordsets are converted.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        /// <summary>
        /// Leaves Connection unset, so it must be assigned before any Generate method is called,
        /// since each one reads Connection.
        /// </summary>
        public AdditionalExpensesGenerator()
        {
        }

        public AdditionalExpensesGenerator(SboConnection conn)
        {
            // Throws InvalidCastException if the connection is not a TordeniaDbConnection.
            Connection = conn;
        }

        /// <summary>
        /// Sorts base entries into two collections. Entries of lines based on a sales order go into
        /// the first collection and all others into the second, whatever their type, and the first
        /// is passed as the query's first argument. Unlike the list-based methods, this one has no
        /// early exit for an empty document.
        /// </summary>
        public TordeniaSalesDeliveryNote GenerateAdditionalExpenses(TordeniaSalesDeliveryNote delNote)
        {
            var provider = new TordeniaSalesDeliveryNoteProvider(Connection);
            var deliveryNoteEntries = new Collection<int>();
            var orderEntries = new Collection<int>();
            foreach (var line in delNote.Lines)
            {
                // Contains keeps each base entry once, so three lines copied from the same order
                // yield a single entry.
                if (line.BaseType == Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesOrder)
                {
                    if (!deliveryNoteEntries.Contains(line.BaseEntry))
                    {
                        deliveryNoteEntries.Add(line.BaseEntry);
                    }
                }
                else
                {
                    if (!orderEntries.Contains(line.BaseEntry))
                    {
                        orderEntries.Add(line.BaseEntry);
                    }
                }
            }
            // The query receives the sales-order-based entries first, the same position
            // GenerateAdditionalExpensesForSalesDelivery uses for its salesOrderEntries.
            var query = SboCommands.GetQueryGetAllAdditionalExpensesForSalesDelivery(deliveryNoteEntries, orderEntries, Connection.DbCultureInfo);
            using (var recordset = new Foundation.Data.Sbo.Providers.TordeniaCommandProviderInternal(Connection).RunQuery(query))
            {
                while (!recordset.EoF)
                {
                    // The provider call builds the expense object from delNote; this loop only
                    // writes the base-document link fields on the object it returns.
                    var newAddedDocumentAdditionalExpenses = provider.GetNewAddedDocumentAdditionalExpenses(delNote);
                    newAddedDocumentAdditionalExpenses.BaseDocEntry = recordset.GetTypedValue<int>("DocEntry");
                    newAddedDocumentAdditionalExpenses.BaseDocLine = recordset.GetTypedValue<int>("LineNum");
                    // ObjType is read as a string and parsed, so a non-numeric value makes
                    // Convert.ToInt32 throw a FormatException.
                    newAddedDocumentAdditionalExpenses.BaseDocType = Convert.ToInt32(recordset.GetTypedValue<string>("ObjType"));
                    recordset.MoveNext();
                }
            }

            // Runs only after the header-level expenses exist, because it may reuse the first
            // expense already present on a line.
            AddExpenseLines(delNote, provider);

            return delNote;
        }

        /// <summary>
        /// Only lines based on a sales order or a sales invoice are collected, and lines of any
        /// other base type are skipped. If neither kind occurs, the method returns before any query
        /// runs and leaves all three lists unchanged.
        /// </summary>
        public void GenerateAdditionalExpensesForSalesDelivery(List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses)
        {
            Collection<int> salesOrderEntries = new Collection<int>();
            Collection<int> salesDeliveryNoteEntries = new Collection<int>();

            foreach (var line in documentLines)
            {
                if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesOrder)
                {
                    if (!salesOrderEntries.Contains((int)line.BaseEntry))
                    {
                        salesOrderEntries.Add((int)line.BaseEntry);
                    }
                }
                else
                {
                    if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesInvoice)
                    {
                        if (!salesDeliveryNoteEntries.Contains((int)line.BaseEntry))
                        {
                            salesDeliveryNoteEntries.Add((int)line.BaseEntry);
                        }
                    }
                }
            }

            if (salesDeliveryNoteEntries.Count == 0 && salesOrderEntries.Count == 0)
            {
                return;
            }

            // Sales-order entries go in the first position, matching the typed overload above.
            var query = SboCommands.GetQueryGetAllAdditionalExpensesForSalesDelivery(salesOrderEntries, salesDeliveryNoteEntries, Connection.DbCultureInfo);
            AddAdditionalExpenses(documentLines, documentExpenses, documentLineExpeneses, query);
        }

        /// <summary>
        /// Shared by the list-based entry points. It appends one header expense row per query
        /// result to documentExpenses and then fills documentLineExpeneses with the per-line
        /// groups. The query text is built by the caller, so sales return and delivery/invoice
        /// lookups can share this code.
        /// </summary>
        private void AddAdditionalExpenses(
            List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines,
            List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses,
            List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses,
            string query)
        {
            using (var recordset = new Foundation.Data.Sbo.Providers.TordeniaCommandProviderInternal(Connection).RunQuery(query))
            {
                while (!recordset.EoF)
                {
                    var newAddedDocumentAdditionalExpenses = new Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentAdditionalExpensesRow();
                    // Numbers new rows by the list's current size, read before each Add. A list
                    // already holding 2 expenses gets rows numbered 2, 3 and so on, which
                    // continues the existing sequence.
                    newAddedDocumentAdditionalExpenses.LineNum = documentExpenses.Count;
                    // The enum names are stored as strings because the XML row types hold these
                    // fields as text.
                    newAddedDocumentAdditionalExpenses.TaxLiable = SAPbobsCOM.BoYesNoEnum.tYES.ToString();
                    newAddedDocumentAdditionalExpenses.TaxType = SAPbobsCOM.BoAdEpnsTaxTypes.aext_NormalTax.ToString();
                    newAddedDocumentAdditionalExpenses.BaseDocEntry = recordset.GetTypedValue<int>("DocEntry");
                    newAddedDocumentAdditionalExpenses.BaseDocLine = recordset.GetTypedValue<int>("LineNum");
                    newAddedDocumentAdditionalExpenses.BaseDocType = Convert.ToInt32(recordset.GetTypedValue<string>("ObjType"));
                    documentExpenses.Add(newAddedDocumentAdditionalExpenses);
                    recordset.MoveNext();
                }
            }

            // Runs whether or not the header query returned rows; the line-level query is built
            // from documentLines independently.
            AddExpenseLines(documentLines, documentLineExpeneses);
        }

        /// <summary>
        /// Only lines based on a sales return request are gathered, despite the collection's name.
        /// The query is built with Connection.DbTool rather than the culture info used by the other
        /// queries. An empty result returns early with the lists untouched.
        /// </summary>
        public void GenerateAdditionalExpensesForSalesReturn(List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses)
        {
            Collection<int> salesOrderEntries = new Collection<int>();

            foreach (var line in documentLines)
            {
                if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesReturnRequest && !salesOrderEntries.Contains((int)line.BaseEntry))
                {
                    salesOrderEntries.Add((int)line.BaseEntry);
                }
            }

            if (salesOrderEntries.Count == 0)
            {
                return;
            }

            var query = SboCommands.GetQueryGetAllAdditionalExpensesForSalesReturn(salesOrderEntries, Connection.DbTool);
            AddAdditionalExpenses(documentLines, documentExpenses, documentLineExpeneses, query);
        }

        /// <summary>
        /// Here sales-order-based entries go into orderEntries and every other base type goes into
        /// deliveryNoteEntries. Order entries are passed first to the sales invoice query.
        /// </summary>
        public TordeniaSalesInvoice GenerateAdditionalExpenses(TordeniaSalesInvoice invoice)
        {
            var provider = new TordeniaSalesInvoiceProvider(Connection);
            var deliveryNoteEntries = new Collection<int>();
            var orderEntries = new Collection<int>();
            foreach (var line in invoice.Lines)
            {
                if (line.BaseType == Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesOrder)
                {
                    if (!orderEntries.Contains(line.BaseEntry))
                    {
                        orderEntries.Add(line.BaseEntry);
                    }
                }
                else
                {
                    if (!deliveryNoteEntries.Contains(line.BaseEntry))
                    {
                        deliveryNoteEntries.Add(line.BaseEntry);
                    }
                }
            }
            var query = SboCommands.GetQueryGetAllAdditionalExpensesForSalesInvoice(orderEntries, deliveryNoteEntries, Connection.DbCultureInfo);
            using (var recordset = new Foundation.Data.Sbo.Providers.TordeniaCommandProviderInternal(Connection).RunQuery(query))
            {
                while (!recordset.EoF)
                {
                    // As with the delivery note, the provider supplies the expense object and only
                    // the base-document fields are set here.
                    var newAddedDocumentAdditionalExpenses = provider.GetNewAddedDocumentAdditionalExpenses(invoice);
                    newAddedDocumentAdditionalExpenses.BaseDocEntry = recordset.GetTypedValue<int>("DocEntry");
                    newAddedDocumentAdditionalExpenses.BaseDocLine = recordset.GetTypedValue<int>("LineNum");
                    newAddedDocumentAdditionalExpenses.BaseDocType = Convert.ToInt32(recordset.GetTypedValue<string>("ObjType"));
                    recordset.MoveNext();
                }
            }

            AddExpenseLines(invoice, provider);

            return invoice;
        }

        /// <summary>
        /// Lines based on a sales order feed the first query argument and those based on a sales
        /// delivery note feed the second. The first line with any other base type makes the whole
        /// method return, so no expenses are added even for lines already collected. With no lines
        /// at all, the query still runs with two empty collections.
        /// </summary>
        public void GenerateAdditionalExpensesForSalesInvoice(List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses)
        {
            Collection<int> salesDeliveryNoteEntries = new Collection<int>();
            Collection<int> salesOrderEntries = new Collection<int>();

            foreach (var line in documentLines)
            {
                if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesOrder)
                {
                    if (!salesDeliveryNoteEntries.Contains((int)line.BaseEntry))
                    {
                        salesDeliveryNoteEntries.Add((int)line.BaseEntry);
                    }
                }
                else
                {
                    if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.SalesDeliveryNote)
                    {
                        if (!salesOrderEntries.Contains((int)line.BaseEntry))
                        {
                            salesOrderEntries.Add((int)line.BaseEntry);
                        }
                    }
                    else
                    {
                        // Leaves before the query, so a single line of another base type, for
                        // example one with no base document, suppresses expenses for the whole
                        // document.
                        return;
                    }
                }                
            }

            var query = SboCommands.GetQueryGetAllAdditionalExpensesForSalesInvoice(salesDeliveryNoteEntries, salesOrderEntries, Connection.DbCultureInfo);
            AddAdditionalExpenses(documentLines, documentExpenses, documentLineExpeneses, query);
        }

        /// <summary>
        /// Follows the same two-step flow as the sales overloads, using purchase document types.
        /// Purchase-order-based entries go in the first position and everything else in the second.
        /// </summary>
        public TordeniaPurchaseDeliveryNote GenerateAdditionalExpenses(TordeniaPurchaseDeliveryNote delNote)
        {

            // The as-cast yields null when SboConnection is not a TordeniaDbConnection, and the
            // provider then receives null.
            var provider = new TordeniaPurchaseDeliveryNoteProvider(SboConnection);
            var deliveryNoteEntries = new Collection<int>();
            var orderEntries = new Collection<int>();
            foreach (var line in delNote.Lines)
            {
                if (line.BaseType == Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.PurchaseOrder)
                {
                    if (!deliveryNoteEntries.Contains(line.BaseEntry))
                    {
                        deliveryNoteEntries.Add(line.BaseEntry);
                    }
                }
                else
                {
                    if (!orderEntries.Contains(line.BaseEntry))
                    {
                        orderEntries.Add(line.BaseEntry);
                    }
                }
            }

            // Uses Connection both for the query text and for running it, while the provider above
            // was built from SboConnection.
            var query = SboCommands.GetQueryGetAllAdditionalExpensesForPurchaseDelivery(deliveryNoteEntries, orderEntries, Connection.DbCultureInfo);
            using (var recordset = new Foundation.Data.Sbo.Providers.TordeniaCommandProviderInternal(Connection).RunQuery(query))
            {
                while (!recordset.EoF)
                {
                    var newAddedDocumentAdditionalExpenses = provider.GetNewAddedDocumentAdditionalExpenses(delNote);
                    newAddedDocumentAdditionalExpenses.BaseDocEntry = recordset.GetTypedValue<int>("DocEntry");
                    newAddedDocumentAdditionalExpenses.BaseDocLine = recordset.GetTypedValue<int>("LineNum");
                    newAddedDocumentAdditionalExpenses.BaseDocType = Convert.ToInt32(recordset.GetTypedValue<string>("ObjType"));
                    recordset.MoveNext();
                }
            }

            AddExpenseLines(delNote, provider);

            return delNote;
        }

        /// <summary>
        /// Purchase-order-based lines feed the first query argument and purchase-invoice-based
        /// lines feed the second. Any other base type returns at once with nothing added, the same
        /// as the sales invoice method.
        /// </summary>
        public void GenerateAdditionalExpensesForPurchaseDelivery(List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses)
        {
            Collection<int> speciailPurchaseOrderEntries = new Collection<int>();
            Collection<int> purchaseOrderEntries = new Collection<int>();

            foreach (var line in documentLines)
            {
                if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.PurchaseOrder)
                {
                    if (!speciailPurchaseOrderEntries.Contains((int)line.BaseEntry))
                    {
                        speciailPurchaseOrderEntries.Add((int)line.BaseEntry);
                    }
                }
                else
                {
                    if (line.BaseType == (long)Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType.PurchaseInvoice)
                    {
                        if (!purchaseOrderEntries.Contains((int)line.BaseEntry))
                        {
                            purchaseOrderEntries.Add((int)line.BaseEntry);
                        }
                    }
                    else
                    {
                        return;
                    } 
                }
            }

            var query = SboCommands.GetQueryGetAllAdditionalExpensesForPurchaseDelivery(speciailPurchaseOrderEntries, purchaseOrderEntries, Connection.DbCultureInfo);
            AddAdditionalExpenses(documentLines, documentExpenses, documentLineExpeneses, query);
        }

        /// <summary>
        /// A row is added for every matching result row of each document line, so a base line
        /// carrying two expense groups yields two line-expense rows for that line. Nothing already
        /// in documentLinesExpenses is reused or replaced.
        /// </summary>
        private void AddExpenseLines(List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines, List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLinesExpenses)
        {
            var query = BuildQueryExpenseLines(documentLines);
            DataSet result = null;

            // The recordset is converted inside the using block because the DataSet must be taken
            // before the recordset is disposed. An empty result leaves result null and skips the
            // matching entirely.
            using (var recordset = Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (!recordset.EoF)
                {
                    result = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset);
                }
            }

            if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                foreach (var line in documentLines)
                {
                    // The filter matches a document line to its base line. BaseEntry 15, BaseLine
                    // 2 and a type whose int value is 5 give "DocEntry = 15 AND LineNum = 2 AND
                    // ObjType = 5".
                    var rows = result.Tables[0].Select(string.Format("{0} = {1} AND {2} = {3} AND {4} = {5}", "DocEntry", line.BaseEntry, "LineNum", line.BaseLine, "ObjType", (int)line.BaseType));
                    foreach (var row in rows)
                    {
                        Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow newExpenseLine = new Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesAdditionalExpensesRow();
                        // Ties the expense to the new document's own line number, not to the base
                        // line.
                        newExpenseLine.LineNumber = line.LineNum;
                        // GroupNum fills both the group code and the base group, so the copied
                        // group matches the base document.
                        newExpenseLine.GroupCode = Convert.ToInt32(row["GroupNum"]);
                        newExpenseLine.BaseGroup = Convert.ToInt32(row["GroupNum"]);
                        documentLinesExpenses.Add(newExpenseLine);
                    }
                }
            }
        }

        /// <summary>
        /// Matches result rows to lines in the same way as the list version, but it fills expenses
        /// through the provider. For each line, the first matching row reuses the line's existing
        /// first expense if it has one, and each later row gets a new expense from the provider.
        /// </summary>
        private void AddExpenseLines<T, S>(T document, SboDocumentProvider<T, S> provider) where T : Foundation.Data.Sbo.BusinessObjects.Generics.SboDocument<S>, new() where S : Foundation.Data.Sbo.BusinessObjects.SboDocumentLine, new()
        {
            var query = BuildQueryExpenseLines<T, S>(document);
            DataSet result = null;

            using (var recordset = Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (!recordset.EoF)
                {
                    result = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset);
                }
            }

            if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                foreach (var line in document.Lines)
                {
                    var rows = result.Tables[0].Select(string.Format("{0} = {1} AND {2} = {3} AND {4} = {5}", "DocEntry", line.BaseEntry, "LineNum", line.BaseLine, "ObjType", (int)line.BaseType));
                    // Resets for each document line, so the reuse of AdditionalExpenses[0] happens
                    // at most once per line.
                    var isFirstLineAdditionalExpenses = true;
                    foreach (var row in rows)
                    {
                        Foundation.Data.Sbo.BusinessObjects.SboDocumentLineAdditionalExpenses newExpenseLine;
                        if (line.AdditionalExpenses.Count > 0 && isFirstLineAdditionalExpenses)
                        {
                            newExpenseLine = line.AdditionalExpenses[0];
                        }
                        else
                        {
                            newExpenseLine = provider.GetNewAddedDocumentLineAdditionalExpenses(line);
                        }
                        // Only BaseGroup is set here; the other expense fields are left as the
                        // provider or the existing entry had them.
                        newExpenseLine.BaseGroup = Convert.ToInt32(row["GroupNum"]);
                        isFirstLineAdditionalExpenses = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one SELECT per base document type, with an OR chain holding one condition per
        /// line. The SELECTs are then joined with UNION. For two lines of type A and one of type B
        /// the result is "selA WHERE (a1) OR (a2) UNION selB WHERE (b1)", with the UNIONs on their
        /// own lines. No lines gives an empty string.
        /// </summary>
        private string BuildQueryExpenseLines(List<Foundation.Data.Sbo.BusinessObjects.XmlSerializing.TordeniaBOMBODocumentLinesRow> documentLines)
        {
            var sboLinkTypeWhere = new TordeniaDictionary<Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType, string>();

            foreach (var line in documentLines)
            {
                // The row stores BaseType as a long, so it is narrowed to int before it becomes
                // the enum used as the dictionary key.
                var sboLinkDocumentType = (Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType)(int)line.BaseType;
                // Defaults to OR; it switches to WHERE only when this line is the first of its
                // type, so the first condition of each SELECT opens its WHERE clause.
                var where = " OR ";
                if (!sboLinkTypeWhere.ContainsKey(sboLinkDocumentType))
                {
                    var newSelect = SboCommands.GetSelectForAdditionalExpensesForLine(sboLinkDocumentType, Connection.DbTool);
                    sboLinkTypeWhere.Add(sboLinkDocumentType, newSelect);
                    where = " WHERE ";
                }

                // Every condition is wrapped in parentheses, so any OR inside a generated clause
                // cannot mix with the chain joining the lines.
                sboLinkTypeWhere[sboLinkDocumentType] += where + " (" + SboCommands.GetWhereClauseForAdditionalExpensesForLine((int)line.BaseEntry, (int)line.BaseLine, sboLinkDocumentType, Connection.DbTool) + ")";
            }

            // Starts empty so the first SELECT has no leading UNION; every later one is prefixed
            // by it.
            var union = "";

            StringBuilder stringBuilder = new StringBuilder();

            foreach (var unionSelect in sboLinkTypeWhere.Values)
            {
                stringBuilder.Append(union);
                stringBuilder.Append(unionSelect);
                // UNION, unlike UNION ALL, drops rows that are identical across the SELECTs.
                union = "\r\n UNION \r\n";
            }

            return stringBuilder.ToString();
        }
        
        /// <summary>
        /// Does the same work as the list-based builder for a typed document. Here BaseType is
        /// already the enum and BaseEntry and BaseLine are already ints, so no casts are needed.
        /// </summary>
        private string BuildQueryExpenseLines<T, S>(T document) where T : Foundation.Data.Sbo.BusinessObjects.Generics.SboDocument<S>  where S : Foundation.Data.Sbo.BusinessObjects.SboDocumentLine, new()
        {
            var sboLinkTypeWhere = new TordeniaDictionary<Foundation.Data.Sbo.BusinessObjects.SboLinkDocumentType, string>();

            foreach (var line in document.Lines)
            {
                var where = " OR ";
                // Keyed by base type, so each type contributes a single SELECT however many lines
                // use it.
                if (!sboLinkTypeWhere.ContainsKey(line.BaseType))
                {
                    var newSelect = SboCommands.GetSelectForAdditionalExpensesForLine(line.BaseType, Connection.DbTool);
                    sboLinkTypeWhere.Add(line.BaseType, newSelect);
                    where = " WHERE ";
                }

                // The WHERE/OR choice made above decides whether this condition opens the clause
                // or extends it.
                sboLinkTypeWhere[line.BaseType] += where + " (" + SboCommands.GetWhereClauseForAdditionalExpensesForLine(line.BaseEntry, line.BaseLine, line.BaseType, Connection.DbTool) + ")";
            }

            var union = "";

            StringBuilder stringBuilder = new StringBuilder();

            // The order in which the per-type SELECTs appear follows the enumeration order of the
            // dictionary's Values.
            foreach (var unionSelect in sboLinkTypeWhere.Values)
            {
                stringBuilder.Append(union);
                stringBuilder.Append(unionSelect);
                union = "\r\n UNION \r\n";
            }

            return stringBuilder.ToString();
        }
    }
}
