/*
 * Builds SQL text, without running it, for three tasks on advance locking of one item. The first
 * gives the open sales order quantity still free per customer and warehouse after existing locks.
 * The second lists the item's advance locking rows in sequence order, and the third is an update
 * that shifts those sequences up to free a position. The first method uses a DbQueryBuilder from
 * the caller's DbTool, while the other two use a plain StringBuilder. In both read methods a null
 * or empty warehouse list adds no warehouse filter, and callers run the returned strings
 * themselves.
 */
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Shared;
using SAPbobsCOM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Text;

/// <summary>
/// Contains the commands executed by the SBO UI Controllers and the helper methods used to perform the specific queries and operations.
/// </summary>
namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns a grouped SELECT with one row per customer and warehouse of open orders for the
        /// item, holding CardCode, CardName, OpenQuantity, Uom, Quantity and SboWhsCode.
        /// OpenQuantity and Quantity carry the same figure: open line quantity in inventory units,
        /// minus the DOLL locks on those lines, minus the customer's AINL quantity. Rows are kept
        /// only while that figure, less the customer's INLD quantity, stays above zero. They come
        /// sorted by customer, then warehouse.
        /// </summary>
        internal static string GetOpenSalesDocumentQuantityForItem(string itemCode, IList<string> sboWarehouses, CultureInfo cultureInfo, DbTool dbTool)
        {
            // The builder supplies the WITH_NOLOCK text and the Translate flags used below, which
            // a plain StringBuilder does not offer.
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);

            query.Append("SELECT ");

            // CardCode and CardName keep their own names as aliases and are also grouped on below,
            // which is what yields one row per customer and warehouse.
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(SAPTableNames.ORDR, SAPColumnNames.CardCode, SAPColumnNames.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(SAPTableNames.ORDR, SAPColumnNames.CardName, SAPColumnNames.CardName));
            // Translate stays on from here until TranslateOff after the Quantity column, so all
            // three computed columns using IFNULL are built under it.
            query.Flags(QBF.Translate);

            // OpenQty times NumPerMsr converts each open line to inventory units. For example, 10
            // open at 12 per unit gives 120; minus 30 locked in DOLL for that line and 40 for the
            // customer in AINL, that gives 50. The AINL value sits outside SUM, so it is
            // subtracted once per group rather than once per line.
            query.AppendFormat(", \r\n  SUM({0} * {1}) - SUM(IFNULL({2},0)) - IFNULL({3},0) AS {4}",
                       SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.OpenQty),
                       SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.NumPerMsr),
                       SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.LockedQuantity),
                       SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Quantity),
                       SqlCommandHelper.EscapeColumnName("OpenQuantity"));

            // Falls back to the item's InvntryUom text when no OUOM row matched, for instance when
            // IUoMEntry is -1.
            query.AppendFormat(", IFNULL({0}, {1}) AS {2} ",
            SqlCommandHelper.EscapeTableColumnName(SAPTableNames.OUOM, SAPColumnNames.UomCode),
            SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.OITM_MANAGED_BY_TORDENIA, SAPColumnNames.InvntryUom),
                       SqlCommandHelper.EscapeColumnName("Uom"));

            // Repeats the OpenQuantity expression under the name Quantity, so each row carries the
            // same number twice.
            query.AppendFormat(", \r\n SUM({0} * {1}) - SUM(IFNULL({2},0)) - IFNULL({3},0) AS {4}",
                       SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.OpenQty),
                       SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.NumPerMsr),
                       SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.LockedQuantity),
                       SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Quantity),
                       SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Flags(QBF.TranslateOff);

            // The warehouse is aliased SboWhsCode, the same name the advance locking query below
            // gives its warehouse column.
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(SAPTableNames.RDR1, SAPColumnNames.WhsCode, "SboWhsCode"));

            // RDR1 order lines are the base rows; ORDR supplies each line's customer and document
            // status through DocEntry.
            query.Append("\r\n FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(SAPTableNames.RDR1));
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(SAPTableNames.ORDR));

            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.DocEntry));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, SAPColumnNames.DocEntry));

            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(SAPTableNames.OWHS));

            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, SAPTableNames.OWHS, SAPColumnNames.WhsCode);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, SAPTableNames.RDR1, SAPColumnNames.WhsCode);

            query.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(query, SAPTableNames.OWHS, "U_TORDENIA_IMBP");
            query.Append(" = ");
            // Only order lines in warehouses whose U_TORDENIA_IMBP is 'Y' take part. Lines in other
            // warehouses are dropped by this inner join.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));

            // The inner join limits results to items present in the OITM_MANAGED_BY_TORDENIA set. An
            // item outside it returns no rows.
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.OITM_MANAGED_BY_TORDENIA));
            // The WITH_NOLOCK text from the builder is applied to this table only; the other
            // tables are read without it.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.OITM_MANAGED_BY_TORDENIA, SAPColumnNames.ItemCode));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.ItemCode));

            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(SAPTableNames.OUOM));

            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, SAPTableNames.OUOM, SAPColumnNames.UomEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaTableNames.OITM_MANAGED_BY_TORDENIA, SAPColumnNames.IUoMEntry);
            // Excluding UomEntry -1 means an item whose IUoMEntry is -1 finds no OUOM row, so its
            // Uom column takes InvntryUom instead.
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, SAPTableNames.OUOM, SAPColumnNames.UomEntry);
            query.Append(" <> -1 ");
            // DOLL is summed per DocEntry, LineNum and ObjType before the join, so each order line
            // meets at most one DOLL row. Joining raw DOLL rows would repeat the line and multiply
            // its OpenQty inside the outer SUM.
            query.Append("\r\n LEFT JOIN ( ");
            query.AppendFormat("\r\n    SELECT SUM({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.LockedQuantity), SqlCommandHelper.EscapeColumnName(TordeniaColumnNames.LockedQuantity));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.DOLL, TordeniaColumnNames.DocEntry, SAPColumnNames.DocEntry));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.DOLL, TordeniaColumnNames.LineNum, SAPColumnNames.LineNum));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.DOLL, TordeniaColumnNames.ObjType, SAPColumnNames.ObjType));
            query.Append("\r\n    FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.DOLL));
            query.Append("\r\n    GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.DocEntry));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.LineNum));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.ObjType));
            query.Append("\r\n ) AS ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.DOLL));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, SAPColumnNames.DocEntry));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.DocEntry));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, SAPColumnNames.LineNum));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.LineNum));
            // Matching ObjType as well keeps locks recorded against other document types with the
            // same DocEntry and LineNum away from sales order lines.
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, SAPColumnNames.ObjType));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.ObjType));

            // AINL is summed per customer and item, so each order line of that customer meets at
            // most one AINL row. The sum spans every warehouse passing the filter below, or all
            // warehouses without a list, so each warehouse row of one customer subtracts the same
            // total.
            query.Append("\r\n LEFT JOIN ( ");
            query.AppendFormat("\r\n    SELECT SUM({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Quantity), SqlCommandHelper.EscapeColumnName(TordeniaColumnNames.Quantity));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.CardCode, SAPColumnNames.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.ItemCode, SAPColumnNames.ItemCode));
            query.Append("\r\n    FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.AINL));

            // A null or empty list leaves this subquery unfiltered; otherwise
            // FormatAndEscapeColumnValue renders the list as the values of the IN clause.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                query.AppendFormat("\r\n WHERE {0} IN ( {1} )",
                                   SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.SboWhsCode),
                                   SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultureInfo));
            }
            query.Append("\r\n    GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.ItemCode));
            query.Append("\r\n ) AS ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.AINL));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.ItemCode));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.ItemCode));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.CardCode));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, SAPColumnNames.CardCode));

            // INLD is summed the same way per customer and item. Its total enters only the HAVING
            // filter, not the returned columns.
            query.Append("\r\n LEFT JOIN ( ");
            query.AppendFormat("\r\n    SELECT SUM({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.Quantity), SqlCommandHelper.EscapeColumnName(TordeniaColumnNames.Quantity));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.INLD, TordeniaColumnNames.CardCode, SAPColumnNames.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.INLD, TordeniaColumnNames.ItemCode, SAPColumnNames.ItemCode));
            query.Append("\r\n    FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.INLD));

            // INLD holds only the add-on warehouse code, so it is matched with the SBO warehouse
            // codes through TORDENIA_OSWH, which AINL above needs not.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // An SBO code with no TORDENIA_OSWH row adds nothing to the nested list, so no
                // INLD rows are counted for that warehouse.
                query.AppendFormat("\r\n WHERE {0} IN ( SELECT {1} FROM {2} WHERE {3} IN ( {4} ) )",
                                   SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.TordeniaWhsCode),
                                   SqlCommandHelper.EscapeTableColumnName(TordeniaOSWH.TableName, TordeniaOSWH.Columns.Code),
                                   SqlCommandHelper.EscapeTableName(TordeniaOSWH.TableName),
                                   SqlCommandHelper.EscapeTableColumnName(TordeniaOSWH.TableName, TordeniaOSWH.Columns.SboWhsCode),
                                   SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultureInfo));
            }
            query.Append("\r\n    GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.ItemCode));
            query.Append("\r\n ) AS ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.INLD));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.ItemCode));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.ItemCode));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.CardCode));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, TordeniaColumnNames.CardCode));

            // Both the header DocStatus and the line LineStatus must be 'O', so closed orders and
            // closed lines inside open orders are left out.
            query.AppendFormat("\r\n WHERE {0} = {1}",
                               SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, SAPColumnNames.DocStatus),
                               SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            query.AppendFormat(" AND {0} = {1}",
                               SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.LineStatus),
                               SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

            query.AppendFormat(" AND {0} = {1}",
                               SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.ItemCode),
                               SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            // The same warehouse list filters the order lines. With a list, the outer rows and the
            // AINL and INLD totals therefore cover the same warehouses.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                query.AppendFormat("\r\n AND {0} IN ( {1} )",
                                   SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.WhsCode),
                                   SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultureInfo));
            }

            // AINL.Quantity and INLD.Quantity are used outside aggregates, so they must be grouped
            // on. Each has one value per customer for this item, so grouping on them does not
            // split rows; the same holds for InvntryUom and UomCode behind the Uom column.
            query.Append("\r\n GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, SAPColumnNames.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, SAPColumnNames.CardName));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.OITM_MANAGED_BY_TORDENIA, SAPColumnNames.InvntryUom));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.OUOM, SAPColumnNames.UomCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Quantity));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.Quantity));

            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.WhsCode));
            query.Flags(QBF.Translate);

            // The filter also subtracts INLD. Continuing the example, 50 minus an INLD of 20
            // leaves 30 and the row stays. An INLD of 60 gives -10 and drops the row, even though
            // its OpenQuantity column would read 50.
            query.AppendFormat("\r\n HAVING " +
                               " SUM({0} * {1}) - SUM(IFNULL({2},0)) - IFNULL({3},0) -IFNULL({4},0)" +
                               "  > 0",
                   SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.OpenQty),
                   SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.NumPerMsr),
                   SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.DOLL, TordeniaColumnNames.LockedQuantity),
                   SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Quantity),
                   SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.INLD, TordeniaColumnNames.Quantity));
            query.Flags(QBF.TranslateOff);

            // Rows are ordered by customer code, then by warehouse within each customer.
            query.Append("\r\n ORDER BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(SAPTableNames.ORDR, SAPColumnNames.CardCode));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SAPTableNames.RDR1, SAPColumnNames.WhsCode));

            // Only the text is returned; the caller runs it and reads the columns by their
            // aliases.
            return query.ToString();
        }

        /// <summary>
        /// Returns a SELECT listing each AINL row for the item unsummed, with customer, quantity,
        /// Uom, warehouse as SboWhsCode, internal key as IntKey and Sequence. Rows are ordered by
        /// ascending Sequence.
        /// </summary>
        internal static string GetAdvanceLockingQuantityForItem(string itemCode, IList<string> sboWarehouses, CultureInfo cultureInfo)
        {
            // This is a plain StringBuilder, so unlike the open quantity query the text has no
            // NOLOCK hint and no Translate section.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.CardCode, SAPColumnNames.CardCode));
            query.Append(", ");

            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.CardName, SAPColumnNames.CardName));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.Quantity, SAPColumnNames.Quantity));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.Uom, "Uom"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.SboWhsCode, "SboWhsCode"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.InternalKey, "IntKey"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(TordeniaTableNames.AINL, TordeniaColumnNames.Sequence, TordeniaColumnNames.Sequence));

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaTableNames.AINL));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.ItemCode), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            // A null or empty list returns the item's rows for every warehouse.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                query.AppendFormat("\r\n AND {0} IN ( {1} )",
                                   SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.SboWhsCode),
                                   SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultureInfo));
            }

            // Sequence is the same column that SetNewSequenceForAdvanceInventoryLocking shifts.
            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Sequence));

            return query.ToString();
        }

        /// <summary>
        /// Returns an UPDATE that adds one to Sequence and Version of every AINL row of the item
        /// whose Sequence is at least startSequence. For example, sequences 1, 2 and 3 with
        /// startSequence 2 become 1, 3 and 4, leaving 2 free. The filter has no warehouse
        /// condition, so rows in all warehouses shift, and running the text twice shifts them
        /// twice.
        /// </summary>
        internal static string SetNewSequenceForAdvanceInventoryLocking(string itemCode, int startSequence, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.AppendFormat(" \r\n UPDATE {0} SET {1} = {1} + 1 ", SqlCommandHelper.EscapeTableName(TordeniaTableNames.AINL), SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Sequence));
            // Version is raised on exactly the rows whose Sequence moves, and on no others.
            query.AppendFormat(" \r\n , {0} = {0} + 1 ", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Version));
            query.AppendFormat(" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.ItemCode), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            // Using >= rather than > moves the row already at startSequence too. With > that row
            // would keep the position meant to be freed.
            query.AppendFormat(" AND {0} >= {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaTableNames.AINL, TordeniaColumnNames.Sequence), SqlCommandHelper.FormatAndEscapeColumnValue(startSequence, cultureInfo));

            return query.ToString();
        }
    }
}
