/*
 * Builds SQL text for pick list work. It reads the logistic units and the picked stock of a pick
 * list, and reads pick list lines together with their proposal, sales line and sales item data. It
 * also deletes the move links of one pick list line, repoints proposal lines from sales order
 * lines to invoice lines, and lists an item's packaging types. Each method writes escaped table
 * and column names and culture-formatted literals through SqlCommandHelper into a StringBuilder or
 * a DbQueryBuilder, and returns the finished text for the caller to run. The methods share no
 * state and can be called in any order; only GetPickedItemsStillInStock needs a DbTool, which
 * supplies its query builder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Return command query for obtaining storage codes and logical unit ID keys on fill pick list.
        /// </summary>
        public static string GetQueryGetLuidOnPickList(int pickListDocEntry, CultureInfo cultureDatabase)
        {
            // Returns each storage location and logistic unit pair once. DISTINCT is needed
            // because several pick list lines can share one logistic unit. Logistic units with no
            // TORDENIA_INVT row are not returned.
            StringBuilder sboQueryText = new StringBuilder();

            // Pick list lines reach stock rows only through LogUnitIdentKey, so the storage
            // location returned is the one TORDENIA_INVT holds for that logistic unit, not a value
            // stored on the pick list line.
            sboQueryText.Append("SELECT DISTINCT ")
                .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "StorLocCode", "StorLocCode")).Append(", ")
                .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "LogUnitIdentKey", "LogUnitIdentKey"))
                .Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"))
                .Append(" INNER JOIN ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"))
                .Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_PLLI", "LogUnitIdentKey");
            sboQueryText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_INVT", "LogUnitIdentKey");
            // The pick list is chosen by TORDENIA_PLLI.DocEntry, and its number is written into
            // the text as a literal formatted with cultureDatabase rather than passed as a
            // parameter.
            sboQueryText.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_PLLI", "DocEntry");
            sboQueryText.Append(" = ");
            sboQueryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            sboQueryText.Append(" AND ");
            // Lines without a logistic unit key are excluded explicitly, so pick list lines that
            // were never assigned a logistic unit add nothing to the result.
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_PLLI", "LogUnitIdentKey");
            sboQueryText.Append(" IS NOT NULL ");

            return sboQueryText.ToString();
        }

        /// <summary>
        /// Returns command which deletes links pick list last move
        /// </summary>
        internal static string GetQueryDeleteLinkPickListLastMove(int pickListDocEntry, int pickListLineNum, CultureInfo cultureInfo)
        {
            // Removes every TORDENIA_LPLM link row of one pick list line, matched on both
            // PickListDocEntry and PickListLineNum. If no row matches, the statement deletes
            // nothing, and other lines of the same pick list keep their links.
            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            sqlCommand.AppendFormat(" WHERE {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"),
                                                            SqlCommandHelper.EscapeColumnName("PickListDocEntry"),
                                                            SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureInfo));
            // Without this second condition the command would remove the links of all lines of the
            // pick list, not just the one line given.
            sqlCommand.AppendFormat(" AND {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"),
                                                          SqlCommandHelper.EscapeColumnName("PickListLineNum"),
                                                          SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum, cultureInfo));

            return sqlCommand.ToString();
        }

        /// <summary>
        /// Reads the Picked or Packed lines of the given pick lists with their header data. Each
        /// row also carries the proposal line it is based on, the RDR1 line behind that proposal
        /// line, optional component and sales item data, and optional transactional info.
        /// tableNameSalesItem is the alias under which RDR1 is joined a second time, for the sales
        /// item's own line.
        /// </summary>
        internal static string GetPickListLinesWithFullBaseInfo(IList<int> pickListDocEntries, bool orderBySalesOrder,
                                                                string tableNameSalesItem, CultureInfo cultureInfo)
        {
            StringBuilder sqlCommandText = new StringBuilder();

            // Every column gets an alias so that the proposal and sales references
            // (ProposalDocEntry, SalesDocEntry, SalesLineNum) stay apart from the pick list's own
            // DocEntry and LineNum in the result; readers of the result must use these alias
            // names.
            sqlCommandText.AppendFormat("SELECT {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "DocEntry", "DocEntry"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLLI", "LineNum", "LineNum"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLPL", "DocEntry", "ProposalDocEntry"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLPL", "LineNum", "ProposalLineNum"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLPL", "BaseEntry", "SalesDocEntry"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLPL", "BaseLine", "SalesLineNum"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "CardCode", "CardCode"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "CardName", "CardName"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "ShipToCode", "ShipToCode"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "ShipToAddress", "ShipToAddress"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLLI", "ItemCode", "ItemCode"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLLI", "Quantity", "Quantity"));
            // OpenQtyUom2 is returned under the name QuantityUom2, and BatchNumber2 below stands
            // for InternalBatchNumber, so the result names differ from the column names.
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLLI", "OpenQtyUom2", "QuantityUom2"));
            sqlCommandText.AppendFormat(", {0}", 
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLLI", "Uom", "Uom"));
            sqlCommandText.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLLI", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            sqlCommandText.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_ITRI", "BatchNumber", "BatchNumber"));
            sqlCommandText.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2"));
            sqlCommandText.Append(", ");
            // TORDENIA_ITRI is left joined, so BestBeforeDate may be null for lines without
            // transactional info. That is why the null-handling helper is used here.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            // This RDR1 is the inner-joined instance, the line the proposal line is based on. The
            // alias SboWhsCode keeps its warehouse apart from SalesItemSboWhsCode, which is read
            // from the second RDR1 instance.
            sqlCommandText.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "WhsCode", "SboWhsCode"));
            sqlCommandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum", "SalesItemLineNum");
            sqlCommandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, "RDR1", "TreeType", "TreeType");
            sqlCommandText.Append(", ");
            // The SalesItem columns come from the second RDR1 instance under the alias
            // tableNameSalesItem. That instance is left joined, so these columns are null wherever
            // no component row links a sales item.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, tableNameSalesItem, "ItemCode", "SalesItemItemCode");
            sqlCommandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, tableNameSalesItem, "Quantity", "SalesItemQuantity");
            sqlCommandText.Append(", ");
            // ComponentQuantity is the quantity of the line the proposal is based on, read from
            // the inner-joined RDR1. SalesItemQuantity, by contrast, is read from the sales item's
            // own line.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, "RDR1", "Quantity", "ComponentQuantity");
            sqlCommandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, tableNameSalesItem, "WhsCode", "SalesItemSboWhsCode");
            sqlCommandText.Append(", ");
            // PriceBefDi of the proposal's RDR1 line is returned as UnitPrice.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlCommandText, "RDR1", "PriceBefDi", "UnitPrice");

            // The \r\n breaks only lay out the text, starting each join and clause on its own
            // line.
            sqlCommandText.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // Header and lines are joined on DocEntry, so the header columns such as CardCode and
            // ShipToAddress repeat on every row of that pick list.
            sqlCommandText.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sqlCommandText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));

            sqlCommandText.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            // The literal "TORDENIA_PLPH" is compared to TORDENIA_PLLI.BaseType. Only pick list lines based
            // on a pick list proposal join to TORDENIA_PLPL. Lines with any other base type are left
            // out by this inner join.
            sqlCommandText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo),
                                                         SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"));
            // Together with the BaseType test, the pick list line's BaseEntry and BaseLine name
            // the proposal row. For example, a line with BaseEntry 12 and BaseLine 3 joins the
            // TORDENIA_PLPL row with DocEntry 12 and LineNum 3.
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"),
                                                          SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"),
                                                          SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseLine"));

            // The proposal line in turn points to an RDR1 line through BaseType, BaseEntry and
            // BaseLine, matched against RDR1's ObjType, DocEntry and LineNum. Because the join is
            // inner, a pick list line drops out unless an RDR1 row carries exactly those three
            // values, which also applies to proposal lines repointed by
            // RemapBaseRefsForPickListsFromSalesOrderToSalesInvoice.
            sqlCommandText.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            sqlCommandText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"),
                                                         SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                                                          SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"),
                                                          SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));

            // This is a left join, so lines that are not components of a sales item are kept.
            // Their TORDENIA_COMPONENT_SALES_ITEM columns are null, and so is VisOrder in the ORDER BY,
            // except on a sales item's own line, which the view lists with a null SalesItemLineNum.
            sqlCommandText.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_COMPONENT_SALES_ITEM"));
            // The component view is matched on the same three base references, with
            // ComponentLineNum in the place of the line number. If the view held several rows for
            // one line, the pick list line would appear once for each of them.
            sqlCommandText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                                                         SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "DocEntry"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"),
                                                         SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
                                                         SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "ObjType"));

            // RDR1 is joined a second time under the alias passed in tableNameSalesItem. This
            // instance reaches the sales item's own line through SalesItemLineNum. The alias is
            // escaped like a table name and reused in the select list, so both places must use the
            // same string, as this method does.
            sqlCommandText.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName("RDR1"),
                                                                     SqlCommandHelper.EscapeTableName(tableNameSalesItem));
            sqlCommandText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableNameSalesItem, "DocEntry"),
                                                         SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "DocEntry"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableNameSalesItem, "LineNum"),
                                                          SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum"));
            sqlCommandText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableNameSalesItem, "ObjType"),
                                                          SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "ObjType"));

            // A pick list line whose ItemTransactionalInfoKey is null, or is not found in
            // TORDENIA_ITRI, is kept, with its batch and best-before columns null.
            sqlCommandText.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sqlCommandText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"),
                                                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey"));

            // The entries form a comma-separated list: the separator is empty before the first
            // entry and ", " after it. Two entries therefore read as the first value, a comma,
            // then the second value, inside the parentheses.
            sqlCommandText.AppendFormat("\r\n WHERE {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            string separator = "";
            foreach (int entry in pickListDocEntries)
            {
                sqlCommandText.Append(separator);
                separator = ", ";
                sqlCommandText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(entry, cultureInfo));
            }
            sqlCommandText.Append(" )");
            // Only lines whose status column holds the stored value for Picked or for Packed are
            // read. The convertor maps each enum value to its column value, which is then
            // formatted as a literal.
            TordeniaPickListStatusConvertor statusConvertor = new TordeniaPickListStatusConvertor();
            sqlCommandText.AppendFormat(" AND {0} IN ( {1}, {2} )",
                                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "PickListLineStatus"),
                                        SqlCommandHelper.FormatAndEscapeColumnValue(statusConvertor.ConvertBOPropertyToColumn(TordeniaPickListStatus.Picked), cultureInfo),
                                        SqlCommandHelper.FormatAndEscapeColumnValue(statusConvertor.ConvertBOPropertyToColumn(TordeniaPickListStatus.Packed), cultureInfo));

            // Both orderings put VisOrder right after the first key, so the component lines of a
            // sales item keep their display order within one sales document or within one pick
            // list.
            if (orderBySalesOrder)
            {
                // With sales order first, rows are grouped by the sales document the proposal line
                // is based on, then by component order and sales line, and only then by pick list
                // and pick list line. Lines from several pick lists for one sales document
                // therefore come out together.
                sqlCommandText.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "VisOrder"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));
            }
            else
            {
                // With pick list first, rows are grouped by pick list. Within one pick list they
                // follow component order, then sales document and sales line, with the pick list
                // line number as the last key.
                sqlCommandText.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COMPONENT_SALES_ITEM", "VisOrder"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
                sqlCommandText.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));
            }

            return sqlCommandText.ToString();
        }

        /// <summary>
        /// Repoints proposal lines of the given pick lists from a sales order line to an INV1 line
        /// whose base references point to that order line. A TORDENIA_PLPL row changes only when
        /// three things hold: a pick list line of a listed pick list is based on it, its BaseType
        /// is the sales order type, and an INV1 line of a listed invoice has the same BaseType,
        /// BaseEntry and BaseLine.
        /// </summary>
        internal static string RemapBaseRefsForPickListsFromSalesOrderToSalesInvoice(IList<int> pickListDocEntries, IList<int> salesInvoiceDocEntries, CultureInfo cultureInfo)
        {
            StringBuilder sqlCommand = new StringBuilder();

            // The UPDATE … SET … FROM form with joins lets the SET expressions read the matched
            // INV1 row. The new BaseType, BaseEntry and BaseLine become that INV1 line's ObjType,
            // DocEntry and LineNum.
            sqlCommand.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            // All three SET expressions are evaluated against the row as it was before the update,
            // so setting BaseType first does not disturb the join that matched on the old
            // BaseType.
            sqlCommand.AppendFormat("\r\n SET {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));
            sqlCommand.AppendFormat(", {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            sqlCommand.AppendFormat(", {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            sqlCommand.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            // This join to TORDENIA_PLLI uses the same proposal-line condition as
            // GetPickListLinesWithFullBaseInfo. It limits the update to proposal lines that pick
            // list lines use, and the WHERE clause then keeps those of the listed pick lists.
            sqlCommand.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sqlCommand.AppendFormat(" ON {0} = {1}", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"));
            sqlCommand.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"));
            sqlCommand.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseLine"));

            // INV1 lines are matched on their own base references against the proposal line's old
            // values. For example, a proposal line with BaseEntry 40 and BaseLine 2 matches an
            // INV1 line with BaseEntry 40 and BaseLine 2, and then takes that INV1 line's DocEntry
            // and LineNum.
            sqlCommand.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("INV1"));
            sqlCommand.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "BaseType"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
            sqlCommand.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
            sqlCommand.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
            sqlCommand.AppendFormat("\r\n WHERE {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));

            string separator = "";
            foreach (int entry in pickListDocEntries)
            {
                sqlCommand.Append(separator);
                separator = ", ";
                sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(entry, cultureInfo));
            }

            sqlCommand.Append(" )");
            // Only proposal lines whose BaseType equals the string form of the sales order object
            // type are changed; a line holding any other base type is left as it is.
            sqlCommand.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertObjectTypeToString(SboObjectType.SalesOrder), cultureInfo));
            // The invoice list limits which INV1 lines may be taken, and it is written with the
            // same separator pattern as the pick list entries.
            sqlCommand.AppendFormat(" AND {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));

            separator = "";
            foreach (int entry in salesInvoiceDocEntries)
            {
                sqlCommand.Append(separator);
                separator = ", ";
                sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(entry, cultureInfo));
            }

            sqlCommand.Append(" )");

            return sqlCommand.ToString();
        }

        /// <summary>
        /// Lists the move lines linked to a pick list whose pick list line has no delivery note
        /// line yet. Quantity comes from the link row in TORDENIA_LPLM, not from the move line.
        /// </summary>
        public static string GetPickedItemsStillInStock(int pickListDocEntry, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The query builder comes from dbTool and is used like a string builder. It also
            // supplies the WITH_NOLOCK text appended after TORDENIA_MVLI.
            DbQueryBuilder sboQueryText = dbTool.GetQueryBuilder(false);

            // DestStorLocCode and DestLogUnitIdentKey are the destination of the move line, so
            // each row says where the linked picked stock was moved to. MasterLUID, Uom and
            // QuantityPerUom also come from that move line.
            sboQueryText.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_MVLI", "DestStorLocCode");
            sboQueryText.Append(", ");
            sboQueryText.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "DestLogUnitIdentKey", "DestLogUnitIdentKey"));
            sboQueryText.Append(", ");
            sboQueryText.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            sboQueryText.Append(", ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_LPLM", "Quantity");
            sboQueryText.Append(", ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_MVLI", "MasterLUID");
            sboQueryText.Append(", ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_MVLI", "Uom");
            sboQueryText.Append(", ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_MVLI", "QuantityPerUom");
            sboQueryText.Append(" FROM ");
            sboQueryText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The no-lock hint applies only to TORDENIA_MVLI. The joined tables are read with normal
            // locking.
            sboQueryText.Append(sboQueryText.WITH_NOLOCK);
            // Each link row names one move line by MoveDocEntry and MoveLineNum. A move line with
            // several link rows therefore yields one row per link, each with that link's quantity.
            sboQueryText.Append(" INNER JOIN ");
            sboQueryText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            sboQueryText.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_LPLM", "MoveDocEntry");
            sboQueryText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_MVLI", "DocEntry");
            sboQueryText.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_LPLM", "MoveLineNum");
            sboQueryText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_MVLI", "LineNum");

            // A left join together with the IS NULL test below keeps only links whose pick list
            // line has no matching TORDENIA_DLPL row.
            sboQueryText.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

            sboQueryText.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry"),
                                                      SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "PickListDocEntry"));
            sboQueryText.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineLineNum"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "PickListLineNum"));
            // The pick list is selected through the link rows, comparing PickListDocEntry to a
            // literal formatted with cultureDatabase.
            sboQueryText.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sboQueryText, "TORDENIA_LPLM", "PickListDocEntry");
            sboQueryText.Append(" = ");
            sboQueryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            sboQueryText.AppendFormat(" AND {0} IS NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));

            return sboQueryText.ToString();
        }

        /// <summary>
        ///     Return command query for obtaining packaging types of an item and their unit of measure names.
        /// </summary>
        /// <param name="itemCode">Item code of the packaging types</param>
        /// <param name="cultureDatabase">Culture of the database</param>
        /// <returns>Command query</returns>
        public static string GetQueryGetItemPackagingTypes(string itemCode, CultureInfo cultureDatabase)
        {
            // Returns one row for each TORDENIA_IPTY row of the item whose PackagingTypeCode
            // equals an OUOM UomCode. A packaging type with no such unit of measure is left out,
            // and an item without packaging types gives no rows.
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_IPTY", "PackagingTypeCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "OUOM", "UomName");
            sqlCommand.Append(" FROM ");
            sqlCommand.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            sqlCommand.Append(" INNER JOIN ");
            sqlCommand.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            sqlCommand.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "OUOM", "UomCode");
            sqlCommand.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_IPTY", "PackagingTypeCode");
            sqlCommand.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_IPTY", "ItemCode");
            sqlCommand.Append(" = ");
            // The item code goes through FormatAndEscapeColumnValue, just like the numeric keys in
            // the other methods, so text and number literals are written the same way.
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return sqlCommand.ToString();
        }

    }
}
