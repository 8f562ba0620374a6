/*
 * Builds SQL query text for receipt samples, for production orders and their ingredient lines, and
 * for lookups on TORDENIA_ITRI item transactional info; no method runs a query, each only returns
 * text for a caller to execute. Table and column names go through SqlCommandHelper escaping. Most
 * caller values are formatted into the text as escaped literals by FormatAndEscapeColumnValue.
 * Three methods build on a DbQueryBuilder taken from the DbTool, whose IFNULL and WITH_NOLOCK
 * members supply parts of the text, and two use a plain StringBuilder. The methods share no state
 * and can be called in any order.
 */
using System;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// class is used for building SBO queries
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// GetQueryGetSamples method. The user can select a samples for the correct quantity goods receipt.
        /// </summary>
        /// <param name="purchaseDocEntry">Number of the purchase order</param>
        /// <param name="orderedQuantityColumnName">Looking for column name with the selected batch's quantity</param>
        /// <param name="dbTool">Database access</param>
        /// <returns>The correct sql query as a string</returns>
        public static string GetQueryGetSamples(int purchaseDocEntry, string orderedQuantityColumnName, DbTool dbTool)
        {
            // Builds one row per receipt line and batch, with the sample quantity per item and the
            // quantity already allocated for the business partner in U_TORDENIA_LBPA. The returned text
            // has its prepared-statement parameters replaced by literal values.
            DbQueryBuilder command = dbTool.GetQueryBuilder();
            
            // The select list pairs the business partner's U_TORDENIA_LBPA code with the receipt
            // line and its sample quantity. Every column here that is not aggregated also appears
            // in the GROUP BY at the end, and a column added to one list must be added to the
            // other or the database rejects the query.
            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "OCRD", "U_TORDENIA_LBPA", "U_TORDENIA_LBPA");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "OCRD", "CardCode", "CardCode");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "OPDN", "DocNum", "DocNum");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "PDN1", "ItemCode", "ItemCode");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SQTY", "U_TORDENIA_SQTY");
            command.Append(", ");
            
            // The batch number comes from the IBT1 subquery joined below with LEFT JOIN, so it is
            // null for a receipt line without a matching batch row.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(command, "IBT1", "DistNumber", "BatchNum");
            // Quantity falls back to the receipt line quantity when no batch row matched. For
            // example, a line of 10 units with no batch gives one row with 10, while a line split
            // into batches of 6 and 4 gives two rows with 6 and 4.
            command.Append(", " + command.IFNULL + "( ");

            SqlCommandHelper.AddTableColumnName(command, "IBT1", "Quantity");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "PDN1", "Quantity");
            command.Append(") AS ");
            command.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            
            // Sums AllocQty of the IBT1_1 rows matched to each batch row. SUM over only null
            // values is null, and IFNULL turns that into 0. The alias is the caller's column name,
            // escaped, so the caller reads the allocated total under that name.
            command.Append(", " + command.IFNULL + "( SUM( ");
            SqlCommandHelper.AddTableColumnName(command, "IBT1_1", "AllocQty");
            command.Append("), 0 ) AS ");
            command.Append(SqlCommandHelper.EscapeColumnName(orderedQuantityColumnName));
            
            // With these inner joins a receipt line is kept only when its document, its business
            // partner and a TORDENIA_OITM_MANAGED_BY_TORDENIA row for its item all exist.
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OPDN"));
            command.AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("PDN1"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPDN", "DocEntry"));
            command.AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("OPDN", "CardCode"));
            command.AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            command.Append(command.WITH_NOLOCK);
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("PDN1", "ItemCode"));
            // this query obtains more item documents for one OBTN, so group by is necessary
            command.Append("\r\n LEFT JOIN (");
            // The subquery sums the transaction quantities per document line, item and batch, for
            // this one receipt. The filter on purchaseDocEntry inside it keeps the aggregation to
            // that document's entries rather than grouping the whole log before the join.
            command.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "ItemCode"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
            command.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            command.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
            command.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
            command.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
            command.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(purchaseDocEntry, dbTool.CultureInfo));
            // DocType is compared with the string 20 and StockEff with 1, so only stock-affecting
            // log entries of that type are summed.
            command.AppendFormat("\r\n    AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"), SqlCommandHelper.FormatAndEscapeColumnValue("20", dbTool.CultureInfo));
            command.AppendFormat("\r\n AND {0} = 1", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
            command.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocLine"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocType"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DistNumber"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ExpDate"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "ItemCode"));
            // HAVING leaves out batches whose summed quantity is zero or below. For example,
            // entries of 5 and -5 sum to 0 and that batch does not appear.
            command.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "Quantity"));
            // The grouped subquery is named IBT1 and tied to its receipt line by entry, line
            // number and object type, so each batch row lands on exactly the line it was booked
            // on.
            command.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("IBT1"), SqlCommandHelper.EscapeTableColumnName("IBT1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("IBT1", "DocLine"), SqlCommandHelper.EscapeTableColumnName("PDN1", "LineNum"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("IBT1", "DocType"), SqlCommandHelper.EscapeTableColumnName("PDN1", "ObjType"));
            // Joins batch data of document type 17 under the alias IBT1_1; the ON conditions below
            // tie it to the partner in U_TORDENIA_LBPA and to the same item and batch.
            GetBatchJoinSelectPart(command, "IBT1_1", null, SboObjectTypes.SalesOrder, null, false, true);
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_LBPA"), SqlCommandHelper.EscapeTableColumnName("IBT1_1", "CardCode"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("IBT1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("IBT1_1", "ItemCode"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("IBT1", "DistNumber"), SqlCommandHelper.EscapeTableColumnName("IBT1_1", "DistNumber"));
            command.AppendFormat(" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("IBT1_1", "DocType"), SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.SalesOrder, dbTool.CultureInfo));
            // The outer filter uses the same purchaseDocEntry as the subquery, so both halves of
            // the query refer to one receipt.
            command.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PDN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(purchaseDocEntry, dbTool.CultureInfo));
            // Only items with a sample quantity above zero are listed; a null U_TORDENIA_SQTY counts as
            // zero, so items without a sample setting never appear.
            command.AppendFormat(" AND (" + command.IFNULL + "({0},0) > 0) ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SQTY"));

            // Grouping is required because of the SUM over IBT1_1. When one receipt batch row
            // meets several IBT1_1 rows, they collapse into one row with their allocations added;
            // for example, allocations of 2 and 3 give 5.
            command.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(command, "OCRD", "U_TORDENIA_LBPA");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "OCRD", "CardCode");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "OPDN", "DocNum");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "PDN1", "ItemCode");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SQTY");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "IBT1", "DistNumber");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "IBT1", "Quantity");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnName(command, "PDN1", "Quantity");

            // The replacement runs once the whole text is built, so it covers the values appended
            // inside the subquery too.
            return SboRecordsetHelper.ReplacePreparedStatementParametersToValues(command);
        }

        /// <summary>
        /// GetQueryGetProdOrderForLinedUpLocationToBeProduced method. The user can select usable production order from this query's results between lined up locations.
        /// </summary>
        /// <param name="itemCode">Code of the chosen Item</param>
        /// <param name="outputLocationCode">OutputLocationCode of the chosen lined up location</param>
        /// <param name="cultureDatabase">CultureInfo object, which contains information about database string decimal point format</param>
        /// <returns>The correct sql query as a string</returns>
        public static string GetQueryGetProdOrderForLinedUpLocationToBeProduced(string itemCode, string outputLocationCode, CultureInfo cultureDatabase)
        {
            // Returns the DocEntry of each production order for the given item whose production
            // line has the given output location. The inner join drops any order whose
            // U_TORDENIA_PLCD has no TORDENIA_OSPL row.
            StringBuilder command = new StringBuilder(200);
            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "OWOR", "DocEntry", "DocEntry");
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            command.AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "OWOR", "ItemCode");
            // The caller's item code and output location are formatted with cultureDatabase,
            // unlike the fixed codes further down.
            command.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            command.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OSPL", "OutputLocationCode");
            command.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(outputLocationCode, cultureDatabase));
            command.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(command, "OWOR", "Status");
            command.Append(" = ");
            // Only orders with status R and U_TORDENIA_PRST equal to S qualify. These literals use the
            // invariant culture because they are fixed codes, not user data.
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue("R", CultureInfo.InvariantCulture));
            command.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(command, "OWOR", "U_TORDENIA_PRST");
            command.Append(" = ");
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
            // Ordering by DueDate puts the order due first at the top of the result.
            command.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(command, "OWOR", "DueDate");
            return command.ToString();
        }

        /// <summary>
        /// GetQueryGetProductionIngredients method. This method selects the item list for the selected production order.
        /// </summary>
        /// <param name="productionOrderDocEntry">Number of the production order</param>
        /// <param name="dbTool">Database access</param>
        /// <returns>The correct sql query as a string</returns>
        public static string GetQueryGetProductionIngredients(int productionOrderDocEntry, DbTool dbTool)
        {
            // Returns one row per component line of the production order, with its quantities,
            // tolerance, batch and location settings, ordered by LineNum.
            DbQueryBuilder command = dbTool.GetQueryBuilder();

            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "DocEntry", "DocEntry");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "LineNum", "LineNum");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "ItemCode", "ItemCode");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "OWOR", "PlannedQty", "PlannedQty");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "PlannedQty", "WOR1_PlannedQty");
            // BaseQty is the component quantity per unit of the product, computed in the database.
            // For example, a component planned at 50 on an order planned at 200 gives 0.25.
            command.AppendFormat(", ( {0} / {1} ) AS {2} ", SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"), SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"), SqlCommandHelper.EscapeColumnName("BaseQty"));
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "U_TORDENIA_QTYTOLPCT", "U_TORDENIA_QTYTOLPCT");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "U_TORDENIA_HBLU", "U_TORDENIA_HBLU");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "WOR1", "U_TORDENIA_OPTI", "U_TORDENIA_OPTI");
            command.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(command, "WOR1", "U_TORDENIA_BTPK", "U_TORDENIA_BTPK");
            command.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(command, "OWOR", "U_TORDENIA_PLCD", "U_TORDENIA_PLCD");
            command.Append(", ");
            // TORDENIA_LIUP is joined with LEFT JOIN, so these two values are null for a component
            // line that has no lined-up location entry.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(command, "TORDENIA_LIUP", "LinedUpLocationCode", "LinedUpLocationCode");
            command.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(command, "TORDENIA_LIUP", "IngredientMustBeProduced", "IngredientMustBeProduced");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "U_TORDENIA_UOMD");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem", "InvntItem");
            command.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(command, "TORDENIA_OSSL", "DirectConsumptionOnProductionManager", "DirectConsumptionOnProductionManager");
            command.Append(", ");
            // TORDENIA_OSPL is joined with LEFT JOIN as well, so these columns are null when the
            // order's production line code has no TORDENIA_OSPL row.
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSPL", "ProductionManagerType", "ProductionManagerType");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSPL", "InputLocationCode", "InputLocationCode");

            // WOR1 and OWOR are read with the builder's fluent From, InnerJoin and WithNoLock
            // members. The joins after this line use plain AppendFormat calls on the same builder.
            command.From.EscTableName("WOR1").WithNoLock.InnerJoin.EscTableName("OWOR").WithNoLock.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            // With this inner join, component lines whose item has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA are left out of the result.
            command.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            command.Append(command.WITH_NOLOCK);
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"));
            // The lined-up location is matched on production line, order entry and line number
            // together, so an entry only attaches to the exact component line of this order.
            command.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionLineCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionOrderLineNum"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            command.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionOrderDocEntry"), SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            command.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            // TORDENIA_OSSL is keyed by the lined-up location, so its columns are null whenever
            // TORDENIA_LIUP has no match.
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "LinedUpLocationCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            command.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            command.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "OWOR", "DocEntry");
            // The int key and the fixed code B are formatted with the invariant culture, and lines
            // whose IssueType is B are excluded.
            command.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, CultureInfo.InvariantCulture));
            command.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(command, "WOR1", "IssueType");
            command.AppendFormat(" <> {0}", SqlCommandHelper.FormatAndEscapeColumnValue("B", CultureInfo.InvariantCulture));

            command.Flags(QBF.MINQUERYPARAMETRIZE_OFF);
            // IFNULL is written here as literal text, whereas GetQueryGetSamples takes it from
            // command.IFNULL.
            command.Append("\r\n AND IFNULL(");
            command.Flags(QBF.UPPER_OFF);
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UFTR");
            // The same escaped N value is used twice: a null U_TORDENIA_UFTR counts as N, so only items
            // not marked otherwise are kept.
            command.AppendFormat(" , {0} ) = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));

            // Ordering by LineNum keeps the components in the line order of the production order.
            command.Append("\r\n ORDER BY ");
            SqlCommandHelper.AddTableColumnName(command, "WOR1", "LineNum");

            return command.ToString();
        }

        /// <summary>
        /// Method which returns the item code of an item transactional info key
        /// </summary>
        /// <param name="itriKey">oitri key</param>
        /// <returns>query for get item code by item transactional info key</returns>
        public static string GetQueryGetItemCodeByItemTransactionalInfoKey(
            int itriKey, DbTool dbTool, CultureInfo cultureDatabase)
        {
            // Returns the item code for one TORDENIA_ITRI internal key. The key is added through the
            // builder's own type formatting, not as a culture-formatted string.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder();
            // Builds a single-column lookup, so the result has no rows when the key does not
            // exist.
            dbQueryBuilder.Select
                .EscTableColumnName("TORDENIA_ITRI", "ItemCode")
                .From.EscTableName("TORDENIA_ITRI")
                .Where.EscTableColumnName("TORDENIA_ITRI", "InternalKey").Eq.Append(dbQueryBuilder.AsOwnType(itriKey));
            
            // The text is returned with ToString, without the
            // ReplacePreparedStatementParametersToValues step that GetQueryGetSamples applies.
            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Method wich returns item transactional info key
        /// </summary>
        /// <param name="itemCode">oitri itemCode</param>
        /// <param name="batchNumber">oitri batch number</param>
        /// <param name="batchNumber2">oitri batch number 2</param>
        /// <param name="bestBeforeDate">oitri best before date</param>
        /// <param name="cultureDatabase">Culture info</param>
        /// <returns>query for get item transactional info key</returns>
        public static string GetQueryGetItemTransactionalInfoKey(
            string itemCode, string batchNumber, string batchNumber2, DateTime? bestBeforeDate, CultureInfo cultureDatabase)
        {

            // Looks up the TORDENIA_ITRI key for an exact combination of item, batch, second batch and
            // best-before date.
            StringBuilder commandBuilder = new StringBuilder(200);
            commandBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(commandBuilder, "TORDENIA_ITRI", "InternalKey", "InternalKey");
            commandBuilder.Append($" FROM {SqlCommandHelper.EscapeTableName("TORDENIA_ITRI")}");
            commandBuilder.Append($" WHERE ");
            // ItemCode is always compared with =. The three columns after it switch between = and
            // IS NULL depending on the input.
            SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "ItemCode");
            commandBuilder.Append($" = {SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase)}");
            // A null or empty batch number is matched with IS NULL, because an = comparison with
            // NULL is never true in SQL. An empty string therefore matches rows whose BatchNumber
            // is NULL, never a stored empty string.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                commandBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "BatchNumber");
                commandBuilder.Append($" = {SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, cultureDatabase)}");
            }
            else
            {
                commandBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "BatchNumber");
                commandBuilder.Append(" IS NULL");
            }

            // The second batch number follows the same rule and is compared against the
            // InternalBatchNumber column.
            if (!string.IsNullOrEmpty(batchNumber2))
            {
                commandBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "InternalBatchNumber");
                commandBuilder.Append($" = {SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber2, cultureDatabase)}");
            }
            else
            {
                commandBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "InternalBatchNumber");
                commandBuilder.Append(" IS NULL");
            }

            // Only the date part is compared, because .Date cuts the time of day before
            // formatting. A value carrying 14:30 is compared as that day at midnight.
            if (bestBeforeDate != null)
            {
                commandBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                commandBuilder.Append($" = {SqlCommandHelper.FormatAndEscapeColumnValue(bestBeforeDate.Value.Date, cultureDatabase)}");
            }
            else
            {
                commandBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(commandBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                commandBuilder.Append(" IS NULL");
            }

            // Example: item A, no batch, second batch X and no date give ItemCode = A AND
            // BatchNumber IS NULL AND InternalBatchNumber = X AND BestBeforeDate IS NULL, with A
            // and X as formatted by FormatAndEscapeColumnValue.
            return commandBuilder.ToString();
        }
    }
}
