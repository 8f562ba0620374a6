/*
 * Builds SQL text for the inventory-locking tables and a few related lookups, and never runs a
 * query itself: each method returns a string or appends to a builder passed in by its caller.
 * Identifiers go through the SqlCommandHelper escape helpers, and values go through
 * FormatAndEscapeColumnValue with the database culture, so literals are built into the text rather
 * than bound as parameters. The collection overload of
 * GetWhereClauseGetInventoryLockingByProductAndBase is the core filter. The by-product overloads,
 * the quantity-locked query and the top-detail query all reach it, and a single item code is
 * wrapped in a one-element collection first. The quantity update relies on the private BO clause
 * helper, which has to be appended after the SET assignments and before the WHERE.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data
{
  public static partial class SboCommands
  {
    #region TORDENIA_OSEL
    /// <summary>
    /// Joins TORDENIA_OSEL to TORDENIA_OSWH on the Tordenia warehouse code, then joins OSWH to OWHS
    /// on SboWhsCode, and filters by OSEL.Code. Both joins are inner joins, so a code whose
    /// warehouse has no OSWH row or no OWHS row returns no row at all.
    /// </summary>
    public static String GetQueryGetTordeniaWarehouseCode(String code, CultureInfo cultureDatabase)
    {
      var sb = new StringBuilder(254);
      sb.Append("SELECT ");
      sb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode"));
      sb.Append(", ");
      sb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSWH", "Name", "Name"));
      sb.Append(", ");
      sb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSWH", "StorLocLogCar", "StorLocLogCar"));
      sb.Append(", ");
      sb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSWH", "StorLocRetItem", "StorLocRetItem"));
      sb.Append(", ");
      sb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSWH", "StorLocLostAndFound", "StorLocLostAndFound"));
      sb.Append(", ");
      // The last three columns are appended as plain qualified names and do not go through the
      // GetSelectPartsColumnAndIsColumnNull helper used for the first five.
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "SboWhsCode");
      sb.Append(", ");
      SqlCommandHelper.AddTableColumnName(sb, "OWHS", "U_TORDENIA_IMBP");
      sb.Append(", ");
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "UseLocationSuggestions");
      // break line
      sb.Append(" FROM ");
      sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
      sb.Append(" INNER JOIN ");
      sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
      sb.Append(@"ON ");
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
      sb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "Code");
      sb.Append(" INNER JOIN ");
      sb.Append(SqlCommandHelper.EscapeTableName("OWHS"));
      sb.Append(@"ON ");
      SqlCommandHelper.AddTableColumnName(sb, "OWHS", "WhsCode");
      sb.Append(" = ");
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "SboWhsCode");
      // break line
      sb.Append(" WHERE ");
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
      sb.Append(" = ");
      // The code is embedded as an escaped literal produced with the database culture, so the
      // returned text is complete and needs no parameters.
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(code, cultureDatabase));
      return sb.ToString();
    }
    #endregion
    #region TORDENIA_INLD
    /// <summary>
    /// Returns only the condition, without the WHERE keyword. BaseType is always compared, while
    /// entry and line are added only when they have a value. For example, baseType "17", entry 5
    /// and line null give BaseType=&lt;formatted "17"&gt; AND BaseEntry=&lt;formatted 5&gt;.
    /// </summary>
    public static String GetWhereClauseGetInventoryLockingByBase(String baseType, Int32? baseEntry, Int32? baseLine, CultureInfo cultureDatabase)
    {
      var sb = new StringBuilder(254);

      sb.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
      sb.Append(@"=");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
      if (baseEntry.HasValue)
      {
        sb.Append(@" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
        sb.Append(@"=");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));
      }
      if (baseLine.HasValue)
      {
        sb.Append(@" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BaseLine"));
        sb.Append(@"=");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, cultureDatabase));
      }
      return sb.ToString();
    }

    /// <summary>
    /// Sums Quantity over the TORDENIA_INLD rows that match the product at the given locking level
    /// and warehouse but belong to some other base. Null base values are passed to the shared
    /// filter so that it adds no base condition, and the exclusion is appended afterwards. When no
    /// row matches, SQL SUM yields NULL, not zero.
    /// </summary>
    public static String GetQueryQuantityLockedByOtherDocuments(
         String itemCode,
         Int32? itemTransactionalInfoKey,
         Int32? luid,
         String qualityStatusCode,
         String locationCode,
         TordeniaInventoryLockingLevel inventoryLockingLevel,
         String baseType,
         Int32 baseEntry,
         Int32 baseLine,
         String tordeniaWhsCode,
         CultureInfo cultureDatabase,
         DbTool dbTool)
    {
      DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

      sb.AppendFormat("SELECT SUM({0})", SqlCommandHelper.EscapeColumnName("Quantity"));
      sb.Append(@" AS ");
      sb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
      sb.Append(@" FROM ");
      sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
      sb.Append(@" WHERE ");
      sb.Append(GetWhereClauseGetInventoryLockingByProductAndBase(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode, locationCode, inventoryLockingLevel, null, null, null, tordeniaWhsCode, cultureDatabase));
      sb.Flags(QBF.AND);
      // The parentheses keep the three ORs together as a single AND term. Without them the ORs
      // would bind outside the product filter. A row is counted when any one of the three base
      // columns differs, so base 17/5/2 counts against a current base of 17/5/3.
      sb.Append(@" AND (");
      // IFNULL turns a missing BaseType into '' and a missing entry or line into -1. A row with no
      // base therefore compares as different and is counted, instead of the comparison becoming
      // unknown and dropping the row.
      sb.Append(@"IFNULL(");
      sb.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
      sb.Append(@", '')<>");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
      sb.Append(@" OR IFNULL(");
      sb.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
      sb.Append(@", -1)<>");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));
      sb.Append(@" OR IFNULL(");
      sb.Append(SqlCommandHelper.EscapeColumnName("BaseLine"));
      sb.Append(@", -1)<>");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, cultureDatabase));
      sb.Append(@" )");
      sb.Flags(QBF.UpdatingDEL);
      return sb.ToString();
    }

    /// <summary>
    /// Fetches the key and both quantities of one matching detail row. Here the base filters are
    /// optional: an empty baseType, or a null entry or line, removes that condition from the shared
    /// filter.
    /// </summary>
    public static String GetQueryTopInventoryLockingDetailInternalKeyAndQuantityByProductAndBase(String itemCode, Int32? itemTransactionalInfoKey, Int32? luid, 
      String qualityStatusCode, String locationCode, TordeniaInventoryLockingLevel inventoryLockingLevel, String baseType, Int32? baseEntry, Int32? baseLine,
      String tordeniaWhsCode, CultureInfo cultureDatabase, DbTool dbTool)
    {
      DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

      sb.AppendFormat("SELECT TOP 1 ");
      sb.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
      sb.Append(", ");
      sb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
      sb.Append(", ");
      sb.Append(SqlCommandHelper.EscapeColumnName("QuantityUom2"));
      sb.Append(" FROM ");
      sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
      sb.Append(" WHERE ");
      sb.Append(GetWhereClauseGetInventoryLockingByProductAndBase(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode,
      locationCode, inventoryLockingLevel, baseType, baseEntry, baseLine, tordeniaWhsCode, cultureDatabase));
      return sb.ToString();
    }

    /// <summary>
    /// Passes null base values, so the clause matches locking rows whatever base they belong to.
    /// </summary>
    public static String GetWhereClauseGetInventoryLockingByProduct(String itemCode, Int32? itemTransactionalInfoKey, Int32? luid,
      String qualityStatusCode, String locationCode, TordeniaInventoryLockingLevel inventoryLockingLevel, String tordeniaWhsCode, CultureInfo cultureDatabase)
    {
      return GetWhereClauseGetInventoryLockingByProductAndBase(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode,
         locationCode, inventoryLockingLevel, null, null, null, tordeniaWhsCode, cultureDatabase);
    }
    /// <summary>
    /// Does the same as the overload above, but takes several item codes at once through the IN
    /// list.
    /// </summary>
    public static String GetWhereClauseGetInventoryLockingByProduct(Collection<String> itemCodes, Int32? itemTransactionalInfoKey, Int32? luid,
      String qualityStatusCode, String locationCode, TordeniaInventoryLockingLevel inventoryLockingLevel, String tordeniaWhsCode, CultureInfo cultureDatabase)
    {
      return GetWhereClauseGetInventoryLockingByProductAndBase(itemCodes, itemTransactionalInfoKey, luid, qualityStatusCode,
         locationCode, inventoryLockingLevel, null, null, null, tordeniaWhsCode, cultureDatabase);
    }

    /// <summary>
    /// Wraps the single code in a collection so that the IN list holds exactly one value.
    /// </summary>
    public static String GetWhereClauseGetInventoryLockingByProductAndBase(String itemCode, Int32? itemTransactionalInfoKey, Int32? luid, 
      String qualityStatusCode, String locationCode, TordeniaInventoryLockingLevel inventoryLockingLevel, String baseType, Int32? baseEntry, Int32? baseLine,
      String tordeniaWhsCode, CultureInfo cultureDatabase)
    {
      return GetWhereClauseGetInventoryLockingByProductAndBase(new Collection<String>() { itemCode }, itemTransactionalInfoKey, luid, qualityStatusCode,
        locationCode, inventoryLockingLevel, baseType, baseEntry, baseLine, tordeniaWhsCode, cultureDatabase);
    }
    /// <summary>
    /// The locking level decides which detail columns take part. ItemQuality matches item and
    /// quality only. ItemBatchNumberBestBeforeDate adds ItemTransactionalInfoKey. ItemLUID adds
    /// LogUnitIdentKey as well. ItemDetail (and ProdOrder) also adds StorLocCode. Any other level throws.
    /// </summary>
    public static String GetWhereClauseGetInventoryLockingByProductAndBase(Collection<String> itemCodes, Int32? itemTransactionalInfoKey, Int32? luid, 
      String qualityStatusCode, String locationCode, TordeniaInventoryLockingLevel inventoryLockingLevel, String baseType, Int32? baseEntry, Int32? baseLine,
      String tordeniaWhsCode, CultureInfo cultureDatabase)
    {
      var sb = new StringBuilder(254);

      // The ItemCode IN list always comes first, which is why every condition added later begins
      // with " AND ".
      sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
      sb.Append("IN (");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCodes, cultureDatabase));
      sb.Append(")");

      // base
      if (!String.IsNullOrEmpty(baseType))
      {
        // A null or empty baseType drops the BaseType condition entirely. This differs from
        // GetWhereClauseGetInventoryLockingByBase, which always compares it.
        sb.Append(@" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
        sb.Append(@"=");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
      }
      if (baseEntry.HasValue)
      {
        sb.Append(@" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
        sb.Append(@"=");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));
      }
      if (baseLine.HasValue)
      {
        sb.Append(@" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BaseLine"));
        sb.Append(@"=");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, cultureDatabase));
      }

      // warehouse
      if (!String.IsNullOrEmpty(tordeniaWhsCode))
      {
        // Without a warehouse code, rows from every warehouse match.
        sb.Append(@" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
        sb.Append(@"=");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWhsCode, cultureDatabase));
      }

      // These flags hold off the LUID and transactional-key conditions until the switch has run,
      // so for ItemDetail the text is ordered StorLocCode, then LogUnitIdentKey, then
      // ItemTransactionalInfoKey. For example, ItemDetail with luid null and key 42 ends in AND
      // StorLocCode=<loc> AND LogUnitIdentKey IS NULL AND ItemTransactionalInfoKey=<42> AND
      // QualityStatusCode=<q>.
      Boolean addLuid = false;
      Boolean addItemTransactionalInfo = true;
      switch (inventoryLockingLevel)
      {
        case TordeniaInventoryLockingLevel.ItemQuality:
          addItemTransactionalInfo = false;
          break;
        case TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate:
          break;
        case TordeniaInventoryLockingLevel.ProdOrder:
        case TordeniaInventoryLockingLevel.ItemDetail:
          {
            // storageLocation
            sb.Append(@" AND ");
            sb.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
            sb.Append(@"=");
            // locationCode is read only at these two levels; every other level ignores it.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            addLuid = true;
            break;
          }
        case TordeniaInventoryLockingLevel.ItemLUID:
          {
            addLuid = true;
            break;
          }
        default:
          throw new NotImplementedException("InventoryLockingLevel not implemented");
      }
      if (addLuid)
      {
        sb.Append(@" AND ");
        // A missing luid does not drop the condition. It requires LogUnitIdentKey IS NULL, so a
        // call without a unit identifier never matches rows that carry one.
        if (!luid.HasValue)
        {
          sb.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
          sb.Append(@" IS NULL ");
        }
        else
        {
          sb.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
          sb.Append(@"=");
          sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase));
        }
      }
      if (addItemTransactionalInfo)
      {
        sb.Append(@" AND ");
        // The key works the same way: a null key matches only rows without transactional info, and
        // does not match rows for any batch.
        if (!itemTransactionalInfoKey.HasValue)
        {
          sb.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
          sb.Append(@" IS NULL ");
        }
        else
        {
          sb.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
          sb.Append(@"=");
          sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemTransactionalInfoKey.Value, cultureDatabase));
        }
      }
      // common
      sb.Append(@" AND ");
      // Quality status is compared at every locking level, so it is always the last condition in
      // the returned text.
      sb.Append(SqlCommandHelper.EscapeColumnName("QualityStatusCode"));
      sb.Append(@"=");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, cultureDatabase));
      return sb.ToString();
    }

    /// <summary>
    /// Updates one TORDENIA_INLD row by InternalKey. The two quantity assignments come first
    /// because the BO clause opens with a comma, and the WHERE is appended only after that clause.
    /// </summary>
    public static String GetQueryUpdateLockingQuantities(Int32 internalKey, Double quantity, Double? quantityUom2, Int32 userSign, CultureInfo cultureDatabase, DbTool dbTool)
    {
      DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
      qryBuilder.Append("UPDATE ");
      qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
      qryBuilder.Append(" SET ");
      qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
      qryBuilder.Append(" = ");
      qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantity, cultureDatabase));
      qryBuilder.Append(", ");
      qryBuilder.Append(SqlCommandHelper.EscapeColumnName("QuantityUom2"));
      qryBuilder.Append(" = ");
      if (quantityUom2.HasValue)
      {
        qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantityUom2, cultureDatabase));
      }
      else
      {
        // A missing second-unit quantity is written as the NULL keyword and does not go through
        // the formatter, so the column is cleared.
        qryBuilder.Append(" NULL ");
      }
      // Passing false stamps the split UpdateDate and UpdateTime columns rather than
      // UpdateDateTime.
      GetQueryUpdateBOClause(userSign, cultureDatabase, qryBuilder, false);

      qryBuilder.Append(" WHERE ");
      qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
      qryBuilder.Append(" = ");
      qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(internalKey, cultureDatabase));

      return (String)qryBuilder;
    }

    /// <summary>
    /// Appends ", Version = Version + 1", the update stamp and UserSign to the caller's builder,
    /// and leaves no trailing comma. It must therefore follow at least one SET assignment and come
    /// before the WHERE. The stamp uses the local clock from DateTime.Now.
    /// </summary>
    static private void GetQueryUpdateBOClause(Int32 userSign, CultureInfo cultureDatabase, DbQueryBuilder qryBuilder, Boolean withDateTime)
    {
      qryBuilder.Append(", ");
      qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Version"));
      qryBuilder.Append(" = ");
      qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Version"));
      qryBuilder.Append(" + 1 ");
      qryBuilder.Append(", ");

      // With withDateTime true a single UpdateDateTime value is written. Otherwise the same moment
      // is converted by SboHelper into separate date and time values.
      if (withDateTime)
      {
        qryBuilder.Append(SqlCommandHelper.EscapeColumnName("UpdateDateTime"));
        qryBuilder.Append(" = ");
        qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(DateTime.Now, cultureDatabase));
      }
      else
      {
        qryBuilder.Append(SqlCommandHelper.EscapeColumnName("UpdateDate"));
        qryBuilder.Append(" = ");
        qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertDateToSboDate(DateTime.Now), cultureDatabase));
        qryBuilder.Append(", ");
        qryBuilder.Append(SqlCommandHelper.EscapeColumnName("UpdateTime"));
        qryBuilder.Append(" = ");
        qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertTimeToSboTime(DateTime.Now), cultureDatabase));
      }
      qryBuilder.Append(", ");

      qryBuilder.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
      qryBuilder.Append(@" = ");
      qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, cultureDatabase));
    }
    #endregion

    #region MAIL
    /// <summary>
    /// Only purchase orders are handled. objType is compared with the integer value of the
    /// SAPbobsCOM purchase-order enum rendered as a string, and any other object type throws
    /// NotSupportedException naming it.
    /// </summary>
    public static String GetQueryGetDocumentMailReportInfo(String objType, Int32 docEntry, CultureInfo cultInfo)
    {
      StringBuilder sb = new StringBuilder();

      if (objType == ((Int32)SAPbobsCOM.BoObjectTypes.oPurchaseOrders).ToString())
      {
        sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OPOR", "DocNum", "DocNum"));
        sb.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OSHP", "U_TORDENIA_MailReportOD"));
        sb.AppendFormat(@", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "E_MailL"));
        sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("OPOR"));
        // Uses an inner join to the contact, so a purchase order without a matching contact
        // returns no row. The shipping-type join is a left join, so the row is kept with a null
        // report column when no shipping type matches.
        sb.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCPR"));
        sb.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("OPOR", "CntctCode"));
        sb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OSHP"));
        sb.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OSHP", "TrnspCode"), SqlCommandHelper.EscapeTableColumnName("OPOR", "TrnspCode"));
        sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
      }
      else
      {
        throw new NotSupportedException(String.Format("GetQueryGetDocumentMailReportInfo('{0}', ?, ?)", objType));
      }
      return sb.ToString();
    }
    #endregion

    #region TordeniaDOLL
    /// <summary>
    /// Selects InternalKey from TORDENIA_DOLL for one document line. With a key it returns rows
    /// whose batch resolves to that ITRI key, plus rows with no batch. Without a key it returns
    /// only rows with no batch. onlyGetFirst adds TOP 1 and orders by BatchNum descending to pick
    /// among several matches.
    /// </summary>
    public static String GetQueryGetDocumentLineLockByDocument(String objType, Int32 docEntry, Int32 lineNum, Int32? itemTransactionalInfoKey, Boolean onlyGetFirst, CultureInfo cultureDatabase)
    {
      var sb = new StringBuilder(254);

      sb.Append(" SELECT ");
      if (onlyGetFirst)
      {
        sb.Append(" TOP 1 ");
      }
      SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DOLL", "InternalKey");
      sb.Append(" FROM ");
      sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
      // The join is added only when a key is given, because only then does the WHERE clause refer
      // to TORDENIA_ITRI.
      if (itemTransactionalInfoKey.HasValue)
      {
        sb.AppendFormat("LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
        sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "BatchNum"));
      }
      sb.Append(" WHERE ");
      sb.Append(SqlCommandHelper.EscapeColumnName("ObjType"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objType, cultureDatabase));
      sb.Append(" AND ");
      sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
      sb.Append(" AND ");
      sb.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, cultureDatabase));
      if (itemTransactionalInfoKey.HasValue)
      {
        // The parentheses keep the OR from escaping the document and line conditions. With key 7,
        // a line row whose batch joins to ITRI key 7 matches, and so does a row on that line with
        // BatchNum null.
        sb.Append(" AND (");
        SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITRI", "InternalKey");
        sb.Append(" = ");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemTransactionalInfoKey.Value, cultureDatabase));
        sb.Append(" OR ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
        sb.Append(" IS NULL ) ");
      }
      else
      {
        sb.Append(" AND ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
        sb.Append(" IS NULL ");
      }
      if (onlyGetFirst)
      {
        sb.Append(" ORDER BY ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
        sb.Append(" DESC ");
      }
      return sb.ToString();
    }

    /// <summary>
    /// Same filter as the line-lock query, for use by a caller. When a key is given it refers to
    /// TORDENIA_ITRI, so the caller's query must join that table. When no key is given it does not
    /// filter on BatchNum at all, unlike the full query.
    /// </summary>
    public static String GetWhereClauseGetDocumentLineLockByDocument(
        String objType,
        Int32 docEntry,
        Int32 lineNum,
        Int32? itemTransactionalInfoKey,
        CultureInfo cultureDatabase)
    {
      var sb = new StringBuilder(254);

      // The column names are unqualified, and the text starts without the WHERE keyword, which the
      // caller's query supplies.
      sb.Append(SqlCommandHelper.EscapeColumnName("ObjType"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objType, cultureDatabase));
      sb.Append(" AND ");
      sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
      sb.Append(" AND ");
      sb.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, cultureDatabase));
      if (itemTransactionalInfoKey.HasValue)
      {
        sb.Append(" AND (");
        SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITRI", "InternalKey");
        sb.Append(" = ");
        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemTransactionalInfoKey.Value, cultureDatabase));
        sb.Append(" OR ");
        sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
        sb.Append(" IS NULL ) ");
      }

      return sb.ToString();
    }
    #endregion

    #region TordeniaPSLH
    /// <summary>
    /// Lists InternalKey and the Dscription column, aliased as Description, for every step-list
    /// header whose ParentItemCode equals itemCode. There is no ORDER BY, so the row order is
    /// whatever the database returns.
    /// </summary>
    public static String GetQueryGetAllProductionOrderStepListsOfItem(String itemCode, CultureInfo dbCultureInfo)
    {
      var sb = new StringBuilder(254);
      sb.Append(" SELECT ");
      SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PSLH", "InternalKey", "InternalKey");
      sb.Append(", ");
      SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PSLH", "Dscription", "Description");
      sb.Append(" FROM ");
      sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PSLH"));
      sb.Append(" WHERE ");
      sb.Append(SqlCommandHelper.EscapeColumnName("ParentItemCode"));
      sb.Append(" = ");
      sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
      return sb.ToString();
    }
    #endregion
  }
}
