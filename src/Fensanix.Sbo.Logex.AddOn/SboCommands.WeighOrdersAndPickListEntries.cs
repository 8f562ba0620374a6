/*
 * Builds SQL query text for weigh orders and their lines, pick list proposals, pick lists and
 * production steps. Each method returns a string for the caller to run. Some methods use the
 * fluent builder from DbTool.GetQueryBuilder, and others fill a plain StringBuilder through the
 * static SqlCommandHelper methods. Filter values are written into the text as literals through
 * FormatAndEscapeColumnValue with a culture, not as parameters. The methods keep no shared state
 * and can be called in any order. Those that take an ArchivingInfo decide from its Use flags
 * whether to read the active tables, the archive tables, or both.
 */
namespace Fensanix.Sbo.Logex.AddOn
{
  using System;
  using Foundation.Data.SqlClient;
  using System.Collections.Generic;
  using System.Globalization;
  using Foundation.Data.DbClient;
  using Shared.Enums;
  using System.Text;
  using System.Collections;
  using Foundation.Data.Sbo.Utilities;
  using Foundation.Data.Sbo.DataObjects;
  using Shared;

  /// <summary>
  /// This class encapsulates all the queries used in this Add on.
  /// </summary>
  public static partial class SboCommands
  {

    /// <summary>
    /// Gets all weigh order entries - all weigh orders or a single weigh order if the docEntry is specified
    /// </summary>
    /// <param name="docEntry">Document entry for a specific weigh order (Serial Number Management - Single Entry)</param>
    /// <param name="documentStatus">The document status.</param>
    /// <param name="dueDate">The due date.</param>
    /// <param name="priority">The priority.</param>
    /// <param name="weighRoom">The weigh room.</param>
    /// <param name="dbTool">The database tool.</param>
    /// <returns>
    /// Query string
    /// </returns>
    public static string GetQueryGetAllWeighOrderEntries(int? docEntry, string documentStatus, DateTime? dueDate, int? priority, string weighRoom, DbTool dbTool)
    {
      // The builder's members return a builder, so each fluent step is assigned back to
      // queryStringBuilder and the next clause is chained onto that result.
      var queryStringBuilder = dbTool.GetQueryBuilder(false);
      // The joins are LEFT JOINs, so a weigh order header with no matching OWOR row, or whose item
      // has no row in TORDENIA_OITM_MANAGED_BY_TORDENIA, is still returned, with nulls in those
      // columns. The item table gets the builder's no-lock hint.
      queryStringBuilder = queryStringBuilder.Select.EscTableColumnName("TORDENIA_WOHE", "DocEntry").Comma
        .EscTableColumnName("OWOR", "DocEntry").Comma
        .EscTableColumnName("OWOR", "DocNum").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_WOST").CRLF
        .From.CRLF
        .EscTableName("TORDENIA_WOHE").CRLF
        .LeftJoin.EscTableName("OWOR").On.EscTableColumnName("OWOR", "DocEntry").Eq.EscTableColumnName("TORDENIA_WOHE", "BaseEntry").LeftJoin
        .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq.EscTableColumnName("OWOR", "ItemCode");
      // A WHERE clause is written only if at least one filter is given. Empty strings count as
      // absent, the same as null, so documentStatus "" with every other argument null writes no
      // WHERE and returns every weigh order.
      if (docEntry != null || (documentStatus != null && documentStatus.Length > 0) || dueDate != null || priority != null || (weighRoom != null && weighRoom.Length > 0))
      {
        queryStringBuilder = queryStringBuilder.CRLF.Where;
        // Records whether a condition is already written, so each later condition is preceded by
        // AND and the first one is not. For example, with only dueDate and priority set the text
        // reads WHERE DueDate = … AND Priority = ….
        var whereAdded = false;
        if (docEntry != null)
        {
          // Each filter is an equality test on a TORDENIA_WOHE column. The value is formatted and
          // escaped with the DbTool's culture.
          queryStringBuilder = queryStringBuilder.EscTableColumnName("TORDENIA_WOHE", "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));
          whereAdded = true;
        }

        // The string filters are checked with the same null-or-empty test as the guard above, so a
        // filter is never written unless that guard let the WHERE keyword through.
        if (documentStatus != null && documentStatus.Length > 0)
        {
          if (whereAdded)
          {
            queryStringBuilder = queryStringBuilder.And;
          }

          queryStringBuilder = queryStringBuilder.EscTableColumnName("TORDENIA_WOHE", "DocStatus").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(documentStatus, dbTool.CultureInfo));
          whereAdded = true;
        }

        if (dueDate != null)
        {
          if (whereAdded)
          {
            queryStringBuilder = queryStringBuilder.And;
          }

          // The DateTime is turned into SQL text by FormatAndEscapeColumnValue with the DbTool's
          // culture. The comparison is plain equality on DueDate.
          queryStringBuilder = queryStringBuilder.EscTableColumnName("TORDENIA_WOHE", "DueDate").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(dueDate, dbTool.CultureInfo));
          whereAdded = true;
        }

        if (priority != null)
        {
          if (whereAdded)
          {
            queryStringBuilder = queryStringBuilder.And;
          }

          queryStringBuilder = queryStringBuilder.EscTableColumnName("TORDENIA_WOHE", "Priority").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(priority, dbTool.CultureInfo));
          whereAdded = true;
        }

        if (weighRoom != null && weighRoom.Length > 0)
        {
          if (whereAdded)
          {
            queryStringBuilder = queryStringBuilder.And;
          }

          queryStringBuilder = queryStringBuilder.EscTableColumnName("TORDENIA_WOHE", "WeighingRoomCode").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(weighRoom, dbTool.CultureInfo));
          whereAdded = true;
        }
      }

      // With no filters, this returns the SELECT with its joins and no WHERE.
      return queryStringBuilder.ToString();
    }

    /// <summary>
    /// Gets all weigh orders according to the given entries
    /// </summary>
    /// <param name="docEntries">List of weigh order entries</param>
    /// <param name="dbTool">The database tool</param>
    /// <returns>SQL query</returns>
    internal static string GetQueryGetAllWeighOrderEntries(IList<int> docEntries, DbTool dbTool)
    {
      // This overload filters by a list of entries instead of single values. It also returns
      // DueDate, Priority, WeighingRoomCode and DocStatus, and it does not return OWOR.DocEntry.
      var queryStringBuilder = dbTool.GetQueryBuilder(false);
      queryStringBuilder = queryStringBuilder.Select.EscTableColumnName("TORDENIA_WOHE", "DocEntry").Comma
        .EscTableColumnName("TORDENIA_WOHE", "DueDate").Comma
        .EscTableColumnName("TORDENIA_WOHE", "Priority").Comma
        .EscTableColumnName("TORDENIA_WOHE", "WeighingRoomCode").Comma
        .EscTableColumnName("OWOR", "DocNum").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_WOST").Comma
        .EscTableColumnName("TORDENIA_WOHE", "DocStatus").CRLF
        .From.CRLF
        .EscTableName("TORDENIA_WOHE").CRLF
        .LeftJoin.EscTableName("OWOR").On.EscTableColumnName("OWOR", "DocEntry").Eq.EscTableColumnName("TORDENIA_WOHE", "BaseEntry").LeftJoin
        .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq.EscTableColumnName("OWOR", "ItemCode").CRLF
        .Where.EscTableColumnName("TORDENIA_WOHE", "DocEntry").In.Append(" (");

      // The prefix is empty before the first entry and ", " before every later one. Entries 5, 9
      // and 12 give IN (5, 9, 12). An empty list writes IN () with nothing inside.
      var prefix = "";
      foreach (var docEntry in docEntries)
      {
        queryStringBuilder = queryStringBuilder.Append(prefix).Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));
        prefix = ", ";
      }

      // Closes the parenthesis opened after IN.
      queryStringBuilder.Append(") ");

      return queryStringBuilder.ToString();
    }

    /// <summary>
    ///     Query for a list of picklist proposals (TORDENIA_PLPH).
    /// </summary>
    /// <param name="pickListProposalEntries">List of picklist proposal entries.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <returns>
    ///     Constructed sql query.
    /// </returns>
    internal static string GetQueryGetAllPickListProposals(IList<int> pickListProposalEntries, CultureInfo cultureInfo)
    {
      // Capacity 254 is only the starting size, and the StringBuilder grows as needed. Values here
      // are formatted with the culture passed in, not one taken from a DbTool.
      var queryStringBuilder = new StringBuilder(254);
      queryStringBuilder.Append("SELECT ");
      // Each column is aliased to its own name, so the result columns are named DocEntry,
      // CardCode, CardName and ShipToAddress without a table prefix.
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLPH", "DocEntry", "DocEntry");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLPH", "CardCode", "CardCode");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLPH", "CardName", "CardName");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLPH", "ShipToAddress", "ShipToAddress");
      queryStringBuilder.Append(" FROM ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
      queryStringBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPH", "DocEntry");
      queryStringBuilder.Append(" IN (");
      var prefix = string.Empty;
      // Same separator scheme as the weigh order list. Entries 3 and 7 give IN (3, 7), and an
      // empty list gives IN ().
      foreach (var pickListProposalEntry in pickListProposalEntries)
      {
        queryStringBuilder.Append(prefix);
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalEntry, cultureInfo));
        prefix = ", ";
      }

      // Rows come back in ascending proposal DocEntry.
      queryStringBuilder.Append(") ORDER BY ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPH", "DocEntry");
      return queryStringBuilder.ToString();
    }

    /// <summary>
    /// Query for a list of picklists (TORDENIA_PLHE).
    /// </summary>
    /// <param name="pickListEntries">List of picklist entries.</param>
    /// <param name="dbTool">DB TOOL</param>
    /// <param name="archivingInfo">The archiving information.</param>
    /// <returns>
    /// Constructed sql query.
    /// </returns>
    internal static string GetQueryGetAllPickLists(IList<int> pickListEntries, DbTool dbTool, ArchivingInfo archivingInfo)
    {
      // The text is made of up to two SELECTs with the same four aliased columns, one per table
      // set chosen by the Use flags, followed by one shared ORDER BY.
      var queryStringBuilder = dbTool.GetQueryBuilder(false);

      // The active pick list headers are read from TORDENIA_PLHE. AsOwnType renders the entry list
      // placed inside the IN parentheses.
      if (archivingInfo.Use.Has(ArchiveUse.ActiveTables))
      {
        queryStringBuilder.Append(
          "SELECT ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_PLHE", "DocEntry", "DocEntry"), 
          " , ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_PLHE", "CardCode", "CardCode"), 
          " , ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_PLHE", "CardName", "CardName"),
          " , ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_PLHE", "ShipToAddress", "ShipToAddress"),
          "\r\n FROM ", queryStringBuilder.AsIdentifier("TORDENIA_PLHE"), 
          "\r\n WHERE ", queryStringBuilder.AsIdentifier("TORDENIA_PLHE", "DocEntry"), " IN ( ", queryStringBuilder.AsOwnType(pickListEntries), " )"
        );
      }

      // The archived headers come from TORDENIA_AR_PLHE. TablePrefix is written directly in front
      // of the escaped table name.
      if (archivingInfo.Use.Has(ArchiveUse.ArchivedTables))
      {
        // UNION is added only when both selects are present. Plain UNION drops rows that are
        // identical in all four columns, so a pick list with the same values in both table sets
        // appears once.
        if (archivingInfo.Use.Has(ArchiveUse.ActiveTables))
          queryStringBuilder.Append("\r\n UNION");

        queryStringBuilder.Append(
          "\r\n SELECT ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_AR_PLHE", "DocEntry", "DocEntry"),
          " , ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_AR_PLHE", "CardCode", "CardCode"),
          " , ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_AR_PLHE", "CardName", "CardName"),
          " , ", queryStringBuilder.AsIdentifierWithAlias("TORDENIA_AR_PLHE", "ShipToAddress", "ShipToAddress"),
          "\r\n FROM ", archivingInfo.TablePrefix, queryStringBuilder.AsIdentifier("TORDENIA_AR_PLHE"),
          "\r\n WHERE ", queryStringBuilder.AsIdentifier("TORDENIA_AR_PLHE", "DocEntry"), " IN ( ", queryStringBuilder.AsOwnType(pickListEntries), " )"
        );
      }

      // The unqualified DocEntry refers to the alias that both selects share, so it orders the
      // whole union. If neither flag is set, the text holds only this ORDER BY clause.
      queryStringBuilder.Append(
        "\r\n ORDER BY ", queryStringBuilder.AsIdentifier("DocEntry")
      );

      return queryStringBuilder.ToString();
    }

    /// <summary>
    ///     Queries picklist proposals for a given document.
    /// </summary>
    /// <param name="docRef">The doc ref.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <returns>
    ///     Constructed query containing parameters.
    /// </returns>
    internal static string GetQueryGetAllPickListProposalEntriesFromDocument(DocumentRef docRef, CultureInfo cultureInfo)
    {
      // DISTINCT is needed because a proposal can have several lines based on the same document,
      // and each proposal entry should appear only once.
      var queryStringBuilder = new StringBuilder(254);
      queryStringBuilder.Append("SELECT DISTINCT ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLPL", "DocEntry", "DocEntry");
      queryStringBuilder.Append(" FROM ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));

      // Document type 202 gets a second way to match: through the WTQ1 line that the proposal line
      // is based on, via WTQ1.U_TORDENIA_PRDE.
      if (docRef.DocType == "202")
      {
        // LEFT JOIN keeps proposal lines that have no matching WTQ1 line, so they can still match
        // through the direct BaseEntry/BaseType test. The join matches on entry, line number and
        // object type together.
        queryStringBuilder.Append(" LEFT JOIN ");
        queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
        queryStringBuilder.Append(" ON ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "DocEntry");
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseLine");
        queryStringBuilder.Append(" = ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "LineNum");
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "ObjType");

        // The outer parentheses wrap the whole OR. Without them, the AND on LineStatus appended
        // below would bind only to the U_TORDENIA_PRDE alternative.
        queryStringBuilder.Append(" WHERE (");
        // First alternative: the proposal line is based directly on the given document entry and
        // type.
        queryStringBuilder.Append("(");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureInfo));
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocType, cultureInfo));
        queryStringBuilder.Append(")");
        queryStringBuilder.Append(" OR (");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "U_TORDENIA_PRDE");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureInfo));
        queryStringBuilder.Append(")");
        queryStringBuilder.Append(")");
      }
      else
      {
        // For every type other than "202", only the direct match on BaseEntry and BaseType is
        // used. The check is an exact string comparison with "202".
        queryStringBuilder.Append(" WHERE ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureInfo));
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocType, cultureInfo));
      }

      // Added after either branch, so only open proposal lines count. For type 202 and entry 15
      // the filter reads ((BaseEntry = 15 AND BaseType = 202) OR (U_TORDENIA_PRDE = 15)) AND
      // LineStatus = O, with values shown before formatting.
      queryStringBuilder.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "LineStatus");
      queryStringBuilder.Append(" = ");
      queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

      // Rows are ordered by proposal DocEntry.
      queryStringBuilder.Append(" ORDER BY ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "DocEntry");
      return queryStringBuilder.ToString();
    }

    /// <summary>
    ///  Gets all picklist proposals from sales document.
    /// </summary>
    /// <param name="baseType">Type of the base.</param>
    /// <param name="baseEntry">The base entry.</param>
    /// <param name="baseLine">The base line.</param>
    /// <param name="cultureInfo">The culture information.</param>
    internal static string GetAllOpenPickListProposalEntriesFromSalesDocument(string baseType, int? baseEntry, int? baseLine, CultureInfo cultureInfo)
    {
      // The LineStatus test is always written first, so every optional filter below can start with
      // AND without keeping a flag.
      var queryStringBuilder = new StringBuilder(254);
      queryStringBuilder.Append("SELECT DISTINCT ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLPL", "DocEntry", "DocEntry");
      queryStringBuilder.Append(" FROM ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
      queryStringBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "LineStatus");
      queryStringBuilder.Append(" = ");
      queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

      // A null or empty baseType leaves the type unfiltered. With all three filters absent, every
      // open proposal entry is returned.
      if (!string.IsNullOrEmpty(baseType))
      {
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureInfo));
      }

      // The filters are independent. baseEntry 40 with baseLine null matches open lines based on
      // any line of entry 40, whatever the type, as long as baseType is empty.
      if (baseLine.HasValue)
      {
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseLine");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine.Value, cultureInfo));
      }

      if (baseEntry.HasValue)
      {
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry.Value, cultureInfo));
      }

      // DISTINCT together with this ORDER BY gives each proposal entry once, in ascending order.
      queryStringBuilder.Append(" ORDER BY ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "DocEntry");
      return queryStringBuilder.ToString();
    }

    /// <summary>
    ///     Queries picklists for a given doc.
    /// </summary>
    /// <param name="docRef">The doc ref.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <returns>
    ///     Constructed query containing parameters.
    /// </returns>
    internal static string GetQueryGetAllPickListEntriesFromDocument(DocumentRef docRef, CultureInfo cultureInfo)
    {
      // DISTINCT collapses the many pick list lines of one pick list to a single DocEntry.
      var queryStringBuilder = new StringBuilder(254);
      queryStringBuilder.Append("SELECT DISTINCT ");
      SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_PLLI", "DocEntry", "DocEntry");
      queryStringBuilder.Append(" FROM ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));

      // Pick list lines are tied to proposal lines by entry and line number. BaseType is compared
      // with the literal "TORDENIA_PLPH", so only pick list lines based on proposals are found. The
      // document filters below are then applied to the proposal line.
      queryStringBuilder.Append(" INNER JOIN ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
      queryStringBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLLI", "BaseEntry");
      queryStringBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "DocEntry");
      queryStringBuilder.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLLI", "BaseLine");
      queryStringBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "LineNum");
      queryStringBuilder.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLLI", "BaseType");
      queryStringBuilder.Append(" = ");
      // The literal is formatted with the same culture as the other values, as a column value and
      // not as an identifier.
      queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

      // Same two-way match as the proposal query: either directly on the proposal line's base
      // document, or, for type 202, through WTQ1.U_TORDENIA_PRDE.
      if (docRef.DocType == "202")
      {
        // This join chains from TORDENIA_PLPL, which the INNER JOIN above has already brought in, so
        // the order of the two joins matters.
        queryStringBuilder.Append(" LEFT JOIN ");
        queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
        queryStringBuilder.Append(" ON ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "DocEntry");
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseLine");
        queryStringBuilder.Append(" = ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "LineNum");
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "ObjType");

        // Same grouping as in the proposal query: the outer parentheses keep the LineStatus AND
        // below applied to both alternatives.
        queryStringBuilder.Append(" WHERE (");
        queryStringBuilder.Append("(");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureInfo));
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocType, cultureInfo));
        queryStringBuilder.Append(") OR (");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "WTQ1", "U_TORDENIA_PRDE");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureInfo));
        queryStringBuilder.Append(")");
        queryStringBuilder.Append(")");
      }
      else
      {
        // For every type other than "202", pick list lines are found only through their proposal
        // line's direct BaseEntry and BaseType.
        queryStringBuilder.Append(" WHERE ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseEntry");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureInfo));
        queryStringBuilder.Append(" AND ");
        SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLPL", "BaseType");
        queryStringBuilder.Append(" = ");
        queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocType, cultureInfo));
      }

      // Here the status test is on the pick list line (TORDENIA_PLLI), not on the proposal line as in
      // the proposal query.
      queryStringBuilder.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLLI", "LineStatus");
      queryStringBuilder.Append(" = ");
      queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

      // Rows come back in ascending pick list DocEntry.
      queryStringBuilder.Append(" ORDER BY ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PLLI", "DocEntry");
      return queryStringBuilder.ToString();
    }

    /// <summary>
    /// Query for a list of production steps.
    /// </summary>
    /// <param name="stepList">The parent key of the step list.</param>
    /// <param name="cultureInfo">The culture information.</param>
    /// <param name="dbTool">DB TOOL</param>
    /// <returns>
    /// Constructed sql query.
    /// </returns>
    internal static string GetQueryGetAllProductionSteps(string stepList, CultureInfo cultureInfo, DbTool dbTool)
    {
      // The DbTool builder is used here like a StringBuilder, through SqlCommandHelper. The
      // ParentKey value is formatted with the cultureInfo argument, not dbTool.CultureInfo.
      var queryStringBuilder = dbTool.GetQueryBuilder(false);
      queryStringBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PSLL", "InternalKey");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PSLL", "Sequence");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PSLL", "ChildItemCode");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PSLL", "IsDisassembly");
      queryStringBuilder.Append(", ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");
      queryStringBuilder.Append(" FROM ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PSLL"));
      // The INNER JOIN drops steps whose child item has no row in TORDENIA_OITM_MANAGED_BY_TORDENIA.
      queryStringBuilder.Append(" INNER JOIN ");
      queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
      // Appends the builder's no-lock table hint to the item table, as the fluent queries do with
      // WithNoLock.
      queryStringBuilder.Append(queryStringBuilder.WITH_NOLOCK);
      queryStringBuilder.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PSLL", "ChildItemCode");
      queryStringBuilder.Append(" = ");
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
      queryStringBuilder.Append(" WHERE ");
      // ParentKey is not qualified with a table name. It must stay unambiguous across TORDENIA_PSLL and
      // the item table, and a joined table with its own ParentKey column would break the query.
      queryStringBuilder.Append(SqlCommandHelper.EscapeColumnName("ParentKey"));
      queryStringBuilder.Append(" = ");
      // stepList is compared as a formatted string value against ParentKey.
      queryStringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(stepList, cultureInfo));
      queryStringBuilder.Append(" ORDER BY ");
      // Steps come back in ascending Sequence.
      SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_PSLL", "Sequence");

      return queryStringBuilder.ToString();
    }

    /// <summary>
    ///     Query for a single weigh order.
    /// </summary>
    /// <param name="weighOrder">The weigh order entry.</param>
    /// <param name="dbTool">DB TOOL</param>
    /// <param name="archivingInfo">The archiving information.</param>
    /// <returns>
    ///     Constructed sql query.
    /// </returns>
    public static string GetWeighOrder(int weighOrder, DbTool dbTool, ArchivingInfo archivingInfo)
    {
      // Same header, OWOR and item joins as the filtered list query, limited to one DocEntry and
      // also returning OWOR.Warehouse.
      var queryStringBuilder = dbTool.GetQueryBuilder(false);
      // OWOR.DocEntry is aliased to OWOR_DocEntry because TORDENIA_WOHE.DocEntry is selected as well,
      // and the two columns would otherwise share a name in the result.
      queryStringBuilder = queryStringBuilder.Select.EscTableColumnName("TORDENIA_WOHE", "DocEntry").Comma
        .EscTableColumnNameWithAlias("OWOR", "DocEntry", "OWOR_DocEntry").Comma
        .EscTableColumnName("OWOR", "Warehouse").Comma
        .EscTableColumnName("OWOR", "DocNum").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_WOST").CRLF
        .From.CRLF
        .EscTableName("TORDENIA_WOHE").CRLF
          .LeftJoin.EscTableName("OWOR").On.EscTableColumnName("OWOR", "DocEntry").Eq.EscTableColumnName("TORDENIA_WOHE", "BaseEntry").LeftJoin
        .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq.EscTableColumnName("OWOR", "ItemCode").Where.EscTableColumnName("TORDENIA_WOHE", "DocEntry")
          .Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(weighOrder, dbTool.CultureInfo));

      // When archived tables are in use, every occurrence of the escaped TORDENIA_PLHE and
      // TORDENIA_PLLI identifiers in the finished text is replaced by TablePrefix plus the escaped
      // archive table name. The replacement is a plain text substitution on the whole string.
      if (archivingInfo.Use.Has(ArchiveUse.ArchivedTables))
      {
        return queryStringBuilder.ToString()
          .Replace(queryStringBuilder.AsIdentifier("TORDENIA_PLHE"), archivingInfo.TablePrefix + queryStringBuilder.AsIdentifier("TORDENIA_AR_PLHE"))
          .Replace(queryStringBuilder.AsIdentifier("TORDENIA_PLLI"), archivingInfo.TablePrefix + queryStringBuilder.AsIdentifier("TORDENIA_AR_PLLI"));
      }

      return queryStringBuilder.ToString();
    }

    /// <summary>
    ///     Query for all weigh order lines.
    /// </summary>
    /// <param name="weighOrder">The weigh order entry.</param>
    /// <param name="dbTool">DB TOOL</param>
    /// <param name="archivingInfo">The archiving information.</param>
    /// <returns>
    ///     Constructed sql query.
    /// </returns>
    public static string GetAllWeighOrderLines(int weighOrder, DbTool dbTool, ArchivingInfo archivingInfo)
    {
      // Starts from the header and LEFT JOINs its lines, so a weigh order with three lines gives
      // three rows, and one with no lines gives a single row with null line columns.
      var queryStringBuilder = dbTool.GetQueryBuilder(false);
      // WOR1 is matched on the header's BaseEntry and the weigh order line's BaseLine. The item
      // name comes from WOR1.ItemCode, so a line with no matching WOR1 row has null item columns.
      queryStringBuilder = queryStringBuilder.Select.EscTableColumnName("TORDENIA_WOLI", "BaseLine").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Comma
        .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName").Comma
        .EscTableColumnName("TORDENIA_WOLI", "Quantity").Comma
        .EscTableColumnName("TORDENIA_WOLI", "QuantityWeighed").Comma
        .EscTableColumnName("TORDENIA_WOLI", "OpenQty").Comma
        .EscTableColumnName("TORDENIA_WOLI", "Uom").CRLF
        .From.CRLF
        .EscTableName("TORDENIA_WOHE").CRLF
        .LeftJoin.EscTableName("TORDENIA_WOLI").On.EscTableColumnName("TORDENIA_WOHE", "DocEntry").Eq.EscTableColumnName("TORDENIA_WOLI", "DocEntry").CRLF
        .LeftJoin.EscTableName("WOR1").On.EscTableColumnName("WOR1", "DocEntry").Eq.EscTableColumnName("TORDENIA_WOHE", "BaseEntry").And.EscTableColumnName("WOR1", "LineNum").Eq.EscTableColumnName("TORDENIA_WOLI", "BaseLine").CRLF
        .LeftJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq.EscTableColumnName("WOR1", "ItemCode")
        .Where.EscTableColumnName("TORDENIA_WOHE", "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(weighOrder, dbTool.CultureInfo));

      // Same text substitution as in GetWeighOrder: the escaped TORDENIA_PLHE and TORDENIA_PLLI
      // identifiers are swapped for their prefixed archive names, and everything else is left
      // unchanged.
      if (archivingInfo.Use.Has(ArchiveUse.ArchivedTables))
      {
        return queryStringBuilder.ToString()
          .Replace(queryStringBuilder.AsIdentifier("TORDENIA_PLHE"), archivingInfo.TablePrefix + queryStringBuilder.AsIdentifier("TORDENIA_AR_PLHE"))
          .Replace(queryStringBuilder.AsIdentifier("TORDENIA_PLLI"), archivingInfo.TablePrefix + queryStringBuilder.AsIdentifier("TORDENIA_AR_PLLI"));
      }

      return queryStringBuilder.ToString();
    }
  }
}
