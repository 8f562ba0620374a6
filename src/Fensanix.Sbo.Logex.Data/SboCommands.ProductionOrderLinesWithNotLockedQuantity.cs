/*
 * Builds SQL text for two views of open lines whose quantity is not yet locked. The first is the
 * column list for production orders: one row per component line, or, for disassembly, one row per
 * order header. The second is a complete query for sales order lines on a route template due by a
 * given date. Both write into a DbQueryBuilder, whose IFNULL, WITH_NOLOCK and AsString members
 * adapt the text to the database. The production select part emits no FROM clause, so the caller
 * must join every table its column references name: OWOR, WOR1, OCRD, OUOM, BATCH, @TORDENIA_PLTY
 * and TORDENIA_OITM_MANAGED_BY_TORDENIA. The sales query reuses a shared sales select part and
 * quantity expression, then adds joins, filters and ordering and returns the finished string.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Data.Common;
using System.Globalization;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Appends the production order column list, starting with SELECT, to qryBuilder and
        /// returns nothing. Both branches of forDisassembly emit the same aliases in the same
        /// positions, so the two forms give one row shape. In the disassembly form, values that
        /// would come from a component line are taken from the OWOR header or given as constants or
        /// nulls.
        /// </summary>
        public static void GetSelectPartForProductionOrderLinesWithNotLockedQuantityView(DbQueryBuilder qryBuilder,
            string tableNamePickedLines, string columnNamePickedLinesQuantity, bool forDisassembly, CultureInfo cultureDatabase)
        {
            // The quantity expression is written straight after SELECT with no alias of its own.
            // The AS appended after it names it NotLockedQty, so nothing may be appended between
            // the two.
            qryBuilder.Append("SELECT ");

            // The picked-lines table and column names are passed through, so the table named by
            // tableNamePickedLines must be available in the caller's FROM clause.
            GetQuantityPartForProductionOrderLinesWithNotLockedQuantityView(qryBuilder, tableNamePickedLines,
                columnNamePickedLinesQuantity, forDisassembly);

            qryBuilder.Append(" AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("NotLockedQty"));
            qryBuilder.Append(", ");
            // Every row gets the production order object type as a constant, whatever the branch.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "ObjType", SboObjectTypes.ProductionOrder);
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DocEntry", "DocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DocNum", "DocNum");

            // For component lines, the due date, batch attributes and batch data come from the
            // WOR1 line and the BATCH alias.
            if (!forDisassembly)
            {
                // The builder flag is QBF_CAST_AS_NVARCHAR while the CASE expression is appended.
                // It is changed to QBF_CAST_AS_NCLOB before the batch attribute columns that
                // follow.
                qryBuilder.Flags(QBF.QBF_CAST_AS_NVARCHAR);
                // U_TORDENIA_BBDO 'P' gives the current timestamp. 'B' gives OWOR.U_TORDENIA_BBDT, or
                // OWOR.DueDate when that is null. Any other value gives DueDate. Example: 'B' with
                // an empty U_TORDENIA_BBDT yields DueDate.
                qryBuilder.AppendFormat(", CASE WHEN {0} = {1} THEN current_timestamp WHEN {0} = {2} THEN " + qryBuilder.IFNULL + "( {3}, {4} ) ELSE {4} END AS {5}",
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_BBDO"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("P", cultureDatabase),
                    SqlCommandHelper.FormatAndEscapeColumnValue("B", cultureDatabase),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_BBDT"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "DueDate"),
                    SqlCommandHelper.EscapeColumnName("DocDueDate"));
                qryBuilder.Flags(QBF.QBF_CAST_AS_NCLOB);
                qryBuilder.Append(", ");
                // The three code/value pairs map the line's user fields one to one onto
                // BatchAttributeCode1..3 and BatchAttributeValue1..3.
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAC1", "BatchAttributeCode1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAV1", "BatchAttributeValue1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAC2", "BatchAttributeCode2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAV2", "BatchAttributeValue2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAC3", "BatchAttributeCode3");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAV3", "BatchAttributeValue3");
                qryBuilder.Append(", ");
                // This overload returns text that is appended, unlike the overload further down
                // that writes into the builder itself. Both columns read from the BATCH alias,
                // which the caller must join.
                qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("BATCH", "DistNumber", "BatchNumber"));
                qryBuilder.Append(", ");
                qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("BATCH", "ExpDate", "BestBeforeDate"));
            }
            else
            {
                // A disassembly row stands for the order header, which has no component line.
                // DocDueDate is therefore the plain OWOR due date, and every batch column is a
                // string null.
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DueDate", "DocDueDate");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeCode1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeValue1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeCode2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeValue2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeCode3");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeValue3");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchNumber");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BestBeforeDate");
            }

            qryBuilder.Append(", ");
            // The due time parts are null in both branches.
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateHour");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateMinute");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateAMPM");
            qryBuilder.Append(", ");
            // CardCode comes from the order header and CardName from OCRD, so the caller joins
            // OCRD on the order's customer.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder, "OWOR", "CardCode", "CardCode");
            qryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder, "OCRD", "CardName", "CardName");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToAddress");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "PickRmrk", "PickPackRemarks");
            qryBuilder.Append(", ");
            // The item description is read from the item view rather than from the order line.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "Dscription");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "TreeType", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "TreeRootLineNum");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "SupplierPalletNumber");
            // Uom uses the OUOM code when a unit row is joined, or the item's inventory unit
            // otherwise. Example: with no OUOM match and InvntryUom 'PCS', Uom is 'PCS'.
            qryBuilder.AppendFormat(", " + qryBuilder.IFNULL + "({0}, {1}) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"),
                SqlCommandHelper.EscapeColumnName("Uom")
            );
            qryBuilder.Append(", ");
            // Each unit counts as one item, so quantities need no unit conversion.
            SqlCommandHelper.AddDoubleQuantityColumnWithName(qryBuilder, "QuantityPerUom", 1d);
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "TrnsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "AutomaticShipping", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "AllowMultipleBatches", "Y");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PartSupplyOnHeader", "Y");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PartSupplyOnLine", "Y");
            qryBuilder.Append(", ");

            // The warehouse column is SboWhsCode in both cases: the header warehouse for
            // disassembly, the component line warehouse otherwise.
            if (forDisassembly)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "Warehouse", "SboWhsCode");
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "wareHouse", "SboWhsCode");
            }

            qryBuilder.Append(", ");
            // Customer collect and sample order flags are fixed at 'N' for production rows.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsCustomerCollect", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsSampleOrder", "N");
            // An empty U_TORDENIA_PLTY counts as missing, so both '' and NULL give 'PRD'.
            qryBuilder.AppendFormat(", " + qryBuilder.IFNULL + "( NULLIF( {0}, '' ), {1} ) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLTY"),
                SqlCommandHelper.FormatAndEscapeColumnValue("PRD", cultureDatabase),
                SqlCommandHelper.EscapeColumnName("PickListType")
            );
            // These pick-type columns read from the @TORDENIA_PLTY row that the caller joins. They
            // are null when no row matches.
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            qryBuilder.Append(", ");
            // The business partner pick list type and the shipping and packaging fields have no
            // production source, so they are nulls. The packaging quantity is 0.
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PickListTypeOnBusinessPartner");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShippingQualityOption");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PackagingType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddDoubleZeroColumnWithName(qryBuilder, "PackagingTypeQuantity");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "MinimumQuantityUom2Required", "N");

            // A disassembly row has no component line, so LineNum is the constant -1, and ItemCode
            // and TreeItemQuantity come from the header. Example: an order for item X with
            // PlannedQty 10 gives LineNum -1, ItemCode X and TreeItemQuantity 10.
            if (forDisassembly)
            {
                qryBuilder.Append(", ");
                SqlCommandHelper.AddIntQuantityColumnWithName(qryBuilder, "LineNum", -1);
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "ItemCode", "ItemCode");
                qryBuilder.AppendFormat(", {0}",
                    SqlCommandHelper.EscapeTableColumnNameWithAlias("OWOR", "PlannedQty", "TreeItemQuantity"));
            }
            else
            {
                // For component lines, LineNum, ItemCode and PlannedQty come from WOR1, one row
                // per line.
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "LineNum", "LineNum");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "ItemCode", "ItemCode");
                qryBuilder.AppendFormat(", {0}",
                    SqlCommandHelper.EscapeTableColumnNameWithAlias("WOR1", "PlannedQty", "TreeItemQuantity"));
            }

            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToCountryCode");
            qryBuilder.Append(", ");
            // ShelfLifeOverride is a null cast to int, so the column has a numeric type even
            // though it never holds a value here.
            SqlCommandHelper.AddNullColumnCastedWithName(qryBuilder, "ShelfLifeOverride", "int");
        }

        /// <summary>
        /// Returns the complete query text for open, confirmed sales order lines of inventory
        /// items. Each line's customer must belong to the route template templateCode, and the
        /// order must be due on or before routeDate. Rows are ordered by the template's stop
        /// sequence. The column list is the shared sales document one, with TORDENIA_RTTL.Sequence
        /// appended at the end.
        /// </summary>
        internal static string GetQueryGetAllSalesOrderLinesForRouteTemplateAndDate(string templateCode, DateTime routeDate, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);

            // The alias "BATCH" passed here must match the alias used in the allocated batch join
            // and in the quantity filter further down. Otherwise the batch columns refer to a
            // table that is not in the query.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(query, SboObjectTypes.SalesOrder, "BATCH");
            query.Append(", ");
            // Sequence is the last selected column, after every column of the shared select part.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "Sequence");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocEntry");
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // WITH_NOLOCK is applied to the item view only; the other joined tables get no such
            // hint.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // The inner join to TORDENIA_RTTL drops orders whose customer has no template row. A
            // customer listed in several template rows is narrowed only by the ParentCode and
            // ShipToCode filters in the WHERE clause.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTTL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "CardCode");
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            // RDR12 is inner joined on DocEntry alone, so orders with no RDR12 row are left out.
            query.Append(" \r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("RDR12"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDR12", "DocEntry");
            // The left join picks the customer's ship-to address ('S') whose name equals the
            // line's ShipToCode. A line with no such address stays in the result with null address
            // columns.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));

            // The helper returns only the join text for the allocated batches. The ON clause is
            // added here, matching allocation entry, line and object type to the sales order line.
            query.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "RDR1", dbTool.CultureInfo));
            query.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));

            // A null TORDENIA_DOLL.BatchNum falls back to the joined batch number and so matches any
            // batch. A set BatchNum must equal the batch number, with a missing batch read as ''.
            // Example: BatchNum 'A' on a line with no allocated batch compares 'A' with '' and
            // joins nothing.
            query.Append(" LEFT OUTER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "LineNum");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "ObjType");
            query.Append(" AND ", query.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "BatchNum");
            query.Append(" , ", query.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(query, "BATCH", "DistNumber");
            query.Append(",'') ) = ", query.IFNULL, "( ");
            SqlCommandHelper.AddTableColumnName(query, "BATCH", "DistNumber");
            query.Append(",'') ");
            // The pick list type code is the order's value, else the customer's value, else 'S',
            // with an empty string counting as missing. Example: ORDR '' and OCRD 'X' gives 'X';
            // both empty gives 'S'.
            query.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            query.AppendFormat(" ON {0} = " + query.IFNULL + "( " + query.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"),
                SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"),
                query.AsString("S"));
            // OSHP is left joined on the line's shipping type, so lines with no shipping type, or
            // an unknown one, are kept.
            query.Append(" LEFT OUTER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "TrnsCode");
            // The filters keep only inventory items on confirmed orders whose line and document
            // are both open ('O') and which still have a positive quantity that is not locked.
            query.Append(" WHERE ( ");
            query.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            query.Append(" = ");
            query.Append(query.AsString("Y"));
            query.Append(" ) AND ( ");
            query.Append(SqlCommandHelper.EscapeColumnName("Confirmed"));
            query.Append(" = ");
            query.Append(query.AsString("Y"));
            query.Append(" ) AND ( ");
            // This is the same sales quantity expression, built against the BATCH alias. Lines
            // whose remaining not-locked quantity is 0 or less are excluded.
            GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(query, "BATCH");
            query.Append(" ) > 0  AND ( ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "LineStatus");
            query.Append(" = ");
            query.Append(query.AsString('O'));
            query.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocStatus");
            query.Append(" = ");
            query.Append(query.AsString('O'));
            query.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "ParentCode");
            query.Append(" = ");
            query.Append(query.AsString(templateCode));
            // A template row with a null ShipToCode matches any ship-to of the order, and a set
            // one must equal it. Example: a template ShipToCode of null with an order ship-to of
            // 'B' compares 'B' with 'B' and keeps the row.
            query.Append(" ) AND ( ", query.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "ShipToCode");
            query.Append(" , ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "ShipToCode");
            query.Append(") = ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "ShipToCode");
            query.Append(" ) AND ( ");
            // routeDate.Date drops the time of day. Example: a route date of 14:30 on a given day
            // is compared as midnight of that day.
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocDueDate");
            query.Append(" <= ");
            query.Append(routeDate.Date);
            // The sort order follows the template sequence first. It then keeps each customer,
            // ship-to, shipping type, pick list type and item pick type together, and finally
            // orders by due date, document and line.
            query.Append(" ) ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "Sequence");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "CardCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "ShipToCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "TrnsCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "U_TORDENIA_PLTY");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocDueDate");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "LineNum");

            // Only the SQL text is returned; running it is left to the caller.
            return query.ToString();
        }
    }
}
