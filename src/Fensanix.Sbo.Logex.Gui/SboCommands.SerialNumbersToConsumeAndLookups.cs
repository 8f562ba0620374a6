/*
 * Builds SQL command text for GUI lookups: a route's warehouse code, the lines of open routes, the
 * warehouse address of open routes, batch attribute types and valid values, serial numbers that
 * can be consumed, item groups, units of measure and properties. Every method is static and only
 * returns a string. None runs its query, and they share no state, so they can be called in any
 * order. Methods given a DbTool build through its DbQueryBuilder, and the rest use a plain
 * StringBuilder. All of them quote names and turn values into literals through SqlCommandHelper.
 * Two methods forward to the SboCommands of the Data namespace, and the two serial number queries
 * repeat one set of filters: item, batch attribute key, logical unit and stock.
 */
#region Using Statements
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Globalization;
using System.Text;
#endregion

namespace Fensanix.Sbo.Logex.Gui
{
  /// <summary>
  /// Class contains SboCommands which aren't implemented in Fensanix.Sbo.Logex.Data namespace.
  /// </summary>
  internal partial class SboCommands
  {
    /// <summary>
    /// Returns command for getting TordeniaWhsCode of Route
    /// </summary>
    /// <param name="routeDocEntry"> Route document number</param>
    /// <param name="dbTool">DbTool object which is used for creating database specific queries</param>
    internal static string GetQueryGetRouteTordeniaWhsCode(int? routeDocEntry, DbTool dbTool)
    {
      // The route's loading dock (its LoadingDock column) is matched to a TordeniaOsel Code, and that
      // row's TordeniaWhsCode is returned. A route whose loading dock has no TordeniaOsel row yields no rows
      // rather than a null value.
      DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

      sbQuery.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaOsel, "TordeniaWhsCode");

      sbQuery.Append(" FROM ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaOsel));

      // The join condition is written inline through AppendFormat, with placeholders 0 to 2 filled
      // from the escaped table and column names that follow.
      sbQuery.AppendFormat(" INNER JOIN {0} ON {1} = {2} ", 
        SqlCommandHelper.EscapeTableName(DbTableName.TordeniaRthe), //0
        SqlCommandHelper.EscapeTableColumnName(DbTableName.TordeniaRthe, "LoadingDock"), //1
        SqlCommandHelper.EscapeTableColumnName(DbTableName.TordeniaOsel, SystemFields.TordeniaGeneral.Code));

      // The route key is turned into a literal with dbTool.CultureInfo, so this method needs no
      // separate culture argument, unlike the plain StringBuilder methods below.
      sbQuery.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.TordeniaRthe,SystemFields.TordeniaGeneral.DocEntry),
        SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbTool.CultureInfo));

      return sbQuery.ToString();
    }

    public static string GetQueryGetAllBatchAttributeTypes(string itemCode, DbTool dbTool)
    {
      // Forwards unchanged to the Data namespace method of the same name, so both namespaces
      // produce the same text for the same item code and DbTool.
      return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllBatchAttributeTypes(itemCode, dbTool);
    }

    /// <summary>
    /// Returns command for getting Route lines belonging to open routes
    /// </summary>
    /// <param name="cultureDatabase">Culture info of database</param>
    internal static string GetQueryGetRouteLinesOfOpenRoutes(CultureInfo cultureDatabase)
    {
      // Because of the inner join to TordeniaPlph, only route lines that have a pick list header
      // appear. A line with several pick list headers appears once for each header.
      StringBuilder sbQuery = new StringBuilder();

      // Six columns are returned: DocEntry and Description from the route header, then customer
      // code, customer name, ship-to code and ship-to address taken from the pick list header
      // rather than from the route line.
      sbQuery.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.DocEntry);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.Description);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaRouteLineDetails.CardCode);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaRouteLineDetails.CardName);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaRouteLineDetails.ShipToCode);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaRouteLineDetails.ShipToAddress);

      sbQuery.Append(" FROM ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaRtli));

      // Route lines are joined to their header on DocEntry, so a line whose header row is missing
      // is dropped.
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaRthe));
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.DocEntry);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.DocEntry);

      // The pick list header is matched on both DocEntry and LineNum of the route line, because
      // DocEntry alone is shared by every line of one route.
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaPlph));
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.DocEntry);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaPickListHeader.RouteLineDocEntry);
      sbQuery.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.LineNum);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaPickListHeader.RouteLineLineNum);
      sbQuery.Append(" WHERE ");

      //Select open routes only
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.DocStatus);
      // Any status other than C counts as open. Under SQL comparison rules, a route whose
      // DocStatus is null fails the <> test and is also left out.
      sbQuery.Append(" <> ");
      sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue('C', cultureDatabase));
      sbQuery.Append(" ORDER BY ");
      //Sort by RouteDocEntry and then by Sequence
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.DocEntry);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.Sequence);

      return sbQuery.ToString();
    }

    /// <summary>
    /// Returns address of warehouse.
    /// </summary>
    /// <param name="cultureDatabase">Culture info of database</param>
    /// <param name="dbTool">DbTool object which is used for creating database specific queries</param>
    internal static string GetWarehouseAddress(CultureInfo cultureDatabase, DbTool dbTool)
    {
      // The address expression is named by this alias in the result, escaped as a column name when
      // the select list is closed.
      string strAliasWarehouseAddress = "WarehouseAddress";

      // This returns one row per route that has an open status and at least one route line with a
      // pick list header. The route is mapped to a warehouse through loading dock, then TordeniaOsel,
      // then TordeniaOswh, then the OWHS WhsCode.
      DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

      // The result has two columns: the route DocEntry and one address string built from the
      // joined OWHS row.
      sbQuery.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.DocEntry);
      sbQuery.Append(", (");
      // The flag is switched on only for the address expression and is reset to QBF.Pop before
      // FROM, so the joins and the subquery are built without it.
      sbQuery.Flags(QBF.Push | QBF.Translate);
      // The parts are joined with single spaces in the order Country, City, State, ZipCode,
      // Street, StreetNo. Only State, Street and StreetNo are wrapped in IFNULL, so an empty
      // string takes their place when null. For example, Country A, City B, State null, ZipCode C,
      // Street D and StreetNo null give "A B  C D ", with a double space and a trailing space.
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.Country);
      sbQuery.Append(" || ' ' || ");
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.City);
      sbQuery.Append(" || ' ' || ");
      sbQuery.Append("IFNULL("); 
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.State);
      sbQuery.Append(",'')"); 
      sbQuery.Append(" || ' ' || ");
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.ZipCode);
      sbQuery.Append(" || ' ' || ");
      sbQuery.Append("IFNULL("); 
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.Street);
      sbQuery.Append(",'')"); 
      sbQuery.Append(" || ' ' || ");
      sbQuery.Append("IFNULL("); 
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.StreetNo);
      sbQuery.Append(",'')");  
      // Closes the parenthesis opened after the DocEntry column, then attaches the alias to the
      // whole expression.
      sbQuery.AppendFormat(" ) AS {0}", SqlCommandHelper.EscapeColumnName(strAliasWarehouseAddress));
      sbQuery.Flags(QBF.Pop);
      // Every join is an inner join, so a route whose loading dock, TordeniaOsel row, TordeniaOswh
      // row or OWHS row cannot be matched has no row in the result.
      sbQuery.Append(" FROM ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaRthe));
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaOsel));
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaOsel, SystemFields.TordeniaGeneral.Code);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, "LoadingDock");
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaOswh));
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaOswh, SystemFields.TordeniaGeneral.Code);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaOsel, "TordeniaWhsCode");
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName("OWHS")); 
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery, "OWHS", SystemFieldsSAP.WhsCode); 
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaOswh, "SboWhsCode");
      sbQuery.Append(" WHERE ");
      // Route selection uses IN rather than a further join, so a route with several lines or pick
      // list headers is matched once instead of being repeated.
      sbQuery.Append(SqlCommandHelper.EscapeColumnName(SystemFields.TordeniaGeneral.DocEntry));

      sbQuery.Append(" IN( ");
      // The subquery repeats the joins and the open status test of
      // GetQueryGetRouteLinesOfOpenRoutes, so both methods pick out the same set of routes.
      sbQuery.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.DocEntry);
      sbQuery.Append(" FROM ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaRtli));
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaRthe));
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.DocEntry);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.TordeniaGeneral.DocEntry);
      sbQuery.Append(" INNER JOIN ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName(DbTableName.TordeniaPlph));
      sbQuery.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.DocEntry);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.TordeniaPlph, SystemFields.TordeniaPickListHeader.RouteLineDocEntry);
      sbQuery.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.TordeniaRtli, SystemFields.TordeniaRouteLineDetails.LineNum);
      sbQuery.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaPlph, SystemFields.TordeniaPickListHeader.RouteLineLineNum);
      sbQuery.Append(" WHERE ");
      //Select open routes only
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.TordeniaRthe, SystemFields.DocStatus);
      sbQuery.Append(" <> ");
      sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue('C', cultureDatabase));
      // Closes the IN list opened before the subquery.
      sbQuery.Append(" )");

      return sbQuery.ToString();
    }

    /// <summary>
    /// Gets battach attribute valid values table.
    /// </summary>
    /// <param name="batchAttributeTypeCode">Battarch attribute code</param>
    /// <param name="cultureInfo">culture info of database</param>
    /// <returns>Command for database property</returns>
    public static string GetBatchAttributeValidValues(string batchAttributeTypeCode, CultureInfo cultureInfo)
    {
      // Unlike most methods here, this one uses a plain StringBuilder, and the @TORDENIA_BAVV
      // table and its columns are named by literal strings rather than constants.
      StringBuilder sbQuery = new StringBuilder();

      sbQuery.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery,"@TORDENIA_BAVV", "U_BatchAttributeType");
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, "@TORDENIA_BAVV", "U_Value");

      sbQuery.Append(" FROM ");
      sbQuery.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_BAVV"));

      string strWhere = " WHERE ";

      // With a null or empty type code no WHERE clause is added, and the query returns the valid
      // values of every attribute type. They are sorted by value only, so values of different
      // types can interleave.
      if (!string.IsNullOrEmpty(batchAttributeTypeCode))
      {
        sbQuery.Append(strWhere);
        sbQuery.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_BAVV", "U_BatchAttributeType"));
        sbQuery.Append(" = ");
        // The type code is written as an escaped literal formatted with the given culture.
        sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchAttributeTypeCode, cultureInfo));
        strWhere = " AND ";
      }
      sbQuery.Append(" ORDER BY ");
      
      //Sort by Value
      SqlCommandHelper.AddTableColumnName(sbQuery,"@TORDENIA_BAVV", "U_Value");

      return sbQuery.ToString();
    }

    /// <summary>
    /// Gets battach attribute table.
    /// </summary>
    /// <param name="itriKey">Battarch attribute unique key</param>
    /// <param name="cultureDatabase">culture info of database</param>
    /// <returns>Command for database property</returns>
    internal static string GetBatchAttributes(int itriKey, string itemCode, CultureInfo cultureDatabase)
    {
      // Forwards to the Data namespace method with the same arguments and returns its text
      // unchanged.
      return Fensanix.Sbo.Logex.Data.SboCommands.GetBatchAttributes(itriKey, itemCode, cultureDatabase);
    }

    /// <summary>
    /// Gets serial numbers to be consumed.
    /// </summary>
    /// <param name="itemCode">Item code of items</param>
    /// <param name="itriKey">batch attributes key of batch serial items</param>
    /// <param name="luid">Logical unit icode</param>
    /// <param name="cultureDatabase">culture info of database</param>
    /// <returns>Command for database property</returns>
    internal static string GetQueryGetSerialNumbersToConsume(string itemCode, int? itriKey, int? luid, CultureInfo cultureDatabase, DbTool dbTool)
    {
      // Returns serial number, internal key and OSRN SysNumber for the in-stock TordeniaSenu rows
      // that match the item, batch attribute key and logical unit.
      DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

      sbQuery.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.Senu, SystemFields.SerialNumber);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.TordeniaSenu.InternalKey);
      // Comma appends a separator, and EscTableColumnName appends the escaped, qualified name.
      // These are the fluent forms of the helper calls above.
      sbQuery.Comma.EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.SysNumber);
      sbQuery.Append(" FROM ");

      SqlCommandHelper.AddTableName( sbQuery, DbTableName.Senu);

      // A left join is used, so a serial with no OSRN row of the same item code whose DistNumber
      // equals the serial number is still returned, with a null SysNumber.
      sbQuery.CRLF.LeftJoin
        .EscTableName(DbTableName.Osrn).On
        .EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.ItemCode).Eq.EscTableColumnName(DbTableName.Senu, SystemFieldsSAP.ItemCode)
        .CRLF.And.EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.DistNumber).Eq.EscTableColumnName(DbTableName.Senu, SystemFields.SerialNumber);

      sbQuery.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.ItemCode),
        SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
      // The Translate flag is pushed here and popped after the logical unit test. It covers only
      // the batch attribute and logical unit conditions, and the item and in-stock tests are built
      // without it.
      sbQuery.Flags(QBF.Push | QBF.Translate);
      sbQuery.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.TordeniaSenu.ItriKey);
      // A null itriKey matches only rows whose key is null, not every key. A value is appended as
      // a plain integer, so 42 gives " = 42".
      if (itriKey.HasValue)
      {
        sbQuery.Append(" = ");
        sbQuery.Append(itriKey.Value);
      }
      else
      {
        sbQuery.Append(" IS NULL ");
      }
      sbQuery.Append(" AND ");
      // With a luid, the IFNULL test accepts rows whose LUID equals it and rows with no LUID. For
      // luid 5, LUID 5 passes, null becomes 5 and passes, and LUID 7 fails. Without a luid, only
      // rows with a null LUID pass. The function name is taken from the builder's IFNULL property.
      if (luid.HasValue)
      {
        sbQuery.AppendFormat(" {0}( {1} , {2} ) = {2} ", sbQuery.IFNULL, SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, "LUID"), SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase));
      }
      else
      {
        SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, "LUID");
        sbQuery.Append(" IS NULL ");
      }
      sbQuery.Flags(QBF.Pop);

      // Only rows whose InStock is 'Y' are kept, and any other value, including null, is excluded.
      // There is no ORDER BY, so row order is left to the database.
      sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.InStock),
       SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

      return sbQuery.ToString();
    }

    /// <summary>
    /// Gets serial numbers to be consumed for production.
    /// </summary>
    /// <param name="itemCode">Item code of items</param>
    /// <param name="itriKey">batch attributes key of batch serial items</param>
    /// <param name="luid">Logical unit code</param>
    /// <param name="cultureDatabase">culture info of database</param>
    /// <returns>Command for database property</returns>
    internal static string GetQueryGetSerialNumbersToConsumeForProduction(string itemCode, int? itriKey, int? luid, string tordeniaWhsCode, int productionOrderDocEntry, CultureInfo cultureDatabase, DbTool dbTool)
    {
      // The query unions two result sets tagged with a Sequence value. Branch 0 holds serials
      // already linked through TordeniaSeld to pick list lines whose base is the given production
      // order. Branch 1 holds all in-stock serials of the item. The outer query then puts the
      // branch 0 serials first.
      DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);
      // Alias of the computed 0 or 1 column that tags each branch. The outer query orders by its
      // minimum.
      string strAliasColumnCalculatedOrdering = "Sequence";
      // Alias of the derived table made from both branches. The GROUP BY refers to its columns
      // through this alias.
      string strAliasTable = "SerialNumberTable";
      // The outer select returns the same three columns as GetQueryGetSerialNumbersToConsume,
      // without the Sequence column.
      sbQuery.AppendFormat("SELECT {0}, {1} ", SqlCommandHelper.EscapeColumnName(SystemFields.SerialNumber), SqlCommandHelper.EscapeColumnName(SystemFields.TordeniaSenu.InternalKey));
      sbQuery.Comma.EscColumnName(SystemFieldsSAP.SysNumber);
      sbQuery.Append("\r\n  FROM  \r\n (");
      // DISTINCT is needed because one serial can have several TordeniaSeld rows on matching pick
      // list lines, and each would otherwise produce its own row.
      sbQuery.Append(" \r\n SELECT DISTINCT ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.SerialNumber);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.TordeniaSenu.InternalKey);
      sbQuery.Comma.EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.SysNumber);
      sbQuery.AppendFormat(", 0 AS {0}", SqlCommandHelper.EscapeColumnName(strAliasColumnCalculatedOrdering));
      sbQuery.Append(" \r\n FROM ");
      SqlCommandHelper.AddTableName( sbQuery, DbTableName.Senu);

      sbQuery.CRLF.LeftJoin
        .EscTableName(DbTableName.Osrn).On
        .EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.ItemCode).Eq.EscTableColumnName(DbTableName.Senu, SystemFieldsSAP.ItemCode)
        .CRLF.And.EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.DistNumber).Eq.EscTableColumnName(DbTableName.Senu, SystemFields.SerialNumber);

      // The inner joins run from a serial to its TordeniaSeld detail, then to the pick list line
      // (BaseType "TORDENIA_PLHE"), then to the TordeniaPlpl line whose base type and entry point at the
      // production order.
      sbQuery.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName(DbTableName.Seld));
      sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Seld, SystemFields.TordeniaSeld.SerialKey), SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.InternalKey));
      sbQuery.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName(DbTableName.Plli));
      sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Plli, SystemFields.TordeniaPlli.DocEntry), SqlCommandHelper.EscapeTableColumnName(DbTableName.Seld, SystemFields.TordeniaSeld.BaseEntry));
      sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Plli, SystemFields.TordeniaPlli.LineNum), SqlCommandHelper.EscapeTableColumnName(DbTableName.Seld, SystemFields.TordeniaSeld.BaseLine));
      // The BaseType test is part of the join condition. With inner joins, it filters the
      // TordeniaSeld rows just as a WHERE test would.
      sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Seld, SystemFields.TordeniaSeld.BaseType), SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLHE", cultureDatabase));

      sbQuery.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName(DbTableName.Plpl));
      sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Plpl, SystemFields.TordeniaPlpl.DocEntry), SqlCommandHelper.EscapeTableColumnName(DbTableName.Plli, SystemFields.TordeniaPlli.BaseEntry));
      sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Plpl, SystemFields.TordeniaPlpl.LineNum), SqlCommandHelper.EscapeTableColumnName(DbTableName.Plli, SystemFields.TordeniaPlli.BaseLine));
      sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Plpl, SystemFields.TordeniaPlpl.BaseType), SqlCommandHelper.FormatAndEscapeColumnValue("202", cultureDatabase));
      sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Plpl, SystemFields.TordeniaPlpl.BaseEntry), SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, cultureDatabase));

      sbQuery.AppendFormat("\r\n  WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.ItemCode),
        SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
      // Branch 0 applies the same batch attribute, logical unit and in-stock filters as
      // GetQueryGetSerialNumbersToConsume. The Translate flag is again pushed only for the two
      // middle conditions.
      sbQuery.Flags(QBF.Push | QBF.Translate);
      sbQuery.Append("\r\n  AND ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.TordeniaSenu.ItriKey);
      if (itriKey.HasValue)
      {
        sbQuery.Append(" = ");
        sbQuery.Append(itriKey.Value);
      }
      else
      {
        sbQuery.Append(" IS NULL ");
      }
      sbQuery.Append("\r\n  AND ");
      if (luid.HasValue)
      {
        // This is the same IFNULL test as in the simpler query. Here the nullable luid is passed
        // to the formatter directly, but this branch runs only when it has a value.
        sbQuery.AppendFormat(" {0}( {1} , {2} ) = {2} ", sbQuery.IFNULL, SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, "LUID"), SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));
      }
      else
      {
        SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, "LUID");
        sbQuery.Append(" IS NULL ");
      }
      sbQuery.Flags(QBF.Pop);
      sbQuery.AppendFormat("\r\n  AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.InStock),
          SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
      // UNION removes only rows that are equal in all four columns. A serial found in both
      // branches differs in Sequence, 0 and 1, so both rows survive until the outer GROUP BY.
      sbQuery.Append("\r\n\r\n   UNION \r\n\r\n  SELECT ");
      SqlCommandHelper.AddTableColumnName(sbQuery,DbTableName.Senu, SystemFields.SerialNumber);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.TordeniaSenu.InternalKey);
      sbQuery.Comma.EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.SysNumber);
      // Branch 1 has no TordeniaSeld joins, so it holds every serial that passes the filters,
      // including those already in branch 0.
      sbQuery.AppendFormat(", 1 AS {0}", SqlCommandHelper.EscapeColumnName(strAliasColumnCalculatedOrdering));
      sbQuery.Append(" \r\n FROM ");
      SqlCommandHelper.AddTableName( sbQuery, DbTableName.Senu);

      sbQuery.CRLF.LeftJoin
        .EscTableName(DbTableName.Osrn).On
        .EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.ItemCode).Eq.EscTableColumnName(DbTableName.Senu, SystemFieldsSAP.ItemCode)
        .CRLF.And.EscTableColumnName(DbTableName.Osrn, SystemFieldsSAP.DistNumber).Eq.EscTableColumnName(DbTableName.Senu, SystemFields.SerialNumber);

      sbQuery.AppendFormat("\r\n  WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.ItemCode),
        SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
      sbQuery.Flags(QBF.Push | QBF.Translate);

      sbQuery.Append("\r\n  AND ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, SystemFields.TordeniaSenu.ItriKey);
      if (itriKey.HasValue)
      {
        sbQuery.Append(" = ");
        sbQuery.Append(itriKey.Value);
      }
      else
      {
        sbQuery.Append(" IS NULL ");
      }
      sbQuery.Append("\r\n  AND ");
      if (luid.HasValue)
      {
        sbQuery.AppendFormat(" {0}( {1} , {2} ) = {2} ", sbQuery.IFNULL, SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, "LUID"), SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));
      }
      else
      {
        SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Senu, "LUID");
        sbQuery.Append(" IS NULL ");
      }
      sbQuery.Flags(QBF.Pop);
      sbQuery.AppendFormat("\r\n  AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.InStock),
       SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
      // The warehouse filter is applied only to the second branch and only when tordeniaWhsCode is not
      // empty. Production-linked serials from branch 0 are returned whatever their warehouse.
      if (!String.IsNullOrEmpty(tordeniaWhsCode))
      {
        sbQuery.AppendFormat("\r\n  AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(DbTableName.Senu, SystemFields.TordeniaSenu.TordeniaWhsCode),
         SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWhsCode, cultureDatabase));
      }
      // Closes the derived table opened after the outer FROM and names it.
      sbQuery.AppendFormat("\r\n  ) AS {0} ", SqlCommandHelper.EscapeTableName(strAliasTable));
      // Grouping on the three returned columns merges a serial that came from both branches into
      // one row. For such a serial, tagged 0 and 1, MIN gives 0, and it sorts with the
      // production-linked serials.
      sbQuery.Append(" \r\n GROUP BY ");
      SqlCommandHelper.AddTableColumnName(sbQuery, strAliasTable, SystemFields.SerialNumber);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, strAliasTable, SystemFields.TordeniaSenu.InternalKey);
      sbQuery.Comma.EscColumnName(SystemFieldsSAP.SysNumber);
      // Only the branch decides the order. Serials with the same minimum have no defined order
      // among themselves.
      sbQuery.AppendFormat("\r\n ORDER BY MIN({0})", SqlCommandHelper.EscapeColumnName(strAliasColumnCalculatedOrdering));

      return sbQuery.ToString();
    }

    public static string GetAllItemGroups(DbTool dbTool)
    {
      // Returns group code and name for every DbTableName.Oitb row, with no filter and no sort
      // order. No values are formatted, so the DbTool only supplies the builder.
      DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

      sbQuery.Append("SELECT ");

      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Oitb, SystemFields.TordeniaGeneral.ItmsGrpCod);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Oitb, SystemFields.TordeniaGeneral.ItmsGrpNam);

      sbQuery.Append(" FROM ");
      SqlCommandHelper.AddTableName(sbQuery, DbTableName.Oitb);

      return sbQuery.ToString();
    }

    public static string GetAllUom(DbTool dbTool)
    {
      // Returns entry, code and name for every DbTableName.Ouom row, with no filter and no sort
      // order.
      DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

      sbQuery.Append("SELECT ");

      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Ouom, SystemFields.TordeniaGeneral.UomEntry);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Ouom, SystemFields.TordeniaGeneral.UomCode);
      sbQuery.Append(", ");
      SqlCommandHelper.AddTableColumnName(sbQuery, DbTableName.Ouom, SystemFields.TordeniaGeneral.UomName);

      sbQuery.Append(" FROM ");
      SqlCommandHelper.AddTableName(sbQuery, DbTableName.Ouom);

      return sbQuery.ToString();
    }

    /// <summary>
    /// Returns the code, name and extension code of every TordeniaProp row. No culture or DbTool is
    /// needed because no values are formatted.
    /// </summary>
    public static string GetCurrentProperties()
    {
      StringBuilder sbQuery = new StringBuilder();

      // One AppendFormat writes three qualified columns and the table. Code and Name come from
      // SystemFieldsSQL, while ExtensionCode is a literal name, and the rows are not sorted.
      sbQuery.AppendFormat("SELECT {0}, {1}, {2} FROM {3}",
        SqlCommandHelper.EscapeTableColumnName(DbTableName.TordeniaProp, SystemFieldsSQL.Code),
        SqlCommandHelper.EscapeTableColumnName(DbTableName.TordeniaProp, SystemFieldsSQL.Name),
        SqlCommandHelper.EscapeTableColumnName(DbTableName.TordeniaProp, "ExtensionCode"),
        SqlCommandHelper.EscapeTableName(DbTableName.TordeniaProp));

      return sbQuery.ToString();
    }
  }
}
