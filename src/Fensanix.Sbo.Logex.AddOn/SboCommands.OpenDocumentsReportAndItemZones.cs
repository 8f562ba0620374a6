/*
 * Builds SQL text for listing open documents of several kinds from a view named by the caller, and
 * for two lookups of one item's zone data. GetOpenDocumentsReportQuery picks a branch by document
 * type. Each branch writes a SELECT over the view, may add joins when a warehouse list is given,
 * then writes an item filter and a warehouse filter that share one WHERE/AND connector, and ends
 * with an ORDER BY. The two item lookups build their text with a StringBuilder and number rows
 * with ROW_NUMBER cast to INT as LineNum. Every method returns the text without running it.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SboGui.Globalization;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using OpenDocumentsScreenController = Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the query for one screen document type. viewName is the source view and
        /// qualifies columns in the joins, filters and default ordering. A null or empty itemCode
        /// adds no item filter. A null or empty sboWarehouses adds neither warehouse joins nor a
        /// warehouse filter. A non-empty orderByFields replaces the default ordering and is written
        /// exactly as given, so it must already be valid ordering text over the columns in this
        /// FROM. A type with no case below leaves the switch without appending anything.
        /// </summary>
        internal static string GetOpenDocumentsReportQuery(OpenDocumentsScreenController.OpenDocumentsScreenDocumentType type, string viewName, string orderByFields, 
                DbTool dbTool, SboLocalizer localizer, string itemCode = "", IList<string> sboWarehouses = null, bool showPicklist = false)
        {
            // The builder from dbTool also produces the literals used below through AsString,
            // AsOwnType and AsIdentifier, so literal text comes from the builder rather than from
            // this method.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // condition holds the keyword that goes before the next filter. It starts as WHERE,
            // and each filter that is written switches it to AND, so filters combine without a
            // missing or doubled keyword. Example for Route with an item code and two warehouses:
            // the item subquery follows WHERE and the warehouse list follows AND. With only
            // warehouses given, the warehouse list gets the WHERE.
            string condition = "\r\n WHERE ";
            switch (type)
            {
                // Weigh orders are filtered on the view's own DocStatus and ItemCode columns, not
                // through a subquery. This branch reads neither sboWarehouses nor any joined
                // table.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.WeighOrder:
                    // Clear empties the builder before the SELECT is written, so the statement
                    // text starts with it.
                    queryBuilder.Clear();
                    queryBuilder.AppendFormat(" SELECT  {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));
                    queryBuilder.Append(condition);
                    // Only rows whose DocStatus is 'O' are listed. The column is left unqualified
                    // because the view is the only table in this FROM.
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocStatus")).Append(" = ").Append(queryBuilder.AsString('O'));

                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        // The item filter always follows the status filter, so it is hard-coded to
                        // AND and does not use condition.
                        queryBuilder.Append("\r\n AND ");
                        queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode")).Append(" = ")
                            .Append(queryBuilder.AsString(itemCode));
                    }

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // Without caller ordering, rows come back in the view's DocEntry order.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                    }
                    else
                    {
                        // The caller's text is appended verbatim after ORDER BY.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
                // Route documents are filtered on item through open TORDENIA_PLPL lines, which are
                // linked back to the route by TORDENIA_PLPH.RouteLineDocEntry. They are filtered
                // on warehouse through the location named by the route's LoadingDock.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Route:
                    queryBuilder.AppendFormat("SELECT {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));
                    // TORDENIA_OSEL and TORDENIA_OSWH are joined only when filtering by warehouse, because
                    // only the filter below reads TORDENIA_OSWH. The join path is loading dock, then
                    // location, then warehouse.
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        // Being an INNER JOIN, this drops routes whose dock has no TORDENIA_OSEL
                        // row or whose location has no warehouse row. Those routes could not pass
                        // the warehouse filter anyway, since they have no SboWhsCode to match.
                        queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                        queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                            SqlCommandHelper.EscapeTableColumnName(viewName, "LoadingDock"));

                        queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                        queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), 
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
                    }

                    // Reset to WHERE because the joins above add no filter, so the first filter
                    // written below takes WHERE.
                    condition = "\r\n WHERE ";

                    #region ITEM CODE

                    // A route matches when its DocEntry equals the RouteLineDocEntry of a header
                    // that has an open ('O') TORDENIA_PLPL line for this item. DISTINCT only
                    // shortens the list when several lines point to one route; the IN test gives
                    // the same result either way.
                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("  {0} IN ( \r\n ", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                        queryBuilder.AppendFormat("\r\n    SELECT DISTINCT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "RouteLineDocEntry"));
                        queryBuilder.AppendFormat("\r\n    FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
                        queryBuilder.AppendFormat("\r\n    INNER JOIN {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
                        queryBuilder.Append(" ON ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPH", "DocEntry");
                        queryBuilder.Append("\r\n    WHERE ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineStatus");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString('O'));
                        queryBuilder.AppendFormat("\r\n    AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "ItemCode"),
                            queryBuilder.AsString(itemCode));
                        queryBuilder.Append(") ");
                        // Any filter written after the item subquery must start with AND.
                        condition = "\r\n AND ";
                    }

                    #endregion

                    #region WAREHOUSES

                    // Must stay under the same condition as the joins above, since TORDENIA_OSWH is
                    // only in the query when they were added.
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        // Example: with warehouses 01 and 02, this writes the connector followed
                        // by TORDENIA_OSWH.SboWhsCode IN ( list ), where the builder formats the
                        // list from sboWarehouses.
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat(" {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                            queryBuilder.AsOwnType(sboWarehouses));
                        condition = "\r\n AND ";
                    }

                    #endregion

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // The default order for routes is the view's DocEntry.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                    }
                    else
                    {
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
                // Pick lists reach the storage location through the view's DestStorLocCode instead
                // of LoadingDock. Their item filter reads TORDENIA_PLLI lines rather than
                // TORDENIA_PLPL.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickList:
                    queryBuilder.Clear();
                    queryBuilder.AppendFormat(" SELECT  {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        // The same three-table path as in Route: view to TORDENIA_OSEL by location
                        // code, then to TORDENIA_OSWH by TordeniaWhsCode.
                        queryBuilder.Append("\r\n INNER JOIN ").Append(queryBuilder.AsIdentifier("TORDENIA_OSEL"));
                        queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                            SqlCommandHelper.EscapeTableColumnName(viewName, "DestStorLocCode"));

                        queryBuilder.Append("\r\n INNER JOIN ").Append(queryBuilder.AsIdentifier("TORDENIA_OSWH"));
                        queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), 
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
                    }

                    condition = "\r\n WHERE ";

                    #region ITEM CODE

                    // A pick list matches when any of its TORDENIA_PLLI lines, linked by DocEntry,
                    // is open ('O') and carries this item. No header table is needed because the
                    // line table holds the pick list's DocEntry itself.
                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("  {0} IN ( \r\n ", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                        queryBuilder.AppendFormat(" SELECT DISTINCT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
                        queryBuilder.AppendFormat("\r\n  FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
                        queryBuilder.Append("\r\n WHERE ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "LineStatus");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString('O'));
                        queryBuilder.Append("\r\n AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "ItemCode");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString(itemCode));
                        queryBuilder.Append(") ");
                        condition = "\r\n AND ";
                    }

                    #endregion

                    #region WAREHOUSES

                    // This filter names TORDENIA_OSWH, which is only in the query through the
                    // joins at the top of this case. Those joins are added under this same
                    // warehouse condition.
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        queryBuilder.Append(condition);
                        // Example: with an item code given, condition is AND here and the list
                        // test chains after the item subquery. Without one, the test opens the
                        // WHERE clause.
                        queryBuilder.AppendFormat("\r\n  {0} IN ( {1} )",
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), queryBuilder.AsOwnType(sboWarehouses));
                        condition = "\r\n AND ";
                    }

                    #endregion

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // Pick lists default to WaveKey order instead of DocEntry, so documents
                        // with the same WaveKey appear next to each other.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "WaveKey"));
                    }
                    else
                    {
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
                // Proposals use the same join path as pick lists, through DestStorLocCode. Their
                // item subquery reads TORDENIA_PLPL.DocEntry directly, without the header join
                // that Route needs to reach RouteLineDocEntry.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.PickListProposal:
                    queryBuilder.Clear();
                    queryBuilder.AppendFormat(" SELECT  {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        queryBuilder.Append("\r\n INNER JOIN ").Append(queryBuilder.AsIdentifier("TORDENIA_OSEL"));
                        queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                            SqlCommandHelper.EscapeTableColumnName(viewName, "DestStorLocCode"));

                        queryBuilder.Append("\r\n INNER JOIN ").Append(queryBuilder.AsIdentifier("TORDENIA_OSWH"));
                        queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), 
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
                    }

                    condition = "\r\n WHERE ";

                    #region ITEM CODE

                    // The item is matched against open TORDENIA_PLPL lines, and the document is
                    // selected by their DocEntry.
                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("  {0} IN ( \r\n ", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                        queryBuilder.AppendFormat(" SELECT DISTINCT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
                        queryBuilder.AppendFormat("\r\n  FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
                        queryBuilder.Append("\r\n WHERE ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineStatus");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString('O'));
                        queryBuilder.Append("\r\n AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "ItemCode");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString(itemCode));
                        queryBuilder.Append(") ");
                        condition = "\r\n AND ";
                    }

                    #endregion

                    #region WAREHOUSES

                    // This test reads TORDENIA_OSWH, which comes from the joins at the top of this
                    // case under the same condition.
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("\r\n  {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                            queryBuilder.AsOwnType(sboWarehouses));
                        condition = "\r\n AND ";
                    }

                    #endregion

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // The default order for proposals is the view's DocEntry.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                    }
                    else
                    {
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
                // Move orders have a source and a target warehouse, and the join accepts either
                // one. A move therefore matches the warehouse filter when at least one of its two
                // ends is in the list.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.MoveOrder:
                    // DISTINCT is needed because the warehouse join below gives one row per
                    // matching warehouse, so a move between two listed warehouses would show twice.
                    queryBuilder.AppendFormat(" SELECT DISTINCT {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                        // The OR inside the ON clause lets each move join up to two TORDENIA_OSWH
                        // rows, one for FromTordeniaWhsCode and one for ToTordeniaWhsCode. The
                        // SboWhsCode filter then keeps the move if either row passes. Example: a
                        // move from W1 to W2 with only W2 listed keeps just the W2 row.
                        queryBuilder.AppendFormat(" ON ( {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                            SqlCommandHelper.EscapeTableColumnName(viewName, "FromTordeniaWhsCode"));
                        queryBuilder.AppendFormat(" OR {0} = {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                            SqlCommandHelper.EscapeTableColumnName(viewName, "ToTordeniaWhsCode"));
                    }

                    condition = "\r\n WHERE ";

                    #region ITEM CODE

                    // A move order matches when any of its TORDENIA_MOLI lines, linked by
                    // DocEntry, is open ('O') with this item.
                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("\r\n  {0} IN ( ", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                        queryBuilder.AppendFormat("\r\n    SELECT DISTINCT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOLI", "DocEntry"));
                        queryBuilder.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
                        queryBuilder.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOLI", "LineStatus"), queryBuilder.AsString('O'));
                        queryBuilder.AppendFormat("\r\n    AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOLI", "ItemCode"),
                            queryBuilder.AsString(itemCode));
                        queryBuilder.Append("\r\n ) ");
                        condition = "\r\n AND ";
                    }

                    #endregion

                    #region WAREHOUSES

                    // TORDENIA_OSWH is present only when the join above was added under the same
                    // condition.
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("\r\n  {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                            queryBuilder.AsOwnType(sboWarehouses));
                        condition = "\r\n AND ";
                    }

                    #endregion

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // The default order for move orders is the view's DocEntry. With DISTINCT,
                        // any caller ordering must name columns that appear in the view's select
                        // list.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                    }
                    else
                    {
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
                // Sales shipping documents reach their warehouse through their lines. Each
                // TORDENIA_SSHL line has a StorLocCode that leads to a TORDENIA_OSEL row, and from
                // there to its TORDENIA_OSWH warehouse.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.TordeniaSalesShipping:
                    queryBuilder.Clear();
                    // DISTINCT is needed because the TORDENIA_SSHL join below gives one row per line,
                    // so a document with several lines would show once per line.
                    queryBuilder.AppendFormat(" SELECT DISTINCT {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));
                    // A document passes the warehouse filter when at least one of its lines sits
                    // in a location of a listed warehouse. Lines in other warehouses add joined
                    // rows that the filter removes.
                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        // These joins exist only so the warehouse filter can reach
                        // TORDENIA_OSWH.SboWhsCode. They are added under the same condition as that
                        // filter and must stay paired with it.
                        queryBuilder.CRLF.InnerJoin.EscTableName("TORDENIA_SSHL")
                            .On.EscTableColumnName(viewName, "DocEntry")
                            .Eq.EscTableColumnName("TORDENIA_SSHL", "DocEntry")
                            .CRLF.InnerJoin.EscTableName("TORDENIA_OSEL")
                            .On.EscTableColumnName("TORDENIA_OSEL", "Code")
                            .Eq.EscTableColumnName("TORDENIA_SSHL", "StorLocCode")
                            .CRLF.InnerJoin.EscTableName("TORDENIA_OSWH")
                            .On.EscTableColumnName("TORDENIA_OSWH", "Code")
                            .Eq.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode");
                    }

                    condition = "\r\n WHERE ";

                    #region ITEM CODE

                    // The item filter uses a DocEntry subquery rather than the joined TORDENIA_SSHL.
                    // This way it works whether or not the warehouse joins are present, and it
                    // only matches lines whose header is still open.
                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        // Example: for item A100 this writes WHERE, or AND, followed by the view's
                        // DocEntry IN the set of documents that have an A100 line and whose
                        // TORDENIA_SSHH header has DocStatus 'O'.
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("\r\n  {0} IN ( ", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                        queryBuilder.AppendFormat(" SELECT DISTINCT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "DocEntry"));
                        queryBuilder.AppendFormat("\r\n  FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_SSHL"));
                        queryBuilder.AppendFormat("\r\n  INNER JOIN {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_SSHH"));
                        queryBuilder.Append(" ON ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SSHH", "DocEntry");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SSHL", "DocEntry");
                        queryBuilder.Append("\r\n WHERE ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SSHH", "DocStatus");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString('O'));
                        queryBuilder.Append("\r\n AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SSHL", "ItemCode");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString(itemCode));
                        queryBuilder.Append("\r\n ) ");
                        condition = "\r\n AND ";
                    }

                    #endregion

                    #region WAREHOUSES

                    if (sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        // The same warehouse test as in the other branches, written with the
                        // builder's chained members instead of AppendFormat. The list text again
                        // comes from AsOwnType.
                        queryBuilder.Append(condition).EscTableColumnName("TORDENIA_OSWH", "SboWhsCode").In.AppendFormat("( {0} )", queryBuilder.AsOwnType(sboWarehouses));
                        condition = "\r\n AND ";
                    }

                    #endregion

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // The default order for sales shipping is the view's DocEntry. Caller
                        // ordering here is also bound by the DISTINCT select list.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                    }
                    else
                    {
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
                // Container documents are filtered entirely inside one DocEntry subquery. The
                // outer statement never joins, so it needs neither DISTINCT nor Clear-sensitive
                // join text.
                case OpenDocumentsScreenController.OpenDocumentsScreenDocumentType.Container:
                    queryBuilder.AppendFormat(" SELECT  {0}.* FROM {0} ", SqlCommandHelper.EscapeTableName(viewName));

                    condition = "\r\n WHERE ";

                    #region ITEM CODE

                    // This type filters inside one subquery over TORDENIA_COLI, so that single IN
                    // clause serves the item filter, the warehouse filter, or both.
                    if (!string.IsNullOrEmpty(itemCode) || sboWarehouses != null && sboWarehouses.Count > 0)
                    {
                        // Example: with only item A100 given, this writes WHERE DocEntry IN,
                        // followed by the DocEntry values of open TORDENIA_COLI lines whose joined
                        // item code is A100.
                        queryBuilder.Append(condition);
                        queryBuilder.AppendFormat("  {0} IN (", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                        queryBuilder.AppendFormat("\r\n    SELECT DISTINCT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"));
                        queryBuilder.AppendFormat("\r\n    FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
                        // Each container line points to its base line through BaseEntry, BaseLine
                        // and BaseType. RDR1 and POR1 are both left-joined on that triple. The
                        // ObjType test lets a table supply a row only when its object type equals
                        // BaseType, so a line based on one of them leaves the other table's
                        // columns NULL.
                        queryBuilder.AppendFormat("\r\n    LEFT JOIN {0} ", SqlCommandHelper.EscapeTableName("RDR1"));
                        queryBuilder.Append(" ON ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseEntry");
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseLine");
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseType");
                        queryBuilder.AppendFormat("\r\n    LEFT JOIN {0} ", SqlCommandHelper.EscapeTableName("POR1"));
                        queryBuilder.Append(" ON ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "DocEntry");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseEntry");
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "LineNum");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseLine");
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "ObjType");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseType");
                        // The parentheses make TORDENIA_PLPH and TORDENIA_PLPL inner-joined to each other
                        // first, with the pair then left-joined to TORDENIA_COLI. A line without a pick
                        // list is kept and only gets NULL columns; it is not dropped by the inner
                        // join.
                        queryBuilder.AppendFormat("\r\n    LEFT JOIN (  {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
                        queryBuilder.AppendFormat("\r\n       INNER JOIN {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
                        queryBuilder.Append(" ON ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPH", "DocEntry");
                        queryBuilder.Append("\r\n    ) ON ");
                        // The pick-list pair is linked by TORDENIA_PLPH.RouteLineDocEntry to the
                        // line's BaseEntry. This is the same link that the Route case uses from
                        // the other side.
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPH", "RouteLineDocEntry");
                        queryBuilder.Append(" = ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseEntry");
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseType");
                        // The pick-list join only applies to lines whose BaseType is TORDENIA_RTHE.
                        // Lines based on other documents leave the TORDENIA_PLPH and TORDENIA_PLPL columns
                        // NULL.
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString("TORDENIA_RTHE"));
                        // TORDENIA_OSEL and TORDENIA_OSWH are joined only when the warehouse filter below
                        // needs TORDENIA_OSWH.SboWhsCode. The two conditions must stay in step, or the
                        // filter refers to a table that is not in the query.
                        if (sboWarehouses != null && sboWarehouses.Count > 0)
                        {
                            // The warehouse path hangs off the pick-list header's DestStorLocCode.
                            // It can only produce a row when the pick-list join above found one,
                            // because it is joined through that header.
                            queryBuilder.AppendFormat("\r\n    LEFT JOIN (  {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                            queryBuilder.AppendFormat("\r\n       INNER JOIN {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
                            queryBuilder.AppendFormat("\r\n    ) ON {0} = {1}",
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DestStorLocCode"));
                        }
                        // Only container lines with LineStatus 'O' count, whether the item filter,
                        // the warehouse filter or both follow.
                        queryBuilder.Append("\r\n    WHERE ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "LineStatus");
                        queryBuilder.Append(" = ").Append(queryBuilder.AsString('O'));
                        if (!string.IsNullOrEmpty(itemCode))
                        {
                            // The item literal is tested against the three joined item columns.
                            // The test is true when any one of them equals it. Columns left NULL
                            // by a join that found nothing never match, so each line is judged by
                            // whichever base it actually has.
                            queryBuilder.AppendFormat("\r\n    AND {0} IN ( {1}, {2}, {3} )",
                                queryBuilder.AsString(itemCode),
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "ItemCode"),
                                SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"),
                                SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"));
                        }

                        if (sboWarehouses != null && sboWarehouses.Count > 0)
                        {
                            // The warehouse list is tested against three sources, and any one
                            // match is enough: the RDR1 or POR1 line's WhsCode, or the SboWhsCode
                            // reached through the pick list's destination location. Example: a
                            // line based on an RDR1 line in warehouse 01 passes when 01 is listed,
                            // even if it has no pick list.
                            queryBuilder.AppendFormat("\r\n    AND ( {0} IN ( {1} ) OR {2} IN ( {1} ) OR {3} IN ( {1} ) )",
                                SqlCommandHelper.EscapeTableColumnName("POR1", "WhsCode"),
                                queryBuilder.AsOwnType(sboWarehouses),
                                SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"),
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));
                        }

                        // Closes the DocEntry IN subquery opened at the start of this block.
                        queryBuilder.Append(") ");
                        condition = "\r\n WHERE ";
                    }

                    #endregion

                    if (string.IsNullOrEmpty(orderByFields))
                    {
                        // The default order for containers is the view's DocEntry.
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"));
                    }
                    else
                    {
                        queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderByFields);
                    }
                    break;
            }

            // The result is the builder's accumulated text from whichever branch ran.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Lists each zone type assigned to the item, together with the zone type's name from
        /// TORDENIA_ZOTY and the assignment's InternalKey. LineNum is ROW_NUMBER ordered by
        /// ZoneTypeCode and cast to INT. Example: assignments with codes Z2 and Z1 give Z1 LineNum
        /// 1 and Z2 LineNum 2. The statement has no ORDER BY of its own, so only LineNum carries
        /// that order.
        /// </summary>
        internal static string GetQueryGetAllZoneTypesOfItem(string itemCode, CultureInfo cultureInfo)
        {
            // 254 is only the starting capacity. StringBuilder grows beyond it when the text is
            // longer.
            StringBuilder sb = new StringBuilder(254);
            sb.Append("SELECT CAST ( ROW_NUMBER() OVER( ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITZT", "ZoneTypeCode");
            sb.Append(" ) AS INT ) AS LineNum, ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITZT", "ZoneTypeCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ZOTY", "Name");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITZT", "InternalKey");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITZT"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ZOTY"));
            sb.Append(" ON ");
            // Being an inner join, this leaves out assignments whose ZoneTypeCode has no matching
            // TORDENIA_ZOTY row.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITZT", "ZoneTypeCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ZOTY", "Code");

            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(" = ");
            // The item code goes into the text as a literal, formatted for cultureInfo by
            // FormatAndEscapeColumnValue, not as a parameter. The returned string is therefore a
            // complete statement by itself.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            return sb.ToString();
        }

        /// <summary>
        /// Lists the item's TORDENIA_ITWL rows: a Tordenia warehouse code, its DefaultLocationZone,
        /// and the row's InternalKey. LineNum numbers rows by InternalKey. Example: keys 7 and 3
        /// give key 3 LineNum 1 and key 7 LineNum 2. No join is made, so zone values come back
        /// exactly as stored in the table.
        /// </summary>
        internal static string GetQueryGetAllTordeniaWarehouseDefailtLocationsOfItem(string itemCode, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder(254);
            sb.Append("SELECT CAST ( ROW_NUMBER() OVER( ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITWL", "InternalKey");
            sb.Append(" ) AS INT ) AS LineNum, ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITWL", "TordeniaWhsCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITWL", "DefaultLocationZone");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITWL", "InternalKey");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITWL"));
            sb.Append(" WHERE ");
            // With a single table in the FROM, the unqualified ItemCode column refers to
            // TORDENIA_ITWL.
            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(" = ");
            // As in the zone-type query, the value is formatted for the culture and written
            // inline, so the text can run without parameters.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            return sb.ToString();
        }
    }
}
