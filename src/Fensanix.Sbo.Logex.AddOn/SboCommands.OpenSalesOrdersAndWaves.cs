/*
 * Builds SQL text for three reads in the SBO add-on: open sales orders whose open line quantities
 * differ from their TORDENIA_COLI quantities, a per-wave workload summary of open waves, and the
 * pick list entries of one wave. Each method starts a fresh builder, so the methods share no state
 * and can be called in any order. Identifiers pass through SqlCommandHelper escaping, and literal
 * values pass through FormatAndEscapeColumnValue with a culture. The workload query also embeds a
 * T-SQL script that must run in the same batch as the SELECT that reads its temporary table.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.AddOn
{
    /// <summary>
    /// Class that provides methods for making SQL commands.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the builder itself rather than its text. The result lists each qualifying open
        /// order once, with its ORDR header columns and a running VisOrder number. A null or empty
        /// sboWarehouses list drops both the RDR1 join and the warehouse filter, and a null or
        /// empty cardCode drops the customer filter.
        /// </summary>
        internal static DbQueryBuilder GetOpenSalesOrders(IList<string> sboWarehouses, string cardCode, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();

            // ROW_NUMBER is evaluated after the outer GROUP BY, so it numbers orders rather than
            // order lines: orders with DocEntry 12, 15 and 40 get VisOrder 1, 2 and 3. The CAST
            // turns the BIGINT that ROW_NUMBER yields into INT.
            query.AppendFormat("SELECT CAST( ROW_NUMBER() OVER( ORDER BY {0} ) AS INT ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeColumnName("VisOrder"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardName"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Address2"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "NumAtCard"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"));
            // Every ORDR column selected above must also appear in the outer GROUP BY list further
            // down, because a selected column outside an aggregate has to be grouped.
            query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));

            /**** Step #1 ****/
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // This join is only there for the warehouse filter. The WhsCode condition below
                // refers to RDR1, so the two blocks must stay under the same condition, or the
                // filter would name a table that is not joined.
                query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
                query.AppendFormat(" ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
            }

            // Only orders whose header status is 'O' are kept. The AND clauses appended below all
            // extend this single WHERE.
            query.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));

            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // The whole list is formatted into one escaped IN list, so an order qualifies if
                // any one of its lines uses a listed warehouse. For example, an order with lines
                // in warehouses 01 and 05 is kept when the filter is 05.
                query.AppendFormat("\r\n AND {0} IN ( {1} )",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbTool.CultureInfo));
            }

            // Null and empty are treated alike: both keep the orders of every business partner.
            if (!string.IsNullOrEmpty(cardCode))
            {
                query.AppendFormat("\r\n AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }
            /**** Step #1 ****/

            /**** Step #2 ****/
            query.AppendFormat("\r\n AND {0} IN (", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

            // The subquery reads ORDR and RDR1 again on its own and is not tied to the outer row.
            // It yields every order that has at least one open line whose coverage is missing or
            // off, and its opening parenthesis is closed at the end of the HAVING text.
            query.AppendFormat("\r\n SELECT {0} FROM {1}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"),
                SqlCommandHelper.EscapeTableName("ORDR"));

            // Because this is an inner join, an order without lines never appears in the subquery.
            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} ",
                SqlCommandHelper.EscapeTableName("RDR1"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

            // Matching on both DocEntry and LineNum ties each COLI row to exactly one order line.
            // As a result, the SUM in the HAVING clause adds up only that line's rows.
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}",
                SqlCommandHelper.EscapeTableName("TORDENIA_COLI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));

            // Closed lines are ignored even when COLI rows exist for them. An order is dropped
            // from the list once every one of its open lines is matched.
            query.AppendFormat("\r\n WHERE {0} = {1} ",
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));

            // Each group holds one open line together with all its COLI rows. BaseEntry is part of
            // the key so the HAVING clause can test it for NULL. For example, a line with OpenQty
            // 10 and COLI rows of 4 and 6 sums to 10 and does not qualify the order; with only the
            // 4 row, 10 != 4 keeps it.
            query.AppendFormat("\r\n GROUP BY {0}, {1}, {2}, {3}, {4}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "OpenQty"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));

            // An order stays in the list if some open line's item has no TORDENIA_COLI rows at all
            // (BaseEntry is NULL) or its summed TORDENIA_COLI OpenQuantity differs from the line's
            // OpenQty. Grouping by LineNum keeps two open lines of the same item and quantity in
            // separate groups.
            query.AppendFormat("\r\n HAVING {0} != SUM({1}) OR {2} IS NULL)",
                SqlCommandHelper.EscapeTableColumnName("RDR1", "OpenQty"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            /**** Step #2 ****/

            query.AppendFormat("\r\n GROUP BY {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

            // This outer grouping collapses the rows that the warehouse join multiplies. Without
            // it, an order with three matching lines would appear three times and take three
            // VisOrder numbers.
            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"));

            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));

            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "CardName"));

            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "Address2"));

            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "NumAtCard"));

            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"));

            // Sorting by DocEntry matches the ROW_NUMBER ordering, so VisOrder counts up from 1
            // down the result.
            query.AppendFormat("\r\n ORDER BY {0}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

            // Nothing is executed here; the caller runs or extends the builder.
            return query;
        }

        /// <summary>
        /// Returns one T-SQL batch as text: a cursor script that fills
        /// #OrderGroupedPickListTypeInfo, a SELECT that summarises each open wave, and a DROP of
        /// that temp table. The parts depend on each other, so the text has to be sent as one
        /// batch. cultureInfo formats the literals, while dbTool only supplies the builder.
        /// </summary>
        internal static string GetWaveWorkLoad(DateTime? fromDueDate, DateTime? toDueDate, string orderByFields,
            CultureInfo cultureInfo, DbTool dbTool)
        {
            // The script below walks each wave's pick list type names in key and name order and
            // builds one delimited string per wave. For wave 7 with types B, A, A, it sees A, A,
            // B: the first row starts ' | A | ', and the second A is skipped because CHARINDEX
            // finds ' | A | '. B then extends the string to ' | A | B | '. At the wave change or
            // loop end, LEN ignores the trailing space (10), so SUBSTRING from position 4 for 10 -
            // 5 = 5 characters stores 'A | B'. A type with no name is written as '-'.
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            // Holds the status function call text for the select list; it is not returned.
            string orderGroupedPickListTypeInfo = string.Empty;


            // We have to concatenate the picklist types alphabetical ordered by concetanation
            query.Append(@"
DECLARE cur CURSOR LOCAL FOR 
SELECT TORDENIA_WAVE.InternalKey, [@TORDENIA_PLTY].Name
FROM TORDENIA_WAVE
INNER JOIN TORDENIA_PLHE on TORDENIA_PLHE.WaveKey = TORDENIA_WAVE.InternalKey
LEFT JOIN [@TORDENIA_PLTY] on TORDENIA_PLHE.PickListType = [@TORDENIA_PLTY].Code
 ORDER BY TORDENIA_WAVE.InternalKey, [@TORDENIA_PLTY].Name


CREATE TABLE #OrderGroupedPickListTypeInfo ( WaveKey INT, PickListType NVARCHAR(2000), PRIMARY KEY ( WaveKey ) )

DECLARE @WaveKey INT
DECLARE @PickListType NVARCHAR(2000)
DECLARE @curWaveKey INT
DECLARE @curPickListType NVARCHAR(100)

OPEN cur
FETCH NEXT FROM cur INTO @curWaveKey, @curPickListType
WHILE @@FETCH_STATUS = 0
BEGIN
   IF @curWaveKey = @WaveKey
   BEGIN
      IF CHARINDEX( ' | ' + ISNULL( @curPickListType, '-' ) + ' | ', @PickListType ) = 0   SET @PickListType = @PickListType + ISNULL( @curPickListType, '-' ) + ' | '
   END
   ELSE 
   BEGIN
      IF NOT @WaveKey IS NULL   INSERT INTO #OrderGroupedPickListTypeInfo VALUES ( @WaveKey, SUBSTRING( @PickListType, 4, LEN( @PickListType ) - 5 ) )
      SET @WaveKey = @curWaveKey
      SET @PickListType = ' | ' + ISNULL( @curPickListType, '-' ) + ' | '
   END
   
   FETCH NEXT FROM cur INTO @curWaveKey, @curPickListType
END
CLOSE cur
DEALLOCATE cur

IF NOT @WaveKey IS NULL  INSERT INTO #OrderGroupedPickListTypeInfo VALUES ( @WaveKey, SUBSTRING( @PickListType, 4, LEN( @PickListType ) - 5 ) )
");

            // The summary SELECT follows the script in the same batch and reads the temp table the
            // script filled.
            query.Append(@"
 SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_WAVE",
                "InternalKey", "WaveNr");
            query.Append(" , ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_WAVE",
                "Description", "Description");
            query.Append(" , ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_WAVE",
                "DocStatus", "DocStatus");

            // Produces dbo.TORDENIA_FN_GetWaveWorkLoadStatusFunction(...) applied to the escaped
            // wave key, with the schema written as plain text.
            orderGroupedPickListTypeInfo = string.Format("{0}.{1}({2})", "dbo", "TORDENIA_FN_GetWaveWorkLoadStatusFunction",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            // This alias is formatted as an escaped value with cultureInfo, not as a column name
            // like the other aliases.
            query.AppendFormat(" , {0} AS {1}", orderGroupedPickListTypeInfo, SqlCommandHelper.FormatAndEscapeColumnValue("PickStatus", cultureInfo));

            query.Append(" , ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_WAVE",
                "DueDate", "DueDate");

            query.Append(" , ");
            // The priority name comes from the @TORDENIA_PRIO row matched by the wave's priority
            // sequence in the inner join below.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "@TORDENIA_PRIO",
                "Name", "Priority");

            // Add locker
            query.Append(" , ");
            query.Append("dbo");
            query.Append(".");
            // The locking-users function receives the wave key and a ', ' separator literal
            // formatted with the invariant culture; its result is returned as LockedBy.
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_FN_GetAllUsersLockingWave"));

            query.Append("(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_WAVE", "InternalKey");
            query.AppendFormat(", {0} ) AS {1}",
                SqlCommandHelper.FormatAndEscapeColumnValue(", ", CultureInfo.InvariantCulture),
                SqlCommandHelper.EscapeColumnName("LockedBy"));

            // DISTINCT is needed because the line joins repeat each header once per line. For
            // example, a wave with two pick lists of five lines each counts 2, not 10.
            query.AppendFormat(", COUNT ( DISTINCT {0}) AS {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"), "Picklists");

            query.AppendFormat(", SUM ({0}) AS {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"), "TotalQty");

            query.AppendFormat(", COUNT ( DISTINCT {0}) AS {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"), "UniqueItems");

            // Volume per unit is SVolume times the cube of the unit's SizeInMM, scaled by 1E-9,
            // then multiplied by the picked quantity. For example, SVolume 2 with SizeInMM 100
            // gives 2 × 1,000,000 × 1E-9 = 0.002 per unit, or 0.01 for quantity 5. Rows with no
            // matching item or unit give NULL, which SUM skips; if every row is NULL the column is
            // NULL, unlike TotalWeight.
            query.AppendFormat(", SUM( {0} * {1} * {1} * {1} * 1E-9 * {2} ) AS {3}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SVolume"),
                SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"),
                SqlCommandHelper.EscapeColumnName("TotalVolume"));

            // Weight per unit is SWeight1 times the unit's WightInMG, scaled by 1E-6. For example,
            // SWeight1 2 with WightInMG 1000 and quantity 3 gives 0.006. ISNULL turns a wave with
            // no weight data into 0.
            query.AppendFormat(", ISNULL (SUM( {0} * {1} * 1E-6 * {2} ), 0 ) AS {3}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SWeight1"),
                SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"),
                SqlCommandHelper.EscapeColumnName("TotalWeight"));

            // Unit price is the line total divided by quantity times NumPerMsr, preferring the
            // invoice line and falling back to the sales order line; it is then multiplied by the
            // picked quantity. For example, LineTotal 120, Quantity 10, NumPerMsr 1 and pick
            // quantity 3 give 36. When the base is neither document type, every term is NULL and
            // SUM skips the line.
            query.AppendFormat(", SUM( (ISNULL({0}, {1}) / (ISNULL({2},{3}) * ISNULL({4},{5}) )) * {6}  ) AS {7}",
                SqlCommandHelper.EscapeTableColumnName("INV1", "LineTotal"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineTotal"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "NumPerMsr"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "NumPerMsr"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"),
                SqlCommandHelper.EscapeColumnName("TotalPrice"));

            // This column comes from the temp table filled by the script, and it is therefore also
            // listed in the GROUP BY.
            query.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias(
                "#OrderGroupedPickListTypeInfo",
                "PickListType",
                "PicklistTypes")
                );

            query.AppendFormat("\r\n FROM {0}",
                "TORDENIA_WAVE");

            // Pick list headers and lines are inner joins, so a wave without pick list lines is
            // not listed.
            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));

            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));

            // Only pick list lines whose base is a TORDENIA_PLPH proposal line are counted; their
            // TORDENIA_PLPL row gives the source document for the value column.
            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

            // The proposal header of that proposal line.
            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));

            // This is an inner join, so a wave appears only if the script above gave it a row,
            // that is, if it has at least one TORDENIA_PLHE.
            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("#OrderGroupedPickListTypeInfo"),
                SqlCommandHelper.EscapeTableColumnName("#OrderGroupedPickListTypeInfo", "WaveKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));

            // Inner join on priority sequence: a wave whose priority has no @TORDENIA_PRIO row is left
            // out.
            query.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("@TORDENIA_PRIO"),
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", "U_TORDENIA_SEQU"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "Priority"));

            // Item data is read with the builder's NOLOCK hint. A picked item missing from this
            // table keeps its row, but with NULL volume and weight inputs.
            query.AppendFormat("\r\n LEFT JOIN {0} {1} ON {2} = {3}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"),
                query.WITH_NOLOCK,
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"));

            // The unit tables supply the SizeInMM and WightInMG factors for the item's volume and
            // weight units used in the sums above.
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("OLGT"),
                SqlCommandHelper.EscapeTableColumnName("OLGT", "UnitCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SVolUnit"));

            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("OWGT"),
                SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SWght1Unit"));

            // The ObjType = BaseType condition matches ORDR and RDR1 only when the proposal line's
            // base is a sales order; otherwise these columns stay NULL.
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}",
                SqlCommandHelper.EscapeTableName("ORDR"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "ObjType"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));

            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                SqlCommandHelper.EscapeTableName("RDR1"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));

            // Invoices follow the same pattern: OINV and INV1 match only when the base type is the
            // invoice object type, and the price column then prefers them.
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}",
                SqlCommandHelper.EscapeTableName("OINV"),
                SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("OINV", "ObjType"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));

            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                SqlCommandHelper.EscapeTableName("INV1"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
                SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));

            // Get information about user locking the wave
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}",
                SqlCommandHelper.EscapeTableName("OUSR"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "LockedBy"),
                SqlCommandHelper.EscapeTableColumnName("OUSR", "INTERNAL_K"));

            // Show only open waves
            query.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DocStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

            // Filter by DueDate if needed
            if (fromDueDate.HasValue && toDueDate.HasValue)
            {
                // BETWEEN includes both bounds, so waves due exactly on either date are kept.
                query.AppendFormat("\r\n AND {0} BETWEEN {1} AND {2}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DueDate"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(fromDueDate, cultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(toDueDate, cultureInfo));
            }
            else if (fromDueDate.HasValue)
            {
                // With only a lower bound, the comparison is strict, so a wave due exactly on
                // fromDueDate is left out. A toDueDate given without fromDueDate adds no filter at
                // all.
                query.AppendFormat("\r\n AND {0} > {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DueDate"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(fromDueDate, cultureInfo));
            }

            // Grouping by the wave columns yields one row per wave, and the aggregates above are
            // computed within each group. Every non-aggregated select column must appear in this
            // list.
            query.AppendFormat("\r\n GROUP BY {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE",
                    "InternalKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE",
                    "Description"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE",
                    "DocStatus"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE",
                    "DueDate"),
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PRIO", "Name"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "LockedBy"),
                SqlCommandHelper.EscapeTableColumnName("#OrderGroupedPickListTypeInfo", "PickListType"));

            if (string.IsNullOrEmpty(orderByFields))
            {
                query.AppendFormat("\r\n ORDER BY {0}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE",
                        "InternalKey"));
            }
            else
            {
                // The value is inserted as given, so it must be complete ORDER BY text naming
                // selected columns or aliases.
                query.AppendFormat("\r\n ORDER BY {0}", orderByFields);
            }

            // Dropping the table at the end lets the same session run the batch again; otherwise
            // CREATE TABLE would fail on the existing #OrderGroupedPickListTypeInfo.
            query.AppendFormat("\r\n\r\n DROP TABLE {0}"
                , "#OrderGroupedPickListTypeInfo");

            // Returns plain text, unlike GetOpenSalesOrders, which returns the builder.
            return query.ToString();
        }

        /// <summary>
        /// Lists the distinct pick list header DocEntry values on one wave. It uses a plain
        /// StringBuilder, so it needs no DbTool, and the key is formatted with cultureInfo.
        /// </summary>
        internal static string GetAllPickListsOnWaveKey(int waveKey, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.AppendFormat("SELECT DISTINCT {0}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));

            query.AppendFormat("\r\n FROM {0}",
                SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));

            query.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"),
                SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureInfo));

            return query.ToString();
        }
    }
}
