/*
 * Builds, without running it, the text of one SQL SELECT that sums, for each container line of a
 * route document, the open quantity, volume, weight and price of the pick lines tied to that
 * route. The query starts at TORDENIA_COLI and walks left joins through the route header, loading
 * dock, warehouse, route lines, pick list header and pick list lines to the order (RDR1) or
 * invoice (INV1) line each pick line is based on, plus the weight and length unit tables. Each
 * per-unit measure prefers the invoice line's value and falls back to the order line's, then is
 * scaled by the open quantity. The result is filtered by one document entry and grouped on every
 * plain selected column.
 */
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {

        /// <summary>
        /// Returns the SQL text for the container lines of the document whose entry is docEntry;
        /// the caller runs it through dbTool. Because every join is a LEFT JOIN, a container line
        /// with no matching route, pick or sales line still yields a row, with its SUM columns
        /// null.
        /// </summary>
        internal static string GetAllContainerLinesForRoute(int? docEntry, DbTool dbTool)
        {
            // Each fragment is appended to this builder in order, so SELECT columns, joins, WHERE
            // and GROUP BY must be appended in exactly this sequence for the text to be valid SQL.
            DbQueryBuilder builder = dbTool.GetQueryBuilder(false);

            // OWGT and OLGT are each joined twice, once for the order line and once for the
            // invoice line, so every copy needs its own alias; these four strings are those
            // aliases and are reused both in the joins and in the SUM expressions.
            string owgt_inv1 = string.Format("{0}_{1}", "OWGT", "INV1");
            string owgt_rdr1 = string.Format("{0}_{1}", "OWGT", "RDR1");
            string olgt_inv1 = string.Format("{0}_{1}", "OLGT", "INV1");
            string olgt_rdr1 = string.Format("{0}_{1}", "OLGT", "RDR1");

            // Plain columns in this SELECT must also appear in the GROUP BY at the end; adding one
            // here without adding it there makes the query invalid.
            builder.Append("SELECT ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "LineNum", "LineNum") + ", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "BaseEntry", "BaseEntry") + ", ");
            // The route header's Description is returned under the alias BaseDocNum, not under its
            // own name.
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_RTHE", "Description", "BaseDocNum") + ", ");
            // These constant empty-string columns keep the names CardCode, CardName, ItemCode and
            // ItemName present in the result without reading any table.
            SqlCommandHelper.AddEmptyStringColumnWithName(builder, "CardCode");
            builder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(builder, "CardName");
            builder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(builder, "ItemCode");
            builder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(builder, "ItemName");
            builder.Append(", ");
            // BaseLine is a constant 0 rather than a value read from a table, so it needs no GROUP
            // BY entry.
            SqlCommandHelper.AddIntQuantityColumnWithName(builder, "BaseLine", 0);
            builder.Append(", ");
            // The route header's ObjType is returned twice, as DocumentType and
            // DocumentTypeHidden; the GROUP BY lists that column once, which covers both aliases.
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_RTHE", "ObjType", "DocumentType") + ", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_RTHE", "ObjType", "DocumentTypeHidden") + ", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_RTHE", "RouteDate", "DueDate") + ", ");
            // Uom comes only from the order line, with no invoice fallback, so it is null when a
            // pick line resolves to an invoice line alone or to neither.
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "unitMsr", "Uom") + ", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "QuantityPerUom", "QuantityPerUom") + "");
            // TotalQuantity and TotalOpenQuantity are both sums of TORDENIA_PLPL.OpenQty, so they
            // always hold the same value.
            builder.AppendFormat(", \r\n SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"), SqlCommandHelper.EscapeColumnName("TotalQuantity"));
            builder.AppendFormat(", \r\n SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"), SqlCommandHelper.EscapeColumnName("TotalOpenQuantity"));
            // TotalVolume per joined row is (line volume / line quantity) × SizeInMM³ × OpenQty ×
            // 1E-9, each IFNULL taking the INV1 value and falling back to RDR1. Placeholders
            // {4},{5} are repeated three times to cube the size factor. Example: Volume 20,
            // Quantity 4 gives 5; SizeInMM 10 gives 5 × 1000 = 5000; OpenQty 3 gives 15000; times
            // 1E-9 gives 1.5E-5.
            builder.AppendFormat(", \r\n SUM( (" + builder.IFNULL + "({0}, {1}) / " + builder.IFNULL + "({2},{3}) ) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * {6} * 1E-9 ) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Volume"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Volume"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_inv1), "SizeInMM"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_rdr1), "SizeInMM"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                SqlCommandHelper.EscapeColumnName("TotalVolume"));
            // TotalVolumeInMM is the TotalVolume expression without the final 1E-9 factor; in the
            // example above it would be 15000.
            builder.AppendFormat(", \r\n SUM( (" + builder.IFNULL + "({0}, {1}) / " + builder.IFNULL + "({2},{3}) ) *  " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * {6} ) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Volume"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Volume"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_inv1), "SizeInMM"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_rdr1), "SizeInMM"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                SqlCommandHelper.EscapeColumnName("TotalVolumeInMM"));
            // TotalWeight per row is (Weight1 / Quantity × OpenQty) × WightInMG × 1E-6, using INV1
            // values before RDR1 ones. Example: Weight1 12, Quantity 4 gives 3 per unit; OpenQty 2
            // gives 6; WightInMG 1000 gives 6000; times 1E-6 gives 0.006.
            builder.AppendFormat(", SUM( ((" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3})  )) * {4} ) * " + builder.IFNULL + "({5}, {6})* 1E-6) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Weight1"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),

                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_inv1), "WightInMG"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_rdr1), "WightInMG"),
                SqlCommandHelper.EscapeColumnName("TotalWeight"));
            // TotalWeightInMG repeats the TotalWeight expression without the 1E-6 factor, so the
            // example above gives 6000.
            builder.AppendFormat(", SUM( ((" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3})  )) * {4} ) * " + builder.IFNULL + "({5}, {6})) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Weight1"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),

                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_inv1), "WightInMG"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_rdr1), "WightInMG"),
                SqlCommandHelper.EscapeColumnName("TotalWeightInMG"));
            // TotalPrice per row is LineTotal / (Quantity × NumPerMsr) × OpenQty, each taken from
            // INV1 first, then RDR1. Example: LineTotal 100, Quantity 5, NumPerMsr 2 gives 10 per
            // unit; OpenQty 3 gives 30.
            builder.AppendFormat(", SUM( (" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3}) * " + builder.IFNULL + "({4},{5}) )) * {6}  ) AS {7}",
                   SqlCommandHelper.EscapeTableColumnName("INV1", "LineTotal"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineTotal"),
                   SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                   SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                   SqlCommandHelper.EscapeTableColumnName("INV1", "NumPerMsr"), SqlCommandHelper.EscapeTableColumnName("RDR1", "NumPerMsr"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                   SqlCommandHelper.EscapeColumnName("TotalPrice"));
            // OpenVolume uses the same expression as TotalVolume, so the two columns hold the same
            // value.
            builder.AppendFormat(", \r\n SUM( (" + builder.IFNULL + "({0}, {1}) / " + builder.IFNULL + "({2},{3}) ) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * {6} * 1E-9 ) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Volume"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Volume"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_inv1), "SizeInMM"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_rdr1), "SizeInMM"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                SqlCommandHelper.EscapeColumnName("OpenVolume"));
            // OpenWeight uses the same expression as TotalWeight, so the two columns hold the same
            // value.
            builder.AppendFormat(", SUM( ((" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3})  )) * {4} ) * " + builder.IFNULL + "({5}, {6})* 1E-6) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Weight1"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),

                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_inv1), "WightInMG"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_rdr1), "WightInMG"),
                SqlCommandHelper.EscapeColumnName("OpenWeight"));
            // OpenWeightInMG uses the same expression as TotalWeightInMG and holds the same value.
            builder.AppendFormat(", SUM( ((" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3})  )) * {4} ) * " + builder.IFNULL + "({5}, {6})) AS {7}",
                    SqlCommandHelper.EscapeTableColumnName("INV1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Weight1"),
                    SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),

                    SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_inv1), "WightInMG"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_rdr1), "WightInMG"),
                    SqlCommandHelper.EscapeColumnName("OpenWeightInMG"));
            // OpenPrice uses the same expression as TotalPrice and holds the same value.
            builder.AppendFormat(", SUM( (" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3}) * " + builder.IFNULL + "({4},{5}) )) * {6}  ) AS {7}",
                   SqlCommandHelper.EscapeTableColumnName("INV1", "LineTotal"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineTotal"),
                   SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                   SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                   SqlCommandHelper.EscapeTableColumnName("INV1", "NumPerMsr"), SqlCommandHelper.EscapeTableColumnName("RDR1", "NumPerMsr"),
                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                   SqlCommandHelper.EscapeColumnName("OpenPrice"));
            // OpenVolumeInMM uses the same expression as TotalVolumeInMM and holds the same value.
            builder.AppendFormat(", \r\n SUM( (" + builder.IFNULL + "({0}, {1}) / " + builder.IFNULL + "({2},{3}) ) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * {6} ) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "Volume"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Volume"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_inv1), "SizeInMM"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_rdr1), "SizeInMM"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty"),
                SqlCommandHelper.EscapeColumnName("OpenVolumeInMM"));
            builder.Append(", ");
            // SapWhs is reached through the route header's loading dock, then that dock's
            // warehouse code; it is null when either lookup finds nothing.
            builder.Append("" + SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OSWH", "SboWhsCode", "SapWhs") + "");
            // VolumePerUnit drops the OpenQty factor and the 1E-9 scale: (Volume / Quantity) ×
            // SizeInMM³. It is still a SUM, so when several pick rows fall in one group their
            // per-unit values are added; with Volume 20, Quantity 4, SizeInMM 10 one row gives
            // 5000.
            builder.AppendFormat(", \r\n SUM( (" + builder.IFNULL + "({0}, {1}) / " + builder.IFNULL + "({2},{3}) ) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) * " + builder.IFNULL + "({4}, {5}) ) AS {6}",
           SqlCommandHelper.EscapeTableColumnName("INV1", "Volume"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Volume"),
           SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
           SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
           SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_inv1), "SizeInMM"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", olgt_rdr1), "SizeInMM"),
           SqlCommandHelper.EscapeColumnName("VolumePerUnit"));
            // WeightPerUnit is the SUM of (Weight1 / Quantity) × WightInMG with no OpenQty factor;
            // Weight1 12, Quantity 4 and WightInMG 1000 give 3000 for one row.
            builder.AppendFormat(", SUM( ((" + builder.IFNULL + "({0}, {1}) / (" + builder.IFNULL + "({2},{3})  )) ) * " + builder.IFNULL + "({4}, {5})) AS {6}",
                    SqlCommandHelper.EscapeTableColumnName("INV1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Weight1"),
                    SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),

                    SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_inv1), "WightInMG"), SqlCommandHelper.EscapeTableColumnName(string.Format("{0}", owgt_rdr1), "WightInMG"),
                    SqlCommandHelper.EscapeColumnName("WeightPerUnit"));
            // PricePerUnit is the SUM of LineTotal / Quantity, without the NumPerMsr division used
            // for TotalPrice; LineTotal 100 and Quantity 5 give 20 for one row.
            builder.AppendFormat(", SUM( " + builder.IFNULL + "({0}, {1}) / " + builder.IFNULL + "({2},{3})  ) AS {4}",
                   SqlCommandHelper.EscapeTableColumnName("INV1", "LineTotal"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineTotal"),
                   SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                   SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                   SqlCommandHelper.EscapeColumnName("PricePerUnit"));

            // The \r\n pieces only break the SQL text into lines; they do not change its meaning.
            builder.Append(" \r\n FROM ");
            builder.Append("" + SqlCommandHelper.EscapeTableName("TORDENIA_COLI") + "");
            // Container lines link to the route header through BaseEntry = DocEntry; the route
            // header is the hub for the dock, warehouse and route-line joins below.
            builder.Append(" \r\n LEFT JOIN ");
            builder.Append("" + SqlCommandHelper.EscapeTableName("TORDENIA_RTHE") + "");
            builder.Append(" ON ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry") + "");
            builder.Append(" = ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocEntry") + "");
            // The loading dock record is found by the code stored on the route header, and its
            // TordeniaWhsCode then selects the warehouse row joined next.
            builder.Append(" \r\n LEFT JOIN ");
            builder.Append("" + SqlCommandHelper.EscapeTableName("TORDENIA_OSEL") + "");
            builder.Append(" ON ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code") + "");
            builder.Append(" = ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "LoadingDock") + "");
            builder.Append(" \r\n LEFT JOIN ");
            builder.Append("" + SqlCommandHelper.EscapeTableName("TORDENIA_OSWH") + "");
            builder.Append(" ON ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode") + "");
            builder.Append(" = ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code") + "");
            // Route lines are matched on the header's DocEntry only, so every line of the route
            // joins to each container line of that route.
            builder.Append(" \r\n LEFT JOIN ");
            builder.Append("" + SqlCommandHelper.EscapeTableName("TORDENIA_RTLI") + "");
            builder.Append(" ON ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "DocEntry") + "");
            builder.Append(" = ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocEntry") + "");
            // Pick list headers are tied to a single route line by the pair of route-line DocEntry
            // and LineNum.
            builder.AppendFormat(" \r\n LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_RTLI", "DocEntry");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "RouteLineDocEntry");
            builder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_RTLI", "LineNum");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "RouteLineLineNum");
            // Every pick list line of each matched pick list header is joined; its OpenQty drives
            // all the totals.
            builder.AppendFormat(" \r\n LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPL", "DocEntry");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocEntry");

            // The builder's WITH_NOLOCK text is placed after this table name and before ON, and
            // only on this join.
            builder.Append(" \r\n LEFT JOIN ");
            builder.Append("" + SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA") + "");
            builder.Append(builder.WITH_NOLOCK);
            builder.Append(" ON ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "ItemCode") + "");
            builder.Append(" = ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode") + "");
            // A pick line resolves to an order line only when entry, line number and object type
            // all match, so an entry and line number that also exist on an invoice are not mixed
            // up with it.
            builder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
            // The invoice line is matched on the same three keys; when it is found its values win
            // over the order line's in every IFNULL above.
            builder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("INV1"));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
            // Weight unit rows are looked up by each line's Wght1Unit, one alias per line table,
            // supplying the WightInMG factor.
            builder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName("OWGT"), SqlCommandHelper.EscapeTableName(owgt_rdr1));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(owgt_rdr1, "UnitCode"), SqlCommandHelper.EscapeTableColumnName("RDR1", "Wght1Unit"));
            builder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName("OWGT"), SqlCommandHelper.EscapeTableName(owgt_inv1));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(owgt_inv1, "UnitCode"), SqlCommandHelper.EscapeTableColumnName("INV1", "Wght1Unit"));
            // Length unit rows are looked up by each line's VolUnit, again one alias per line
            // table, supplying the SizeInMM factor that the volume sums cube.
            builder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName("OLGT"), SqlCommandHelper.EscapeTableName(olgt_rdr1));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(olgt_rdr1, "UnitCode"), SqlCommandHelper.EscapeTableColumnName("RDR1", "VolUnit"));
            builder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName("OLGT"), SqlCommandHelper.EscapeTableName(olgt_inv1));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(olgt_inv1, "UnitCode"), SqlCommandHelper.EscapeTableColumnName("INV1", "VolUnit"));

            // A null docEntry becomes -1, so the WHERE clause always compares against an integer;
            // the value is formatted and escaped with the tool's culture.
            builder.AppendFormat(" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry ?? -1, dbTool.CultureInfo));
            // The GROUP BY lists every non-aggregate column selected above except the constant
            // ones; each distinct combination becomes one result row.
            builder.Append(" \r\n GROUP BY ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "LineNum") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "Description") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "RouteDate") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "ObjType") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("RDR1", "unitMsr") + "");
            builder.Append(", ");
            builder.Append("" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "QuantityPerUom") + "");

            // Only the SQL text is returned; running it and reading the named columns is left to
            // the caller.
            return builder.ToString();
        }
    }
}
