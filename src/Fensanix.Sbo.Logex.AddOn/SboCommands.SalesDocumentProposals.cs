/*
 * Builds SQL query text for the add-on's sales-document, dock and pick-list lookups, and none of
 * it is executed here: each method returns a string for the caller to run. The two sales-document
 * methods split a list of DocumentRef entries into orders ("17") and invoices ("13"), turn each
 * group into a comma-separated IN list, and join a select per type with UNION when both types are
 * present. One returns documents that have no TORDENIA_DOLL row, and the other returns document
 * lines filtered by comparing summed TORDENIA_DOLL quantities and delivery-line quantities with
 * each line's open and total quantities. The dock and pick-list methods assemble their queries on
 * a DbQueryBuilder from the given DbTool, and the batch method only forwards to another class.
 * Literal values go through SqlCommandHelper.FormatAndEscapeColumnValue with a culture rather than
 * being written into the text directly.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
		/// <summary>
		/// Returns sales orders ("17") and invoices ("13") from the given list that have no row in
		/// TORDENIA_DOLL for their type. Entries of any other DocType are skipped. If the list has no
		/// order or invoice, the result is an empty string, so callers must check before running
		/// it.
		/// </summary>
		public static string GetAllSalesDocumentsNoProposalsMade(Collection<DocumentRef> salesDocEntries, CultureInfo cultureInfo)
        {
            // The two lists hold DocEntry values in input order, one list per type. A DocEntry
            // given twice appears twice in its IN list, which leaves the IN result unchanged.
            List<int> orderDocEntryList = new List<int>();
            List<int> invoiceDocEntryList = new List<int>();

            StringBuilder orderDocEntryStatement = new StringBuilder();
            StringBuilder invoiceDocEntryStatement = new StringBuilder();

            // Each flag is true exactly when its list is non-empty, and the flags decide which
            // selects are emitted and whether UNION is written between them.
            bool orderFound = false;
            bool invoiceFound = false;

            // A null collection makes this foreach throw NullReferenceException. An empty one
            // leaves both flags false, so the method returns an empty string.
            foreach (DocumentRef doc in salesDocEntries)
            {
                // These codes must match the ObjType values compared against TORDENIA_DOLL further
                // down. A new type would need its own list, its own select and its own UNION
                // handling.
                if (doc.DocType == "17")
                {
                    orderDocEntryList.Add(doc.DocEntry);
                    orderFound = true;
                }
                else if (doc.DocType == "13")
                {
                    invoiceDocEntryList.Add(doc.DocEntry);
                    invoiceFound = true;
                }
            }

            // Builds the order IN list. The first value goes in alone and each later one is
            // prefixed with ", ", so there is no trailing separator; for entries 5 and 9 the
            // result is their two formatted values separated by ", ".
            for (int i = 0; i < orderDocEntryList.Count; i++)
            {
                if (i == 0)
                {
                    orderDocEntryStatement.AppendFormat("{0}", SqlCommandHelper.FormatAndEscapeColumnValue(orderDocEntryList[i], cultureInfo));
                }
                else
                {
                    orderDocEntryStatement.AppendFormat(", {0}", SqlCommandHelper.FormatAndEscapeColumnValue(orderDocEntryList[i], cultureInfo));
                }
            }

            // Same joining for invoice entries. The two lists stay separate because each feeds
            // only its own table's select.
            for (int i = 0; i < invoiceDocEntryList.Count; i++)
            {
                if (i == 0)
                {
                    invoiceDocEntryStatement.AppendFormat("{0}", SqlCommandHelper.FormatAndEscapeColumnValue(invoiceDocEntryList[i], cultureInfo));
                }
                else
                {
                    invoiceDocEntryStatement.AppendFormat(", {0}", SqlCommandHelper.FormatAndEscapeColumnValue(invoiceDocEntryList[i], cultureInfo));
                }
            }

            // A plain StringBuilder is used here, unlike the DbQueryBuilder in the other methods,
            // so no Translate flags are set on this statement.
            StringBuilder statement = new StringBuilder();

            // The order select keeps ORDR rows that are in the requested list and have no
            // TORDENIA_DOLL row of type "17". The ObjType filter in the NOT IN subquery means an
            // invoice proposal with the same DocEntry number does not hide an order.
            if (orderFound)
            {
                statement.AppendFormat("SELECT {0}, {1}, {2}, {3}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"), SqlCommandHelper.EscapeTableColumnName("ORDR", "ObjType"), SqlCommandHelper.EscapeTableColumnName("ORDR", "CardName"));
                statement.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));
                statement.AppendFormat("\r\n WHERE {0} NOT IN ( SELECT {1} FROM {2} WHERE {3} = {4} )", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"), SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"), SqlCommandHelper.FormatAndEscapeColumnValue("17", cultureInfo));
                statement.AppendFormat("\r\n AND {0}  IN  ( {1} )", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), orderDocEntryStatement);
            }

            // UNION is written only between two present selects, so a single type never leaves a
            // dangling UNION. Both selects return DocEntry, DocNum, ObjType and CardName in the
            // same order, which UNION needs to line up columns by position; UNION also drops
            // identical rows.
            if (orderFound && invoiceFound)
            {
                statement.Append("\r\n  UNION \r\n");
            }

            // The invoice select has the same shape against OINV with type "13". When no order is
            // present, it starts the statement directly.
            if (invoiceFound)
            {
                statement.AppendFormat("SELECT {0}, {1}, {2}, {3}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"), SqlCommandHelper.EscapeTableColumnName("OINV", "ObjType"), SqlCommandHelper.EscapeTableColumnName("OINV", "CardName"));
                statement.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OINV"));
                statement.AppendFormat("\r\n WHERE {0} NOT IN ( SELECT {1} FROM {2} WHERE {3} = {4} )", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"), SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"), SqlCommandHelper.FormatAndEscapeColumnValue("13", cultureInfo));
                statement.AppendFormat("\r\n AND {0}  IN  ( {1} )", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), invoiceDocEntryStatement);
            }

            return statement.ToString();
        }

        /// <summary>
        /// Returns query text for order and invoice lines from the given list, with each row's
        /// keys, document number, customer name, item, quantity and summed locked quantity from
        /// TORDENIA_DOLL (0 when there is none). Orders are picked by DocType "17" and invoices by
        /// "13", and other types are skipped. With neither present, nothing is appended to the
        /// builder before ToString.
        /// </summary>
        public static string GetAllSalesDocumentsPartiallyProposalsMade(Collection<DocumentRef> salesDocEntries, CultureInfo cultureInfo, Fensanix.Foundation.Data.DbClient.DbTool dbTool)
        {
            // Collects entries and builds the IN lists exactly as
            // GetAllSalesDocumentsNoProposalsMade does, including its handling of duplicates and
            // empty lists.
            List<int> orderDocEntryList = new List<int>();
            List<int> invoiceDocEntryList = new List<int>();

            StringBuilder orderDocEntryStatement = new StringBuilder();
            StringBuilder invoiceDocEntryStatement = new StringBuilder();

            bool orderFound = false;
            bool invoiceFound = false;

            foreach (DocumentRef doc in salesDocEntries)
            {
                if (doc.DocType == "17")
                {
                    orderDocEntryList.Add(doc.DocEntry);
                    orderFound = true;
                }
                else if (doc.DocType == "13")
                {
                    invoiceDocEntryList.Add(doc.DocEntry);
                    invoiceFound = true;
                }
            }

            for (int i = 0; i < orderDocEntryList.Count; i++)
            {
                if (i == 0)
                {
                    orderDocEntryStatement.AppendFormat("{0}", SqlCommandHelper.FormatAndEscapeColumnValue(orderDocEntryList[i], cultureInfo));
                }
                else
                {
                    orderDocEntryStatement.AppendFormat(", {0}", SqlCommandHelper.FormatAndEscapeColumnValue(orderDocEntryList[i], cultureInfo));
                }
            }

            for (int i = 0; i < invoiceDocEntryList.Count; i++)
            {
                if (i == 0)
                {
                    invoiceDocEntryStatement.AppendFormat("{0}", SqlCommandHelper.FormatAndEscapeColumnValue(invoiceDocEntryList[i], cultureInfo));
                }
                else
                {
                    invoiceDocEntryStatement.AppendFormat(", {0}", SqlCommandHelper.FormatAndEscapeColumnValue(invoiceDocEntryList[i], cultureInfo));
                }
            }

            // The builder comes from dbTool, and its Flags calls switch modes while text is
            // appended. In this method every IFNULL expression is appended while Translate is set.
            DbQueryBuilder statement = dbTool.GetQueryBuilder(false);

            if (orderFound)
            {
                // Translate is set before the select and TranslateOff after it. The same pairing
                // is repeated around each OR group below, and the pairs must stay in this order.
                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.Translate);

                // IFNULL turns the locked quantity into 0 when TORDENIA_DOLL has no row for the line,
                // because the join to T0 is a LEFT join.
                statement.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}, IFNULL({7},0) AS {8}",
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "CardName"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("T0", "LockedQuantity"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LockedQuantity"));

                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.TranslateOff);

                statement.AppendFormat("\r\n FROM {0}",
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR1"));

                // The inner join to the ORDR header brings in DocNum and CardName; a line without
                // a header row is dropped.
                statement.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} ",
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("ORDR"),
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"),
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
    
                // statement.WITH_NOLOCK is placed as {3} right after the table name, so the hint
                // attaches to TORDENIA_OITM_MANAGED_BY_TORDENIA before its ON clause.
                statement.AppendFormat("\r\n INNER JOIN {0} {3} ON {1} = {2} ",
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"), 
                    statement.WITH_NOLOCK);

                // This condition is appended right after the ON clause, so it belongs to the inner
                // join. Order lines whose item has no row with InvntItem 'Y' drop out of the order
                // result; the invoice select has no such restriction.
                statement.AppendFormat( "\r\n AND {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem"), 
                    SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));

                // Left join to delivery lines whose BaseEntry, BaseLine and BaseType point at this
                // order line. With no match, DLN1.Quantity is NULL, so OpenQty + NULL in the last
                // condition is NULL and that branch cannot pick the line. A line with several
                // matching delivery lines yields one row per match, and identical rows collapse
                // only when the UNION is written.
                statement.AppendFormat("\r\n LEFT OUTER JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                    SqlCommandHelper.EscapeTableName("DLN1"), 
                    SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseEntry"), 
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), 
                    SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseLine"), 
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"),
                    SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseType"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));

                // Sums TORDENIA_DOLL per document, line and type, so several proposal rows for one line
                // count as one total. For example, rows of 3 and 2 give 5 for comparison with
                // OpenQty.
                statement.AppendFormat("\r\n LEFT OUTER JOIN {0} AS {1} ON {2} = {3} AND {4} = {5} AND {6} = {7}",
                    string.Format(" \r\n( SELECT {0},{1}, {2}, SUM({3}) AS {4} FROM {5} GROUP BY {0}, {1}, {2} ) \r\n", 
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LineNum"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"),
                        SqlCommandHelper.EscapeColumnName("LockedQuantity"),
                        SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")),
                    SqlCommandHelper.EscapeColumnName("T0"),
                    SqlCommandHelper.EscapeTableColumnName("T0", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("T0", "ObjType"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"),
                    SqlCommandHelper.EscapeTableColumnName("T0", "LineNum"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));

                // Limits the lines to the requested orders, and the ObjType condition keeps only
                // RDR1 rows of type "17".
                statement.AppendFormat("\r\n WHERE {0}  IN  ( {1} )",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                    orderDocEntryStatement);

                statement.AppendFormat("\r\n  AND {0} = {1}",
                        SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"),
                        SqlCommandHelper.FormatAndEscapeColumnValue("17", cultureInfo));

                // Either of two alternatives keeps a line. First, the locked sum is below OpenQty
                // and the order has at least one TORDENIA_DOLL row of type "17": locked 5 against
                // OpenQty 10 passes, and 10 against 10 does not. Orders with no such row fail this
                // branch; those are the ones GetAllSalesDocumentsNoProposalsMade returns. Second,
                // OpenQty plus the delivered quantity differs from Quantity: 4 + 6 against 10
                // fails, and 4 + 3 against 10 passes.
                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.Translate);

                statement.AppendFormat("\r\n  AND ( ( IFNULL( {0}, 0) < {1} AND {2} IN ( {3} ) )",
                        SqlCommandHelper.EscapeTableColumnName("T0", "LockedQuantity"),
                        SqlCommandHelper.EscapeTableColumnName("RDR1", "OpenQty"),
                        SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                        string.Format("SELECT {0} FROM {1} WHERE {2} = {3}",
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"),
                            SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"),
                            SqlCommandHelper.FormatAndEscapeColumnValue("17", cultureInfo)));

                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.TranslateOff);

                // The final parenthesis closes the group opened in the previous condition, so this
                // OR stays inside that AND rather than widening the whole WHERE clause.
                statement.AppendFormat("\r\n  OR (  {0} + {1} ) <> {2} )",
                        SqlCommandHelper.EscapeTableColumnName("RDR1", "OpenQty"),
                        SqlCommandHelper.EscapeTableColumnName("DLN1", "Quantity"),
                        SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"));
            }

            // As in the first method, UNION joins the selects only when both exist. Both return
            // the same eight columns in the same order, and UNION drops identical rows.
            if (orderFound && invoiceFound)
            {
                statement.Append("\r\n  UNION \r\n");
            }

            if (invoiceFound)
            {
                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.Translate);

                // Mirrors the order select, but uses alias T1 and the invoice tables. The invoice
                // part has no join to TORDENIA_OITM_MANAGED_BY_TORDENIA.
                statement.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}, IFNULL({7},0) AS {8}",
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OINV", "CardName"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "ItemCode"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("T1", "LockedQuantity"),
                   Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LockedQuantity"));

                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.TranslateOff);

                statement.AppendFormat("\r\n FROM {0}",
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("INV1"));

                statement.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} ",
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OINV"),
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"),
                    Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));

                // Same delivery-line join as for orders, keyed on INV1's DocEntry, LineNum and
                // ObjType, so only DLN1 rows whose BaseType equals the invoice line's ObjType
                // match.
                statement.AppendFormat("\r\n LEFT OUTER JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                         SqlCommandHelper.EscapeTableName("DLN1"),
                         SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseEntry"),
                         SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"),
                         SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseLine"),
                         SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"),
                         SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseType"),
                         SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));

                // Same per-line sum of TORDENIA_DOLL as T0, here aliased T1 and matched on the
                // invoice line's keys.
                statement.AppendFormat("\r\n LEFT OUTER JOIN {0} AS {1} ON {2} = {3} AND {4} = {5} AND {6} = {7}",
                    string.Format(" \r\n( SELECT {0},{1}, {2}, SUM({3}) AS {4} FROM {5} GROUP BY {0}, {1}, {2} ) \r\n",
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LineNum"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"),
                        SqlCommandHelper.EscapeColumnName("LockedQuantity"),
                        SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")),
                    SqlCommandHelper.EscapeColumnName("T1"),
                    SqlCommandHelper.EscapeTableColumnName("T1", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("T1", "ObjType"),
                    SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"),
                    SqlCommandHelper.EscapeTableColumnName("T1", "LineNum"),
                    SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));

                // Invoice lines must be in the requested list and have ObjType "13".
                statement.AppendFormat("\r\n WHERE {0}  IN  ( {1} )",
                        SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"),
                        invoiceDocEntryStatement);

                statement.AppendFormat("\r\n  AND {0} = {1}",
                        SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"),
                        SqlCommandHelper.FormatAndEscapeColumnValue("13", cultureInfo));

                // This first invoice group is appended with translation off and reads ( ( A AND B
                // ) OR C ), with its parentheses split across three appends, so an edit to one
                // must keep the counts balanced. A accepts a locked sum below OpenQty, zero, or
                // NULL when T1 has no row, using IS NULL where the other conditions use IFNULL. B
                // requires OpenQty plus the delivered quantity to differ from Quantity.
                statement.AppendFormat("\r\n  AND ( ( ( {0} < {1} OR {0} = 0 OR {0} IS NULL )",
                        SqlCommandHelper.EscapeTableColumnName("T1", "LockedQuantity"),
                        SqlCommandHelper.EscapeTableColumnName("INV1", "OpenQty"));

                statement.AppendFormat("\r\n  AND (  {0} + {1} ) <> {2} )",
                        SqlCommandHelper.EscapeTableColumnName("INV1", "OpenQty"),
                        SqlCommandHelper.EscapeTableColumnName("DLN1", "Quantity"),
                        SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"));

                statement.AppendFormat("\r\n OR ( {0} <> {1} ) )",
                        SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"),
                        SqlCommandHelper.EscapeTableColumnName("T1", "LineNum"));


                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.Translate);

                // This second invoice group must also hold. It matches the order condition but
                // compares the locked sum with Quantity instead of OpenQty: locked 4 against
                // Quantity 6 passes when the invoice has any type "13" proposal row. Otherwise
                // OpenQty plus the delivered quantity must differ from Quantity.
                statement.AppendFormat("\r\n  AND ( ( IFNULL( {0}, 0) < {1} AND {2} IN ( {3} ) )",
                        SqlCommandHelper.EscapeTableColumnName("T1", "LockedQuantity"),
                        SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                        SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"),
                        string.Format("SELECT {0} FROM {1} WHERE {2} = {3}",
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"),
                            SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"),
                            SqlCommandHelper.FormatAndEscapeColumnValue("13", cultureInfo)));

                statement.Flags(Fensanix.Foundation.Data.DbClient.QBF.TranslateOff);

                statement.AppendFormat("\r\n  OR (  {0} + {1} ) <> {2} )",
                        SqlCommandHelper.EscapeTableColumnName("INV1", "OpenQty"),
                        SqlCommandHelper.EscapeTableColumnName("DLN1", "Quantity"),
                        SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"));
            }

            // Returns only the text; nothing is executed here.
            return statement.ToString();
        }

        /// <summary>
        /// Lists docks marked as unloading docks whose TORDENIA_OSSL row is active. A null or empty
        /// warehouse code leaves out the warehouse filter and returns the docks of every warehouse.
        /// </summary>
        internal static string GetQueryGetAllUnloadingDocksOfWarehouse(string oseWarehouseCode, DbTool dbTool)
        {
            DbQueryBuilder statement = dbTool.GetQueryBuilder(false);
            statement.Append("SELECT ");
            // Each selected column is aliased to its own name, except the warehouse code below, so
            // readers of the result see Code, Name, IsLoadingDock and IsUnloadingDock.
            SqlCommandHelper.AddTableColumnNameWithAs(statement, "TORDENIA_OSDO", "Code", "Code");
            statement.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(statement, "TORDENIA_OSDO", "Name", "Name");
            statement.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(statement, "TORDENIA_OSDO", "IsLoadingDock", "IsLoadingDock");
            statement.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(statement, "TORDENIA_OSDO", "IsUnloadingDock", "IsUnloadingDock");
            statement.Append(", ");
            // The output column is named TordeniaWarehouseCode, not TordeniaWhsCode, so readers of the
            // result must use that name.
            SqlCommandHelper.AddTableColumnNameWithAs(statement, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWarehouseCode");
            statement.Append(" FROM ");
            // Each table name is followed by the builder's WITH_NOLOCK hint, passed as the second
            // Append argument.
            statement.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"), statement.WITH_NOLOCK);
            // TORDENIA_OSEL and TORDENIA_OSSL are both joined on Code equal to TORDENIA_OSDO.Code.
            // A dock appears only when all three tables have a row with its code, and it repeats
            // once per extra matching row.
            statement.Append(" INNER JOIN ");
            statement.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"), statement.WITH_NOLOCK);
            statement.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(statement, "TORDENIA_OSEL", "Code");
            statement.Append(" = ");
            SqlCommandHelper.AddTableColumnName(statement, "TORDENIA_OSDO", "Code");
            statement.Append(" INNER JOIN ");
            statement.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), statement.WITH_NOLOCK);
            statement.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(statement, "TORDENIA_OSSL", "Code");
            statement.Append(" = ");
            SqlCommandHelper.AddTableColumnName(statement, "TORDENIA_OSDO", "Code");
            statement.Append(" WHERE ");
            // IsUnloadingDock, and TordeniaWhsCode below, are written without a table name, so the
            // database resolves them among the three joined tables.
            statement.Append(SqlCommandHelper.EscapeColumnName("IsUnloadingDock"));
            statement.Append(" = ");
            // The 'Y' literals and the warehouse code are formatted with the DbTool's culture
            // through FormatAndEscapeColumnValue.
            statement.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            statement.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(statement, "TORDENIA_OSSL", "IsActive");
            statement.Append(" = ");
            statement.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            // IsNullOrEmpty treats null and "" alike. A code made only of whitespace is not empty,
            // so it is still applied as a filter.
            if (!string.IsNullOrEmpty(oseWarehouseCode))
            {
                statement.Append(" AND ");
                statement.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                statement.Append(" = ");
                statement.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseWarehouseCode, dbTool.CultureInfo));
            }
            return statement.ToString();
        }

        /// <summary>
        /// Returns query text that lists the pick list line DocEntry values linked to a sales
        /// delivery line, each tagged 'LIVE' or 'ARCH' in a dataSource column. Without the Read
        /// archive use, only the live TORDENIA_DLPL table is read. With it, archived
        /// TORDENIA_AR_DLPL rows are added through UNION.
        /// </summary>
        internal static string GetPickListsOnSalesDelivery(int docEntry, DbTool dbTool, ArchivingInfo archiveInfo)
        {
            DbQueryBuilder statement = dbTool.GetQueryBuilder(false);
            // Has tests the Read flag on archiveInfo.Use, so any other archive flag on its own
            // still takes this live-only branch.
            if (!archiveInfo.Use.Has(ArchiveUse.Read))
            {
                // DISTINCT removes repeated pick list entries here; the other branch gets the same
                // effect from UNION, which also removes duplicates. A value found in both tables
                // still appears twice because its dataSource tags differ.
                statement.Append("SELECT DISTINCT ", statement.AsIdentifier("TORDENIA_DLPL", "PickListLineDocEntry"), ", 'LIVE' AS dataSource",
                                    "\r\n FROM ", statement.AsIdentifier("TORDENIA_DLPL"),
                                    "\r\n WHERE ", statement.AsIdentifier("SalesDeliveryNoteLineDocEntry"), " = ", docEntry);
            }
            else
            {
                // archiveInfo.TablePrefix is appended directly before the escaped archive table
                // name with nothing between them, so the prefix must carry any separator it needs;
                // the live table gets no prefix. docEntry is passed to Append as an int and
                // formatted by the builder.
                statement.Append("SELECT ", statement.AsIdentifier("TORDENIA_DLPL", "PickListLineDocEntry"), ", 'LIVE' AS dataSource",
                                    "\r\n FROM ", statement.AsIdentifier("TORDENIA_DLPL"),
                                    "\r\n WHERE ", statement.AsIdentifier("SalesDeliveryNoteLineDocEntry"), " = ", docEntry,
                                    "\r\n UNION",
                                    "\r\n SELECT ", statement.AsIdentifier("TORDENIA_AR_DLPL", "PickListLineDocEntry"), ", 'ARCH' AS dataSource",
                                    "\r\n FROM ", archiveInfo.TablePrefix, statement.AsIdentifier("TORDENIA_AR_DLPL"),
                                    "\r\n WHERE ", statement.AsIdentifier("SalesDeliveryNoteLineDocEntry"), " = ", docEntry);
            }
            return statement.ToString();
        }

        /// <summary>
        /// Forwards its three arguments unchanged to Data.SboCommands.GetBatchAttributes and
        /// returns that string as is.
        /// </summary>
        internal static string GetBatchAttributes(int itriKey, string itemCode, CultureInfo cultureDatabase)
        {
            return Data.SboCommands.GetBatchAttributes(itriKey, itemCode, cultureDatabase);
        }
    }
}
