using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Foundation.Data;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Logex Methods

        /// <summary>
        /// Gets a <see cref="ProductOnSSCC"/> information.
        /// </summary>
        /// <param name="sscc">The SSCC to search for.</param>
        /// <param name="luid">The LUID to search product for.</param>
        /// <param name="dbTool">Db tool used for communicating with DB.</param>
        /// <returns></returns>
        public static string GetProductOnSSCC(string sscc, string locationCode, int? luid, DbTool dbTool)
        {
            // A missing luid becomes a null list, so the list overload adds no LUID filter at all.
            Collection<int> luids = null;
            if (luid.HasValue)
            {
                luids = new Collection<int>();
                luids.Add(luid.Value);
            }

            return SboCommands.GetProductOnSSCC(sscc, locationCode, luids, dbTool);
        }

        /// <summary>
        /// Gets a <see cref="ProductOnSSCC"/> information.
        /// </summary>
        /// <param name="sscc">The SSCC to search for.</param>
        /// <param name="luids">The LUIDs to search product for.</param>
        /// <param name="dbTool">Db tool used for communicating with DB.</param>
        /// <returns></returns>
        public static string GetProductOnSSCC(string sscc, string locationCode, IList<int> luids, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();
            qryBuilder.Append("SELECT ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
            qryBuilder.Append(".");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(".");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemName"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITWL", "DefaultLocationZone", "DefaultLocationZone"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
            qryBuilder.Append(".");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "LogUnitIdentKey", "LogUnitIdentKey"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
            qryBuilder.Append(".");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("QualityStatusCode"));
            qryBuilder.Append(", ");
            // When the OUOM join finds no unit, or only the -1 entry, the column falls back to the
            // item's own InvntryUom text.
            qryBuilder.AppendFormat(qryBuilder.IFNULL + "({0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), SqlCommandHelper.EscapeColumnName("InvntryUom")); // InvntryUom
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2", "U_TORDENIA_UOM2")); 

            // Quantities are summed per group, so several inventory rows for the same item, batch,
            // LUID, location and quality status come back as one row.
            qryBuilder.Append(", SUM( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "Quantity");
            qryBuilder.Append(" ) AS "); // alias start
            qryBuilder.Append("Quantity"); // alias
            
            qryBuilder.Append(", SUM( ");
            // A NULL QuantityUom2 counts as 0, so it does not turn the sum NULL when the item has
            // no second unit.
            qryBuilder.Append(qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "QuantityUom2");
            qryBuilder.Append(", 0)");
            qryBuilder.Append(" ) AS "); // alias start
            qryBuilder.Append("QuantityUom2"); // alias end
            qryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");

            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(".");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("ItemCode"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            qryBuilder.Append(".");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("ItemCode"));
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            qryBuilder.Append(" ON ");
            // INNER = get only properly refferenced locations; we dont want products in locations that have good location code entered no more
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "StorLocCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSEL", "Code");
            // use join to get item's unit measure; since there can be NULL values in UoM, inner join cannot be used here
            // besides, if user entered unknown UoM to App, OUOM will contain NULL - in that case we should display err. msg.
            qryBuilder.Append(" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OUOM", "UomEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OUOM", "UomEntry");
            qryBuilder.Append(" <> -1 "); // SBO may have default entries in MC, so we need to NULLify the default entires

            // The LEFT JOIN keeps stock that has no transactional info, leaving batch and
            // best-before NULL.
            qryBuilder.Append(" LEFT JOIN "); 
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "InternalKey");

            // TORDENIA_ITWL is matched on both item and warehouse, so DefaultLocationZone belongs to
            // the warehouse of the stock's location. The LEFT JOIN keeps items that have no zone
            // set up.
            qryBuilder.Append(" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITWL"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITWL", "ItemCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITWL", "TordeniaWhsCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");

            // Each filter is optional. The first one present opens WHERE and the ones after it
            // join with AND, so with no SSCC, LUIDs or location the query covers all stock in
            // valid locations.
            string whereClause = " WHERE ";
            if (!string.IsNullOrEmpty(sscc))
            {
                qryBuilder.Append(whereClause);
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
                qryBuilder.Append(".");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
                qryBuilder.Append(" = ", qryBuilder.AsString(sscc));
                whereClause = " AND ";
            }
            // A null or empty LUID list adds no LUID filter, rather than producing an empty IN ()
            // list.
            if (luids != null && luids.Count > 0)
            {
                qryBuilder.Append(whereClause);
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
                qryBuilder.Append(".");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                qryBuilder.AppendFormat(" IN ({0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(luids, dbTool.CultureInfo));
                whereClause = " AND ";
            }
            if (!string.IsNullOrEmpty(locationCode))
            {
                qryBuilder.Append(whereClause);
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
                qryBuilder.Append(".");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
                qryBuilder.Append(" = ", qryBuilder.AsString(locationCode));
            }

                // The GROUP BY must list every non-aggregated column in the SELECT, including
                // OUOM.UomCode, which feeds the IFNULL. Adding a selected column means adding it
                // here too.
                qryBuilder.Append(" GROUP BY ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "ItemCode");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITWL", "DefaultLocationZone");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "StorLocCode");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");

                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "ItemTransactionalInfoKey");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "LogUnitIdentKey");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INVT", "QualityStatusCode");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OUOM", "UomCode");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2");
            
                // Rows are sorted by item name only, so the order within a single item is not
                // fixed.
                qryBuilder.Append(" ORDER BY ");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                qryBuilder.Append(".");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemName"));


            return qryBuilder.ToString();
        }

        #region TORDENIA_FWOR - Production Order With UoM2

        /// <summary>
        /// Get the SQL to get the list of child ProdOrder of a ProdOrder.
        /// </summary>
        /// <param name="parentProdOrderDocEntry">Parent Order's <see cref="Fensanix.Foundation.Data.Sbo.BusinessObjects.ProductionOrder.DocEntry"/></param>
        /// <param name="cultureDatabase"/>
        /// <returns>The SQL query.</returns>
        public static string GetQueryGetChildProdOrder(int parentProdOrderDocEntry, CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "DocEntry"); // OWOR.DocEntry
            qryBuilder.AppendFormat(
               " AS {0}",
               SqlCommandHelper.EscapeColumnName("DocEntry"));
            qryBuilder.AppendFormat(
                " FROM {0}",
                SqlCommandHelper.EscapeTableName("OWOR")); // OWOR
            // WITH_NOLOCK is placed after the table name. The query reads OWOR without waiting on
            // locks held by other writers.
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" WHERE ");
            // WHERE OWOR.U_TORDENIA_PPRD = {parentProdOrderDocEntry}
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "U_TORDENIA_PPRD"); // OWOR.U_TORDENIA_PPRD
            // The parent key is written into the SQL as a literal, formatted with the database
            // culture.
            qryBuilder.AppendFormat(
                " = {0}",
                SqlCommandHelper.FormatAndEscapeColumnValue(parentProdOrderDocEntry, cultureDatabase)
                );
            return qryBuilder.ToString();
        }
        #endregion

        #region TORDENIA_POPC - Data For Production Order Picklist
        /// <summary>
        /// Get the SQL to get collected prepared components.
        /// </summary>
        /// <param name="prodOrderDocEntry">Optional. ProductionOrder internal key.</param>
        /// <param name="luid">Optional. Logistic unit ident key.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>The SQL query.</returns>
        public static string GetQueryGetPreparedComponent(int? prodOrderDocEntry, int? luid, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(200);
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(
                sb,
                "TORDENIA_POPC",
                "InternalKey"); // InternalKey
            sb.AppendFormat(
                " AS {0}",
                SqlCommandHelper.EscapeColumnName("InternalKey"));
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_POPC")); // TORDENIA_POPC

            // Each filter is optional. With neither given, the query returns every TORDENIA_POPC key.
            string whereClause = " WHERE ";
            if (prodOrderDocEntry.HasValue)
            {
                sb.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_POPC", "ProdOrderDocEntry");
                sb.AppendFormat(
                    " = {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry.Value, cultureDatabase)); // TORDENIA_POPC.ProdOrderDocEntry = prodOrderDocEntry
                whereClause = " AND ";
            }
            if (luid.HasValue)
            {
                sb.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_POPC", "LogUnitIdentKey");
                sb.AppendFormat(
                    " = {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase)); // TORDENIA_POPC.LogUnitIdentKey = luid
            }

            return sb.ToString();
        }

        /// <summary>
        /// Get the SQL to get LUIDs of the components on Production Order picklist.
        /// </summary>
        /// <param name="prodOrderDocEntry">Optional. Production order's internal key.</param>
        /// <param name="luid">Optional. Logistic unit ident key.</param>
        /// <param name="itemCode">Optional. Item's code. Component means the same item as Header's <see cref="Fensanix.Foundation.Data.Sbo.BusinessObjects.ProductionOrder.ItemCode"/>.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>The SQL query.</returns>
        public static string GetQueryGetPreparedLUIDForItem(int? prodOrderDocEntry, int? luid, string itemCode, CultureInfo cultureDatabase)
        {
            return SboCommands.GetQueryGetPreparedLUIDForItem(prodOrderDocEntry, luid, itemCode, false, cultureDatabase);
        }

        /// <summary>
        /// Get the SQL to get LUIDs of the components on Production Order picklist.
        /// </summary>
        /// <param name="prodOrderDocEntry">Optional. Production order's internal key.</param>
        /// <param name="luid">Optional. Logistic unit ident key.</param>
        /// <param name="itemCode">Optional. Item's code. Component means the same item as Header's <see cref="Fensanix.Foundation.Data.Sbo.BusinessObjects.ProductionOrder.ItemCode"/>.</param>
        /// <param name="getAllLUIDExceptCurrentOrder">If true, return LUIDs for all production orders except current one.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>The SQL query.</returns>
        public static string GetQueryGetPreparedLUIDForItem(int? prodOrderDocEntry, int? luid, string itemCode, bool getAllLUIDExceptCurrentOrder, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(200);
            // DISTINCT is needed because the join to TORDENIA_INVT gives one row per inventory record
            // on a LUID, and a LUID holding several records would otherwise repeat.
            sb.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(
                sb,
                "TORDENIA_POPC",
                "LogUnitIdentKey"); // LogUnitIdentKey
            sb.AppendFormat(
                " AS {0}",
                SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_POPC")); // TORDENIA_POPC JOIN TORDENIA_INVT
            // The INNER JOIN to TORDENIA_INVT drops prepared LUIDs that no longer have stock. It is
            // also what lets the itemCode filter run against the stock item.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.Append(" ON ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_POPC"));
            sb.Append(".");
            sb.Append(SqlCommandHelper.EscapeTableName("LogUnitIdentKey"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.Append(".");
            sb.Append(SqlCommandHelper.EscapeTableName("LogUnitIdentKey"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            sb.Append(" ON ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_POPC", "ProdOrderDocEntry"));

            // Each optional filter is added only when given. The first one uses WHERE and the ones
            // after it use AND; with no filters and the flag set, every prepared LUID is returned.
            string whereClause = " WHERE ";
            if (prodOrderDocEntry.HasValue)
            {
                sb.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_POPC", "ProdOrderDocEntry");
                // With getAllLUIDExceptCurrentOrder set, the order filter flips to "<>", so the
                // query returns LUIDs prepared for every other production order. Without a
                // prodOrderDocEntry the flag adds no order filter at all.
                sb.AppendFormat(
                    " {0} {1} ",
                    getAllLUIDExceptCurrentOrder ? " <> " : " = ", // TORDENIA_POPC.ProdOrderDocEntry = prodOrderDocEntry
                    SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry.Value, cultureDatabase));
                whereClause = " AND ";
            }
            if (luid.HasValue)
            {
                sb.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_POPC", "LogUnitIdentKey");
                sb.AppendFormat(
                    " = {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase)); // TORDENIA_POPC.LogUnitIdentKey = luid
                whereClause = " AND ";
            }
            if (!string.IsNullOrEmpty(itemCode))
            {
                sb.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemCode");
                sb.AppendFormat(
                    " = {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase)); // TORDENIA_INVT.ItemCode = itemCode
                whereClause = " AND ";
            }
            // In the normal case only components whose production order has U_TORDENIA_PPRD set are
            // returned, which means only child orders. In the "except current order" case that
            // restriction is dropped.
            if (!getAllLUIDExceptCurrentOrder)
            {
                sb.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(sb, "OWOR", "U_TORDENIA_PPRD");
                sb.Append(" IS NOT NULL ");
            }

            return sb.ToString();
        }

        #endregion
        #region TORDENIA_DLPL - Utility Method to Make Fensanix Relations

        /// <summary>
        /// Builds the WHERE clause shared by the check and update statements that find a link row
        /// by its pick list line and move line pair. It appends the WHERE keyword itself, so it
        /// must come straight after the SELECT or SET part.
        /// </summary>
        private static void AddWhereClauseForUpdateSalesShippingLinkUsingPickListLineAndMoveLine(DbQueryBuilder qryBuilder, TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo)
        {
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "PickListLineDocEntry");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.PickListLineDocEntry, cultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "PickListLineLineNum");
            // A NULL PickListLineLineNum has to be matched with IS NULL, since "= NULL" never
            // matches any row in SQL.
            if (line.PickListLineLineNum.HasValue)
            {
                qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.PickListLineLineNum, cultureInfo));
            }
            else
            {
                qryBuilder.Append(" IS NULL ");
            }
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "MoveLineDocEntry");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.MoveLineDocEntry, cultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "MoveLineLineNum");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.MoveLineLineNum, cultureInfo));
            // Requiring both link columns to be NULL limits matches to rows not yet tied to a
            // shipment or a delivery note. The same filter serves the check query and the update,
            // so both see the same set of rows.
            qryBuilder.AppendFormat(
                " AND {0} IS NULL", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"));
            qryBuilder.AppendFormat(
                " AND {0} IS NULL", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
        }

        /// <summary>
        /// Method generates SQL to check line in Fensanix FIFO relation table that should connect PickList and MoveTicket line to be updated with SalesShipping and SalesShippingLine keys.
        /// Method should be called after transfer object is saved to make sure that MoveTicket lines are already in the users database.
        /// <para />See also <see cref="GetQueryUpdateSalesShippingLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine, CultureInfo, DbTool)"/>
        /// </summary>
        /// <param name="line">The line with pair PickList and MoveTicket that should exist in the relation table.</param>
        /// <param name="cultureInfo">Culture to be used.</param>
        /// <param name="dbTool">The dbTool.</param>
        /// <returns>The SQL statement.</returns>
        public static string GetQueryUnlinkedSalesShippingLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();
            qryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "InternalKey"));
            qryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            // The SELECT returns the InternalKey of each matching unlinked row, so an empty result
            // means there is no unlinked row left for this pair.
            AddWhereClauseForUpdateSalesShippingLinkUsingPickListLineAndMoveLine(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Method generates SQL to update line in Fensanix FIFO relation table that connects PickList and MoveTicket line
        /// with SalesShipping and SalesShippingLine.
        /// Method should be called after transfer object is saved to make sure that MoveTicket lines are already in the users database.
        /// <para />See also <see cref="GetQueryUnlinkedSalesShippingLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine, CultureInfo, DbTool)"/>
        /// </summary> 
        /// <param name="line">The line with pair PickList and MoveTicket that should be updated in the FIFO relation table.</param>
        /// <param name="cultureInfo">Culture to be used.</param>
        /// <param name="dbTool">The dbTool.</param>
        /// <returns>The SQL statement.</returns>
        public static string GetQueryUpdateSalesShippingLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();
            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            qryBuilder.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingDocEntry");
            // Both shipping keys are read through .Value, so the line must carry them; without
            // them this throws instead of building the statement.
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingDocEntry.Value, cultureInfo));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingLineNum");
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingLineNum.Value, cultureInfo));
            // Version is raised by one on every linked row, so anything that compares versions of
            // this row sees the change.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("=");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("+1");
            // The shared WHERE clause only matches rows whose shipping and delivery note keys are
            // still NULL, so running the same update twice changes nothing the second time.
            AddWhereClauseForUpdateSalesShippingLinkUsingPickListLineAndMoveLine(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Method generates SQL to update lines in one server call in Fensanix FIFO relation table that connects PickList/MoveTicket line pairs
        /// with SalesShipping and SalesShippingLine.
        /// Only works on MSSQL due to the fact that variables cannot be used otherwise in code.
        /// Method should be called after transfer object is saved to make sure that MoveTicket lines are already in the users database.
        /// </summary>
        /// <param name="linesToUpdate">The lines with pair PickList and MoveTicket that should be updated in the FIFO relation table.</param>
        /// <param name="cultureInfo">Culture to be used.</param>
        /// <param name="dbTool">The dbTool.</param>
        /// <returns>The SQL statement.</returns>
        public static string GetQueryUpdateSalesShippingLinkUsingPickListLineAndMoveLine_MSSQL(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            // declare variable that holds rows affected so that it can be checked against number of given pickListLines with Moves
            qryBuilder.Append("DECLARE @ra INT; SET @ra=0;" + "\r\n");
            foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine line in linesToUpdate)
            {
                qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
                qryBuilder.Append(" SET ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingDocEntry");
                // TordeniaSalesShippingDocEntry and TordeniaSalesShippingLineNum are read through .Value, so
                // every line must carry both; a line without them throws before any SQL text is
                // returned.
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingDocEntry.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingLineNum");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingLineNum.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("=");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("+1");
                AddWhereClauseForUpdateSalesShippingLinkUsingPickListLineAndMoveLine(qryBuilder, line, cultureInfo);
                // Each UPDATE adds its own affected row count to @ra straight after it runs,
                // because @@ROWCOUNT only reports the statement just before it; moving this line
                // would make it count something else.
                qryBuilder.Append("; SET @ra=@ra+@@ROWCOUNT;" + "\r\n");
            }

            // The batch returns one number, the total rows updated across all lines. A caller can
            // compare it with the number of lines passed in; for example, three lines that each
            // match one unlinked row give 3, and a line whose row is already linked adds 0.
            qryBuilder.Append("SELECT @ra;");
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Builds the WHERE clause that finds a link row by InternalKey alone, and only while it is
        /// still unlinked to a shipment and a delivery note. It appends the WHERE keyword itself.
        /// </summary>
        private static void AddWhereClauseForUpdateSalesShippingLinkUsingDLPLKey(DbQueryBuilder qryBuilder, TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo)
        {
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "InternalKey");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.InternalKey, cultureInfo));
            qryBuilder.AppendFormat(
                " AND {0} IS NULL",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"));
            qryBuilder.AppendFormat(
                " AND {0} IS NULL",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
        }

        /// <summary>
        /// Method generates SQL to check line in Fensanix FIFO relation table with given key
        /// </summary>
        /// <param name="line">The line with pair PickList and MoveTicket that should exist in the relation table.</param>
        /// <param name="cultureInfo">Culture to be used.</param>
        /// <param name="dbTool">The dbTool.</param>
        /// <returns>The SQL statement.</returns>
        public static string GetQueryUnlinkedSalesShippingLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();
            qryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "InternalKey"));
            qryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            // An empty result means the row with this key is missing or already linked.
            AddWhereClauseForUpdateSalesShippingLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        #endregion

        #endregion //Logex Methods
    }
}
