/*
 * Builds SQL query text for shipping-type, loaded-unit, document and serial-number lookups;
 * nothing here runs a query, each method only returns the string. Methods that take a DbTool get a
 * DbQueryBuilder from it and use its dialect members, such as IFNULL and WITH_NOLOCK. The purchase
 * order and RDOC queries use a plain StringBuilder and format their values with the CultureInfo
 * passed in. No state is shared between calls. The single-value overloads wrap their value in a
 * one-element collection and pass fixed defaults to the collection overload.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

#nullable disable
namespace Fensanix.Sbo.Logex.Data
{
  public static partial class SboCommands
  {
    /// <summary>
    /// Returns one row per distinct combination of shipping flags, transport code, transport name
    /// and IsPOD over all pick list lines of the wave. A wave whose lines reach several shipping
    /// types therefore yields several rows. OSHP is joined twice: OSHP1 through the order line and
    /// header (RDR1/ORDR), and OSHP2 through the invoice line and header (INV1/OINV).
    /// </summary>
    public static string GetQueryGetShippingTypeForWave(int waveKey, DbTool dbTool)
    {
      DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
      qb.Append("SELECT DISTINCT ");
      // COALESCE takes OSHP1 first, then OSHP2, then the literal 'N'. If the order side matched a
      // shipping type with AUSH = 'Y', that 'Y' wins even when the invoice side holds 'N'. If
      // neither side joined, the column is 'N' rather than NULL.
      qb.AppendFormat(" COALESCE( {0}, {1}, '{2}' ) AS {3} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUSH"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUSH"), "N", SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUSH"));
      qb.AppendFormat(", COALESCE( {0}, {1}, '{2}' ) AS {3} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUIN"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUIN"), "N", SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUIN"));
      qb.Flags(QBF.NewLine);
      // Unlike the two flag columns, the transport code and name have no literal fallback, so they
      // are NULL when neither OSHP1 nor OSHP2 matched.
      qb.AppendFormat(", {0}( {1}, {2}) AS {3} ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspCode"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspCode"), SqlCommandHelper.EscapeColumnName("TrnspCode"));
      qb.AppendFormat(", {0}( {1}, {2}) AS {3} ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspName"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspName"), SqlCommandHelper.EscapeColumnName("TrnspName"));
      qb.Append(", ");
      // IsPOD comes from the LEFT JOINed TORDENIA_RTHE, so it is NULL when the wave header's
      // RouteKey matches no route row.
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_RTHE", "IsPOD");
      qb.Flags(QBF.ApostrophesToQuotes);
      qb.Append(" FROM ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
      qb.Append(" INNER JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLHE", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "DocEntry");
      // This inner join keeps only pick list lines whose BaseType is the literal 'TORDENIA_PLPH'.
      // Lines with any other base type are dropped from the result entirely, not merely given NULL
      // columns.
      qb.Append(" INNER JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseEntry");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "LineNum");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseLine");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseType");
      qb.Append(" = ", qb.AsString("TORDENIA_PLPH"));
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_RTHE", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLHE", "RouteKey");
      // RDR1 matches only when the PLPL position's BaseEntry, BaseLine and BaseType equal the
      // order line's DocEntry, LineNum and ObjType. For any other base document, RDR1, ORDR and
      // OSHP1 are all NULL, and the values fall through to the invoice side.
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("RDR1"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "RDR1", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "BaseEntry");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "RDR1", "LineNum");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "BaseLine");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "RDR1", "ObjType");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "BaseType");
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("ORDR"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "RDR1", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "ORDR", "DocEntry");
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("OSHP"));
      qb.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP1"));
      SqlCommandHelper.AddTableColumnName(qb, "OSHP1", "TrnspCode");
      qb.Append(" = ");
      // A line TrnsCode of -1 means the header's TrnspCode is used. For example, RDR1.TrnsCode -1
      // with ORDR.TrnspCode 4 joins OSHP1 on 4, while RDR1.TrnsCode 2 joins on 2 regardless of the
      // header.
      qb.AppendFormat("CASE WHEN {0} = {1} THEN {2} ELSE {0} END", SqlCommandHelper.EscapeTableColumnName("RDR1", "TrnsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(-1, dbTool.CultureInfo), SqlCommandHelper.EscapeTableColumnName("ORDR", "TrnspCode"));
      qb.Append(" LEFT JOIN ");
      // The invoice side repeats the order-side pattern: INV1 is matched by the same three PLPL
      // base columns, and OINV is matched by DocEntry.
      qb.Append(SqlCommandHelper.EscapeTableName("INV1"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "INV1", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "BaseEntry");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "INV1", "LineNum");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "BaseLine");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "INV1", "ObjType");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "BaseType");
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("OINV"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "INV1", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "OINV", "DocEntry");
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("OSHP"));
      qb.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP2"));
      SqlCommandHelper.AddTableColumnName(qb, "OSHP2", "TrnspCode");
      qb.Append(" = ");
      // The same -1 rule as on the order side picks between the invoice line's and the invoice
      // header's transport code for OSHP2.
      qb.AppendFormat("CASE WHEN {0} = {1} THEN {2} ELSE {0} END", SqlCommandHelper.EscapeTableColumnName("INV1", "TrnsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(-1, dbTool.CultureInfo), SqlCommandHelper.EscapeTableColumnName("OINV", "TrnspCode"));
      qb.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLHE", "WaveKey");
      // The builder's value overload appends waveKey, so the filter is on the wave header's
      // WaveKey. Every row in the result belongs to that one wave.
      qb.Append(" = ", waveKey);
      return qb.ToString();
    }

    /// <summary>
    /// Returns the InternalKey of each TORDENIA_DLPL row whose move line targets the given LUID,
    /// either as DestLogUnitIdentKey or as MasterLUID, and whose pick list line is still open. Both
    /// the 'O' literal and the luid are formatted with cultureDatabase; dbTool only supplies the
    /// builder.
    /// </summary>
    internal static string GetQueryGetLoadedLuid(
      int luid,
      CultureInfo cultureDatabase,
      DbTool dbTool)
    {
      DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
      qb.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_DLPL", "InternalKey", "InternalKey");
      qb.Append(" FROM ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
      qb.Append(" INNER JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_DLPL", "PickListLineDocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "DocEntry");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_DLPL", "PickListLineLineNum");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "LineNum");
      qb.Append(" INNER JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
      // The builder's no-lock hint is applied to TORDENIA_MVLI only; the other two tables are read
      // without it.
      qb.Append(qb.WITH_NOLOCK);
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_DLPL", "MoveLineDocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_MVLI", "DocEntry");
      qb.Append(" AND ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_DLPL", "MoveLineLineNum");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_MVLI", "LineNum");
      qb.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "LineStatus");
      qb.Append(" = ");
      qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
      // The parentheses are needed because AND binds tighter than OR. Without them, a row matching
      // MasterLUID would pass even when its pick list line is not 'O'.
      qb.Append(" AND (");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_MVLI", "DestLogUnitIdentKey");
      qb.Append(" = ");
      qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));
      qb.Append(" OR ");
      SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_MVLI", "MasterLUID");
      qb.Append(" = ");
      qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));
      qb.Append(" )");
      return qb.ToString();
    }

    /// <summary>
    /// Returns OPOR.DocNum for one DocEntry. There is zero or one row, and none when the entry does
    /// not exist.
    /// </summary>
    internal static string GetQueryGetPurchaseOrder(
      int docEntry,
      CultureInfo dbCultureInfo)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "OPOR", "DocNum", "DocNum");
      stringBuilder.Append(" FROM ");
      stringBuilder.Append(SqlCommandHelper.EscapeTableName("OPOR"));
      stringBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(stringBuilder, "OPOR", "DocEntry");
      stringBuilder.Append(" = ");
      stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the distinct shipping flags and transport data over all lines of one delivery. OSHP1
    /// joins on each line's TrnsCode and OSHP2 on the header's TrnspCode, so a line-level shipping
    /// type wins over the header's. Deliveries whose lines carry different codes yield several
    /// rows.
    /// </summary>
    public static string GetQueryGetShippingTypeForSalesDelivery(
      int docEntry,
      DbTool dbTool)
    {
      DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
      qb.Append("SELECT DISTINCT ");
      // The nested IFNULL gives the same result as COALESCE(OSHP1, OSHP2, 'N'). The flag is 'N'
      // only when neither the line nor the header matched a shipping type.
      qb.AppendFormat(" {0}( {1}, {0}({2}, 'N' )) AS {3} ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUSH"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUSH"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUSH"));
      qb.AppendFormat(", {0}( {1}, {0}({2}, 'N' )) AS {3} ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUIN"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUIN"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUIN"));
      qb.AppendFormat(", {0}( {1}, {2}) AS {3} ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspCode"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspCode"), SqlCommandHelper.EscapeColumnName("TrnspCode"));
      qb.AppendFormat(", {0}( {1}, {2}) AS {3} ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspName"), SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspName"), SqlCommandHelper.EscapeColumnName("TrnspName"));
      qb.Append(" FROM ");
      qb.Append(SqlCommandHelper.EscapeTableName("ODLN"));
      qb.Append(" INNER JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
      qb.Append(" ON ");
      SqlCommandHelper.AddTableColumnName(qb, "DLN1", "DocEntry");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "ODLN", "DocEntry");
      // There is no -1 substitution here. A line code that matches no OSHP row leaves the OSHP1
      // columns NULL, and the header's values are used instead.
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("OSHP"));
      qb.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP1"));
      SqlCommandHelper.AddTableColumnName(qb, "OSHP1", "TrnspCode");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "DLN1", "TrnsCode");
      qb.Append(" LEFT JOIN ");
      qb.Append(SqlCommandHelper.EscapeTableName("OSHP"));
      qb.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP2"));
      SqlCommandHelper.AddTableColumnName(qb, "OSHP2", "TrnspCode");
      qb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(qb, "ODLN", "TrnspCode");
      qb.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(qb, "ODLN", "DocEntry");
      qb.Append(" = ", docEntry);
      return qb.ToString();
    }

    /// <summary>
    /// Returns RDOC.Template for the row whose DocCode equals code. The code value is formatted
    /// with dbCultureInfo.
    /// </summary>
    internal static string GetQueryGetSAPDocument(
      string code,
      CultureInfo dbCultureInfo)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "RDOC", "Template", "Template");
      stringBuilder.Append(" FROM ");
      stringBuilder.Append(SqlCommandHelper.EscapeTableName("RDOC"));
      stringBuilder.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(stringBuilder, "RDOC", "DocCode");
      stringBuilder.Append(" = ");
      stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(code, dbCultureInfo));
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Passing true for forceSpecificItri means that a null itriKey filters for rows with ItriKey
    /// IS NULL, instead of leaving the ItriKey filter off.
    /// </summary>
    public static string GetQueryGetSerialNumberKey(
      string itemCode,
      string serialNumber,
      int? itriKey,
      bool? inStock,
      int? luid,
      DbTool dbTool)
    {
      SerialNumberInfo serialNumberInfo = new SerialNumberInfo();
      serialNumberInfo.SerialNumber = serialNumber;
      return SboCommands.GetQueryGetSerialNumberKey(itemCode, new Collection<SerialNumberInfo>()
      {
        serialNumberInfo
      }, itriKey, true, inStock, luid, dbTool);
    }

    /// <summary>
    /// Selects serial number rows of one item, with OSRN.SysNumber where a matching OSRN row
    /// exists. The LEFT JOIN on ItemCode plus DistNumber = SerialNumber leaves SysNumber NULL
    /// otherwise. The ItemCode filter is always applied; every other filter is optional.
    /// </summary>
    public static string GetQueryGetSerialNumberKey(
      string itemCode,
      Collection<SerialNumberInfo> serialNumbers,
      int? itriKey,
      bool forceSpecificItri,
      bool? inStock,
      int? luid,
      DbTool dbTool)
    {
      DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
      qb.Select.EscTableColumnName("TORDENIA_SENU", "InternalKey").Comma.CRLF.EscTableColumnName("TORDENIA_SENU", "SerialNumber").Comma.CRLF.EscTableColumnName("OSRN", "SysNumber").CRLF.From.EscTableName("TORDENIA_SENU").CRLF.LeftJoin.EscTableName("OSRN").On.EscTableColumnName("OSRN", "ItemCode").Eq.EscTableColumnName("TORDENIA_SENU", "ItemCode").CRLF.And.EscTableColumnName("OSRN", "DistNumber").Eq.EscTableColumnName("TORDENIA_SENU", "SerialNumber").CRLF.Where.EscTableColumnName("TORDENIA_SENU", "ItemCode").Eq.AppendConstantValues(itemCode);
      // A null or empty collection adds no serial filter, so all serial numbers of the item that
      // pass the remaining filters are returned.
      if (serialNumbers != null && serialNumbers.Count > 0)
      {
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "SerialNumber").Append(" IN (");
        // The separator stays empty until the first written value, so entries skipped for being
        // null or empty never leave a stray comma. For example, "A", null, "B" becomes IN (A, B),
        // with each value appended as a constant.
        string separator = "";
        foreach (SerialNumberInfo serialNumber in serialNumbers)
        {
          if (serialNumber != null && !string.IsNullOrEmpty(serialNumber.SerialNumber))
          {
            qb.Append(separator).AppendConstantValues(serialNumber.SerialNumber);
            separator = ", ";
          }
        }
        qb.Append(" )");
      }
      // There are three cases: a value gives ItriKey = value, no value with forceSpecificItri
      // gives ItriKey IS NULL, and no value without it adds no ItriKey filter.
      if (itriKey.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "ItriKey").Eq.AppendConstantValues(itriKey.Value);
      else if (forceSpecificItri)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "ItriKey").Append(" IS NULL");
      // The flag is stored as 'Y'/'N', so true maps to 'Y' and false to 'N'. A null inStock leaves
      // stock status unfiltered.
      if (inStock.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "InStock").Eq.AppendConstantValues(inStock.Value ? "Y" : "N");
      if (luid.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "LUID").Eq.AppendConstantValues(luid.Value);
      return qb.ToString();
    }

    /// <summary>
    /// Builds the lookup of serial number links (TORDENIA_SELD) with their serial number, its
    /// batch data and the number of the linked document. Null filters are left out. The
    /// ignoreType/ignoreEntry/ignoreLineNums filter leaves out links to those lines of that
    /// document, and ignoreDocEntry/ignoreDocType leaves out links to that whole document.
    /// onlyOpenLinks leaves out closed links (LinkStatus 'C'); linkStatuses keeps only links in
    /// one of the given statuses.
    /// </summary>
    public static string GetQueryGetLinkedDocumentSerialNumberKey(
      int? serialKey,
      Collection<string> serialNumbers,
      int? itriKey,
      string baseType,
      int? baseEntry,
      int? baseLine,
      bool? inStock,
      string tordeniaWarehouseCode,
      string itemCode,
      string ignoreType,
      int? ignoreEntry,
      Collection<int> ignoreLineNums,
      Collection<string> linkStatuses,
      bool onlyOpenLinks,
      int? ignoreDocEntry,
      string ignoreDocType,
      DbTool dbTool)
    {
      DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
      // TORDENIA_SENU is inner joined, so links whose SerialKey has no serial row are not
      // returned. TORDENIA_ITRI and OSRN are LEFT JOINed, so their columns are NULL when there is
      // no batch or system number. ODLN matches only links whose BaseType is the sales delivery
      // object type. The WHERE 1 = 1 lets every optional filter below begin with AND, whichever
      // ones are present.
      qb.Select.EscTableColumnName("TORDENIA_SELD", "InternalKey").Comma.EscTableColumnName("TORDENIA_SELD", "SerialKey")
        .Comma.EscTableColumnName("TORDENIA_SELD", "BaseType").Comma.EscTableColumnName("TORDENIA_SELD", "BaseEntry")
        .Comma.EscTableColumnName("TORDENIA_SELD", "BaseLine").Comma.EscTableColumnName("TORDENIA_SELD", "LinkStatus")
        .Comma.CRLF.EscTableColumnName("TORDENIA_SENU", "SerialNumber").Comma.EscTableColumnName("TORDENIA_SENU", "ItemCode")
        .Comma.EscTableColumnName("TORDENIA_SENU", "ItriKey").Comma.EscTableColumnName("TORDENIA_SENU", "LUID")
        .Comma.EscTableColumnName("TORDENIA_SENU", "Information1").Comma.EscTableColumnName("TORDENIA_SENU", "Information2")
        .Comma.CRLF.EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Comma.EscTableColumnName("TORDENIA_ITRI", "InternalBatchNumber")
        .Comma.EscTableColumnName("TORDENIA_ITRI", "BestBeforeDate").Comma.EscTableColumnName("OSRN", "SysNumber")
        // Deliveries (object type 15) are numbered by DocNum; the warehouse documents by DocEntry.
        .Comma.CRLF.Append(qb.IFNULL, "(").EscTableColumnName("ODLN", "DocNum").Comma.EscTableColumnName("TORDENIA_SELD", "BaseEntry").Append(")").As.EscColumnName("DocNum")
        .CRLF.From.EscTableName("TORDENIA_SELD")
        .CRLF.InnerJoin.EscTableName("TORDENIA_SENU").On.EscTableColumnName("TORDENIA_SENU", "InternalKey").Eq.EscTableColumnName("TORDENIA_SELD", "SerialKey")
        .CRLF.LeftJoin.EscTableName("TORDENIA_ITRI").On.EscTableColumnName("TORDENIA_ITRI", "InternalKey").Eq.EscTableColumnName("TORDENIA_SENU", "ItriKey")
        .CRLF.LeftJoin.EscTableName("OSRN").On.EscTableColumnName("OSRN", "ItemCode").Eq.EscTableColumnName("TORDENIA_SENU", "ItemCode")
        .And.EscTableColumnName("OSRN", "DistNumber").Eq.EscTableColumnName("TORDENIA_SENU", "SerialNumber")
        .CRLF.LeftJoin.EscTableName("ODLN").On.EscTableColumnName("ODLN", "DocEntry").Eq.EscTableColumnName("TORDENIA_SELD", "BaseEntry")
        .And.EscTableColumnName("TORDENIA_SELD", "BaseType").Eq.AppendConstantValues(SboObjectTypes.SalesDelivery)
        .CRLF.Where.Append("1 = 1");
      if (serialKey.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SELD", "SerialKey").Eq.AppendConstantValues(serialKey.Value);
      // Here the collection is handed to the builder whole; entries are not checked one by one as
      // in GetQueryGetSerialNumberKey.
      if (serialNumbers != null && serialNumbers.Count > 0)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "SerialNumber").In.Append(" ( ").AppendConstantValues(serialNumbers).Append(" ) ");
      if (itriKey.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "ItriKey").Eq.AppendConstantValues(itriKey.Value);
      if (!string.IsNullOrEmpty(baseType))
        qb.CRLF.And.EscTableColumnName("TORDENIA_SELD", "BaseType").Eq.AppendConstantValues(baseType);
      if (baseEntry.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SELD", "BaseEntry").Eq.AppendConstantValues(baseEntry.Value);
      if (baseLine.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SELD", "BaseLine").Eq.AppendConstantValues(baseLine.Value);
      if (inStock.HasValue)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "InStock").Eq.AppendConstantValues(inStock.Value ? "Y" : "N");
      if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "TordeniaWhsCode").Eq.AppendConstantValues(tordeniaWarehouseCode);
      if (!string.IsNullOrEmpty(itemCode))
        qb.CRLF.And.EscTableColumnName("TORDENIA_SENU", "ItemCode").Eq.AppendConstantValues(itemCode);
      if (!string.IsNullOrEmpty(ignoreType))
      {
        qb.CRLF.And.Not.Append("(").EscTableColumnName("TORDENIA_SELD", "BaseType").Eq.AppendConstantValues(ignoreType);
        if (ignoreEntry.HasValue)
          qb.And.EscTableColumnName("TORDENIA_SELD", "BaseEntry").Eq.AppendConstantValues(ignoreEntry.Value);
        if (ignoreLineNums != null && ignoreLineNums.Count > 0)
          qb.And.EscTableColumnName("TORDENIA_SELD", "BaseLine").In.Append(" ( ").AppendConstantValues(ignoreLineNums).Append(" ) ");
        qb.Append(")");
      }
      // linkStatuses and onlyOpenLinks are joined with AND. Passing 'C' in linkStatuses together
      // with onlyOpenLinks therefore excludes 'C' again.
      if (linkStatuses != null && linkStatuses.Count > 0)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SELD", "LinkStatus").In.Append(" ( ").AppendConstantValues(linkStatuses).Append(" ) ");
      if (onlyOpenLinks)
        qb.CRLF.And.EscTableColumnName("TORDENIA_SELD", "LinkStatus").NotEq.AppendConstantValues("C");
      // This filter applies only when both values are given; either one alone adds nothing.
      if (ignoreDocEntry.HasValue && !string.IsNullOrEmpty(ignoreDocType))
        qb.CRLF.And.Not.Append("(").EscTableColumnName("TORDENIA_SELD", "BaseType").Eq.AppendConstantValues(ignoreDocType)
          .And.EscTableColumnName("TORDENIA_SELD", "BaseEntry").Eq.AppendConstantValues(ignoreDocEntry.Value).Append(")");
      return qb.ToString();
    }

    /// <summary>
    /// Passes a null linkStatuses, false for onlyOpenLinks and a null whole-document ignore, so
    /// those three filters are off. The serial number is wrapped in a one-element collection, so
    /// the IN filter on SerialNumber is always added with that single value.
    /// </summary>
    public static string GetQueryGetLinkedDocumentSerialNumberKey(
      int? serialKey,
      string serialNumber,
      int? itriKey,
      string baseType,
      int? baseEntry,
      int? baseLine,
      bool? inStock,
      string tordeniaWarehouseCode,
      string itemCode,
      string ignoreType,
      int? ignoreEntry,
      Collection<int> ignoreLineNums,
      DbTool dbTool)
    {
      return SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, new Collection<string>()
      {
        serialNumber
      }, itriKey, baseType, baseEntry, baseLine, inStock, tordeniaWarehouseCode, itemCode, ignoreType, ignoreEntry, ignoreLineNums, null, false, null, null, dbTool);
    }
  }
}
