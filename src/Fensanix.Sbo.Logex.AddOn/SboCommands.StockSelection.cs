/*
 * Builds SQL SELECT text for LUIDs under a master LUID, stock-selection stock lines, serial
 * numbers that are in stock on an empty logistic unit, and the fixed set of KPI reports. Each
 * method only assembles and returns a string and never runs it, so executing the query and reading
 * the columns is left to the caller. Table and column names pass through the SqlCommandHelper
 * escape helpers, and literal values pass through FormatAndEscapeColumnValue. The first method
 * writes into a plain StringBuilder, while the others take a DbQueryBuilder from the supplied
 * DbTool. The methods share no state, so they can be called in any order.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        #region Dashboard

        /// <summary>
        /// Returns SSCC-bearing rows of TORDENIA_LMLU for one master LUID, optionally narrowed to a
        /// given set of child LUIDs. The SSCC comes from TORDENIA_LUID, reached through the child
        /// LUID key.
        /// </summary>
        internal static string GetLuidsOnMasterLuid(int masterLuid, Collection<int?> luids, CultureInfo cultureInfo)
        {
            // A plain StringBuilder is used here rather than a DbTool query builder, so this query
            // takes no builder-specific additions such as WITH_NOLOCK.
            StringBuilder query = new StringBuilder();

            // Select part
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LMLU", "MasterLUID");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LMLU", "LUID");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LUID", "SSCC");

            // The "\r\n" prefixes only break the generated text into lines and have no effect on
            // the SQL meaning.
            query.Append("\r\n FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));

            // The INNER JOIN drops any TORDENIA_LMLU row whose LUID has no TORDENIA_LUID row, so
            // such children are missing from the result instead of appearing with a NULL SSCC.
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", "LUID"));

            //Where part
            query.Append("\r\n WHERE ");
            // The table and column parts are escaped separately and joined with a literal dot,
            // which gives the same qualified name that EscapeTableColumnName produces in the join
            // above.
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_LMLU"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(masterLuid, cultureInfo));

            // A null or empty luids collection adds no IN clause, so every child LUID of the
            // master is returned. For example, masterLuid 5 with luids {7, 9} gives a filter of
            // the form MasterLUID = 5 AND LUID IN ( 7, 9 ).
            if (luids != null && luids.Count > 0)
            {
                query.AppendFormat("\r\n AND  {0}.{1}  IN ( ", SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"), SqlCommandHelper.EscapeColumnName("LUID"));

                // The separator starts empty and becomes ", " after the first value, so commas
                // fall only between values.
                string luidSeparator = "";
                foreach(var luid in luids)
                {
                    query.Append(luidSeparator);
                    // Child LUIDs are formatted with the invariant culture, while the master LUID
                    // uses the cultureInfo argument.
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, CultureInfo.InvariantCulture));
                    luidSeparator = ", ";
                }
                query.Append(" ) ");
            }
            return query.ToString();
        }

        /// <summary>
        /// Lists free stock of one item in one SBO warehouse for manual stock selection, with
        /// batch, location, quality status, LUID and the locked and free quantity breakdowns. When
        /// lineUomCode is given, the main quantity is converted into that unit through the item's
        /// UoM group (UGP1). A ConversionFactor column is also added in that case.
        /// </summary>
        internal static string GetStockLinesForStockSelection(string itemCode, string sboWarehouseCode, Collection<string> listOfQualityStatus, bool checkDisallowedLocations, CultureInfo cultureDatabase, DbTool dbTool, string lineUomCode = null)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            // A null or empty lineUomCode selects the base-unit path. That path adds no OUOM or
            // UGP1 joins and no ConversionFactor column, so callers must not expect that column
            // then.
            bool isAlternativeUom = !string.IsNullOrEmpty(lineUomCode);

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
            query.Append(", ");

            // The COALESCE falls back to the unconverted ActualFreeQuantity when no UGP1 row was
            // joined. For example, with ActualFreeQuantity 24, AltQty 1 and BaseQty 12 the column
            // reads 24 * 1 / 12 = 2. Without a UGP1 match it reads 24.
            if (isAlternativeUom)
            {
                query.Append("COALESCE(");
                query.AppendFormat(" {0} * {1} / {2} ",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_FREE_STOCK", "ActualFreeQuantity"),
                    SqlCommandHelper.EscapeTableColumnName("UGP1", "AltQty"),
                    SqlCommandHelper.EscapeTableColumnName("UGP1", "BaseQty"));
                query.Append(", ");
                query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_FREE_STOCK", "ActualFreeQuantity"));
                query.Append(") AS ");
                query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "ActualFreeQuantity", "Quantity");
            }
            query.Append(", ");

            // QuantityToAdjust is built with the same expression as Quantity, so in both UoM paths
            // it starts equal to Quantity.
            if (isAlternativeUom)
            {
                query.Append("COALESCE(");
                query.AppendFormat(" {0} * {1} / {2}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_FREE_STOCK", "ActualFreeQuantity"),
                    SqlCommandHelper.EscapeTableColumnName("UGP1", "AltQty"),
                    SqlCommandHelper.EscapeTableColumnName("UGP1", "BaseQty"));
                query.Append(", ");
                query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_FREE_STOCK", "ActualFreeQuantity"));
                query.Append(") AS ");
                query.Append(SqlCommandHelper.EscapeColumnName("QuantityToAdjust"));
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "ActualFreeQuantity", "QuantityToAdjust");
            }
            query.Append(", ");

            // The reported Uom follows the same condition as the converted quantity. It shows
            // lineUomCode only when a UGP1 row matched; otherwise it shows the stock's own Uom, so
            // a quantity that fell back unconverted is never labelled with the line unit.
            if (isAlternativeUom)
            {
                query.Append("CASE WHEN ");
                SqlCommandHelper.AddTableColumnName(query, "UGP1", "UomEntry");
                query.Append(" IS NOT NULL THEN ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineUomCode, cultureDatabase));
                query.Append(" ELSE ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "Uom");
                query.Append(" END AS ");
                query.Append(SqlCommandHelper.EscapeColumnName("Uom"));
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "Uom", "Uom");
            }
            query.Append(", ");

            // The second-unit columns are taken as stored and are not converted, even on the
            // alternative-UoM path. Quantity2 and QuantityToAdjust2 both come from QuantityUom2.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "QuantityUom2", "Quantity2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "QuantityUom2", "QuantityToAdjust2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "Uom2", "Uom2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "BatchNumber", "Batch");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "InternalBatchNumber", "Batch2");
            query.Append(", ");

            // The best-before date is added through SboRecordsetHelper, which returns its own
            // select fragment for the BBD alias. That fragment is appended as text rather than
            // through AddTableColumnNameWithAs.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BBD"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "StorLocCode", "Location");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "QualityStatusCode", "QualityStatus");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "SSCC", "SSCC");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "LogUnitIdentKey", "LUID");
            query.Append(", ");
            // The locked and free breakdown columns are passed through in the stock's stored unit
            // and are not scaled by the UGP1 conversion.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "LockedQuantityItem", "LockedQuantityItem");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "LockedQuantityBatch", "LockedQuantityBatch");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "LockedQuantityLUID", "LockedQuantityLUID");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "LockedQuantityDetail", "LockedQuantityDetail");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "FreeQuantityItem", "FreeQuantityItem");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "FreeQuantityBatch", "FreeQuantityBatch");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "FreeQuantityLUID", "FreeQuantityLUID");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "FreeQuantityDetail", "FreeQuantityDetail");
            query.Append(", ");
            // ItriKey is read from the stock row, so it is present even when the LEFT JOIN to
            // TORDENIA_ITRI finds no batch row.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_FREE_STOCK", "ItemTransactionalInfoKey", "ItriKey");

            // The factor is AltQty / BaseQty as a float. A zero BaseQty becomes NULL through
            // NULLIF, and COALESCE then turns that NULL, or a missing UGP1 row, into 1.0. For
            // example, AltQty 1 and BaseQty 12 give 0.0833, while BaseQty 0 gives 1.0.
            if (isAlternativeUom)
            {
                query.Append(", COALESCE(CAST(");
                query.Append(SqlCommandHelper.EscapeTableColumnName("UGP1", "AltQty"));
                query.Append(" AS FLOAT) / NULLIF(CAST(");
                query.Append(SqlCommandHelper.EscapeTableColumnName("UGP1", "BaseQty"));
                query.Append(" AS FLOAT), 0), 1.0) AS ConversionFactor");
            }

            query.Append("\r\n  FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_FREE_STOCK"));

            query.Append("\r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder's WITH_NOLOCK text is appended directly after the item table name,
            // before ON. It is used only for this join.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            // Stock of items that have no row in TORDENIA_OITM_MANAGED_BY_TORDENIA is left out by
            // this INNER JOIN. This join also supplies UgpEntry for the UGP1 join further down.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "ItemCode");

            // TORDENIA_OSEL and TORDENIA_OSSL are both joined with INNER JOIN on the storage location. Stock
            // on a location that is missing from either table is therefore left out.
            query.Append("\r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "StorLocCode");

            query.Append("\r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "StorLocCode");

            // The SBO warehouse filter reaches the stock only through the location's TordeniaWhsCode.
            // The chain of joins from location to warehouse must stay intact for that filter to
            // work.
            query.Append("\r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "TordeniaWhsCode");

            // TORDENIA_ITRI is joined with LEFT JOIN because stock without batch information still has
            // to be listed. In that case the Batch, Batch2 and BBD columns are NULL.
            query.Append("\r\n  LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "ItemTransactionalInfoKey");

            if (isAlternativeUom)
            {
                // OUOM is joined on a constant, namely the UomCode equal to lineUomCode, rather
                // than on a stock column. If no such unit exists, OUOM columns are NULL, the UGP1
                // join below cannot match, and every row takes the unconverted fallback.
                query.Append("\r\n  LEFT JOIN ");
                query.Append(SqlCommandHelper.EscapeTableName("OUOM"));
                query.Append(" ON ");
                query.AppendFormat(" {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineUomCode, cultureDatabase));

                // A UGP1 row matches only when the item's UoM group contains the requested unit.
                // Both join keys are needed: UgpEntry picks the item's group, and UomEntry picks
                // the line unit within it.
                query.Append("\r\n  LEFT JOIN ");
                query.Append(SqlCommandHelper.EscapeTableName("UGP1"));
                query.Append(" ON ");
                query.AppendFormat("{0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("UGP1", "UgpEntry"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "UgpEntry"));
                query.Append(" AND ");
                query.AppendFormat("{0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("UGP1", "UomEntry"),
                    SqlCommandHelper.EscapeTableColumnName("OUOM", "UomEntry"));
            }

            // The item and warehouse filters are always applied, so unlike the optional filters
            // below they cannot be switched off by passing null.
            query.Append("\r\n  WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "ItemCode");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            query.Append("\r\n  AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "SboWhsCode");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouseCode, cultureDatabase));

            // Only rows with ActualFreeQuantity strictly above zero are listed, so stock that is
            // fully locked, or at zero, or negative is excluded.
            query.Append("\r\n  AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "ActualFreeQuantity");
            query.Append(" > 0 ");

            // A null or empty status list adds no filter, so every quality status is listed. The
            // whole collection is handed to FormatAndEscapeColumnValue, which produces the value
            // list placed inside IN ( ... ).
            if (listOfQualityStatus != null && listOfQualityStatus.Count > 0)
            {
                query.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "QualityStatusCode");
                query.Append(" IN ( ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfQualityStatus, cultureDatabase));
                query.Append(" ) ");
            }

            // When requested, locations listed in TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING are
            // excluded through a subquery.
            if (checkDisallowedLocations)
            {
                query.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "StorLocCode");
                query.Append(" NOT IN ( SELECT ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
                query.Append("FROM ");
                query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING"));
                query.Append(" ) ");
            }

            // Rows are sorted by best-before date, then batch key, pick-location flag and LUID.
            // Stock without batch data has NULL in the first two keys, so its position follows the
            // database's NULL ordering.
            query.Append("\r\n  ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "BestBeforeDate");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsPickLoc");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_FREE_STOCK", "LogUnitIdentKey");

            return query.ToString();
        }

        #endregion

        #region SerialNumbers

        /// <summary>
        /// Finds serial numbers flagged InStock = 'Y' whose LUID exists but has no inventory row,
        /// for items that track serials by location. An empty or null itemCode searches all such
        /// items.
        /// </summary>
        internal static string GetSerialNumberWithTrackLocationWithoutLUIDInStock(string itemCode, CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            
            // BestBeforeDate is selected directly here under its own name, unlike the BBD fragment
            // used in the stock-selection query.
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "InternalKey", "InternalKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "Information1", "Information1");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "Information2", "Information2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "LUID", "LUID");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_LUID", "SSCC", "SSCC");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");

            query.Append("\r\n  FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            query.Append("\r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "ItemCode");
            // Serials without a matching TORDENIA_LUID row are dropped by this INNER JOIN. This
            // also supplies the SSCC column.
            query.Append("\r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LUID", "InternalKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "LUID");
            // Only rows left unmatched by this join survive the IS NULL filter below, so several
            // TORDENIA_INVT rows for one LUID cannot multiply a serial in the result.
            query.Append("\r\n  LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "LogUnitIdentKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "LUID");
            // Batch data is optional, so a serial without an ITRI row is still returned, with NULL
            // batch columns.
            query.Append("\r\n  LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "ItriKey");

            query.Append("\r\n  WHERE ");
            // Only items flagged Y on both U_TORDENIA_TLSN and U_TORDENIA_HSER are considered. Both flags
            // must be Y; either one alone is not enough.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_TLSN");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            // The item filter is added only for a non-empty itemCode. The fixed WHERE conditions
            // before and after it keep the AND chain valid either way.
            if (!string.IsNullOrEmpty(itemCode))
            {
                query.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "ItemCode");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            }

            query.Append("\r\n  AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HSER");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            query.Append("\r\n  AND ");
            // This LEFT JOIN combined with IS NULL keeps only serial numbers whose LUID has no
            // TORDENIA_INVT row. These are serials still marked in stock whose logistic unit no longer
            // holds any inventory.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "LogUnitIdentKey");
            query.Append(" IS NULL ");
            query.Append("\r\n  AND ");
            // The INNER JOIN on TORDENIA_LUID already drops rows without a LUID. This condition states
            // the rule explicitly, so it still holds if that join is changed to a LEFT JOIN.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "LUID");
            query.Append(" IS NOT NULL ");
            query.Append("\r\n  AND ");
            // InStock must be 'Y'. Together with the missing inventory row, this isolates serials
            // whose stock flag and logistic unit disagree.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "InStock");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            // Sorting by item and then serial key keeps each item's serials together in
            // creation-key order.
            query.Append("\r\n  ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "InternalKey");

            return query.ToString();
        }

        #endregion

        #region KPI

        /// <summary>
        /// Returns Code and Name of the report types whose codes are among the five fixed KPI codes
        /// listed below. Codes with no TORDENIA_RPTY row simply produce no row, so the result can
        /// hold fewer than five reports.
        /// </summary>
        internal static string GetAllKPIReports(DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RPTY", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RPTY", "Name");

            query.Append("\r\n  FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RPTY"));
            // The codes are formatted with dbTool.CultureInfo, unlike the other methods, which
            // take the culture as a separate argument.
            query.Append("\r\n  WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RPTY", "Code");
            query.Append(" IN ( ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("KPI_PIT", dbTool.CultureInfo));
            query.Append(", ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("KPI_ATP", dbTool.CultureInfo));
            query.Append(", ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("KPI_LPP", dbTool.CultureInfo));
            query.Append(", ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("KPI_SDE", dbTool.CultureInfo));
            query.Append(", ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("KPI_TMA", dbTool.CultureInfo));
            // Adding a KPI report type requires adding its code to this list. No ORDER BY is
            // given, so the row order is left to the database.
            query.Append(")");

            return query.ToString();
        }

        #endregion
    }
}
