/*
 * Builds SQL text for four checks: the components that hold up a production order's start, the
 * serial numbers linked to a sales order or other document line, and the list of active pick
 * locations. Each method only assembles and returns a string; none runs it. Table and column names
 * pass through the SqlCommandHelper escape helpers. Literal values pass through
 * FormatAndEscapeColumnValue with the supplied culture. The methods share no state and can be
 * called in any order.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

using System.Data.SqlClient;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns one row per component that is still short of its start condition, or per
        /// component and batch for condition Q. Each row holds the item code, the condition, the
        /// batch lower-tolerance quantity and the summed reserved inventory. Components marked N
        /// are never returned. If every remaining component is satisfied, the query returns no
        /// rows.
        /// </summary>
        internal static string GetProductionOrderStartConditions( int prodOrderDocEntry, DbTool dbTool )
        {
            // The builder is used like a StringBuilder. It also supplies IFNULL, which fits the
            // database dialect into the HAVING clause.
            DbQueryBuilder bld = dbTool.GetQueryBuilder( false );

            bld.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "ItemCode" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ) );
            // lowerTolQty scales the component's planned quantity to one batch and then takes off
            // the tolerance. For example, WOR1 200, batch 50, order 100 and tolerance 10 give 200
            // * 50 / 100 * 90 / 100 = 90. The 100.0 literals keep the arithmetic decimal instead
            // of integer.
            bld.AppendFormat( ", {0} * {1} / {2} * ( 100.0 - {3} ) / 100.0 AS {4}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "PlannedQty" ),
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POBA", "PlannedQty" ),
                SqlCommandHelper.EscapeTableColumnName( "OWOR", "PlannedQty" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_QTYTOLPCT" ),
                SqlCommandHelper.EscapeColumnName( "lowerTolQty" ) );
            // The SUM covers the inventory rows that survive the parenthesised join below. It is
            // NULL when none do.
            bld.AppendFormat( ", SUM( {0} ) AS {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_INVT", "Quantity" ),
                SqlCommandHelper.EscapeColumnName( "Quantity" ) );

            bld.AppendFormat( "\r\n FROM {0}", SqlCommandHelper.EscapeTableName( "OWOR" ) );
            // The inner join keeps only orders that have component lines. The WHERE filters on
            // WOR1.DocEntry, so the order header is read only for its planned quantity and
            // U_TORDENIA_NRPB.
            bld.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "WOR1" ) );
            bld.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ),
                SqlCommandHelper.EscapeTableColumnName( "OWOR", "DocEntry" ) );
            // A Q component can match several batch rows. Because TORDENIA_POBA.SeqNr is grouped
            // on, each batch then gives its own result row with its own lowerTolQty and SUM.
            bld.AppendFormat( "\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_POBA" ) );
            bld.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POBA", "DocEntry" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ) );
            // Batch rows are joined only for components with condition Q; for other conditions the
            // TORDENIA_POBA columns, and so lowerTolQty, stay NULL.
            bld.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( "Q", dbTool.CultureInfo ) );

            // The inventory is joined to its TORDENIA_POPC row inside the parentheses first, so the
            // outer LEFT JOIN keeps components that have no reserved inventory, and their SUM is
            // NULL.
            bld.Append( "\r\n LEFT JOIN (" );
            bld.AppendFormat( "\r\n    {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_POPC" ) );

            bld.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_INVT" ) );
            bld.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_INVT", "LogUnitIdentKey" ),
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POPC", "LogUnitIdentKey" ) );
            // Inventory is matched to the component by production order and item code. The extra
            // conditions that follow decide whether the batch sequence must also match.
            bld.AppendFormat( "\r\n ) ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POPC", "ProdOrderDocEntry" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ) );
            bld.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_INVT", "ItemCode" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "ItemCode" ) );
            // When the order has no U_TORDENIA_NRPB, or the component is not Q, all reserved inventory
            // of the item counts; otherwise only the inventory for the matching batch sequence and
            // item counts.
            bld.AppendFormat( " AND ( {0} IS NULL",
                SqlCommandHelper.EscapeTableColumnName( "OWOR", "U_TORDENIA_NRPB" ) );
            bld.AppendFormat( " OR {0} <> {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( "Q", dbTool.CultureInfo ) );
            bld.AppendFormat( " OR ( {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POPC", "ProdBatchSeqNr" ),
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POBA", "SeqNr" ) );
            bld.AppendFormat( " AND {0} = {1} ) )",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POPC", "ItemCode" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "ItemCode" ) );
            // Both the document entry and the N literal are formatted with the tool's culture, so
            // they are embedded as literals and not as parameters.
            bld.AppendFormat( "\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( prodOrderDocEntry, dbTool.CultureInfo ) );
            // Besides skipping condition N, this comparison also drops components whose condition
            // is NULL, because NULL <> 'N' is not true in SQL.
            bld.AppendFormat( " AND {0} <> {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( "N", dbTool.CultureInfo ) );
            // Every non-aggregated column that SELECT or HAVING uses must appear here. Removing
            // one, such as OWOR.PlannedQty or WOR1.IssuedQty, makes the statement invalid on
            // standard SQL servers.
            bld.AppendFormat( "\r\n GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName( "OWOR", "PlannedQty" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OWOR", "U_TORDENIA_NRPB" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POBA", "SeqNr" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_POBA", "PlannedQty" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "ItemCode" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "PlannedQty" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_QTYTOLPCT" ) );
            bld.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "IssuedQty" ) );
            // A W component is returned while issued plus reserved stays below the lower tolerance
            // of its full planned quantity. For example, planned 100 and tolerance 5 give a limit
            // of 95. Issued 40 plus reserved 50 makes 90, so the row is returned; reaching 95
            // drops it.
            bld.AppendFormat( "\r\n HAVING ( {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( "W", dbTool.CultureInfo ) );
            // IFNULL turns a NULL SUM into 0. Without it, issued plus NULL would be NULL and a
            // component with no reserved inventory would never be returned.
            bld.AppendFormat( " AND {0} + " + bld.IFNULL + "( SUM( {1} ), 0 ) < {2} * ( 100.0 - {3} ) / 100.0 )",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "IssuedQty" ),
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_INVT", "Quantity" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "PlannedQty" ),
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_QTYTOLPCT" ) );
            // Component with condition Q blocks the start when the order has a U_TORDENIA_NRPB value,
            // or when nothing has been issued or reserved for it yet.
            bld.AppendFormat( "\r\n     OR ( {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_OWORSTARTCOND" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( "Q", dbTool.CultureInfo ) );
            bld.AppendFormat( " AND ( {0} IS NOT NULL",
                SqlCommandHelper.EscapeTableColumnName( "OWOR", "U_TORDENIA_NRPB" ) );
            // This check uses the same IFNULL guard. Issued 0 plus no reserved rows is 0, so the
            // component is returned.
            bld.AppendFormat( " OR {0} + " + bld.IFNULL + "( SUM( {1} ), 0 ) = 0 ) )",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "IssuedQty" ),
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_INVT", "Quantity" ) );
            // Sorting by item code gives callers a stable order. Batch rows of the same Q item are
            // not ordered among themselves.
            bld.AppendFormat( "\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName( "WOR1", "ItemCode" ) );
			
            return bld.ToString();
        }

        /// <summary>
        /// Returns the line number and ItriKey of each serial number linked to the given sales
        /// order line whose ItriKey differs from that of newLinkSerialKey. The caller can treat an
        /// empty result as no mismatch. Only lines with U_TORDENIA_AMBA equal to N are considered.
        /// </summary>
        internal static string GetSerialNumbersWithDifferentItriForSalesOrder( int newLinkSerialKey, int docEntry, int? lineNum, CultureInfo dbCulture )
        {
            StringBuilder sbCommand = new StringBuilder();

            sbCommand.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineNum" ) );
            sbCommand.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "ItriKey" ) );

            sbCommand.AppendFormat( "\r\n FROM {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SELD" ) );
            sbCommand.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SENU" ) );
            sbCommand.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "InternalKey" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "SerialKey" ) );
            sbCommand.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "RDR1" ) );
            // A link row belongs to the line only when base entry, base line and base type all
            // match. This keeps links from other document types with the same numbers out.
            sbCommand.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseEntry" ) );
            sbCommand.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineNum" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseLine" ) );
            sbCommand.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "ObjType" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseType" ) );
            // Only lines whose U_TORDENIA_AMBA is N are checked.
            sbCommand.AppendFormat( "\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "U_TORDENIA_AMBA" ), SqlCommandHelper.FormatAndEscapeColumnValue( "N", dbCulture ) );
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "DocEntry" ), SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, dbCulture ) );
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineNum" ), SqlCommandHelper.FormatAndEscapeColumnValue( lineNum, dbCulture ) );
            // The scalar subquery reads the new serial's ItriKey. If no serial has that key, the
            // subquery yields NULL, the <> comparison is never true, and no rows are returned.
            sbCommand.AppendFormat( " AND {0} <> (",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "ItriKey" ) );
            sbCommand.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "ItriKey" ) );
            sbCommand.AppendFormat( "\r\n FROM {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SENU" ) );
            sbCommand.AppendFormat( "\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "InternalKey" ), SqlCommandHelper.FormatAndEscapeColumnValue( newLinkSerialKey, dbCulture ) );
            sbCommand.Append( " ) " );

            return sbCommand.ToString();
        }

        /// <summary>
        /// Counts the in-stock serial numbers linked to one open sales order line and returns that
        /// count next to the line's open quantity. If the line has no matching links, the inner
        /// joins leave nothing to group, so no row comes back rather than a count of 0.
        /// </summary>
        internal static string GetSerialNumbersLinkCountForSalesOrder( int docEntry, int? lineNum, CultureInfo dbCulture )
        {
            StringBuilder sbCommand = new StringBuilder();

            sbCommand.AppendFormat( "SELECT COUNT({0}) AS {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "InternalKey" ), SqlCommandHelper.EscapeColumnName( "InternalKey" ) );
            // The open quantity is multiplied by NumPerMsr. For example, OpenQty 3 and NumPerMsr
            // 12 return 36 in the OpenQty column beside the count.
            sbCommand.AppendFormat( ", ({0} * {1}) AS {2}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "OpenQty" ),
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "NumPerMsr" ),
                SqlCommandHelper.EscapeColumnName( "OpenQty" ) );

            sbCommand.AppendFormat( "\r\n FROM {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SELD" ) );
            sbCommand.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SENU" ) );
            sbCommand.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "InternalKey" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "SerialKey" ) );
            sbCommand.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "RDR1" ) );
            sbCommand.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseEntry" ) );
            sbCommand.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineNum" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseLine" ) );
            sbCommand.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "ObjType" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseType" ) );
            sbCommand.AppendFormat( "\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "DocEntry" ), SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, dbCulture ) );
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineNum" ), SqlCommandHelper.FormatAndEscapeColumnValue( lineNum, dbCulture ) );
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "InStock" ), SqlCommandHelper.FormatAndEscapeColumnValue( "Y", dbCulture ) );
            // A closed line gives no row even if serials are still linked to it.
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineStatus" ), SqlCommandHelper.FormatAndEscapeColumnValue( "O", dbCulture ) );
            // OpenQty and NumPerMsr are grouped on because they are selected outside the
            // aggregate. Grouping on LineNum of a single line yields at most one row.
            sbCommand.AppendFormat( "\r\n GROUP BY {0}, {1}, {2} ",
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "LineNum" ),
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "OpenQty" ),
                SqlCommandHelper.EscapeTableColumnName( "RDR1", "NumPerMsr" ) );

            return sbCommand.ToString();
        }

        /// <summary>
        /// This is the general form of the sales order count for any document line table named by
        /// documentLineTabelName. With RDR1, openQuantity true and onlyOpenStatus true, it builds
        /// the same query, except that the quantity column is aliased Quantity instead of OpenQty.
        /// </summary>
        internal static string GetSerialNumbersLinkCountForSAPDocument( int docEntry, int? lineNum, bool openQuantity, bool onlyOpenStatus, string documentLineTabelName, CultureInfo dbCulture )
        {
            StringBuilder sbCommand = new StringBuilder();

            sbCommand.AppendFormat( "SELECT COUNT({0}) AS {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "InternalKey" ), SqlCommandHelper.EscapeColumnName( "InternalKey" ) );
            // openQuantity chooses between OpenQty and Quantity as the factor, but the alias is
            // Quantity either way, so callers read one column name.
            sbCommand.AppendFormat( ", ({0} * {1}) AS {2}",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, ( openQuantity ? "OpenQty" : "Quantity" ) ),
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "NumPerMsr" ),
                SqlCommandHelper.EscapeColumnName( "Quantity" ) );

            sbCommand.AppendFormat( "\r\n FROM {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SELD" ) );
            sbCommand.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SENU" ) );
            sbCommand.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "InternalKey" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "SerialKey" ) );
            // The table name is a parameter. It goes through the same escaping as the fixed names
            // and is reused for every column reference of the line.
            sbCommand.AppendFormat( "\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName( documentLineTabelName ) );
            sbCommand.AppendFormat( " ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseEntry" ) );
            sbCommand.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "LineNum" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseLine" ) );
            sbCommand.AppendFormat( " AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "ObjType" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SELD", "BaseType" ) );
            sbCommand.AppendFormat( "\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "DocEntry" ), SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, dbCulture ) );
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "LineNum" ), SqlCommandHelper.FormatAndEscapeColumnValue( lineNum, dbCulture ) );
            sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SENU", "InStock" ), SqlCommandHelper.FormatAndEscapeColumnValue( "Y", dbCulture ) );

            // When onlyOpenStatus is false, closed lines are counted too.
            if ( onlyOpenStatus )
            {
                sbCommand.AppendFormat( "\r\n AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "LineStatus" ), SqlCommandHelper.FormatAndEscapeColumnValue( "O", dbCulture ) );
            }

            // The quantity column here must be chosen by the same openQuantity test as in the
            // SELECT; otherwise the grouped query selects a column it does not group on.
            sbCommand.AppendFormat( "\r\n GROUP BY {0}, {1}, {2} ",
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "LineNum" ),
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, ( openQuantity ? "OpenQty" : "Quantity" ) ),
                SqlCommandHelper.EscapeTableColumnName( documentLineTabelName, "NumPerMsr" ) );

            return sbCommand.ToString();
        }


        /// <summary>
        /// Returns the distinct code and name of each active pick location whose entry in
        /// TORDENIA_OSEL points to an existing TORDENIA_OSWH row, sorted by name.
        /// </summary>
        internal static string GetQueryGetAllActivePickLocations(CultureInfo dbCultureInfo)
        {
            StringBuilder sbStatement = new StringBuilder();

            // DISTINCT is needed because one TORDENIA_OSSL code can match several TORDENIA_OSEL rows.
            sbStatement.Append("SELECT DISTINCT ");

            // AddTableColumnName writes the escaped name straight into sbStatement, while the
            // EscapeTableName calls return a string to append.
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSSL", "Code");
            sbStatement.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSSL", "Name");

            sbStatement.Append(" FROM ");
            sbStatement.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));

            sbStatement.Append(" INNER JOIN ");
            sbStatement.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sbStatement.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSSL", "Code");
            sbStatement.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSEL", "Code");

            // This inner join keeps only locations whose TordeniaWhsCode matches a TORDENIA_OSWH row.
            sbStatement.Append(" INNER JOIN ");
            sbStatement.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbStatement.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSEL", "TordeniaWhsCode");
            sbStatement.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSWH", "Code");

            // Both flags are compared with the culture-formatted literal Y. Any other value,
            // including NULL, excludes the location.
            sbStatement.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSSL", "IsActive");
            sbStatement.Append(" = ");
            sbStatement.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));

            sbStatement.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSSL", "IsPickLoc");
            sbStatement.Append(" = ");
            sbStatement.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));

            // Rows with equal names have no further sort key, so their relative order is not
            // fixed.
            sbStatement.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sbStatement, "TORDENIA_OSSL", "Name");

            return sbStatement.ToString();
        }
    }
}
