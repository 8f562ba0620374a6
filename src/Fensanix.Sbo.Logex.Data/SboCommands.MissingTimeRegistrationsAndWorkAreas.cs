/*
 * Builds SQL SELECT statements as strings for production time registrations, pick lists, work
 * areas, warehouses and user group authorizations; no method runs a query, the caller executes the
 * returned text. The first two methods take a DbTool and write into the builder it returns, using
 * its WITH_NOLOCK member and, in the first, its IFNULL and AsString members, while the rest write
 * into a plain StringBuilder. Values go in through SqlCommandHelper.FormatAndEscapeColumnValue,
 * except in the list overload of GetAllLocationsForWA, which quotes codes itself. The methods
 * share no state, so they can be called in any order.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
  public static partial class SboCommands
  {
    /// <summary>
    /// Creates select query that creates recordset with all required materials inside production order (filtered by production order doc entries) which have zero or missing working hours of time registration
    /// </summary>
    /// <param name="productionOrderDocEntries"></param>
    /// <param name="dbTool"></param>
    /// <returns></returns>
    public static string GetMissingTimeRegistrationsForProduction(Collection<Int32> productionOrderDocEntries,
      DbTool dbTool)
    {
      // Result rows are production order lines (WOR1) whose item or resource has U_TORDENIA_UFTR =
      // 'Y' and whose registered hours are missing or zero, judged by the line's U_TORDENIA_OPTI
      // flag.
      var queryBuilder = dbTool.GetQueryBuilder(false);

      queryBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "WOR1", "ItemCode", "ItemCode");      //itemcode + entries not present in TRHE
      queryBuilder.Append("\r\n");
      queryBuilder.Append(" FROM ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("WOR1"));
      queryBuilder.Append("\r\n");
      // Left joins keep each production line even when its code is not in the managed item table
      // or not a resource in ORSC; the WHERE clause then decides whether it stays.
      queryBuilder.Append(" LEFT JOIN ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
      // Only this join is read without locks; WOR1, ORSC and TORDENIA_TRHE use the default locking.
      queryBuilder.Append(queryBuilder.WITH_NOLOCK);
      queryBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
      queryBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "ItemCode");
      queryBuilder.Append("\r\n");
      // WOR1.ItemCode is matched against ORSC.ResCode, so resource lines are found through the
      // same column as item lines.
      queryBuilder.Append(" LEFT JOIN ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("ORSC"));
      queryBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "ORSC", "ResCode");
      queryBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "ItemCode");
      queryBuilder.Append("\r\n");
      // A registration is tied to the line by item code, by the production order's DocEntry as
      // BaseEntry and by the production order object type as BaseType; a line with several
      // matching TRHE rows comes back once per row.
      queryBuilder.Append(" LEFT JOIN ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TRHE"));
      queryBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "ItemCode");
      queryBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "ItemCode");
      queryBuilder.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseEntry");
      queryBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
      queryBuilder.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseType");
      queryBuilder.Append(" = ");
      queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.ProductionOrder, CultureInfo.InvariantCulture));

      //filter by UFTR udf commonitem or labor
      queryBuilder.Append("\r\n WHERE ( ");
      // A missing flag counts as 'N', so a line whose code is in neither table, or is flagged 'Y'
      // in neither, is dropped.
      queryBuilder.Append(queryBuilder.IFNULL);
      queryBuilder.Append("(");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UFTR");
      queryBuilder.AppendFormat(", {0} ) = {1} ", queryBuilder.AsString("N"), queryBuilder.AsString("Y"));
      queryBuilder.Append(" OR ");
      queryBuilder.Append(queryBuilder.IFNULL);
      queryBuilder.Append("(");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "ORSC", "U_TORDENIA_UFTR");
      queryBuilder.AppendFormat(", {0} ) = {1} )", queryBuilder.AsString("N"), queryBuilder.AsString("Y"));
      // The two branches treat a missing registration differently: with OPTI 'N' a missing TRHE
      // row becomes 0 and matches, with OPTI 'Y' it becomes -1 and does not, so only an existing
      // row with 0 hours counts. A line whose OPTI is null matches neither branch and is left out.
      queryBuilder.Append("\r\n AND ( ");
      queryBuilder.Append("\r\n ( ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "U_TORDENIA_OPTI");
      queryBuilder.Append(" = ");
      queryBuilder.Append(queryBuilder.AsString("N")); //no time registration should exist
      queryBuilder.Append("\r\n AND  ");
      queryBuilder.Append(queryBuilder.IFNULL);
      queryBuilder.Append("(");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "Hours");
      queryBuilder.Append(", 0 ) = 0 ");
      queryBuilder.Append(" ) ");
      queryBuilder.Append("\r\n OR ( ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "U_TORDENIA_OPTI");
      queryBuilder.Append(" = ");
      queryBuilder.Append(queryBuilder.AsString("Y")); //existing time registration should be zero
      queryBuilder.Append("\r\n AND  ");
      queryBuilder.Append(queryBuilder.IFNULL);
      queryBuilder.Append("(");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "Hours");
      queryBuilder.Append(", -1 ) = 0 ");
      queryBuilder.Append(" )");
      queryBuilder.Append(" )");

      // With null or an empty collection no DocEntry filter is added, and matching lines of all
      // production orders are returned.
      if (productionOrderDocEntries != null && productionOrderDocEntries.Count > 0)
      {
        queryBuilder.Append("\r\n ");
        queryBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
        queryBuilder.AppendFormat(" IN ( {0} ) ",
          SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntries, dbTool.CultureInfo));
      }

      // Rows are sorted by LineNum alone, so lines of different production orders with the same
      // LineNum are not grouped by order.
      queryBuilder.AppendFormat("\r\n ORDER BY {0} ", SqlCommandHelper.EscapeColumnName("LineNum"));
      return queryBuilder.ToString();
    }

    internal static string GetAlwaysSetToStatusPickedAfterPicking(int pickListDocEntry, DbTool dbTool)
    {
      // Returns the DocEntry of each pick list in the same wave as pickListDocEntry whose pick
      // list type has U_TORDENIA_ASSP = 'Y'; the given pick list is included when its own type
      // qualifies.
      var QueryBuilder = dbTool.GetQueryBuilder(false);

      QueryBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "TORDENIA_PLHE", "DocEntry");
      QueryBuilder.Append(" FROM ");
      QueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
      // Only the outer read of TORDENIA_PLHE is unlocked; the subquery and the type table use the
      // default locking.
      QueryBuilder.Append(QueryBuilder.WITH_NOLOCK);
      QueryBuilder.Append(" INNER JOIN ");
      QueryBuilder.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
      QueryBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "@TORDENIA_PLTY", "Code");
      QueryBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "TORDENIA_PLHE", "PickListType");
      // If the given pick list does not exist or has a null WaveKey, the IN list holds no value
      // that can match, and the query returns no rows.
      QueryBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "TORDENIA_PLHE", "WaveKey");
      QueryBuilder.Append(" IN ( ");
      QueryBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "TORDENIA_PLHE", "WaveKey");
      QueryBuilder.Append(" FROM ");
      QueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
      // Subquery re-reads TORDENIA_PLHE unaliased, so the outer TORDENIA_PLHE.WaveKey inside it resolves to
      // the inner table; it returns the wave keys of the one given pick list.
      QueryBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "TORDENIA_PLHE", "DocEntry");
      QueryBuilder.Append(" = ");
      QueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbTool.CultureInfo));
      QueryBuilder.Append(" ) ");
      QueryBuilder.Append(" AND ");
      // The 'Y' literal is written with FormatAndEscapeColumnValue and the database culture, not
      // with the builder's AsString used in the previous method.
      SqlCommandHelper.AddTableColumnName(QueryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASSP");
      QueryBuilder.Append(" = ");
      QueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

      return QueryBuilder.ToString();
    }


    internal static string GetAllLocationsForWA(string waLocationCode, CultureInfo cultureDatabase)
    {
      // Lists the code and the input, input-with-box and output locations of work areas that have
      // an active TORDENIA_OSSL row with the same code.
      var queryBuilder = new StringBuilder();

      queryBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "Code");
      queryBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputLocationCode");
      queryBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputWithBoxLocationCode");
      queryBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "OutputLocationCode");
      queryBuilder.Append(" FROM ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWA"));
      queryBuilder.Append(" INNER JOIN ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
      queryBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
      queryBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "Code");
      queryBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "IsActive");
      queryBuilder.Append(" = ");
      queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
      // A null or empty waLocationCode returns all active work areas; otherwise only rows for that
      // code are returned.
      if (!string.IsNullOrEmpty(waLocationCode))
      {
        queryBuilder.Append(" AND ( ");
        SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "Code");
        queryBuilder.Append(" = ");
        queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waLocationCode, cultureDatabase));
        queryBuilder.Append(" ) ");
      }

      return queryBuilder.ToString();
    }

    internal static string GetWAForLocation(string locationCode, CultureInfo cultureDatabase)
    {
      // Finds work areas whose own code, input location or input-with-box location equals
      // locationCode; the output location is not compared, so a code used only as an output
      // location finds nothing.
      var queryBuilder = new StringBuilder();

      queryBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "Code");
      queryBuilder.Append(" FROM ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWA"));
      queryBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "Code");
      queryBuilder.Append(" = ");
      queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
      queryBuilder.Append(" OR ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputLocationCode");
      queryBuilder.Append(" = ");
      queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
      queryBuilder.Append(" OR ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputWithBoxLocationCode");
      queryBuilder.Append(" = ");
      queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
      return queryBuilder.ToString();
    }

    internal static string GetAllLocationsForWA(List<string> locationCodes)
    {
      // Overload that matches a list of codes against InputLocationCode only and has no active
      // check; it builds the IN list by hand, doubling single quotes and turning null codes into
      // empty strings, e.g. A and B'C give IN ( 'A', 'B''C' ).
      var queryBuilder = new StringBuilder();

      queryBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "Code");
      queryBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputLocationCode");
      queryBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputWithBoxLocationCode");
      queryBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "OutputLocationCode");
      queryBuilder.Append(" FROM ");
      queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWA"));
      queryBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWA", "InputLocationCode");
      // An empty list still produces IN ( '' ), which matches only an empty input location; a null
      // list makes Select throw ArgumentNullException.
      queryBuilder.Append(" IN ( '");
      queryBuilder.Append(string.Join("', '", locationCodes.Select(code => (code ?? string.Empty).Replace("'", "''")).ToArray()));
      queryBuilder.Append("' ) ");
      return queryBuilder.ToString();
    }

        internal static string GetQueryGetWarehousesForLocation(string locationCode, CultureInfo dbCultureInfo)
        {
            // Returns warehouse codes where locationCode equals StorLocLogCar, StorLocLostAndFound
            // or StorLocRetItem; a warehouse appears once even when several of these columns
            // match.
            var queryBuilder = new StringBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSWH", "Code", "Code");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "StorLocLogCar");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            queryBuilder.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "StorLocLostAndFound");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            queryBuilder.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "StorLocRetItem");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));

            return queryBuilder.ToString();
        }

        internal static string GetAllTordeniaGroupAuthorizationsOfUser(string userName, int? userSign, CultureInfo dbCultureInfo)
        {
            // Returns pairs of authorization code (@TORDENIA_UAUT.Code) and group value
            // (@TORDENIA_UGAU.U_Value) for users whose OUSR.U_TORDENIA_USGR equals the group code
            // of the authorization row.
            var queryBuilder = new StringBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_UAUT", "Code");
            queryBuilder.Append("\r\n , ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_UGAU", "U_Value");

            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_UAUT"));

            queryBuilder.Append("\r\n LEFT OUTER ");
            queryBuilder.Append(" JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_UGAU"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_UGAU", "U_UserAuthCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_UAUT", "Code");

            // The inner join links users to group rows; the optional filters below are appended to
            // this ON clause, and because the join is inner they limit rows just as a WHERE would.
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OUSR"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OUSR", "U_TORDENIA_USGR");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_UGAU", "U_UserGroupCode");

            // With a user name, rows for that user and for SboHelper.SboUsername are both
            // returned, so the result can hold values from two users for the same code.
            if (!string.IsNullOrEmpty(userName))
            {
                queryBuilder.Append("AND (");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OUSR", "USER_CODE");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userName, dbCultureInfo));
                queryBuilder.Append(" OR ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OUSR", "USER_CODE");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.SboUsername, dbCultureInfo));
                queryBuilder.Append(" ) ");
            }

            // userSign narrows the rows to one OUSR.INTERNAL_K; when userName is also given, both
            // conditions must hold. With neither given, rows for all users come back.
            if (userSign != null)
            {
                queryBuilder.Append("AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OUSR", "INTERNAL_K");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbCultureInfo));
            }
            return queryBuilder.ToString();
        }
    }
}
