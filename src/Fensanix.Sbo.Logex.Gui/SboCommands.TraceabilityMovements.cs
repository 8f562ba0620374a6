/*
 * Builds one SQL statement that lists stock movements for traceability; it does not run it. The
 * statement has two SELECTs joined by UNION ALL: internal movement lines and inventory transfer
 * lines, both shaped into the same column layout and sorted together by creation date and time.
 * Both halves apply the same optional filters: date range, item, batch, best-before date and
 * warehouses. When archive aggregation is on, each half reads from a union of the live table and
 * its archive table. Transfer lines are stored as one signed row per location, so they are grouped
 * to merge a negative row and its positive counterpart into one row with a source and a
 * destination location.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Gui
{
    internal partial class SboCommands
    {
        /// <summary>
        /// Returns only the SQL text; the caller runs it. Every filter argument is optional: a null
        /// date, a null item code, a null or empty batch number or a null or empty warehouse list
        /// adds no condition. An empty item code is not skipped and filters on the empty string.
        /// The ObjType column tells the two halves apart in the result: it holds the literal
        /// TORDENIA_MVHE for movement lines and '67' for transfer lines.
        /// </summary>
        internal static string GetTraceabilityMovements(DateTime? fromDate, DateTime? tillDate, string itemCode, string batchNumber, DateTime? bestBeforeDate, IList<string> sboWarehouses, Fensanix.Foundation.Data.DbClient.DbTool dbTool, ArchivingInfo archivingInfo)
        {
            var queryBuilder = dbTool.GetQueryBuilder(false);
            // This column order is the contract with the second SELECT. UNION ALL pairs columns by
            // position, so any column added, removed or moved here must be mirrored at the same
            // place in the transfer half. The GetSelectPartsColumnAndIsColumnNull entries sit at
            // matching positions in both lists. The three TORDENIA_LUID aliases look up the SSCC
            // of the source, destination and master logistic unit separately.
            queryBuilder.Append("SELECT ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVHE", "DocEntry", "DocEntry"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVHE", "CreateDate", "CreateDate"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVHE", "CreateTime", "CreateTime"), " , ",
                queryBuilder.AsIdentifierWithAlias("OUSR", "USER_CODE", "USER_CODE"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "SrcStorLocCode", "SrcStorLocCode"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "DestStorLocCode", "DestStorLocCode"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "Quantity", "Quantity"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "QuantityPerUom", "QuantityPerUom"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "Uom", "Uom"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "QuantityUom2", "QuantityUom2"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "Uom2", "Uom2"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_ITRI", "BatchNumber", "BatchNumber"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber"), " , ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"), " , ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "SrcLogUnitIdentKey", "SrcLogUnitIdentKey"), " , ",
                queryBuilder.AsIdentifierWithAlias("src_TORDENIA_LUID", "SSCC", "SrcSSCC"), " , ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "DestLogUnitIdentKey", "DestLogUnitIdentKey"), " , ",
                queryBuilder.AsIdentifierWithAlias("dst_TORDENIA_LUID", "SSCC", "DstSSCC"), " , ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "MasterLUID", "MasterLUID"), " , ",
                queryBuilder.AsIdentifierWithAlias("mtr_TORDENIA_LUID", "SSCC", "MasterSSCC"), " , ",
                queryBuilder.AsIdentifierWithAlias("TORDENIA_MVLI", "Information1", "Information1"), " , ",
                queryBuilder.AsString("TORDENIA_MVHE"), " AS ", queryBuilder.AsIdentifier("ObjType"),
                "\r\n FROM ");
            // With archive aggregation on, the header table is replaced by a derived table that
            // unions live and archive rows. The next append gives it the table's own name, so
            // every later reference to TORDENIA_MVHE works unchanged. Its column list must
            // therefore cover every header column used later: DocEntry for the join, CreateDate
            // and CreateTime for output and filters, and UserSign for the user join.
            if (archivingInfo.Use.Has(ArchiveUse.AggregatingReports))
            {
                var aggregatedColumns = new Identifier[] { "DocEntry", "CreateDate", "CreateTime", "UserSign" };
                queryBuilder.Append("(",
                    "\r\n    SELECT ", aggregatedColumns,
                    "\r\n    FROM ", queryBuilder.AsIdentifier("TORDENIA_MVHE"),
                    "\r\n    UNION ALL",
                    "\r\n    SELECT ", aggregatedColumns,
                    "\r\n    FROM ", archivingInfo.TablePrefix, queryBuilder.AsIdentifier("TORDENIA_AR_MVHE"),
                    "\r\n ) ");
            }
            // Without archive aggregation this is the plain table name. With it, the same
            // identifier becomes the alias of the derived table that was just closed.
            queryBuilder.Append(queryBuilder.AsIdentifier("TORDENIA_MVHE"),
                "\r\n INNER JOIN ");
            if (archivingInfo.Use.Has(ArchiveUse.AggregatingReports))
            {
                // The same pattern applies to the lines table. The list must hold every
                // TORDENIA_MVLI column that the select, joins and filters use, such as ItemCode
                // for the item filter and ItemTransactionalInfoKey for the batch join. A column
                // missing here makes the query fail only when archiving is on.
                var aggregatedColumns = new Identifier[] { "DocEntry", "ItemCode", "ItemTransactionalInfoKey", "Quantity", "QuantityPerUom", "Uom", "QuantityUom2", "Uom2", "SrcLogUnitIdentKey", "SrcStorLocCode", "DestLogUnitIdentKey", "DestStorLocCode", "Information1", "MasterLUID" };
                queryBuilder.Append("(",
                    "\r\n    SELECT ", aggregatedColumns,
                    "\r\n    FROM ", queryBuilder.AsIdentifier("TORDENIA_MVLI"), queryBuilder.WITH_NOLOCK,
                    "\r\n    UNION ALL",
                    "\r\n    SELECT ", aggregatedColumns,
                    "\r\n    FROM ", archivingInfo.TablePrefix, queryBuilder.AsIdentifier("TORDENIA_AR_MVLI"),
                    "\r\n ) ");
            }
            // Because the join to OUSR is an inner join, a movement whose header UserSign matches
            // no user is dropped.
            queryBuilder.Append(queryBuilder.AsIdentifier("TORDENIA_MVLI"),
                " ON ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVHE", "DocEntry"), 
                "\r\n INNER JOIN ", queryBuilder.AsIdentifier("OUSR"), " ON ", queryBuilder.AsIdentifier("OUSR", "INTERNAL_K"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVHE", "UserSign"));
            // The warehouse joins are added only when warehouses are given. The IN filter further
            // down depends on the TORDENIA_OSWH alias that these joins introduce, so both
            // conditions must stay identical. A line matches when either its source or its
            // destination location belongs to a selected warehouse.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.Append(
                    "\r\n INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_OSEL"),
                    " ON ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "Code"),
                    " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "SrcStorLocCode"),
                    " OR ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "Code"),
                    " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DestStorLocCode"),
                    "\r\n INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_OSWH"),
                    " ON ", queryBuilder.AsIdentifier("TORDENIA_OSWH", "Code"), " = ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "TordeniaWhsCode"));
            }
            // Left joins keep lines that have no logistic units or no batch info; their SSCC and
            // batch columns come back NULL. The WHERE keeps only lines that moved something:
            // either the location differs or the logistic unit differs, with a missing unit key
            // counted as 0. Example: a line from unit 12 to no unit passes, while a line from no
            // unit to no unit at the same location does not.
            queryBuilder.Append(
                "\r\n LEFT JOIN ", queryBuilder.AsIdentifierWithAlias("TORDENIA_LUID", "src_TORDENIA_LUID"),
                    " ON ", queryBuilder.AsIdentifier("src_TORDENIA_LUID", "InternalKey"),
                    " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "SrcLogUnitIdentKey"),
                "\r\n LEFT JOIN ", queryBuilder.AsIdentifierWithAlias("TORDENIA_LUID", "dst_TORDENIA_LUID"),
                    " ON ", queryBuilder.AsIdentifier("dst_TORDENIA_LUID", "InternalKey"),
                    " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DestLogUnitIdentKey"),
                "\r\n LEFT JOIN ", queryBuilder.AsIdentifierWithAlias("TORDENIA_LUID", "mtr_TORDENIA_LUID"),
                    " ON ", queryBuilder.AsIdentifier("mtr_TORDENIA_LUID", "InternalKey"),
                    " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "MasterLUID"),
                "\r\n LEFT JOIN ", queryBuilder.AsIdentifier("TORDENIA_ITRI"),
                    " ON ", queryBuilder.AsIdentifier("TORDENIA_ITRI", "InternalKey"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "ItemTransactionalInfoKey"),
                "\r\n WHERE ( ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "SrcStorLocCode"), " <> ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DestStorLocCode"), QBF.Push | QBF.Translate,
                    " OR IFNULL( ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "SrcLogUnitIdentKey"), ", 0 ) <> IFNULL( ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DestLogUnitIdentKey"), ", 0 ) ) ", QBF.Pop);

            // The WHERE already holds the movement condition, so every optional filter starts with
            // AND. andTxt stays " AND " throughout and is reused by the second half.
            string andTxt = " AND ";
            // Both date bounds are inclusive and compare against the header's CreateDate.
            if (fromDate != null)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_MVHE", "CreateDate"), " >= ", fromDate);
                andTxt = " AND ";
            }
            if (tillDate != null)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_MVHE", "CreateDate"), " <= ", tillDate);
                andTxt = " AND ";
            }
            if (itemCode != null)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_MVLI", "ItemCode"), " = ", queryBuilder.AsString(itemCode));
                andTxt = " AND ";
            }
            // TORDENIA_ITRI is left joined, so a batch or best-before filter also removes lines
            // that have no batch record, because NULL never equals the given value.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_ITRI", "BatchNumber"), " = ", queryBuilder.AsString(batchNumber));
                andTxt = " AND ";
            }
            if (bestBeforeDate.HasValue)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_ITRI", "BestBeforeDate"), " = ", bestBeforeDate);
                andTxt = " AND ";
            }
            // Filters on the SBO warehouse code of the location's warehouse, which is reached
            // through the joins added above.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_OSWH", "SboWhsCode"), " IN ( ", queryBuilder.AsOwnType(sboWarehouses), " )");
                andTxt = " AND ";
            }
            // The second half reads transfer lines from TORDENIA_INVD. DocNum is returned under
            // the DocEntry column name, so for these rows DocEntry holds the document number.
            queryBuilder.Append(
                                "\r\n\r\nUNION ALL\r\n\r\n",
                                "SELECT ", queryBuilder.AsIdentifierWithAlias("TORDENIA_INVD", "DocNum", "DocEntry"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_INVD", "CreateDate", "CreateDate"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_INVD", "CreateTime", "CreateTime"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("OUSR", "USER_CODE", "USER_CODE"));
            // Within a group, the location of the negative row becomes the source and the location
            // of the positive row becomes the destination; MAX only picks out the single non-NULL
            // value. Example: rows of -5 at A and +5 at B share the absolute quantity 5, so they
            // group together into Src A and Dest B.
            queryBuilder.AppendFormat(", MAX( CASE WHEN {0} < 0 THEN {1} ELSE NULL END ) AS {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "StorLocCode"), SqlCommandHelper.EscapeColumnName("SrcStorLocCode"));
            queryBuilder.AppendFormat(", MAX( CASE WHEN {0} > 0 THEN {1} ELSE NULL END ) AS {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "StorLocCode"), SqlCommandHelper.EscapeColumnName("DestStorLocCode"));
            // Quantity is the sum of the positive rows, or the plain sum when there are none, so a
            // lone outgoing row keeps its sign. Example: -5 and +5 give 5; only -5 gives -5, with
            // Dest NULL.
            queryBuilder.AppendFormat(", CASE WHEN SUM ( CASE WHEN {0} > 0 THEN {0} ELSE 0 END )  = 0 \r\nTHEN \r\n    SUM( {0} )\r\nELSE\r\n    SUM( CASE WHEN {0} > 0 THEN {0} ELSE 0 END ) \r\nEND AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_INVD", "QuantityPerUom", "QuantityPerUom"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_INVD", "Uom", "Uom"));
            // Applies the same sign rule to the second unit quantity.
            queryBuilder.AppendFormat(", CASE WHEN SUM ( CASE WHEN {0} > 0 THEN {0} ELSE 0 END )  = 0 \r\nTHEN \r\n    SUM( {0} )\r\nELSE\r\n    SUM( CASE WHEN {0} > 0 THEN {0} ELSE 0 END ) \r\nEND AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "QuantityUom2"), SqlCommandHelper.EscapeColumnName("QuantityUom2"));
            // A transfer row has only one logistic unit key, so that key and its SSCC are reported
            // as both source and destination to keep the layout of the first half. Information1 is
            // NULL here, and ObjType is the literal '67'.
            queryBuilder.Append(", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_INVD", "Uom2", "Uom2"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_ITRI", "BatchNumber", "BatchNumber"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber"), 
                                ", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"), 
                                ", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "LogUnitIdentKey", "SrcLogUnitIdentKey"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_LUID", "SSCC", "SrcSSCC"), 
                                ", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "LogUnitIdentKey", "DestLogUnitIdentKey"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("TORDENIA_LUID", "SSCC", "DstSSCC"), 
                                ", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LMLU", "MasterLUID", "MasterLUID"), 
                                ", ", queryBuilder.AsIdentifierWithAlias("mtr_TORDENIA_LUID", "SSCC", "MasterSSCC"), 
                                ", NULL ", queryBuilder.AsIdentifier("Information1"), ", ", queryBuilder.AsString("67"), 
                                " AS ", queryBuilder.AsIdentifier("ObjType"), 
                "\r\n FROM ");
            // This is the archive variant of the transfer table. The list must include every INVD
            // column referenced later, including TransType for the WHERE, CreatedBy for the user
            // join and DocLineNum for the grouping.
            if (archivingInfo.Use.Has(ArchiveUse.AggregatingReports))
            {
                var aggregatedColumns = new Identifier[] { "TransType", "DocEntry", "DocNum", "CardCode", "CardName", "CreateDate", "CreateTime", "CreatedBy", "DocLineNum", "ItemCode", "ItemTransactionalInfoKey", "Quantity", "QuantityPerUom", "Uom", "QuantityUom2", "Uom2", "QualityStatusCode", "LogUnitIdentKey", "SSCC", "StorLocCode", "BaseType" };
                queryBuilder.Append("(",
                    "\r\n    SELECT ", aggregatedColumns,
                    "\r\n    FROM ", queryBuilder.AsIdentifier("TORDENIA_INVD"),
                    "\r\n    UNION ALL",
                    "\r\n    SELECT ", aggregatedColumns,
                    "\r\n    FROM ", archivingInfo.TablePrefix, queryBuilder.AsIdentifier("TORDENIA_AR_INVD"),
                    "\r\n ) ");
            }
            // The OWTR join keeps only rows whose document has CANCELED = 'N'. The OUSR join
            // requires a matching user for CreatedBy.
            queryBuilder.Append(queryBuilder.AsIdentifier("TORDENIA_INVD"),
                                    "\r\n INNER JOIN ", queryBuilder.AsIdentifier("OUSR"),
                                    " ON ", queryBuilder.AsIdentifier("OUSR", "INTERNAL_K"),
                                    " = ", queryBuilder.AsIdentifier("TORDENIA_INVD", "CreatedBy"),
                                "\r\n INNER JOIN ", queryBuilder.AsIdentifier("OWTR"),
                                " ON ", queryBuilder.AsIdentifier("OWTR", "DocEntry"),
                                " = ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocEntry"),
                                " AND ", queryBuilder.AsIdentifier("OWTR", "CANCELED"), 
                                " = ", queryBuilder.AsString("N")
                    );
            // Here the location join uses the row's single StorLocCode, so rows at locations
            // outside the selected warehouses are dropped before grouping. If only one side of a
            // transfer is selected, its result row has NULL for the other location, and the
            // quantity follows the sign rule above.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.Append(
                    "\r\n INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_OSEL"),
                    " ON ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "Code"), " = ", queryBuilder.AsIdentifier("TORDENIA_INVD", "StorLocCode"),
                    "\r\n INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_OSWH"),
                    " ON ", queryBuilder.AsIdentifier("TORDENIA_OSWH", "Code"), " = ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "TordeniaWhsCode"));
            }
            queryBuilder.Append(
                "\r\n "); 
            // The master SSCC is resolved through the distinct TORDENIA_LMLU pairs rather than
            // through a column on the row; a logistic unit linked to several distinct masters
            // still yields one row per master. Only rows with TransType '67' are read, and the
            // shared andTxt filters follow this first condition.
            queryBuilder.Append(
                                "LEFT JOIN ", queryBuilder.AsIdentifier("TORDENIA_ITRI"),
                                   " ON ", queryBuilder.AsIdentifier("TORDENIA_ITRI", "InternalKey"), " = ", queryBuilder.AsIdentifier("TORDENIA_INVD", "ItemTransactionalInfoKey"), 
                                "\r\n LEFT JOIN ", queryBuilder.AsIdentifier("TORDENIA_LUID"), 
                                   " ON ", queryBuilder.AsIdentifier("TORDENIA_LUID", "InternalKey"), " = ", queryBuilder.AsIdentifier("TORDENIA_INVD", "LogUnitIdentKey"), 
                                "\r\n LEFT JOIN ", // aggregate the stored values to prevent duplicates if movements had a package added after first movements
                                    " (SELECT DISTINCT ", queryBuilder.AsIdentifier("TORDENIA_LMLU", "MasterLUID"), ", ", queryBuilder.AsIdentifier("TORDENIA_LMLU", "LUID"), 
                                    " FROM ", queryBuilder.AsIdentifier("TORDENIA_LMLU"), ") ", queryBuilder.AsIdentifier("TORDENIA_LMLU"), 
                                    " ON ", queryBuilder.AsIdentifier("TORDENIA_LMLU", "LUID"), " = ", queryBuilder.AsIdentifier("TORDENIA_INVD", "LogUnitIdentKey"), 
                                "\r\n LEFT JOIN ", queryBuilder.AsIdentifierWithAlias("TORDENIA_LUID", "mtr_TORDENIA_LUID"),
                                        " ON ", queryBuilder.AsIdentifier("mtr_TORDENIA_LUID", "InternalKey"),
                                        " = ", queryBuilder.AsIdentifier("TORDENIA_LMLU", "MasterLUID"),
                                "\r\n WHERE ", queryBuilder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", queryBuilder.AsString("67"));

            // These filters mirror those of the first half but target TORDENIA_INVD columns. They
            // are applied before grouping, so they act on individual signed rows.
            if (fromDate != null)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_INVD", "CreateDate"), " >= ", fromDate);
                andTxt = " AND ";
            }
            if (tillDate != null)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_INVD", "CreateDate"), " <= ", tillDate);
                andTxt = " AND ";
            }
            if (itemCode != null)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_INVD", "ItemCode"), " = ", queryBuilder.AsString(itemCode));
                andTxt = " AND ";
            }
            if (!string.IsNullOrEmpty(batchNumber))
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_ITRI", "BatchNumber"), " = ", queryBuilder.AsString(batchNumber));
                andTxt = " AND ";
            }
            if (bestBeforeDate.HasValue)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_ITRI", "BestBeforeDate"), " = ", bestBeforeDate);
                andTxt = " AND ";
            }
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.Append(andTxt, queryBuilder.AsIdentifier("TORDENIA_OSWH", "SboWhsCode"), " IN ( ", queryBuilder.AsOwnType(sboWarehouses), " )");
                andTxt = " AND ";
            }

            // Grouping by DocLineNum and by the absolute quantities pairs the negative and
            // positive rows of the same document line. Rows of one line that differ in batch,
            // logistic unit or master unit stay separate. The ORDER BY follows the UNION ALL, so
            // it sorts the combined result by the output column names.
            queryBuilder.Append("\r\n GROUP BY ", 
                queryBuilder.AsIdentifier("TORDENIA_INVD", "DocEntry"), ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocNum"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "CreateDate"), ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "CreateTime"), 
                ", ", queryBuilder.AsIdentifier("OUSR", "USER_CODE"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocEntry"), ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocLineNum"), 
                ", ABS( ", queryBuilder.AsIdentifier("TORDENIA_INVD", "Quantity"), " )",
                ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "QuantityPerUom"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "Uom"), ", ABS( ", queryBuilder.AsIdentifier("TORDENIA_INVD", "QuantityUom2"), " )",
                ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "Uom2"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_ITRI", "BatchNumber"), ", ", queryBuilder.AsIdentifier("TORDENIA_ITRI", "InternalBatchNumber"), ", ", queryBuilder.AsIdentifier("TORDENIA_ITRI", "BestBeforeDate"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_INVD", "LogUnitIdentKey"), ", ", queryBuilder.AsIdentifier("TORDENIA_LUID", "SSCC"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_LMLU", "MasterLUID"), 
                ", ", queryBuilder.AsIdentifier("mtr_TORDENIA_LUID", "SSCC"),
                "\r\n ORDER BY ", queryBuilder.AsIdentifier("CreateDate"), ", ", queryBuilder.AsIdentifier("CreateTime")
                );

            return queryBuilder.ToString();
        }
    }
}
