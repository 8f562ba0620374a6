/*
 * Builds, but does not run, the text of one SQL query that lists count registrations for one
 * warehouse, together with item data, cost figures, batch and logistic-unit details, summed
 * inventory and any count log lines attached to them. When a lost-and-found storage location is
 * given, a second SELECT is joined on with UNION. It adds the inventory rows held at that location
 * as extra rows with no registration key. Both SELECTs must produce the same columns in the same
 * order, so any column added, removed or moved in one half has to be mirrored in the other.
 * getWhsItemCost must pick the same price source in the select lists and in the joins. The
 * finished string is returned to the caller.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the SQL text only. tordeniaWarehouseCode is matched against
        /// TORDENIA_OSEL.TordeniaWhsCode in both halves. A null or empty lostAndFoundLocation
        /// leaves out the UNION half. A null or empty itemGroups list adds no group filter, so
        /// every group is included. onlyOpenLines affects only the registration half.
        /// cultureDatabase is passed to every literal-formatting call.
        /// </summary>
        public static string GetQueryGetRegistrationsForWarehouse(string tordeniaWarehouseCode, string lostAndFoundLocation,
            IList<int> itemGroups, bool getWhsItemCost, bool onlyOpenLines, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // A single builder collects the whole statement. Every helper below appends to it in
            // place, so the call order is the column and clause order of the final SQL.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
            sb.Append("SELECT ");

            // Column positions here are matched one by one against the UNION half further down,
            // which lists the same aliases in the same order. Keep both lists aligned when
            // editing.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CCRE", "InternalKey", "RegistrationKey");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CCRE", "CurrentStock", "CurrentStock");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CCRE", "Difference", "StockDifference");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_CCRE", "CurrentStockUom2", "CurrentStockUom2");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_CCRE", "DifferenceUom2", "StockDifferenceUom2");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2", "Uom2");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CCRE", "ItemCode", "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CCRE", "LineStatus", "LineStatus");
            // A registration with a null ParentCountKey comes out as -1. Rows from the
            // lost-and-found half carry -2 instead, so the two cases give different values in this
            // column.
            sb.Comma.If_Null.Append("(").EscTableColumnName("TORDENIA_CCRE", "ParentCountKey").Append(", -1 )").As.EscColumnName("ParentCountKey");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_CCRE", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_CCRE", "LogUnitIdentKey", "LUID");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CCRE", "StorLocCode", "StorLocCode");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_ITRI", "BatchNumber", "BatchNumber1");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2");
            sb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            sb.Append(", ");
            // In this half QualityStatus is always a null column. The UNION half fills it from
            // TORDENIA_INVT.QualityStatusCode instead.
            SqlCommandHelper.AddNullColumnWithName(sb, "QualityStatus");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LUID", "SSCC", "SSCC");

            // With getWhsItemCost false, the price is MidalinPrice from the item table. With it
            // true, the price comes from OITW, which exists in the query only because of the
            // matching join added when getWhsItemCost is true. The two branches must stay in step.
            if (!getWhsItemCost)
            {
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice", "ItemCost");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice", "NewPrice");
                // TotalItemCost is price times the counted Difference. For example, a price of 2.5
                // and a Difference of -4 give -10, so negative differences yield negative totals.
                sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                    SqlCommandHelper.EscapeColumnName("TotalItemCost"));

                // TotalItemCostByItem uses exactly the same expression as TotalItemCost.
                sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeColumnName("TotalItemCostByItem"));

                // PriceByWeight is (price * Difference) / U_TORDENIA_DQUM only when
                // U_TORDENIA_ICAW equals the formatted literal 'Y'; otherwise it is 0. Example:
                // price 3, Difference 6, DQUM 2 gives 9, while an item whose flag is not 'Y' gives
                // 0.
                sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                   SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                   SqlCommandHelper.EscapeColumnName("PriceByWeight"));

                // NewPriceByWeight repeats the PriceByWeight expression under a second alias.
                sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                   SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                   SqlCommandHelper.EscapeColumnName("NewPriceByWeight"));
            }
            else
            {
                // Same column set as the branch above, but the price comes from the OITW row for
                // the mapped warehouse.
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "OITW", "MidalinPrice", "ItemCost");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "OITW", "MidalinPrice", "NewPrice");
                sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                    SqlCommandHelper.EscapeColumnName("TotalItemCost"));

                sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeColumnName("TotalItemCostByItem"));

                // Only the price switches to OITW in this branch. The 'Y' flag and the
                // U_TORDENIA_DQUM divisor are still read from the item table.
                sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                   SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                   SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                   SqlCommandHelper.EscapeColumnName("PriceByWeight"));

                sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                   SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                   SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                   SqlCommandHelper.EscapeColumnName("NewPriceByWeight"));
            }

            // AbsoluteDifference drops the sign of Difference, so -4 and 4 both give 4.
            sb.AppendFormat(", ABS({0}) AS {1} ",
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_CCRE", "Difference"),
                   SqlCommandHelper.EscapeColumnName("AbsoluteDifference"));
            sb.Append(", ");
            // TotalNewPrice is filled by AddDoubleZeroColumnWithName in both halves and is not
            // computed from any table here.
            SqlCommandHelper.AddDoubleZeroColumnWithName(sb, "TotalNewPrice");
            // InventoryQuantity comes from the INVT derived table built in the joins below and
            // becomes 0 when no inventory matches. INVT sums TORDENIA_INVT.Quantity per storage
            // location, item, LogUnitIdentKey and ItemTransactionalInfoKey, turning null keys into
            // 0 on both sides of the join. For example, inventory rows of 5 and 3 for the same
            // item and location with no logistic unit give 8 for a registration that also has no
            // logistic unit. LogLineKey is -1 when no log line is attached.
            sb.Comma.If_Null.Append("( ").EscTableColumnName("INVT", "InventoryQuantity").Append(", 0 ) ").As.EscColumnName("InventoryQuantity").CRLF
                .Comma.If_Null.Append("(").EscTableColumnName("TORDENIA_CCLL", "InternalKey").CRLF.Comma.AppendConstantValues(-1).Append(") AS").EscColumnName("LogLineKey").CRLF
                .Comma.EscTableColumnNameWithAlias("TORDENIA_CCLL", "DocEntry", "LogHeaderDocEntry").CRLF
                .Comma.EscTableColumnNameWithAlias("TORDENIA_CCLL", "Status", "LogLineStatus").CRLF
                .Comma.EscTableColumnNameWithAlias("TORDENIA_CCLH", "JobName", "JobName").CRLF
                .Comma.EscTableColumnNameWithAlias("TORDENIA_CCLH", "WithTask", "WithTask");

            // The inner join to TORDENIA_OSEL drops registrations whose storage location has no
            // OSEL row. It also supplies TordeniaWhsCode for the warehouse filter in WHERE.
            sb.Append("\r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_CCRE"));
            sb.Append("\r\n INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_CCRE", "StorLocCode");

            sb.Append("\r\n INNER JOIN ");
            // This inner join means registrations whose ItemCode is missing from
            // TORDENIA_OITM_MANAGED_BY_TORDENIA do not appear at all. The builder's WITH_NOLOCK
            // text is appended right after the table name.
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sb.Append(sb.WITH_NOLOCK);
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_CCRE", "ItemCode");

            // The chain is storage location, then TORDENIA_OSWH by TordeniaWhsCode, then OITW by
            // SboWhsCode and ItemCode. Because these are inner joins, a registration whose item
            // has no OITW row for that warehouse is dropped when warehouse cost is requested.
            if (getWhsItemCost)
            {
                sb.Append("\r\n INNER JOIN ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                sb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "Code");

                sb.Append("\r\n INNER JOIN ");
                sb.Append(SqlCommandHelper.EscapeTableName("OITW"));
                sb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sb, "OITW", "WhsCode");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "SboWhsCode");
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "OITW", "ItemCode");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            }

            // Left join, so registrations without transactional info are kept, with the batch and
            // best-before columns null.
            sb.Append("\r\n LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITRI", "InternalKey");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_CCRE", "ItemTransactionalInfoKey");

            // Left join, so registrations without a logistic unit are kept, with SSCC null.
            sb.Append("\r\n LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LUID", "InternalKey");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_CCRE", "LogUnitIdentKey");

            // Log lines are matched by base type 'TORDENIA_CCRE' plus the registration key, so only log
            // lines based on count registrations attach. If one registration has several such log
            // lines, its row is repeated once per line.
            sb.LeftJoin.EscTableName("TORDENIA_CCLL").On.CRLF.EscTableColumnName("TORDENIA_CCLL", "BaseType").Eq.AppendConstantValues("TORDENIA_CCRE").CRLF.And.EscTableColumnName("TORDENIA_CCRE", "InternalKey").Eq.EscTableColumnName("TORDENIA_CCLL", "BaseEntry").CRLF
                .LeftJoin.EscTableName("TORDENIA_CCLH").On.CRLF.EscTableColumnName("TORDENIA_CCLL", "DocEntry").Eq.EscTableColumnName("TORDENIA_CCLH", "DocEntry").LeftJoin.Append("(").CRLF.Select.CRLF.EscTableColumnName("TORDENIA_INVT", "StorLocCode")
                .CRLF.Comma.EscTableColumnName("TORDENIA_INVT", "ItemCode").CRLF.Comma.If_Null.Append("(").EscTableColumnName("TORDENIA_INVT", "LogUnitIdentKey").Comma.AppendConstantValues(0).Append(") AS").EscColumnName("LogUnitIdentKey")
                .CRLF.Comma.If_Null.Append("(").EscTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey").Comma.AppendConstantValues(0).Append(") AS").EscColumnName("ItemTransactionalInfoKey").CRLF.Comma.Append("SUM (").EscTableColumnName("TORDENIA_INVT", "Quantity").Append(") AS").EscColumnName("InventoryQuantity")
                .CRLF.From.CRLF.EscTableName("TORDENIA_INVT").CRLF.GroupBy.CRLF.EscColumnName("StorLocCode").CRLF.Comma.EscColumnName("ItemCode").CRLF.Comma
                .If_Null.Append("(").EscTableColumnName("TORDENIA_INVT", "LogUnitIdentKey").Comma.AppendConstantValues(0).Append(") ,").CRLF.If_Null
                .Append("(").EscTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey").Comma.AppendConstantValues(0).Append(") ) AS").CRLF.EscTableName("INVT").On.CRLF
                .EscTableColumnName("INVT", "ItemCode").Eq.EscTableColumnName("TORDENIA_CCRE", "ItemCode").CRLF.And.EscTableColumnName("INVT", "StorLocCode").Eq
                .EscTableColumnName("TORDENIA_CCRE", "StorLocCode").CRLF.And.If_Null.Append("(").EscTableColumnName("TORDENIA_CCRE", "LogUnitIdentKey").CRLF.Comma.AppendConstantValues(0).Append(")").CRLF.Eq
                .EscTableColumnName("INVT", "LogUnitIdentKey").CRLF.And.If_Null.Append("(").EscTableColumnName("TORDENIA_CCRE", "ItemTransactionalInfoKey").CRLF.Comma.AppendConstantValues(0).Append(")").CRLF.Eq
                .EscTableColumnName("INVT", "ItemTransactionalInfoKey");

            // This WHERE belongs to the first SELECT only. The UNION half repeats the warehouse
            // filter itself.
            sb.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, cultureDatabase));

            // Item groups are formatted as one literal list inside IN. This check is repeated in
            // the UNION half, so both halves filter by the same groups.
            if (itemGroups != null && itemGroups.Count > 0)
            {
                sb.AppendFormat(" AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod"),  SqlCommandHelper.FormatAndEscapeColumnValue(itemGroups, cultureDatabase));
            }

            // Excludes closed lines by comparing with 'C'. Under SQL comparison rules, a row whose
            // LineStatus is null also fails this test and is excluded. Lost-and-found rows are
            // never filtered by status.
            if (onlyOpenLines)
            {
                sb.And.EscTableColumnName("TORDENIA_CCRE", "LineStatus").NotEq.AppendConstantValues('C');
            }

            // UNION rather than UNION ALL, so rows identical in every column across the combined
            // result are collapsed into one.
            if (!string.IsNullOrEmpty(lostAndFoundLocation))
            {
                sb.Append("\r\n UNION SELECT ");
                // A null RegistrationKey marks these rows as inventory without a registration. The
                // whole stored Quantity is reported both as CurrentStock and as StockDifference.
                SqlCommandHelper.AddNullColumnWithName(sb, "RegistrationKey");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_INVT", "Quantity", "CurrentStock");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_INVT", "Quantity", "StockDifference");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
                sb.Append(", ");
                // QuantityUom2 feeds both CurrentStockUom2 and StockDifferenceUom2, mirroring how
                // Quantity fills both stock columns.
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_INVT", "QuantityUom2", "CurrentStockUom2");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_INVT", "QuantityUom2", "StockDifferenceUom2");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2", "Uom2");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_INVT", "ItemCode", "ItemCode");
                // Constant LineStatus ' ' and ParentCountKey -2 stand in for the registration-only
                // fields, keeping the column count and order equal to the first SELECT.
                sb.Append(", ", SqlCommandHelper.FormatAndEscapeColumnValue(' ', cultureDatabase)).As.EscColumnName("LineStatus");
                sb.Append(", ", SqlCommandHelper.FormatAndEscapeColumnValue(-2, cultureDatabase)).As.EscColumnName("ParentCountKey");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_INVT", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_INVT", "LogUnitIdentKey", "LUID");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_INVT", "StorLocCode", "StorLocCode");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_ITRI", "BatchNumber", "BatchNumber1");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2");
                sb.Append(", ");
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
                sb.Append(", ");
                // Unlike the first SELECT, this half has a quality status source and reads it from
                // the inventory row.
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_INVT", "QualityStatusCode", "QualityStatus");
                sb.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LUID", "SSCC", "SSCC");

                // Same price-source switch as in the first SELECT, with Quantity in place of
                // Difference. For example, price 2 and Quantity 7 give TotalItemCost 14. OITW is
                // usable only because of the join added below when getWhsItemCost is true.
                if (!getWhsItemCost)
                {
                    sb.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice", "ItemCost");
                    sb.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice", "NewPrice");
                    sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                        SqlCommandHelper.EscapeColumnName("TotalItemCost"));

                    sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                       SqlCommandHelper.EscapeColumnName("TotalItemCostByItem"));

                    // Weight-based prices use the same 'Y' flag test and divisor as the first
                    // half, for example price 4, Quantity 5, DQUM 2 giving 10.
                    sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                        SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                        SqlCommandHelper.EscapeColumnName("PriceByWeight"));

                    sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                       SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MidalinPrice"),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                       SqlCommandHelper.EscapeColumnName("NewPriceByWeight"));
                }
                else
                {
                    // Warehouse-cost branch for lost-and-found rows: the price columns read
                    // OITW.MidalinPrice, joined further down.
                    sb.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(sb, "OITW", "MidalinPrice", "ItemCost");
                    sb.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(sb, "OITW", "MidalinPrice", "NewPrice");
                    sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                        SqlCommandHelper.EscapeColumnName("TotalItemCost"));

                    sb.AppendFormat(", ({0} * {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                       SqlCommandHelper.EscapeColumnName("TotalItemCostByItem"));

                    sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                      SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                      SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                      SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                      SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                      SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                      SqlCommandHelper.EscapeColumnName("PriceByWeight"));

                    sb.AppendFormat(", (CASE WHEN {0} = {1} THEN ({2} * {3})/{4} ELSE 0 END) AS {5}",
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"),
                       SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                       SqlCommandHelper.EscapeTableColumnName("OITW", "MidalinPrice"),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"),
                       SqlCommandHelper.EscapeColumnName("NewPriceByWeight"));
                }

                // AbsoluteDifference here is the absolute inventory Quantity.
                sb.AppendFormat(", ABS({0}) AS {1} ",
                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                       SqlCommandHelper.EscapeColumnName("AbsoluteDifference"));
                sb.Append(", ");
                SqlCommandHelper.AddDoubleZeroColumnWithName(sb, "TotalNewPrice");
                // No INVT sum is joined in this half, so InventoryQuantity is a zero column.
                // LogLineKey and LogHeaderDocEntry are the constant -2, differing from the -1 used
                // for registrations without a log line. The alias follows the value without AS,
                // which SQL accepts as a column alias.
                sb.Append(", ");
                SqlCommandHelper.AddDoubleZeroColumnWithName(sb, "InventoryQuantity");
                sb.Append(", -2 ").EscColumnName("LogLineKey");
                sb.Append(", -2 ").EscColumnName("LogHeaderDocEntry");
                sb.Append(", ");
                // The log status and job columns are null-string columns, since no log tables are
                // joined in this half.
                SqlCommandHelper.AddStringNullColumnWithName(sb, "LogLineStatus");
                sb.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(sb, "JobName");
                sb.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(sb, "WithTask");

                // Reads directly from TORDENIA_INVT, with the same storage-location and item inner
                // joins as the first SELECT. Inventory at locations or of items missing from those
                // tables is therefore left out.
                sb.Append("\r\n FROM ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
                sb.Append("\r\n INNER JOIN ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");

                sb.Append("\r\n INNER JOIN ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                sb.Append(sb.WITH_NOLOCK);
                sb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemCode");

                // Must match the getWhsItemCost branch in this half's select list; the OITW
                // columns there need this join.
                if (getWhsItemCost)
                {
                    sb.Append("\r\n INNER JOIN ");
                    sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                    sb.Append(" ON ");
                    SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
                    sb.Append(" = ");
                    SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "Code");

                    sb.Append("\r\n INNER JOIN ");
                    sb.Append(SqlCommandHelper.EscapeTableName("OITW"));
                    sb.Append(" ON ");
                    SqlCommandHelper.AddTableColumnName(sb, "OITW", "WhsCode");
                    sb.Append(" = ");
                    SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "SboWhsCode");
                    sb.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(sb, "OITW", "ItemCode");
                    sb.Append(" = ");
                    SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
                }

                // Left joins keep inventory rows that have no transactional info or logistic unit,
                // leaving batch, best-before and SSCC null.
                sb.Append("\r\n LEFT JOIN ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
                sb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITRI", "InternalKey");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemTransactionalInfoKey");

                sb.Append("\r\n LEFT JOIN ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
                sb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LUID", "InternalKey");
                sb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "LogUnitIdentKey");

                // Limits this half to the requested warehouse and to the single lost-and-found
                // storage location.
                sb.Append("\r\n WHERE ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, cultureDatabase));

                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lostAndFoundLocation, cultureDatabase));

                // Same optional item-group filter as the first SELECT, so both halves cover the
                // same groups.
                if (itemGroups != null && itemGroups.Count > 0)
                {
                    sb.AppendFormat(" AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod"), 
                        SqlCommandHelper.FormatAndEscapeColumnValue(itemGroups, cultureDatabase));
                }
            }

            // ORDER BY follows the last SELECT and sorts the whole combined result. It uses output
            // alias names, so these aliases must exist in both halves.
            sb.Append("\r\n ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName("RegistrationKey"));

            // The caller receives only the text and is responsible for executing it and reading
            // the aliased columns.
            return sb.ToString();
        }
    }
}
