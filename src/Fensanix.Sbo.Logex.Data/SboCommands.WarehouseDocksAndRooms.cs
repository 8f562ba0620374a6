/*
 * Builds SQL SELECT statements as plain strings for warehouse docks, picking destinations, movable
 * locations, weighing rooms and route pick-list proposals; the caller runs the returned text. Each
 * method appends fragments to its own StringBuilder and routes every table name, column name and
 * literal through SqlCommandHelper rather than writing them inline. The location queries start
 * from TORDENIA_OSEL and inner-join TORDENIA_OSSL and a type-specific table on the shared Code
 * column, so a location is returned only when a row exists in each joined table. Optional filters
 * such as warehouse code, active flag or weigh strategy are appended only when their argument is
 * supplied. No state is shared between calls, so the methods can be called in any order.
 */
using System;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
  public static partial class SboCommands
  {
    /// <summary>
    /// Returns active unloading docks, optionally for one warehouse, by joining TORDENIA_OSEL,
    /// TORDENIA_OSDO and TORDENIA_OSSL on Code and filtering on the dock's unloading flag.
    /// </summary>
    internal static string GetQueryGetAllUnloadingDocksOfWarehouse(string oseWarehouseCode, CultureInfo cultureDatabase)
    {
      var query = new StringBuilder();
      query.Append("SELECT ");
      // Both dock flags are selected even though the WHERE clause fixes IsUnloadingDock to 'Y', so
      // callers get the same column set as the loading-dock query.
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "Code", "Code");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "Name", "Name");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "IsLoadingDock", "IsLoadingDock");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "IsUnloadingDock", "IsUnloadingDock");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWarehouseCode");
      query.Append(" FROM ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");
      // A dock appears only if its TORDENIA_OSSL row exists and IsActive is 'Y'. An inactive or missing
      // TORDENIA_OSSL row hides the dock.
      query.Append(" WHERE ");
      // IsUnloadingDock is written without a table prefix, so the database resolves it among the
      // joined tables.
      query.Append(SqlCommandHelper.EscapeColumnName("IsUnloadingDock"));
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

      // A null or empty code adds no warehouse condition, so docks of every warehouse are
      // returned. For example, "W1" appends AND TordeniaWhsCode = the escaped "W1".
      if (!String.IsNullOrEmpty(oseWarehouseCode))
      {
        query.Append(" AND ");
        query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseWarehouseCode, cultureDatabase));
      }
      // No ORDER BY is appended here, so the database decides the row order.
      return query.ToString();

    }

    /// <summary>
    /// Same joins, columns and filters as the unloading-dock query, except that the flag tested is
    /// IsLoadingDock and the result is sorted by dock name.
    /// </summary>
    internal static string GetQueryGetAllLoadingDocksOfWarehouse(string oseWarehouseCode, CultureInfo cultureDatabase)
    {
      var query = new StringBuilder();
      query.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "Code", "Code");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "Name", "Name");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "IsLoadingDock", "IsLoadingDock");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSDO", "IsUnloadingDock", "IsUnloadingDock");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWarehouseCode");
      query.Append(" FROM ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");
      query.Append(" WHERE ");
      query.Append(SqlCommandHelper.EscapeColumnName("IsLoadingDock"));
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

      // As in the unloading query, the warehouse condition is appended only for a non-empty code
      // and is joined with AND because WHERE is already present.
      if (!String.IsNullOrEmpty(oseWarehouseCode))
      {
        query.Append(" AND ");
        query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseWarehouseCode, cultureDatabase));
      }

      // Sorting uses the qualified TORDENIA_OSDO.Name, and it comes after the optional warehouse
      // filter because ORDER BY must end the statement.
      query.Append(" ORDER BY ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Name");
      return query.ToString();
    }

    /// <summary>
    /// Lists locations that can receive sales picking: active loading docks, plus picking
    /// destinations when alsoGetCanBeDestinationForPicking is true. Both halves select the same
    /// four TORDENIA_OSEL columns under the same aliases, which the UNION needs.
    /// </summary>
    internal static string GetQueryGetAllDestinationLocationsOfWarehouseForSalesPicking(string tordeniaWarehouseCode, bool alsoGetCanBeDestinationForPicking, CultureInfo cultureDatabase)
    {
      var query = new StringBuilder();
      query.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "Code", "Code");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "Name", "Name");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TypeCode", "TypeCode");
      query.Append(" FROM ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSDO", "Code");
      query.Append(" WHERE ");
      // The first half keeps only loading docks because the TORDENIA_OSDO join and the
      // IsLoadingDock = 'Y' test both apply.
      query.Append(SqlCommandHelper.EscapeColumnName("IsLoadingDock"));
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

      // A null or empty tordeniaWarehouseCode leaves both halves unfiltered by warehouse.
      if (!String.IsNullOrEmpty(tordeniaWarehouseCode))
      {
        query.Append(" AND ");
        query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, cultureDatabase));
      }

      // When requested, a second SELECT adds active locations flagged IsDestinationForPicking
      // (through TORDENIA_OSBI) to the loading docks. UNION drops rows that appear in both halves, so a
      // location that is both a loading dock and a picking destination is listed once. The
      // warehouse filter is repeated in this half because each SELECT of a UNION is filtered on
      // its own.
      if (alsoGetCanBeDestinationForPicking)
      {
        query.Append("UNION SELECT ");
        SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "Code", "Code");
        query.Append(", ");
        SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "Name", "Name");
        query.Append(", ");
        SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
        query.Append(", ");
        SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TypeCode", "TypeCode");
        query.Append(" FROM ");
        query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
        query.Append(" INNER JOIN ");
        query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
        query.Append(" ON ");
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
        query.Append(" = ");
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
        query.Append(" INNER JOIN ");
        query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
        query.Append(" ON ");
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
        query.Append(" = ");
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSBI", "Code");
        query.Append(" WHERE ");
        query.Append(SqlCommandHelper.EscapeColumnName("IsDestinationForPicking"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
        query.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

        if (!String.IsNullOrEmpty(tordeniaWarehouseCode))
        {
          query.Append(" AND ");
          query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
          query.Append(" = ");
          query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, cultureDatabase));
        }
      }

      // After a UNION this ORDER BY sorts the combined result, using the TypeCode and Name
      // aliases. Rows are ordered by TypeCode descending first and then by Name ascending, so
      // locations of one type stay together.
      query.Append(" ORDER BY ");
      query.Append(SqlCommandHelper.EscapeColumnName("TypeCode"));
      query.Append(" DESC, ");
      query.Append(SqlCommandHelper.EscapeColumnName("Name"));

      return query.ToString();
    }

    /// <summary>
    /// Lists movable locations (rows of TORDENIA_OSML) with their active flag and warehouse. A null
    /// active returns both active and inactive locations.
    /// </summary>
    internal static string GetQueryGetAllMovableLocationsOfWarehouse(string oseTordeniaWarehouseCode, bool? active, CultureInfo cultureDatabase)
    {
      var query = new StringBuilder();
      query.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSML", "Code", "Code");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSML", "Name", "Name");
      query.Append(", ");
      // IsActive is part of the output because the active filter is optional, and the caller may
      // need to tell the two states apart.
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSSL", "IsActive", "IsActive");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWarehouseCode");
      query.Append(" FROM ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSML"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSML", "Code");
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSML", "Code");

      // whereClause holds the keyword for the next condition. It starts as " WHERE " and becomes "
      // AND " once a condition has been written. For example, active = true with warehouse "W1"
      // gives WHERE IsActive = 'Y' AND TordeniaWhsCode = 'W1'. With only the warehouse set, its
      // condition opens with WHERE, and with neither set, no WHERE clause is written.
      string whereClause = " WHERE ";
      if (active != null)
      {
        query.Append(whereClause);
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
        query.Append(" = ");
        // true maps to 'Y' and false to 'N', matching the flag values compared in the other
        // queries.
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(active.Value ? "Y" : "N", cultureDatabase));
        whereClause = " AND ";
      }

      // This is the last optional condition, so whereClause is not updated afterward.
      if (!String.IsNullOrEmpty(oseTordeniaWarehouseCode))
      {
        query.Append(whereClause);
        query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseTordeniaWarehouseCode, cultureDatabase));
      }
      return query.ToString();
    }

    /// <summary>
    /// Lists weighing rooms (TORDENIA_OSWR) joined to their location and active-flag rows. Up to
    /// three optional filters can be applied: active, warehouse and default weigh strategy.
    /// orderbyName adds an ascending sort on the room name.
    /// </summary>
    internal static string GetQueryGetAllWeighingRoomsOfWarehouse(string oseTordeniaWarehouseCode, bool orderbyName, string weighStrategy, bool? active, CultureInfo cultureDatabase)
    {
      var query = new StringBuilder();
      query.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWR", "Code", "Code");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWR", "Name", "Name");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSSL", "IsActive", "IsActive");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWarehouseCode");
      query.Append(" FROM ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWR"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWR", "Code");
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWR", "Code");

      // The same WHERE/AND switch as in the movable-location query, extended to three conditions.
      // For example, active = null, warehouse empty and weighStrategy "S" gives WHERE
      // TORDENIA_OSWR.DefaultWeighStrategy = 'S'.
      string whereClause = " WHERE ";
      if (active != null)
      {
        query.Append(whereClause);
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(active.Value ? "Y" : "N", cultureDatabase));
        whereClause = " AND ";
      }

      if (!String.IsNullOrEmpty(oseTordeniaWarehouseCode))
      {
        query.Append(whereClause);
        query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseTordeniaWarehouseCode, cultureDatabase));
        // Setting AND here is needed because a weigh-strategy condition may still follow. Without
        // it, a second WHERE would be written.
        whereClause = " AND ";
      }
      if (!String.IsNullOrEmpty(weighStrategy))
      {
        query.Append(whereClause);
        // DefaultWeighStrategy is qualified with TORDENIA_OSWR through EscapeTableColumnName,
        // unlike the unqualified warehouse column above.
        query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWR", "DefaultWeighStrategy"));
        query.Append(" = ");
        query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(weighStrategy, cultureDatabase));
      }
      // Without orderbyName there is no ORDER BY, so row order is left to the database.
      if (orderbyName)
      {
        query.Append("\r\n ORDER BY ");
        SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWR", "Name");
        query.Append(" ASC ");
      }
      return query.ToString();
    }

    /// <summary>
    /// Returns open pick-list proposal headers (TORDENIA_PLPH) linked to the lines of one route.
    /// Each row carries the route key, the line sequence, customer data and the stock-status
    /// columns.
    /// </summary>
    internal static string GetQueryGetAllPickListProposalsWithDetails(int routeEntry, CultureInfo dbCultureInfo)
    {
      // 254 is only the initial capacity, and the builder grows when the query is longer.
      var query = new StringBuilder(254);
      query.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_RTLI", "DocEntry", "RouteKey");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "DocEntry", "DocEntry");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_RTLI", "Sequence", "Sequence");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "CardCode", "CardCode");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "NotExpiredStockStatus", "NotExpiredStockStatus");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "FullStockStatus", "FullStockStatus");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "OCRD", "CardName", "CardName");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "ShipToCode", "ShipToCode");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "ShipToAddress", "ShipToAddress");
      query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_RTLI"));
      // A proposal matches a route line on both DocEntry and LineNum, so it attaches to one
      // specific line and not to every line of the route.
      query.AppendFormat(" INNER JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "DocEntry");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineDocEntry");
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "LineNum");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineLineNum");
      // The DocStatus = 'O' test sits in the INNER JOIN condition, so route lines with no open
      // proposal produce no row.
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocStatus");
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));
      // The LEFT JOIN keeps a proposal even when no OCRD row matches its CardCode. In that case
      // CardName comes back as NULL.
      query.Append(" LEFT JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
      query.Append("ON ");
      SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "CardCode");
      query.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "DocEntry");
      query.Append(" = ");
      // routeEntry is an int passed through FormatAndEscapeColumnValue with the database culture,
      // the same path the string literals take.
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, dbCultureInfo));

      return query.ToString();
    }

    /// <summary>
    /// Returns each open proposal of a route, together with its route line sequence, that still has
    /// quantity left to put on a pick list. Results come in route sequence order.
    /// </summary>
    internal static string GetAllPickListProposalsOfRoute(int routeEntry, CultureInfo dbCultureInfo)
    {
      var query = new StringBuilder(254);
      // DISTINCT is needed because the join to TORDENIA_PLPL yields one row per proposal line. It
      // collapses those rows to one per DocEntry and Sequence pair. Sequence has no alias, so its
      // output name comes from the database.
      query.Append("SELECT DISTINCT ");
      SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLPH", "DocEntry", "DocEntry");
      query.Append(", ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "Sequence");
      query.Append(" FROM ");
      // Starting from the route header TORDENIA_RTHE lets the WHERE filter on the header's
      // DocEntry. The route lines are joined to it on that same key.
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTLI"));
      query.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "DocEntry");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "DocEntry");
      query.AppendFormat(" INNER JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "DocEntry");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineDocEntry");
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "LineNum");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineLineNum");
      query.Append(" INNER JOIN ");
      query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
      query.Append("ON ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "DocEntry");
      query.Append(" = ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocEntry");
      query.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "DocEntry");
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, dbCultureInfo));
      // A proposal qualifies when at least one of its lines has Quantity greater than
      // PickListQuantity. For example, a line with 10 and 4 leaves 6 and qualifies, while 10 and
      // 10 leaves 0 and does not.
      query.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "Quantity");
      query.Append(" - ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "PickListQuantity");
      query.Append(" > 0 ");
      query.Append(" AND ");
      // Here DocStatus = 'O' is applied in WHERE instead of in the join, which has the same effect
      // under the INNER JOIN.
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocStatus");
      query.Append(" = ");
      query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));
      // Sorting on Sequence returns proposals in route-line order. Sequence is also in the select
      // list, which the DISTINCT query needs.
      query.Append(" ORDER BY ");
      SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTLI", "Sequence");

      return query.ToString();
    }
  }
}
