/*
 * Builds SQL text for a route-loading query and three lookup queries. GetAllRoutesForContainer
 * starts from the route headers whose keys are passed in. It walks from route lines to picklist
 * headers and picklist lines, then resolves each picklist line to its source order or invoice line
 * and that line's weight and length unit rows. It sums open quantity, volume, weight and price per
 * route, keeping only routes with no open container line. The other three methods return plain
 * SELECTs of length units, weight units and priorities; the unit queries read the same conversion
 * factors the route query multiplies by. Each method only returns a string and keeps no state
 * between calls.
 */
using System.Collections.ObjectModel;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns SQL that yields a document-line-shaped row per route in docEntries that has no
        /// open container line. The route key and description stand in for the base entry and
        /// document number, and the route date stands in for the due date. The dbTool provides the
        /// query builder, whose IFNULL and WITH_NOLOCK text are spliced into the statement, and the
        /// culture used to format each key in the IN list. A null or empty docEntries still
        /// produces a complete statement.
        /// </summary>
        internal static string GetAllRoutesForContainer(Collection<int> docEntries, DbTool dbTool)
        {
            // Every later fragment goes into this one builder, and its ToString at the end is the
            // returned SQL.
            var commandBuilder = dbTool.GetQueryBuilder(false);
            // OWGT and OLGT are each joined twice, once for the order line's unit and once for the
            // invoice line's, so each copy needs its own alias. With the constants below,
            // invvAlias is "OWGT_INV1" and ordrvInMMAlias is "OLGT_RDR1". The weight-unit aliases
            // feed WightInMG and the length-unit aliases feed SizeInMM.
            string invvAlias = string.Format("{0}_{1}", DbTables.OWGT, DbTables.INV1);
            string ordrvAlias = string.Format("{0}_{1}", DbTables.OWGT, DbTables.RDR1);
            string invvInMMAlias = string.Format("{0}_{1}", DbTables.OLGT, DbTables.INV1);
            string ordrvInMMAlias = string.Format("{0}_{1}", DbTables.OLGT, DbTables.RDR1);

            commandBuilder.Append("SELECT ");
            // Route key and description are exposed under the BaseEntry and BaseDocNum aliases.
            // Like every non-aggregated table column selected here, they are repeated in the GROUP
            // BY list.
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(DbTables.TORDENIA_RTHE, DbColumns.DocEntry, ColumnAlias.BaseEntry));
            commandBuilder.Append(", ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(DbTables.TORDENIA_RTHE, DbColumns.Description, ColumnAlias.BaseDocNum));
            commandBuilder.Append(", ");
            // The helper columns from here to QuantityPerUom are given no table or source column,
            // only an alias and, for two of them, a fixed value: 0 for BaseLine and 1.0 for
            // QuantityPerUom. GROUP BY lists none of them.
            SqlCommandHelper.AddEmptyStringColumnWithName(commandBuilder, DbColumns.CardCode);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(commandBuilder, DbColumns.CardName);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(commandBuilder, DbColumns.ItemCode);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(commandBuilder, DbColumns.ItemName);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddIntQuantityColumnWithName(commandBuilder, ColumnAlias.BaseLine, 0);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddEmptyStringColumnWithName(commandBuilder, DbColumns.Uom);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddDoubleQuantityColumnWithName(commandBuilder, DbColumns.QuantityPerUom, 1.0);
            commandBuilder.Append(", ");
            // The route date is returned under the DueDate alias and is one of the four GROUP BY
            // columns.
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(DbTables.TORDENIA_RTHE, DbColumns.RouteDate, ColumnAlias.DueDate));

         
            // Both quantity totals sum TORDENIA_PLPL.OpenQty, so only quantities still open on
            // picklists are counted, not the ordered quantity.
            commandBuilder.AppendFormat(", \r\n SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                        SqlCommandHelper.EscapeColumnName("TotalQuantity"));

            // TotalOpenQuantity repeats TotalQuantity's expression, so the two always carry the
            // same number. Each later SUM works per picklist line: the source line's Volume,
            // Weight1 or LineTotal is divided by that line's Quantity to get a per-unit figure,
            // then multiplied by OpenQty and a factor. IFNULL takes the invoice line's value
            // before the order line's. Each Open column repeats the expression of its Total
            // counterpart. Price divides by NumPerMsr as well: LineTotal 120, Quantity 4 and
            // NumPerMsr 6 give 5, and OpenQty 10 makes 50.
            commandBuilder.AppendFormat(", \r\n SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                        SqlCommandHelper.EscapeColumnName("TotalOpenQuantity"));

            // Volume cubes the length unit's SizeInMM, because the {4},{5} pair appears three
            // times. Example: Volume 2 over Quantity 4 is 0.5, SizeInMM 10 cubes to 1000, OpenQty
            // 6 gives 3000, and 1E-9 yields 0.000003; the InMM columns omit that last factor.
            // Weight multiplies by the weight unit's WightInMG and 1E-6: Weight1 10 over Quantity
            // 5 is 2, OpenQty 3 makes 6, WightInMG 1000 gives 6000, scaled to 0.006. A NULL factor
            // drops that picklist line from the SUM, and a route with no such line gets NULL
            // rather than 0.
            commandBuilder.AppendFormat(", \r\n SUM( (" + commandBuilder.IFNULL + "({0}, {1}) / " + commandBuilder.IFNULL + "({2},{3}) ) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * {6} * 1E-9 ) AS {7}",
                                          SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Volume),
                                          SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Volume),
                                          SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                          SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),
                                          SqlCommandHelper.EscapeTableColumnName(invvInMMAlias, DbColumns.SizeInMM),
                                          SqlCommandHelper.EscapeTableColumnName(ordrvInMMAlias, DbColumns.SizeInMM),
                                          SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                          SqlCommandHelper.EscapeColumnName("TotalVolume"));

            // Volume in MM
            commandBuilder.AppendFormat(", \r\n SUM( (" + commandBuilder.IFNULL + "({0}, {1}) / " + commandBuilder.IFNULL + "({2},{3}) ) *  " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * {6} ) AS {7}",
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Volume),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Volume),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),
                                        SqlCommandHelper.EscapeTableColumnName(invvInMMAlias, DbColumns.SizeInMM),
                                        SqlCommandHelper.EscapeTableColumnName(ordrvInMMAlias, DbColumns.SizeInMM),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                        SqlCommandHelper.EscapeColumnName("TotalVolumeInMM"));
            // Weight
            commandBuilder.AppendFormat(",\r\n SUM( ((" + commandBuilder.IFNULL + "({0}, {1}) / (" + commandBuilder.IFNULL + "({2},{3}) )) * {4} ) * " + commandBuilder.IFNULL + "({5}, {6}) * 1E-6) AS {7}",
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Weight1),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Weight1),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),

                                     SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                     SqlCommandHelper.EscapeTableColumnName(invvAlias, DbColumns.WightInMG),
                                     SqlCommandHelper.EscapeTableColumnName(ordrvAlias, DbColumns.WightInMG),
                                     SqlCommandHelper.EscapeColumnName("TotalWeight"));

            // Weight in MM
            commandBuilder.AppendFormat(",\r\n SUM( ((" + commandBuilder.IFNULL + "({0}, {1}) / (" + commandBuilder.IFNULL + "({2},{3})  )) * {4} ) * " + commandBuilder.IFNULL + "({5}, {6})) AS {7}",
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Weight1),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Weight1),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),

                                     SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                     SqlCommandHelper.EscapeTableColumnName(invvAlias, DbColumns.WightInMG),
                                     SqlCommandHelper.EscapeTableColumnName(ordrvAlias, DbColumns.WightInMG),
                                     SqlCommandHelper.EscapeColumnName("TotalWeightInMG"));

            // Price
            commandBuilder.AppendFormat(",\r\n SUM( (" + commandBuilder.IFNULL + "({0}, {1}) / (" + commandBuilder.IFNULL + "({2},{3}) * " + commandBuilder.IFNULL + "({4},{5}) )) * {6}  ) AS {7}",
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.LineTotal),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.LineTotal),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.NumPerMsr),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.NumPerMsr),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                      SqlCommandHelper.EscapeColumnName("TotalPrice"));
            // Open Volume

            commandBuilder.AppendFormat(", \r\n SUM( (" + commandBuilder.IFNULL + "({0}, {1}) / " + commandBuilder.IFNULL + "({2},{3}) ) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * {6} * 1E-9 ) AS {7}",
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Volume),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Volume),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),
                                        SqlCommandHelper.EscapeTableColumnName(invvInMMAlias, DbColumns.SizeInMM),
                                        SqlCommandHelper.EscapeTableColumnName(ordrvInMMAlias, DbColumns.SizeInMM),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                        SqlCommandHelper.EscapeColumnName("OpenVolume"));
            // Open Weight
            commandBuilder.AppendFormat(",\r\n SUM( ((" + commandBuilder.IFNULL + "({0}, {1}) / (" + commandBuilder.IFNULL + "({2},{3}) )) * {4} ) * " + commandBuilder.IFNULL + "({5}, {6}) * 1E-6) AS {7}",
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Weight1),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Weight1),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),

                                     SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                     SqlCommandHelper.EscapeTableColumnName(invvAlias, DbColumns.WightInMG),
                                     SqlCommandHelper.EscapeTableColumnName(ordrvAlias, DbColumns.WightInMG),
                                     SqlCommandHelper.EscapeColumnName("OpenWeight"));

            // Open Price
            commandBuilder.AppendFormat(",\r\n SUM( (" + commandBuilder.IFNULL + "({0}, {1}) / (" + commandBuilder.IFNULL + "({2},{3}) * " + commandBuilder.IFNULL + "({4},{5}) )) * {6}  ) AS {7}",
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.LineTotal),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.LineTotal),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.NumPerMsr),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.NumPerMsr),
                                     SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                      SqlCommandHelper.EscapeColumnName("OpenPrice"));

            // OpenWeightInMG
            commandBuilder.AppendFormat(",\r\n SUM( ((" + commandBuilder.IFNULL + "({0}, {1}) / (" + commandBuilder.IFNULL + "({2},{3}) )) * {4} ) * " + commandBuilder.IFNULL + "({5}, {6})) AS {7}",
                                    SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Weight1),
                                    SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Weight1),
                                    SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                    SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),

                                    SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                    SqlCommandHelper.EscapeTableColumnName(invvAlias, DbColumns.WightInMG),
                                    SqlCommandHelper.EscapeTableColumnName(ordrvAlias, DbColumns.WightInMG),
                                    SqlCommandHelper.EscapeColumnName("OpenWeightInMG"));

            // Open Volume in MM
            commandBuilder.AppendFormat(", \r\n SUM( (" + commandBuilder.IFNULL + "({0}, {1}) / " + commandBuilder.IFNULL + "({2},{3}) ) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * " + commandBuilder.IFNULL + "({4}, {5}) * {6}  ) AS {7}",
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Volume),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Volume),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Quantity),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Quantity),
                                        SqlCommandHelper.EscapeTableColumnName(invvInMMAlias, DbColumns.SizeInMM),
                                        SqlCommandHelper.EscapeTableColumnName(ordrvInMMAlias, DbColumns.SizeInMM),
                                        SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.OpenQty),
                                        SqlCommandHelper.EscapeColumnName("OpenVolumeInMM"));

            // document type - key value
            commandBuilder.Append(", ");
            // The table-name constant is passed as the value for both document-type columns, so
            // every row from this query reports the route header table as its type.
            SqlCommandHelper.AddStringValueColumnWithName(commandBuilder, ColumnAlias.DocumentType, DbTables.TORDENIA_RTHE);
            commandBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(commandBuilder, ColumnAlias.DocumentTypeHidden, DbTables.TORDENIA_RTHE);
            commandBuilder.Append(", ");
            // SapWhs comes from the warehouse row reached through the loading dock. It is grouped
            // on, so a dock that maps to several warehouse rows would split one route into several
            // result rows.
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(DbTables.TORDENIA_OSWH, DbColumns.SboWhsCode, ColumnAlias.SapWhs));


            // The route header is the only inner source. Every join after it is a LEFT JOIN, so a
            // route with no lines, picklists or source lines still returns, with NULL totals.
            commandBuilder.Append(" \r\n FROM ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_RTHE));

            // common tables
            commandBuilder.Append(" \r\n LEFT JOIN ");
            // The dock row links the route to its warehouse in the next join. A route without a
            // dock, or a dock without a warehouse, still appears with a NULL SapWhs.
            commandBuilder.Append(SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_OSEL));
            commandBuilder.Append(" ON ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_OSEL, DbColumns.Code));
            commandBuilder.Append(" = ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.LoadingDock));

            commandBuilder.Append(" \r\n LEFT JOIN ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_OSWH));
            commandBuilder.Append(" ON ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_OSEL, DbColumns.TordeniaWhsCode));
            commandBuilder.Append(" = ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_OSWH, DbColumns.Code));

            // Route lines fan each route out to one row per line before the picklist joins; the
            // SUMs fold those rows back together.
            commandBuilder.Append(" \r\n LEFT JOIN ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_RTLI));
            commandBuilder.Append(" ON ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTLI, DbColumns.DocEntry));
            commandBuilder.Append(" = ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.DocEntry));

            // The open-status test on the container line sits in this ON clause with the builder's
            // quoted "O" literal. Any route that keeps no matching open line has exactly one
            // unmatched COLI row, so this join never multiplies the rows that reach the SUMs.
            commandBuilder.Append(" \r\n LEFT JOIN ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_COLI));
            commandBuilder.Append(" ON ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_COLI, DbColumns.BaseEntry));
            commandBuilder.Append(" = ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.DocEntry));
            commandBuilder.Append(" AND ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_COLI, DbColumns.LineStatus));
            commandBuilder.Append(" = ", commandBuilder.AsString("O"));

            // Picklist headers are matched on both the route line's DocEntry and its LineNum, so
            // each route line reaches only its own picklists.
            commandBuilder.AppendFormat(" \r\n LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_PLPH));
            SqlCommandHelper.AddTableColumnName(commandBuilder, DbTables.TORDENIA_RTLI, DbColumns.DocEntry);
            commandBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandBuilder, DbTables.TORDENIA_PLPH, DbColumns.RouteLineDocEntry);
            commandBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(commandBuilder, DbTables.TORDENIA_RTLI, DbColumns.LineNum);
            commandBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandBuilder, DbTables.TORDENIA_PLPH, DbColumns.RouteLineLineNum);

            // All lines of each matched picklist header join here. They provide OpenQty and the
            // BaseEntry, BaseLine and BaseType used to find the source document line.
            commandBuilder.AppendFormat(" \r\n LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_PLPL));
            SqlCommandHelper.AddTableColumnName(commandBuilder, DbTables.TORDENIA_PLPL, DbColumns.DocEntry);
            commandBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandBuilder, DbTables.TORDENIA_PLPH, DbColumns.DocEntry);

            // No column of this item table is selected, filtered or grouped. As a LEFT JOIN it
            // keeps picklist lines whose item is absent from it. WITH_NOLOCK is the builder's
            // table-hint text placed right after the table name.
            commandBuilder.Append(" \r\n LEFT JOIN ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableName(DbTables.TORDENIA_OITM_MANAGED_BY_TORDENIA));
            commandBuilder.Append(commandBuilder.WITH_NOLOCK);
            commandBuilder.Append(" ON ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.ItemCode));
            commandBuilder.Append(" = ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_OITM_MANAGED_BY_TORDENIA, DbColumns.ItemCode));

            // SBO tables
            commandBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(DbTables.RDR1));
            // Order lines match on entry, line number and ObjType equal to the picklist line's
            // BaseType. The same BaseEntry and BaseLine are tried against both RDR1 and INV1, and
            // only the table whose object type equals BaseType matches.
            commandBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.DocEntry), SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.BaseEntry));
            commandBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.LineNum), SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.BaseLine));
            commandBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.ObjType), SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.BaseType));

            // Invoice lines use the same three-part match as order lines. Where both matched, the
            // IFNULL calls in the SELECT list prefer these values.
            commandBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(DbTables.INV1));
            commandBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.DocEntry), SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.BaseEntry));
            commandBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.LineNum), SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.BaseLine));
            commandBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.ObjType), SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_PLPL, DbColumns.BaseType));

            // Unit rows are looked up by the line's weight unit code. A line whose unit code is
            // missing, or is absent from OWGT in both copies, yields a NULL WightInMG, and its
            // weight terms drop out of the SUMs.
            commandBuilder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName(DbTables.OWGT), SqlCommandHelper.EscapeTableName(ordrvAlias));
            commandBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(ordrvAlias, DbColumns.UnitCode), SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.Wght1Unit));

            commandBuilder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName(DbTables.OWGT), SqlCommandHelper.EscapeTableName(invvAlias));
            commandBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(invvAlias, DbColumns.UnitCode), SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.Wght1Unit));

            // The length-unit copies are keyed on each line's VolUnit and provide the SizeInMM
            // that the volume expressions cube.
            commandBuilder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName(DbTables.OLGT), SqlCommandHelper.EscapeTableName(ordrvInMMAlias));
            commandBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(ordrvInMMAlias, DbColumns.UnitCode), SqlCommandHelper.EscapeTableColumnName(DbTables.RDR1, DbColumns.VolUnit));

            commandBuilder.AppendFormat("\r\n LEFT JOIN {0} AS {1}", SqlCommandHelper.EscapeTableName(DbTables.OLGT), SqlCommandHelper.EscapeTableName(invvInMMAlias));
            commandBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(invvInMMAlias, DbColumns.UnitCode), SqlCommandHelper.EscapeTableColumnName(DbTables.INV1, DbColumns.VolUnit));

            // The key list restricts the result to the requested routes before grouping.
            commandBuilder.AppendFormat(" \r\n WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.DocEntry));
            // The first key is written with an empty separator and every later one with ", ", so
            // two keys produce "IN ( k1,  k2 )" with no leading comma.
            string commaDel = "";
            if (docEntries != null && docEntries.Count > 0)
            {
                foreach (var docEntry in docEntries)
                {
                    // Each key is formatted through the helper with the tool's culture rather than
                    // by plain string concatenation.
                    commandBuilder.AppendFormat("{0} {1}", commaDel, SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));
                    commaDel = ", ";
                }
            }
            else
            {
                // With no keys the list becomes "( -1 )", which is still valid SQL and matches
                // only a route whose DocEntry is -1.
                commandBuilder.Append(" -1 ");
            }
            // This closes the IN list in both branches. The IS NULL test that follows is joined
            // with AND, so it only narrows the selected routes.
            commandBuilder.Append(" ) ");
            // Together with the TORDENIA_COLI join condition on LineStatus 'O', this is an anti-join: a
            // route is kept only when no open container line points at it. The status test must
            // stay in the ON clause, because moving it into WHERE would also drop routes whose
            // only container lines are closed.
            commandBuilder.AppendFormat(" AND {0} IS NULL ", SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_COLI, DbColumns.DocEntry));

            // GROUP BY holds exactly the four non-aggregated table columns in the SELECT list.
            // Adding a table column to the SELECT without adding it here would make the statement
            // invalid.
            commandBuilder.Append(" \r\n GROUP BY ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.DocEntry));
            commandBuilder.Append(", ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.Description));
            commandBuilder.Append(", ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_RTHE, DbColumns.RouteDate));
            commandBuilder.Append(", ");
            commandBuilder.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.TORDENIA_OSWH, DbColumns.SboWhsCode));

            // Only the SQL text is returned; executing it and reading the aliased columns is left
            // to the caller.
            return commandBuilder.ToString();
        }

        /// <summary>
        /// Returns every row of the length-unit table, unfiltered and unordered, including the
        /// SizeInMM factor that the route query cubes for volume. It uses a plain StringBuilder, so
        /// no builder-specific text such as IFNULL or a lock hint appears.
        /// </summary>
        public static string GetLenghtMeasures()
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OLGT, DbColumns.UnitCode));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OLGT, DbColumns.UnitDisply));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OLGT, DbColumns.VolDisply));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OLGT, DbColumns.SizeInMM));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName(DbTables.OLGT));

            return sb.ToString();
        }

        /// <summary>
        /// Returns every row of the weight-unit table, unfiltered and unordered, with the WightInMG
        /// factor used by the route query's weight sums. Like the length query, it is built without
        /// the database-specific builder.
        /// </summary>
        public static string GetWeightMeasures()
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OWGT, DbColumns.UnitCode));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OWGT, DbColumns.UnitDisply));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName(DbTables.OWGT, DbColumns.WightInMG));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName(DbTables.OWGT));

            return sb.ToString();
        }

        /// <summary>
        /// Reads the priority table, whose name and two user-field columns are given as literals
        /// rather than through the constant classes. The result holds Code, Name, U_TORDENIA_SEQU
        /// and U_TORDENIA_IDEF.
        /// </summary>
        public static string GetPriorities()
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", DbColumns.Code));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", DbColumns.Name));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", "U_TORDENIA_SEQU"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", "U_TORDENIA_IDEF"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PRIO"));
            // Rows are ordered by U_TORDENIA_SEQU, so callers receive priorities in sequence order.
            // Equal sequence values come back in no guaranteed order.
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", "U_TORDENIA_SEQU"));

            return sb.ToString();
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class DbTables
    {
        /// <summary>
        /// Each value equals its constant's name and is written into the SQL as a table name or
        /// alias prefix, so changing a value changes every query that uses it.
        /// </summary>
        public const string INV1 = "INV1";
        /// <summary>
        /// OLGT supplies SizeInMM and OWGT supplies WightInMG. The route query joins each of them
        /// twice under the aliases built from these strings.
        /// </summary>
        public const string OLGT = "OLGT";
        public const string OWGT = "OWGT";
        public const string RDR1 = "RDR1";
        public const string TORDENIA_COLI = "TORDENIA_COLI";
        public const string TORDENIA_OITM_MANAGED_BY_TORDENIA = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
        public const string TORDENIA_OSEL = "TORDENIA_OSEL";
        public const string TORDENIA_OSWH = "TORDENIA_OSWH";
        public const string TORDENIA_PLPH = "TORDENIA_PLPH";
        public const string TORDENIA_PLPL = "TORDENIA_PLPL";
        /// <summary>
        /// The route header table is the FROM root of the route query and is also the value
        /// reported in both document-type columns.
        /// </summary>
        public const string TORDENIA_RTHE = "TORDENIA_RTHE";
        public const string TORDENIA_RTLI = "TORDENIA_RTLI";
    }
    /// <summary>
    /// The column-name strings are written into the SQL exactly as spelled here, including
    /// UnitDisply, VolDisply and WightInMG.
    /// </summary>
    file static class DbColumns
    {
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string CardCode = "CardCode";
        public const string CardName = "CardName";
        public const string Code = "Code";
        public const string Description = "Description";
        public const string DocEntry = "DocEntry";
        public const string ItemCode = "ItemCode";
        public const string ItemName = "ItemName";
        public const string LineNum = "LineNum";
        public const string LineStatus = "LineStatus";
        public const string LineTotal = "LineTotal";
        public const string LoadingDock = "LoadingDock";
        public const string Name = "Name";
        public const string NumPerMsr = "NumPerMsr";
        public const string ObjType = "ObjType";
        public const string OpenQty = "OpenQty";
        public const string Quantity = "Quantity";
        public const string QuantityPerUom = "QuantityPerUom";
        public const string RouteDate = "RouteDate";
        public const string RouteLineDocEntry = "RouteLineDocEntry";
        public const string RouteLineLineNum = "RouteLineLineNum";
        public const string SboWhsCode = "SboWhsCode";
        public const string SizeInMM = "SizeInMM";
        public const string TordeniaWhsCode = "TordeniaWhsCode";
        public const string UnitCode = "UnitCode";
        public const string UnitDisply = "UnitDisply";
        public const string Uom = "Uom";
        public const string VolDisply = "VolDisply";
        public const string VolUnit = "VolUnit";
        public const string Volume = "Volume";
        public const string Weight1 = "Weight1";
        public const string Wght1Unit = "Wght1Unit";
        public const string WightInMG = "WightInMG";
    }
    /// <summary>
    /// These are the result-column names callers read from the route query. BaseEntry and BaseLine
    /// have the same strings as the DbColumns constants but are kept in their own class.
    /// </summary>
    file static class ColumnAlias
    {
        public const string BaseDocNum = "BaseDocNum";
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string DocumentType = "DocumentType";
        public const string DocumentTypeHidden = "DocumentTypeHidden";
        public const string DueDate = "DueDate";
        public const string SapWhs = "SapWhs";
    }
}
