/*
 * Builds SQL text that reads quantities from SBO document tables (RDN1, PDN1, OIGN, IGN1, OWOR,
 * WOR1) joined to TORDENIA_ tables, and builds the line list of one TORDENIA_MVLI move document.
 * Each method only returns a string and executes nothing, so callers run the text and read columns
 * by the aliases set here. The first two methods build their text in a StringBuilder through
 * SqlCommandHelper and format literals with the given CultureInfo. The other methods use a
 * DbQueryBuilder taken from the DbTool passed in, which also supplies IFNULL and value formatting.
 * The produced-quantity queries pick receipts of a run through OIGN.U_TORDENIA_PRDR.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Sums TORDENIA_INVD.Quantity over RDN1 lines whose BaseEntry is the given entry with
        /// BaseType 15, limited to INVD rows of TransType "16", one item, and one batch and
        /// best-before combination. The WHERE clause pins every GROUP BY column to a single value,
        /// so the result has at most one row. When nothing matches, a grouped SUM returns no row at
        /// all rather than a NULL, so callers must handle an empty result.
        /// </summary>
        public static string GetQueryGetReturnedQtyFromSalesDelivery(int salesDeliveryNoteDocEntry, string itemCode, string batchNumber, DateTime? bestBeforeDate, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT SUM(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "Quantity");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("RDN1"));
            // The three-part join ties each INVD row to the document line it records: same
            // DocEntry, TransType equal to the line's ObjType, and DocLineNum equal to LineNum.
            // Dropping a part would let INVD rows with the same DocEntry but another TransType or
            // line into the sum.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDN1", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "TransType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDN1", "ObjType");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "DocLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "RDN1", "LineNum");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "ItemTransactionalInfoKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("RDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
            query.Append(" = ");
            // Values are inlined as literals by FormatAndEscapeColumnValue using dbCultureInfo, so
            // the returned text carries no parameters and needs nothing else bound before running.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesDeliveryNoteDocEntry, dbCultureInfo));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("RDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(15, dbCultureInfo));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("TransType"));
            query.Append(" = ");
            // The TransType filter gets the string "16" rather than an integer, so the string
            // overload of FormatAndEscapeColumnValue renders it, unlike the integer 15 compared
            // with BaseType above.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(16.ToString(), dbCultureInfo));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_ITRI"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));

            // A null or empty batch matches only rows whose batch is NULL. Because TORDENIA_ITRI is
            // left joined, rows with no transactional info at all also match here.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, dbCultureInfo));
            }
            else
            {
                query.Append(" IS NULL ");
            }

            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_ITRI"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));

            // This follows the same rule as the batch. For example, batch B1 with no date produces
            // BatchNumber equal to the formatted B1 AND BestBeforeDate IS NULL, so a B1 row that
            // has a date is not counted.
            if (bestBeforeDate.HasValue)
            {
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(bestBeforeDate.Value, dbCultureInfo));
            }
            else
            {
                query.Append(" IS NULL ");
            }

            query.Append(" GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
            return query.ToString();
        }

        /// <summary>
        /// Returns the open quantity of the goods receipt lines for one item, together with the
        /// matching TORDENIA_INVD quantities and units.
        /// </summary>
        public static string GetQueryGetOpenQtyFromPurchaseDelivery(int purchaseDeliveryNoteDocEntry, string itemCode, string sscc, CultureInfo dbCultureInfo)
        {
            // Grouping by every selected column, with no aggregate, collapses identical result
            // rows. Two INVD rows on one line with equal Quantity, QuantityPerUom, LogUnitIdentKey
            // and Uom come back once, while rows that differ in any of these stay separate.
            // OpenQty then repeats on each row of its line, so summing it across rows would count
            // it several times.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("OpenQty"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("QuantityPerUom"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(tableName: "TORDENIA_INVD", columnName: "LogUnitIdentKey", newColumnName: "LogUnitIdentKey"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_INVD", "Uom", "Uom"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "TransType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "ObjType");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVD", "DocLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "LineNum");
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("PDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(purchaseDeliveryNoteDocEntry, dbCultureInfo));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("PDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));

            // Without an SSCC, every INVD row of the item on this receipt is returned; with one,
            // only rows carrying that SSCC. The inner join already drops receipt lines that have
            // no INVD row at all.
            if (!string.IsNullOrEmpty(sscc))
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVD"));
                query.Append(".");
                query.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sscc, dbCultureInfo));
            }

            // Each non-aggregated select expression must appear in this GROUP BY, so a column
            // added to the select list above must be added here too, or the database rejects the
            // statement.
            query.Append(" GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("OpenQty"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("QuantityPerUom"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("Uom"));
            return query.ToString();
        }

        /// <summary>
        /// Sums OIGN.U_TORDENIA_PRQY over OIGN documents that have at least one IGN1 line based on
        /// the given OWOR entry with BaseType rtProdOrder and the order's own ItemCode, optionally
        /// limited to one run. With no outer GROUP BY, the statement always returns one row,
        /// holding NULL when no receipt matches.
        /// </summary>
        public static string GetQueryGetProducedQuantity(int productionOrderDocEntry, int? run, DbTool dbTool)
        {
            // Values go through DbQueryBuilder.Append, which formats productionOrderDocEntry and
            // run itself. SqlCommandHelper.AddTableColumnName is handed this builder in place of a
            // StringBuilder.
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT SUM(");
            SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRQY");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRQY"));
            query.Append(" FROM ");
            query.EscTableName("OIGN").WithNoLock.
                Append(" INNER JOIN (");
            // The derived table lists receipt entries whose IGN1 lines match the order by
            // BaseEntry and equal ItemCode. OWOR.DocEntry is fixed, so U_TORDENIA_PRUN is
            // constant, and grouping yields one row per receipt. Without the grouping, a receipt
            // with two such lines would add its header PRQY twice to the outer SUM.
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "U_TORDENIA_PRUN");
            query.Append(" FROM ");
            query.EscTableName("IGN1").WithNoLock.Append(" INNER JOIN ");
            query.EscTableName("OWOR").WithNoLock.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "ItemCode");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            query.Append(" = ", productionOrderDocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseType");
            // BaseType is compared with the integer value of BoRelationshipTypes.rtProdOrder,
            // converted to text and passed through AsString.
            query.Append(" = ", query.AsString(((int)BoRelationshipTypes.rtProdOrder).ToString()));
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "U_TORDENIA_PRUN");
            // The derived table reuses the name IGN1, so the later IGN1.DocEntry and
            // IGN1.U_TORDENIA_PRUN references point at its columns. U_TORDENIA_PRUN there comes from OWOR.
            query.Append(" ) AS  ");
            query.Append(SqlCommandHelper.EscapeTableName("IGN1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OIGN", "DocEntry");
            query.Append(" WHERE ");

            // With a run, a receipt must carry exactly that U_TORDENIA_PRDR, and run 0 means an
            // exact match on 0. Without one, the receipt's U_TORDENIA_PRDR is compared with the
            // order's U_TORDENIA_PRUN from the derived table, with NULL mapped to 0 on both sides.
            // For example, PRDR 3 matches PRUN 3, and NULL matches NULL as 0 = 0, but NULL does
            // not match PRUN 2. Without IFNULL, two NULLs would never compare equal.
            if (run.HasValue)
            {
                SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRDR");
                query.Append(" = ", run.Value);
            }
            else
            {
                query.Append(query.IFNULL, "(");
                SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRDR");
                query.Append(", 0 ) = ", query.IFNULL, "(");
                SqlCommandHelper.AddTableColumnName(query, "IGN1", "U_TORDENIA_PRUN");
                query.Append(" , 0 )");
            }

            return query.ToString();
        }

        /// <summary>
        /// Computes how many header units the receipts cover across all WOR1 lines. For each line,
        /// IGN1 quantity is divided by the line's PlannedQty per header PlannedQty and summed, and
        /// the outer MIN takes the lowest line. Example: OWOR.PlannedQty 10; line A has PlannedQty
        /// 20 (ratio 2) and IGN1 quantity 8, giving 4; line B has PlannedQty 5 (ratio 0.5) and
        /// quantity 3, giving 6; the result is 4.
        /// </summary>
        public static string GetQueryGetProducedQuantityForDisassembly(int productionOrderDocEntry, int? run, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            // An order with no WOR1 lines gives the inner query no groups, and MIN over no rows
            // then returns a single row holding NULL.
            query.Append("SELECT MIN(");
            SqlCommandHelper.AddTableColumnName(query, "TEMP", "U_TORDENIA_PRQY");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRQY"));
            query.Append(" FROM (");
            query.Append("SELECT SUM(");
            // A line with no receipt line has a NULL IGN1.Quantity from the left join, so the
            // division is NULL and IFNULL makes it 0. That one line then drives the MIN, and the
            // whole result, to 0.
            query.Append(query.IFNULL);
            query.Append("(");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "Quantity");
            query.Append("/");
            query.Append(" ( ");
            SqlCommandHelper.AddTableColumnName(query, "WOR1", "PlannedQty");
            query.Append("/");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "PlannedQty");
            query.Append(" ) , 0)");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRQY"));
            query.Append(" FROM ");
            query.EscTableName("WOR1").WithNoLock.InnerJoin.EscTableName("OWOR").WithNoLock.
                Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "WOR1", "DocEntry");
            // IGN1 is left joined on the order entry, the line number through BaseLine, and the
            // relationship type, so every WOR1 line stays in the result even without receipts.
            query.Append(" LEFT OUTER JOIN ");
            query.EscTableName("IGN1").WithNoLock.
                Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "WOR1", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseLine");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "WOR1", "LineNum");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseType");
            query.Append(" = ", query.AsString(((int)BoRelationshipTypes.rtProdOrder).ToString()));
            query.Append(" LEFT OUTER JOIN ");
            query.EscTableName("OIGN").WithNoLock.
                Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OIGN", "DocEntry");

            if (run.HasValue)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRDR");
                query.Append(" = ", run.Value);
            }
            else
            {
                query.Append(" AND ", query.IFNULL, "(");
                SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRDR");
                query.Append(", 0 ) = ", query.IFNULL, "(");
                SqlCommandHelper.AddTableColumnName(query, "OWOR", "U_TORDENIA_PRUN");
                query.Append(" , 0 )");
            }
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            query.Append(" = ", productionOrderDocEntry);
            query.Append(" GROUP BY ");
            // Grouping by WOR1.LineNum gives one sum per component line, and the outer MIN
            // compares those sums.
            SqlCommandHelper.AddTableColumnName(query, "WOR1", "LineNum");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeTableName("TEMP"));
            return query.ToString();
        }

        /// <summary>
        /// Returns IGN1.Quantity for each receipt line based on the order with the given ItemCode,
        /// one row per line and not summed, so the caller totals them. Unlike the overloads above,
        /// a run of 0 takes the same branch as no run: the receipt's U_TORDENIA_PRDR, with NULL as
        /// 0, must equal the order's U_TORDENIA_PRUN, with NULL as 0. Example: run 0 with PRUN 2
        /// returns lines of receipts whose PRDR is 2, not 0.
        /// </summary>
        public static string GetQueryGetProducedQuantityForDisassembly(int productionOrderDocEntry, int? run, string itemCode, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "Quantity");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OIGN"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("IGN1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OIGN", "DocEntry");
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            // OWOR is joined on BaseEntry alone, so the BaseType filter below is what limits lines
            // to those based on the rtProdOrder relationship type.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            query.Append(" = ", productionOrderDocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "BaseType");
            query.Append(" = ", query.AsString(((int)BoRelationshipTypes.rtProdOrder).ToString()));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "IGN1", "ItemCode");
            query.Append(" = ", query.AsString(itemCode));
            if (!run.HasValue || run.Value == 0)
            {
                query.Append(" AND ", query.IFNULL, "(");
                SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRDR");
                query.Append(", 0 ) = ", query.IFNULL, "(");
                SqlCommandHelper.AddTableColumnName(query, "OWOR", "U_TORDENIA_PRUN");
                query.Append(" , 0 )");
            }
            else
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OIGN", "U_TORDENIA_PRDR");
                query.Append(" = ", run.Value);
            }
            return query.ToString();
        }
        /// <summary>
        /// Lists every line of one move document, ordered by LineNum. Lines come from TORDENIA_MVLI
        /// or, when archive data is requested, from the prefixed archive table under the same
        /// alias. Batch and best-before come from TORDENIA_ITRI and CodeBars from
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA, both left joined, so a line with no match there still
        /// appears, with NULL in those columns.
        /// </summary>
        internal static string GetQueryGetAllMoveLines(int? moveEntry, DbTool dbTool, ArchivingInfo archivingInfo)
        {
            var query = dbTool.GetQueryBuilder();

            // When archive data is included, the prefixed archive table is aliased as TORDENIA_MVLI.
            // All later column references then work for both sources unchanged.
            var tordeniaMoveLinesTable = archivingInfo.Use.Has(ArchiveUse.IncludeArchiveData) ? 
                    archivingInfo.TablePrefix + query.AsIdentifierWithAlias("TORDENIA_AR_MVLI", "TORDENIA_MVLI") : 
                    query.AsIdentifier("TORDENIA_MVLI");

            // Each column is aliased to its own name, so the result columns are named the same
            // whichever table the lines come from. The \r\n pieces only split the emitted SQL into
            // lines. A null moveEntry is written as -1, so the WHERE clause always compares
            // DocEntry with a number rather than NULL.
            query.Append("SELECT ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "LineNum", "LineNum"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "ItemCode", "ItemCode"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "Dscription", "Dscription"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "OpenQty", "OpenQty"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "Quantity", "Quantity"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_ITRI", "BatchNumber", "BatchNumber"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "SrcStorLocCode", "SrcStorLocCode"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "SrcLogUnitIdentKey", "SrcLogUnitIdentKey"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "SrcQualityStatusCode", "SrcQualityStatusCode"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "DestStorLocCode", "DestStorLocCode"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "DestLogUnitIdentKey", "DestLogUnitIdentKey"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "DestQualityStatusCode", "DestQualityStatusCode"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_MVLI", "MasterLUID", "MasterLUID"),
                $"\r\n FROM ", tordeniaMoveLinesTable, query.WITH_NOLOCK, 
                "\r\n LEFT JOIN ", query.AsIdentifier("TORDENIA_ITRI"), " ON ", query.AsIdentifier("TORDENIA_ITRI", "InternalKey"), " = ", query.AsIdentifier("TORDENIA_MVLI", "ItemTransactionalInfoKey"),
                "\r\n LEFT JOIN ", query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"), query.WITH_NOLOCK, " ON ", query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), " = ", query.AsIdentifier("TORDENIA_MVLI", "ItemCode"),
                "\r\n WHERE ", query.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " = ", moveEntry ?? -1,
                "\r\n ORDER BY ", query.AsIdentifier("TORDENIA_MVLI", "LineNum"));

            return query.ToString();
        }
    }
}
