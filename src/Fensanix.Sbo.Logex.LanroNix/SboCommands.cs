/*
 * Builds SQL SELECT statements as plain strings for sales orders, purchase orders, deliveries,
 * pick lists and waves. The caller runs the returned text. Each method fills its own StringBuilder
 * and shares no state with the others, so calls can come in any order. Table and column names go
 * through SqlCommandHelper's escape methods, and literal values go through
 * FormatAndEscapeColumnValue with a culture. Optional filters are added only when their argument
 * is non-null and non-empty. Where several filters can follow one another, a keyword variable
 * switches from WHERE to AND after the first filter is written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.LanroNix
{
    /// <summary>
    /// Class that contains LanroNix specific SBO SQL commands.
    /// </summary>
    public static class SboCommands
    {
        /// <summary>
        /// Gets SQL command to get all purchase order document lines matching the search criteria on document line level.
        /// </summary>
        /// <param name="poNumbers">PO numbers (Document Numbers).</param>
        /// <param name="itemCodes">Items codes.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>SQL command string.</returns>
        internal static string GetPurchaseOrderLinesOnDocumentLineRefs(List<string> poNumbers, List<string> itemCodes, CultureInfo cultureInfo)
        {
            // Reads purchase order lines with three header fields from the joined header table.
            // Two IN lists are joined by AND, so a row must match one of the listed document
            // numbers and also one of the listed item codes.
            StringBuilder command = new StringBuilder();

            command.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"),
                SqlCommandHelper.EscapeTableColumnName("OPOR", "ObjType"),
                SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
            command.AppendFormat(" FROM {0} ", SqlCommandHelper.EscapeTableName("POR1"));
            // The join matches each line's DocEntry to its header's DocEntry. The header supplies
            // the DocNum that the WHERE clause filters on, plus the ObjType and CardCode returned
            // in the result.
            command.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("OPOR"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
            command.AppendFormat("WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"));

            // The post-increment compares each value's position before counting it against Count -
            // 1, so a comma follows every value except the last. For three numbers a, b, c,
            // positions 0 and 1 get ", " and position 2 does not, which gives 'a', 'b', 'c' once
            // formatted.
            int poIndex = 0;
            foreach (string poNumber in poNumbers)
            {
                // Each number is written through the helper with the caller's culture, not
                // appended as raw text.
                command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(poNumber, cultureInfo));
                if (poIndex++ != poNumbers.Count - 1)
                {
                    command.Append(", ");
                }
            }

            // Closes the document number list so the item code condition can follow as a separate
            // AND term.
            command.Append(" )");
            command.AppendFormat(" AND {0} IN (", SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"));

            // Uses the same comma scheme as the document number list, with its own counter so the
            // two lists are numbered independently.
            int itemIndex = 0;
            foreach (string itemCode in itemCodes)
            {
                command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
                if (itemIndex++ != itemCodes.Count - 1)
                {
                    command.Append(", ");
                }
            }

            command.Append(" )");

            return command.ToString();
        }

        /// <summary>
        /// Creates the SQL command which gets all lines to close (either full or partial).
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns>Value of the SQL command.</returns>
        internal static string GetAllSalesOrderLinesToClose(string viewName)
        {
            // Returns every row of the named view, sorted by DocEntry and then LineNum, so all
            // lines of one document arrive together and in line order. The view name is inserted
            // exactly as passed, unlike the escaped column names.
            StringBuilder command = new StringBuilder();

            command.AppendFormat("SELECT * FROM {0} \r\n ORDER BY {1}, {2}", viewName,
                SqlCommandHelper.EscapeColumnName("DocEntry"),
                SqlCommandHelper.EscapeColumnName("LineNum"));
            return command.ToString();
        }

        /// <summary>
        /// Creates the SQL command which gets all partial quantities to move.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <param name="tordeniaWarehouseCode">The tordenia warehouse code.</param>
        /// <returns>Value of the SQL command.</returns>
        internal static string GetAllPartialQuantitiesToMove(string viewName, string tordeniaWarehouseCode)
        {
            // With a null or empty warehouse code no WHERE clause is written and every row of the
            // view is returned. Otherwise only rows whose TordeniaWhsCode equals the code are
            // returned.
            StringBuilder command = new StringBuilder();

            command.AppendFormat("SELECT * FROM {0}", viewName);
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                // The value is formatted with the current thread culture, not a culture passed by
                // the caller.
                command.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, CultureInfo.CurrentCulture));
            }

            return command.ToString();
        }

        /// <summary>
        /// Creates the SQL command which gets the open sales orders lines.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <param name="whsCode">The whs code.</param>
        /// <param name="cardCode">The card code.</param>
        /// <param name="orderBy">The order by.</param>
        /// <returns>Value of the SQL command.</returns>
        internal static string GetAllOpenSalesOrderLines(string viewName, string whsCode, string cardCode,
            string orderBy)
        {
            // Adds up to two equality filters and an optional sort to a SELECT * on the named
            // view.
            StringBuilder command = new StringBuilder();

            // Holds the word that starts the next filter. It stays WHERE until the warehouse
            // filter is written and then becomes AND. So a card code alone gives WHERE CardCode =
            // ..., and both values give WHERE WhsCode = ... AND CardCode = ....
            string keyword = "WHERE ";

            command.AppendFormat("SELECT * FROM {0}", viewName);
            if (!string.IsNullOrEmpty(whsCode))
            {
                command.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName("WhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(whsCode, CultureInfo.CurrentCulture));
                keyword = "AND ";
            }

            if (!string.IsNullOrEmpty(cardCode))
            {
                // The keyword ends in a space and the format adds one more, so the text has a
                // double space, which SQL ignores.
                command.AppendFormat("\r\n {0} {1} = {2}", keyword, SqlCommandHelper.EscapeColumnName("CardCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, CultureInfo.CurrentCulture));
            }

            // The ordering text is appended verbatim, so the caller must pass column names already
            // in the form the SQL needs.
            if (!string.IsNullOrEmpty(orderBy))
            {
                command.AppendFormat("\r\n ORDER BY {0}", orderBy);
            }

            return command.ToString();
        }

        /// <summary>
        /// Creates the SQL command which gets the pick lists those can be created.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <param name="tordeniaWarehouseCode">The tordenia warehouse code.</param>
        /// <param name="cardCode">The card code.</param>
        /// <returns>Value of the SQL command.</returns>
        internal static string GetPickListsCanBeCreated(string viewName, string tordeniaWarehouseCode, string cardCode)
        {
            // Filters the view on its WhsCode column using the warehouse code argument, and
            // optionally on CardCode. The same WHERE-then-AND switch is used as in the open sales
            // order query.
            StringBuilder command = new StringBuilder();

            string keyword = "WHERE ";

            // The trailing space after the view name lets a bare "WHERE " keyword follow directly
            // when only the card code is given.
            command.AppendFormat("SELECT * FROM {0} ", viewName);
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                command.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName("WhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, CultureInfo.CurrentCulture));
                // The leading space matters here, because the card code condition is appended with
                // no separator of its own after the warehouse condition.
                keyword = " AND ";
            }

            if (!string.IsNullOrEmpty(cardCode))
            {
                command.AppendFormat(keyword + "{0} = {1}", SqlCommandHelper.EscapeColumnName("CardCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, CultureInfo.CurrentCulture));
            }

            return command.ToString();
        }

        /// <summary>
        /// Creates the SQL command which gets the open waves with not ready pick lists for address.
        /// </summary>
        /// <param name="cardCode">The card code.</param>
        /// <param name="shipToAddress">The ship to address.</param>
        /// <returns>Value of the SQL command.</returns>
        internal static string GetOpenWavesWithNotReadyPickListsForAddress(string cardCode, string shipToAddress)
        {
            // Returns the internal keys of open waves ('O') that have a pick list header with
            // status 'N'. The inner join yields one row per matching header, and there is no
            // DISTINCT, so a wave with several such headers appears several times.
            StringBuilder result = new StringBuilder();

            result.AppendFormat("SELECT {0} FROM {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"), SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"));
            result.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"),
               SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            result.AppendFormat("\r\n WHERE {0} = {1} AND {2} = {3}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('O', CultureInfo.CurrentCulture),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickListStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('N', CultureInfo.CurrentCulture));
            // WHERE is already written, so each optional filter begins with AND and narrows the
            // headers by customer code and then by ship-to address.
            if (!string.IsNullOrEmpty(cardCode))
            {
                result.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "CardCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, CultureInfo.CurrentCulture));
            }

            if (!string.IsNullOrEmpty(shipToAddress))
            {
                result.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "ShipToAddress"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(shipToAddress, CultureInfo.CurrentCulture));
            }

            return result.ToString();
        }
        /// <summary>
        /// Gets SQL command for loading all shipping delivery lines with specified values.
        /// to allow rollback of Whole shipping quantities.
        /// </summary>
        /// <param name="docEntry">The document entry.</param>
        /// <param name="searchWithDelivery">True - to get all deliveries with relation to Shipping document, 
        /// False - to get all deliveries without relation to Shipping document.</param>
        /// <returns>SQL command string.</returns>
        internal static string GetDeliveries(int? docEntry, bool searchWithDelivery)
        {
            // Starts from sales order lines and follows a chain of left joins: to TORDENIA_PLPL,
            // then to TORDENIA_PLLI, then to TORDENIA_DLPL. An order line with no matching link at
            // any step is still returned, with NULL in the columns of the tables it could not
            // reach.
            StringBuilder query = new StringBuilder();

            query.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6} FROM {7}",
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipDate"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"),
                SqlCommandHelper.EscapeTableName("RDR1"));
            // A TORDENIA_PLPL row matches when its BaseEntry and BaseLine point at the order line
            // and its BaseType equals the text literal "17". Putting the type test inside the ON
            // clause keeps unmatched order lines in the result.
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue("17", CultureInfo.CurrentCulture),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));

            // Pick list lines are chained to the proposal line through BaseEntry/BaseLine, and
            // only when their BaseType equals the literal "TORDENIA_PLPH".
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", CultureInfo.CurrentCulture),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"));

            // TORDENIA_DLPL is matched on both the pick list line's document entry and its line
            // number. The two linking columns selected from it decide the delivery filter below.
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}",
                SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineLineNum"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));

            // Only order lines whose LineStatus is 'O' pass, whatever joins succeed.
            query.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue('O', CultureInfo.CurrentCulture));

            // A null docEntry leaves the query across all open order lines. A value limits it to
            // that one order.
            if (docEntry != null)
            {
                query.AppendFormat("\r\n AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.CurrentCulture));
            }

            // With true, a row is kept when either TORDENIA_DLPL linking column has a value. With
            // false, both must be NULL. That false case also includes order lines that never
            // reached TORDENIA_DLPL, because the left joins fill those columns with NULL.
            if (searchWithDelivery)
            {
                query.AppendFormat("\r\n AND ({0} IS NOT NULL OR {1} IS NOT NULL)",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
            }
            else
            {
                query.AppendFormat("\r\n AND ({0} IS NULL AND {1} IS NULL)",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
            }

            // Groups by exactly the seven selected columns. Joined rows that are identical in
            // every returned column therefore collapse into one result row, for example several
            // pick list lines that lead to the same values.
            query.AppendFormat("\r\n GROUP BY {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipDate"));

            // Results come back grouped by order and in line order within each order.
            query.AppendFormat("\r\n ORDER BY {0}, {1}",
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));

            return query.ToString();
        }

        /// <summary>
        /// Gets the SQL command which gets all Pick List to group.
        /// </summary>
        /// <param name="cardCode">The card code.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>SQL command string.</returns>
        public static string GetAllPickListToGroup(string cardCode, CultureInfo cultureInfo)
        {
            // Returns one row per open sales pick list header, together with the values used to
            // group headers: warehouse, customer, ship-to, type, wave and two item pick types. The
            // rows are sorted by those same values, so headers that share a group come out next to
            // each other.
            StringBuilder resultSbo = new StringBuilder();

            resultSbo.Append("SELECT ");
            resultSbo.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            // Each alias repeats the source column name, so result columns keep the plain names
            // CardCode, CardName and so on.
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "CardCode", "CardCode"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "CardName", "CardName"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "ShipToCode", "ShipToCode"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "PickListType", "PickListType"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "WaveKey", "WaveKey"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode"));
            // When the pick list type has U_TORDENIA_ASUP set to 'Y', the item's pick type becomes part
            // of the grouping key. Otherwise an empty string is used, so all items fall into one
            // group.
            resultSbo.AppendFormat(", CASE WHEN {0} = {1} THEN {2} ELSE {3} END AS {4}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_ASUP"), 
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo), SqlCommandHelper.EscapeTableColumnName("OITM", "U_TORDENIA_PITY"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, cultureInfo), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PITY"));
            // The same rule applies to the second pick type through U_TORDENIA_ASU2 and U_TORDENIA_PTY2.
            resultSbo.AppendFormat(", CASE WHEN {0} = {1} THEN {2} ELSE {3} END AS {4}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_ASU2"),
                 SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo), SqlCommandHelper.EscapeTableColumnName("OITM", "U_TORDENIA_PTY2"),
                 SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, cultureInfo), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PTY2"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "ShipToAddress", "ShipToAddress"));
            resultSbo.Append(" \r\n FROM ");
            resultSbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // Inner joins drop any header whose DestStorLocCode has no TORDENIA_OSEL row. They
            // also drop any header whose WaveKey has no TORDENIA_WAVE row.
            resultSbo.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"),
            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            resultSbo.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            // This is a left join, so a header with an unknown pick list type is kept. For such a
            // header both CASE flags compare NULL with 'Y', which is not true, so both pick-type
            // columns become the empty string.
            resultSbo.AppendFormat(" \r\n LEFT JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"),
           SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickListType"), SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));
            // For each header, CROSS APPLY takes the two pick-type fields of the item on one of
            // its lines (TOP(1)). The derived row is named OITM, so the CASE expressions in the
            // select and order lists read these values. A header with no line whose item exists in
            // OITM returns no applied row and is dropped.
            resultSbo.AppendFormat(" CROSS APPLY (SELECT TOP(1) {0}", SqlCommandHelper.EscapeTableColumnName("OITM", "U_TORDENIA_PITY"));
            resultSbo.Append(",");
            SqlCommandHelper.AddTableColumnName(resultSbo, "OITM", "U_TORDENIA_PTY2");
            resultSbo.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            resultSbo.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("OITM"),
            SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"));
            // Ties the inner query to the outer header by DocEntry, so only that header's lines
            // are considered.
            resultSbo.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"), 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            resultSbo.AppendFormat(" ) AS {0}", SqlCommandHelper.EscapeTableName("OITM"));
            // Keeps only unlocked waves (LockedBy NULL), open headers ('O') and headers whose
            // PickObjType is the text "Sales".
            resultSbo.AppendFormat(" \r\n WHERE {0} IS NULL ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "LockedBy"));
            resultSbo.AppendFormat(" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            resultSbo.AppendFormat(" \r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickObjType"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Sales", cultureInfo));
            // This excludes waves that are already in progress. A wave counts as in progress if it
            // is open and has a TORDENIA_WALO entry, or if any of its pick list lines has a status
            // other than 'R' or 'N'. UNION merges the two key sets and removes duplicate keys.
            resultSbo.AppendFormat(" \r\n AND {0} NOT IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            resultSbo.Append("\r\n \r\n SELECT DISTINCT ");
            resultSbo.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WALO", "WaveKey"));
            resultSbo.Append(" \r\n FROM ");
            resultSbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WALO"));
            resultSbo.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WALO", "WaveKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            resultSbo.AppendFormat(" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DocStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            // The second branch walks from the wave to its headers and then to their lines,
            // collecting the key of any wave that has at least one line outside the two listed
            // statuses.
            resultSbo.Append("\r\n \r\n UNION SELECT DISTINCT ");
            resultSbo.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            resultSbo.Append(" \r\n FROM ");
            resultSbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"));
            resultSbo.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            resultSbo.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            // The two statuses are passed as chars to the helper, as in the other status checks in
            // this file.
            resultSbo.AppendFormat(" \r\n WHERE {0} NOT IN ({1}, {2})", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "PickListLineStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue('R', cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureInfo));
            // Closes the NOT IN subquery, so the optional customer filter below applies to the
            // outer query.
            resultSbo.Append(")");

            // The customer filter is added after the wave exclusion and before ORDER BY. With a
            // null or empty code every customer is included.
            if (!string.IsNullOrEmpty(cardCode))
            {
                resultSbo.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "CardCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));
            }

            // The sort order starts with warehouse, then customer fields, ship-to, pick list type
            // and the two pick-type values, so each distinct combination forms one run of
            // consecutive rows. WaveKey and DocEntry come last and fix the order of headers within
            // a run.
            resultSbo.Append(" \r\n ORDER BY ");
            resultSbo.AppendFormat(" {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "CardCode"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "CardName"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "ShipToCode"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "ShipToAddress"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickListType"));
            // Repeats the CASE expressions of the select list, so rows sort on the same effective
            // pick-type values that are returned, including the empty string when a flag is not
            // 'Y'.
            resultSbo.AppendFormat(", CASE WHEN {0} = {1} THEN {2} ELSE {3} END ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_ASUP"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo), SqlCommandHelper.EscapeTableColumnName("OITM", "U_TORDENIA_PITY"),
                SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, cultureInfo), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PITY"));
            resultSbo.AppendFormat(", CASE WHEN {0} = {1} THEN {2} ELSE {3} END ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_ASU2"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo), SqlCommandHelper.EscapeTableColumnName("OITM", "U_TORDENIA_PTY2"),
                SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, cultureInfo), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PTY2"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            resultSbo.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));

            return resultSbo.ToString();
        }

        /// <summary>
        /// Gets the SQL command which gets query for pick lists in wave, except ones with pick list keys in specified list
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="listOfPickLists">The pick list keys to exclude.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>SQL command string.</returns>
        public static string GetOtherPickListsInWave(int waveKey, Collection<int> listOfPickLists, CultureInfo cultureInfo)
        {
            // Returns the header keys of pick lists in the given wave, excluding the keys passed
            // in. The whole collection goes to the helper as a single value, and its formatted
            // text becomes the contents of the NOT IN parentheses.
            StringBuilder resultSbo = new StringBuilder();

            resultSbo.Append("SELECT ");
            resultSbo.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            resultSbo.Append("FROM ");
            resultSbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            resultSbo.Append("WHERE ");
            resultSbo.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            resultSbo.Append(" = ");
            // The wave key is formatted through the helper with the caller's culture, like the
            // excluded keys that follow.
            resultSbo.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureInfo));
            resultSbo.Append(" AND ");
            resultSbo.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            resultSbo.Append(" NOT IN ( ");
            resultSbo.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfPickLists, cultureInfo));
            resultSbo.Append(" ) ");

            return resultSbo.ToString();
        }
    }
}
