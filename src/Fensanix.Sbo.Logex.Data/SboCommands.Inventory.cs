/*
 * Builds SQL SELECT text over Tordenia inventory by appending fragments, in order, to a
 * DbQueryBuilder obtained from the DbTool argument. GetQueryInventory writes the select list, then
 * the fixed joins, an optional bin join and the left joins. It then adds one WHERE condition for
 * each argument that is set. GetQueryInventoryForFIFO embeds that finished text in a second
 * builder and appends an ORDER BY. Table and column names come from file-scoped constant classes.
 * The methods only return strings and never run them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// A static class to store SQL commands in a central place.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns a SELECT over Tordenia inventory, joined to item, location, warehouse, batch, LU and
        /// UoM data. Every argument except dbTool may be null or empty to mean no restriction.
        /// lockedByDocRefOrFree only shapes the select list.
        /// </summary>
        internal static string GetQueryInventory(string storLocCode, string tordeniaWarehouseCode, string sboWarehouseCode, Collection<string> itemCodes, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid, IList<string> qualityStatusCodes, bool? fromPickLocation, bool onlyFromBin, DocumentRef lockedByDocRefOrFree, DocumentRef docRefFilter, DbTool dbTool)
        {
            // The same builder also supplies dialect pieces used further down, WITH_NOLOCK and
            // IFNULL, so those parts of the text follow the database behind dbTool.
            DbQueryBuilder macroBuilder = dbTool.GetQueryBuilder(false);

            // lockedByDocRefOrFree is passed only here, so it can change which columns are
            // returned but never which rows qualify.
            macroBuilder.Append(GetSelectPartForTordeniaInventoryView(lockedByDocRefOrFree, dbTool));

            // Each fragment starts with a line break and a space, so a keyword never runs into the
            // end of the previous fragment.
            macroBuilder.Append("\r\n FROM ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaInvt));

            // This inner join restricts stock to items managed by Tordenia. The NOLOCK hint means the
            // item table is read without waiting on locks held by other transactions.
            macroBuilder.Append("\r\n INNER JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaOitmManagedByTordenia));
            macroBuilder.Append(macroBuilder.WITH_NOLOCK);
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.ItemCode);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOitmManagedByTordenia, TordeniaOitmTable.Columns.ItemCode);

            // Both TordeniaOsel and TordeniaOssl are inner joined on the storage location code. A location
            // missing from either table drops its stock from the result.
            macroBuilder.Append("\r\n INNER JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaOsel));
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.StorLocCode);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOsel, TordeniaOselTable.Columns.Code);

            // The pick-location filter further down reads IsPickLoc from this table, so the filter
            // depends on this join being present.
            macroBuilder.Append("\r\n INNER JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaOssl));
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.StorLocCode);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOssl, TordeniaOsslTable.Columns.Code);

            // The warehouse is reached through the location's TordeniaWhsCode in TordeniaOsel, not
            // from the inventory row. A location whose warehouse code has no TordeniaOswh row
            // therefore drops out, and the sboWarehouseCode filter depends on this join.
            macroBuilder.Append("\r\n INNER JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaOswh));
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOsel, TordeniaOselTable.Columns.TordeniaWhsCode);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOswh, TordeniaOswhTable.Columns.Code);

            // This inner join keeps only stock whose storage location is also a bin in TordeniaOsbi.
            // Without it, every storage location type qualifies.
            if (onlyFromBin)
            {
                macroBuilder.Append("\r\n INNER JOIN ");
                macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaOsbi));
                macroBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOsbi, TordeniaOsbiTable.Columns.Code);
                macroBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.StorLocCode);
            }

            // Because this is a LEFT JOIN, stock with no matching transactional-info record is
            // kept, and its batch and best-before columns come back as NULL.
            macroBuilder.Append("\r\n LEFT JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaItri));
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.ItemTransactionalInfoKey);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaItri, TordeniaItriTable.Columns.InternalKey);

            // Stock that is not in a logistic unit, or whose key has no TordeniaLuid row, is kept
            // with NULL logistic-unit columns.
            macroBuilder.Append("\r\n LEFT JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaLuid));
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.LogUnitIdentKey);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaLuid, TordeniaLuidTable.Columns.InternalKey);

            // The linked master logistic unit comes from a derived subselect aliased as TordeniaLmlu.
            // It is LEFT JOINed so stock without a master LU is kept.
            GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", TableName.TordeniaLmlu, macroBuilder);
            // This ON condition belongs to the derived subselect that the call above appended
            // under the TordeniaLmlu name, so it must follow that call directly.
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.LogUnitIdentKey);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaLmlu, TordeniaLmluTable.Columns.LUID);

            // The unit of measure is found through the item's IUoMEntry. Putting the "<> -1" test
            // in the ON clause instead of the WHERE clause means an item with entry -1 keeps its
            // row, with NULL UoM columns.
            macroBuilder.Append("\r\n LEFT JOIN ");
            macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.Ouom));
            macroBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.Ouom, OuomTable.Columns.UomEntry);
            macroBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOitmManagedByTordenia, OitmTable.Columns.IUoMEntry);
            macroBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.Ouom, OuomTable.Columns.UomEntry);
            macroBuilder.Append(" <> -1 ");

            // whereClause opens as WHERE, and each filter that applies switches it to AND, so the
            // first active filter starts the clause. For example, with luid null, storLocCode "A1"
            // and one item code, the text reads WHERE StorLocCode = 'A1' AND ItemCode IN ( ... ).
            // With no active filter, no WHERE is written and every joined row is returned.
            string whereClause = "\r\n WHERE ";

            // A null luid means no restriction. A value is rendered by the builder's AsOwnType and
            // compared with the inventory row's own logistic-unit key.
            if (luid != null)
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.LogUnitIdentKey);
                macroBuilder.Append(" = ");
                macroBuilder.Append(macroBuilder.AsOwnType(luid.Value));
                whereClause = " AND ";
            }

            // An empty string is treated like null, so an empty storage location code cannot be
            // used as a filter value.
            if (!string.IsNullOrEmpty(storLocCode))
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.StorLocCode);
                macroBuilder.Append(" = ");
                macroBuilder.Append(macroBuilder.AsString(storLocCode));
                whereClause = " AND ";
            }

            // This compares the warehouse code held on the location row in TordeniaOsel, not a
            // column of the inventory table.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOsel, TordeniaOselTable.Columns.TordeniaWhsCode);
                macroBuilder.Append(" = ");
                macroBuilder.Append(macroBuilder.AsString(tordeniaWarehouseCode));
                whereClause = " AND ";
            }

            // This compares against the SBO warehouse code mapped in TordeniaOswh. If
            // tordeniaWarehouseCode is also given, both conditions must hold.
            if (!string.IsNullOrEmpty(sboWarehouseCode))
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOswh, TordeniaOswhTable.Columns.SboWhsCode);
                macroBuilder.Append(" = ");
                macroBuilder.Append(macroBuilder.AsString(sboWarehouseCode));
                whereClause = " AND ";
            }

            // An empty collection is skipped just like null, which avoids writing an empty IN
            // list. The whole collection is rendered by a single AsOwnType call, whereas the batch
            // and quality lists are built value by value.
            if (itemCodes != null && itemCodes.Count > 0)
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.ItemCode);
                macroBuilder.Append(" IN ( ");
                macroBuilder.Append(macroBuilder.AsOwnType(itemCodes));
                macroBuilder.Append(" ) ");
                whereClause = " AND ";
            }

            // The batch number is in TordeniaItri, which is only LEFT JOINed. Filtering on it here
            // keeps only rows that have transactional info with a matching batch, so stock without
            // a batch is excluded whenever batches are requested.
            if (batchNumbers != null && batchNumbers.Count > 0)
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaItri, TordeniaItriTable.Columns.BatchNumber);
                macroBuilder.Append(" IN ( ");

                // The separator is empty before the first value and ", " after it. For example,
                // batches B1 and B2 yield IN ( B1, B2 ), each as the formatter renders it. A
                // repeated value only repeats inside the IN list and does not change the result.
                var separator = "";
                
                foreach (string batchNumber in batchNumbers)
                {
                    macroBuilder.Append(separator);
                    // Each batch number is escaped on its own with the invariant culture, so the
                    // literal text does not depend on the current thread culture.
                    macroBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, CultureInfo.InvariantCulture));
                    separator = ", ";
                }

                macroBuilder.Append(" ) ");
                whereClause = " AND ";
            }

            // This is an exact match on the best-before date, not a cutoff. Like the batch filter,
            // it drops rows that have no TordeniaItri record.
            if (bestBeforeDate != null)
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaItri, TordeniaItriTable.Columns.BestBeforeDate);
                macroBuilder.Append(" = ");
                macroBuilder.Append(macroBuilder.AsOwnType(bestBeforeDate.Value));
                whereClause = " AND ";
            }

            // true compares IsPickLoc with "Y" and false compares it with "N". null adds no
            // condition, so both pick and non-pick locations are returned.
            if (fromPickLocation != null)
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaOssl, TordeniaOsslTable.Columns.IsPickLoc);
                macroBuilder.Append(" = ");
                macroBuilder.Append(macroBuilder.AsString(fromPickLocation.Value ? "Y" : "N"));
                whereClause = " AND ";
            }

            // Quality status is read from the inventory row itself, and an empty list adds no
            // condition, just like null.
            if (qualityStatusCodes != null && qualityStatusCodes.Count > 0)
            {
                macroBuilder.Append(whereClause);
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.QualityStatusCode);
                macroBuilder.Append(" IN ( ");

                var separator = "";
                
                // Same separator pattern as the batch loop: the first code has no leading comma.
                foreach (var qualityStatusCode in qualityStatusCodes)
                {
                    macroBuilder.Append(separator);
                    macroBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, CultureInfo.InvariantCulture));
                    separator = ", ";
                }

                macroBuilder.Append(" ) ");
                whereClause = " AND ";
            }

            // Only document type "202" triggers this filter. It drops every logistic unit that
            // another production order has reserved, i.e. one listed in TordeniaPopc under a different
            // DocEntry. Stock reserved by this order's own DocEntry stays in the result.
            if (docRefFilter != null && docRefFilter.DocType == SboObjectTypes.ProductionOrder)
            {
                // IFNULL turns a NULL logistic-unit key into 0 before the NOT IN test. Without it,
                // a NULL on the left side would make the test unknown and drop stock that is not
                // in any logistic unit.
                macroBuilder.AppendFormat(whereClause + macroBuilder.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName(TableName.TordeniaInvt, TordeniaInvtTable.Columns.LogUnitIdentKey));
                macroBuilder.Append(" NOT IN ( ");
                macroBuilder.Append(" SELECT ");
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaPopc, TordeniaPopcTable.Columns.LogUnitIdentKey);
                macroBuilder.Append(" FROM ");
                macroBuilder.Append(SqlCommandHelper.EscapeTableName(TableName.TordeniaPopc));
                macroBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaPopc, TordeniaPopcTable.Columns.ProdOrderDocEntry);
                macroBuilder.Append(" <> ");
                // DocEntry is formatted with the invariant culture, so the literal does not depend
                // on the current thread culture.
                macroBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRefFilter.DocEntry, CultureInfo.InvariantCulture));
                macroBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaPopc, TordeniaPopcTable.Columns.LogUnitIdentKey);
                // NULL keys are kept out of the subselect because, in SQL, a single NULL in a NOT
                // IN list makes the test unknown for every row and empties the result.
                macroBuilder.Append(" IS NOT NULL ");
                macroBuilder.Append(" ) ");
            }

            // No ORDER BY is written here, so row order is left to the database. Callers that need
            // a fixed order use GetQueryInventoryForFIFO.
            return macroBuilder.ToString();
        }

        /// <summary>
        /// Returns GetQueryInventory's text for the same arguments, followed by ORDER BY on the
        /// inventory InternalKey, so rows come back in ascending InternalKey order and the filters
        /// behave exactly as in the unsorted query.
        /// </summary>
        internal static string GetQueryInventoryForFIFO(string storLocCode, string tordeniaWarehouseCode, string sboWarehouseCode, Collection<string> itemCodes, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid, IList<string> qualityStatusCodes, bool? fromPickLocation, bool onlyFromBin, DocumentRef lockedByDocRefOrFree, DocumentRef docRefFilter, DbTool dbTool)
        {
            // This second builder is separate from the one created inside GetQueryInventory. That
            // query is appended here as finished text.
            DbQueryBuilder macroBuilder = dbTool.GetQueryBuilder(false);

            macroBuilder.Append(GetQueryInventory(storLocCode, tordeniaWarehouseCode, sboWarehouseCode, itemCodes, batchNumbers, bestBeforeDate, luid, qualityStatusCodes, fromPickLocation, onlyFromBin, lockedByDocRefOrFree, docRefFilter,
                                                   dbTool));

            // Appending the ORDER BY after the whole inner string works because GetQueryInventory
            // ends with its last WHERE condition and writes no ORDER BY of its own.
            macroBuilder.Append("\r\n ORDER BY ");
            SqlCommandHelper.AddTableColumnName(macroBuilder, TableName.TordeniaInvt, TordeniaInvtTable.Columns.InternalKey);

            return macroBuilder.ToString();
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class OitmTable
    {
        public static class Columns
        {
            /// <summary>
            /// This column is read on the TordeniaOitmManagedByTordenia table in the UoM join, so
            /// that table must expose a column with this name.
            /// </summary>
            public const string IUoMEntry = "IUoMEntry";
        }
    }
    file static class OuomTable
    {
        public static class Columns
        {
            public const string UomEntry = "UomEntry";
        }
    }
    /// <summary>
    /// The values are literal SQL table names, passed to EscapeTableName and AddTableColumnName, so
    /// changing one changes every query built here. TordeniaLmlu names the derived subselect rather
    /// than a stored table.
    /// </summary>
    file static class TableName
    {
        public const string Ouom = "OUOM";
        public const string TordeniaInvt = "TORDENIA_INVT";
        public const string TordeniaItri = "TORDENIA_ITRI";
        public const string TordeniaLmlu = "TORDENIA_LMLU";
        public const string TordeniaLuid = "TORDENIA_LUID";
        public const string TordeniaOitmManagedByTordenia = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
        public const string TordeniaOsbi = "TORDENIA_OSBI";
        public const string TordeniaOsel = "TORDENIA_OSEL";
        public const string TordeniaOssl = "TORDENIA_OSSL";
        public const string TordeniaOswh = "TORDENIA_OSWH";
        public const string TordeniaPopc = "TORDENIA_POPC";
    }
    file static class TordeniaInvtTable
    {
        public static class Columns
        {
            /// <summary>
            /// Besides being selected through the joins, InternalKey is the sort key of the ordered
            /// query.
            /// </summary>
            public const string InternalKey = "InternalKey";
            public const string ItemCode = "ItemCode";
            public const string ItemTransactionalInfoKey = "ItemTransactionalInfoKey";
            /// <summary>
            /// This key joins TordeniaLuid and the master-LU subselect, is filtered by luid, and is
            /// tested against TordeniaPopc, so renaming it affects all four places.
            /// </summary>
            public const string LogUnitIdentKey = "LogUnitIdentKey";
            public const string QualityStatusCode = "QualityStatusCode";
            public const string StorLocCode = "StorLocCode";
        }
    }
    file static class TordeniaItriTable
    {
        public static class Columns
        {
            public const string BatchNumber = "BatchNumber";
            public const string BestBeforeDate = "BestBeforeDate";
            public const string InternalKey = "InternalKey";
        }
    }
    file static class TordeniaLmluTable
    {
        public static class Columns
        {
            public const string LUID = "LUID";
        }
    }
    file static class TordeniaLuidTable
    {
        public static class Columns
        {
            public const string InternalKey = "InternalKey";
        }
    }
    file static class TordeniaOitmTable
    {
        public static class Columns
        {
            public const string ItemCode = "ItemCode";
        }
    }
    file static class TordeniaOsbiTable
    {
        public static class Columns
        {
            public const string Code = "Code";
        }
    }
    /// <summary>
    /// Each table keeps its own nested Columns class because the same column name, such as Code,
    /// appears on several tables.
    /// </summary>
    file static class TordeniaOselTable
    {
        public static class Columns
        {
            public const string Code = "Code";
            public const string TordeniaWhsCode = "TordeniaWhsCode";
        }
    }
    file static class TordeniaOsslTable
    {
        public static class Columns
        {
            public const string Code = "Code";
            /// <summary>
            /// Holds "Y" or "N" as compared by the pick-location filter.
            /// </summary>
            public const string IsPickLoc = "IsPickLoc";
        }
    }
    file static class TordeniaOswhTable
    {
        public static class Columns
        {
            public const string Code = "Code";
            public const string SboWhsCode = "SboWhsCode";
        }
    }
    file static class TordeniaPopcTable
    {
        public static class Columns
        {
            /// <summary>
            /// The production-order filter compares this column with the inventory logistic-unit
            /// key and skips rows where it is NULL.
            /// </summary>
            public const string LogUnitIdentKey = "LogUnitIdentKey";
            public const string ProdOrderDocEntry = "ProdOrderDocEntry";
        }
    }
}
