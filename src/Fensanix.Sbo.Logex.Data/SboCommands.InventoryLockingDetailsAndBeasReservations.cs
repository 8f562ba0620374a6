/*
 * Builds SQL text for inventory locks in TORDENIA_INLD, the BEAS reservation lines they point to,
 * pick list proposals and a few SBO lookups. It uses either DbTool's fluent DbQueryBuilder or a
 * plain StringBuilder with SqlCommandHelper escaping. Each method is independent and returns its
 * query without running it; all return text except the work-order reservation query, which returns
 * the DbQueryBuilder itself and passes its two filter values through ParameterWithValue. The two
 * lock-detail queries share one SELECT, FROM and LEFT JOIN head and then append their own filters.
 * One method only appends joins and filters onto a builder the caller has already started.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds one UPDATE that clears PackedOnLuid on every TORDENIA_SENU row whose SerialNumber
        /// is in the given collection; the serial rows themselves stay in place. The values are
        /// written inline into the IN list, not as parameters.
        /// </summary>
        public static string RemoveSerialsFromLuid(Collection<string> serialsToRemoveFromLuid, DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Append("UPDATE ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(RecordsetHelper.TORDENIA_SENU));
            qryBuilder.Append(" SET ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(RecordsetHelper.TORDENIA_SENU, "PackedOnLuid"));
            qryBuilder.Append(" = NULL WHERE ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(RecordsetHelper.TORDENIA_SENU, "SerialNumber"));
            qryBuilder.Append(" IN (");

            // The first flag puts the separator only between values. For two serials the list
            // becomes the first value, then ", ", then the second, with no leading or trailing
            // comma.
            bool first = true;
            foreach (var serial in serialsToRemoveFromLuid)
            {
                if (!first)
                    qryBuilder.Append(", ");

                first = false;
                // Each serial goes through the builder's AsString before it is appended, so it
                // enters the text as a literal formed by the builder.
                qryBuilder.Append(qryBuilder.AsString(serial));
            }
            qryBuilder.Append(")");
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Writes the SELECT list, FROM and LEFT JOIN shared by GetQueryGetInventoryLockingDetails
        /// and GetQueryGetInventoryLockingDetailsWithoutLuid. It stops right after the last join
        /// condition, so a caller must append its WHERE or further joins next. Both callers
        /// therefore return the same columns in the same order.
        /// </summary>
        private static void GetQueryGetInventoryLockingDetailsSelectFromJoin(DbQueryBuilder qryBuilder)
        {
            // Every TORDENIA_INLD row is kept because of the left join. The BEAS reservation columns
            // are filled only when ExternalKey and CreatedBy match and the lock was not created by
            // "WMS". For WMS-created locks those columns are always NULL.
            qryBuilder.Select.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "InternalKey").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "BaseType").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "BaseEntry").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "Quantity").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "LogUnitIdentKey").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "StorLocCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "InvLockLevel").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "TordeniaWhsCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "WhsCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CreatedBy").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BatchNum").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "DistNumber").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_LINENUM").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_LINENUM2").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "LINK_TYPE").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "LINK_DOCENTRY").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "LINK_LINENUM").CRLF
                .From.CRLF
                .EscTableName(RecordsetHelper.TORDENIA_INLD).WithNoLock.CRLF
                .LeftJoin.CRLF.EscTableName(RecordsetHelper.BEAS_RESERVATION_LINE).WithNoLock.CRLF
                .On.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ExternalKey").Eq
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "InternalKey").CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CreatedBy").Eq
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "CreatedBy").CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CreatedBy").NotEq.AppendConstantValues("WMS");
        }

        /// <summary>
        /// Returns lock rows either by one lock key or by logistic unit plus optional filters. When
        /// inldInternalKey has a value, it is the only filter and every other argument is ignored.
        /// Otherwise luids chooses the logistic units, and storLocCode gates the rest: itemCode,
        /// qualityStatusCode and itriKey are applied only when storLocCode is neither null nor
        /// empty.
        /// </summary>
        public static string GetQueryGetInventoryLockingDetails(int? inldInternalKey, IList<int> luids, string storLocCode, string itemCode, string qualityStatusCode, int? itriKey, DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder(false);
            GetQueryGetInventoryLockingDetailsSelectFromJoin(qryBuilder);

            if (inldInternalKey.HasValue)
            {
                qryBuilder.CRLF.Where.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "InternalKey").Eq
                    .AppendConstantValues(inldInternalKey.Value);
            }
            else
            {
                // Unqualified column name. This relies on LogUnitIdentKey being unambiguous across
                // TORDENIA_INLD and the joined reservation table.
                qryBuilder.CRLF.Where.EscColumnName("LogUnitIdentKey");

                // A null or empty luids list does not mean any unit. It switches the filter to
                // LogUnitIdentKey IS NULL, so only locks that are not on a logistic unit come
                // back. For example, luids 5 and 9 give an IN list of those two keys, while an
                // empty list gives IS NULL.
                if (luids != null && luids.Count > 0)
                    qryBuilder.In.Append(" ( ").AppendConstantValues(luids).Append(" ) ");
                else
                    qryBuilder.IsNull.Append("");

                // Example: luids empty, storLocCode "A1", itemCode "X" and qualityStatusCode empty
                // give unit IS NULL AND StorLocCode = 'A1' AND ItemCode = 'X'. With storLocCode
                // empty, the same itemCode "X" adds nothing.
                if (!string.IsNullOrEmpty(storLocCode))
                {
                    qryBuilder.CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "StorLocCode").Eq
                        .AppendConstantValues(storLocCode);
                    if (!string.IsNullOrEmpty(itemCode))
                    {
                        qryBuilder.CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemCode").Eq
                            .AppendConstantValues(itemCode);
                    }

                    if (!string.IsNullOrEmpty(qualityStatusCode))
                    {
                        qryBuilder.CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "QualityStatusCode").Eq
                            .AppendConstantValues(qualityStatusCode);
                    }

                    // A null itriKey adds no condition, so locks with any
                    // ItemTransactionalInfoKey, including NULL, stay in the result.
                    if (itriKey.HasValue)
                    {
                        qryBuilder.CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey").Eq
                            .AppendConstantValues(itriKey.Value);
                    }
                }
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns locks that are not on a logistic unit and belong to the given TORDENIA_INVT inventory
        /// rows. The lock is matched to inventory by item, location, quality status and
        /// transactional info.
        /// </summary>
        public static string GetQueryGetInventoryLockingDetailsWithoutLuid(IList<int> inventoryKeys, DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder(false);

            // The shared head must come first, because the TORDENIA_INVT join below is appended
            // directly after its last join condition.
            GetQueryGetInventoryLockingDetailsSelectFromJoin(qryBuilder);

            // A lock matches an inventory row on item, location and quality status. On
            // transactional info it matches when both keys are equal or when the lock has none. A
            // lock whose ItemTransactionalInfoKey is NULL therefore pairs with every inventory row
            // of the same item, location and quality, whatever that row's key. It can appear once
            // for each such row whose key is in inventoryKeys.
            qryBuilder.LeftJoin.EscTableName(RecordsetHelper.TORDENIA_INVT).WithNoLock.CRLF
                .On.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemCode").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_INVT, "ItemCode").CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "StorLocCode").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_INVT, "StorLocCode").CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "QualityStatusCode").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_INVT, "QualityStatusCode").CRLF
                .And.Append(" ( ").EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_INVT, "ItemTransactionalInfoKey")
                .Or.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey").IsNull.Append(" ) ");

            // The filter on TORDENIA_INVT.InternalKey drops every lock that found no inventory row.
            // This makes the left join behave like an inner join here.
            qryBuilder.CRLF.Where.CRLF.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "LogUnitIdentKey").IsNull.CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_INVT, "InternalKey").In.Append(" ( ")
                .AppendConstantValues(inventoryKeys).Append(" ) ");
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Get query for locking details
        /// </summary>
        /// <param name="viewName">view name TORDENIA_INLDINVT or TORDENIA_CUSTINVT</param>
        /// <param name="locationCode">selected location</param>
        /// <param name="luid">selected logistic unit identifier, can be null in query</param>
        /// <param name="itemCode">selected item code</param>
        /// <returns>query string</returns>
        public static string GetQueryGetBeasReservation(string viewName, string orderByClause, string locationCode, int? luid, string itemCode, int? itriKey, string qualityStatusCode, DbTool dbTool)
        {
            // DistNumber falls back in three steps: the reservation line's own DistNumber, then
            // the OSRN DistNumber found through the reservation's SysNumber, then the literal '-'.
            // OSRN is joined on the reservation's SysNumber. When no reservation row matches, that
            // join finds nothing and the value is '-'.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            // BaseLine prefers the reservation line's BASE_LINENUM and falls back to the view's
            // BaseLine. For example, BASE_LINENUM 3 with view BaseLine 1 gives 3, and no joined
            // reservation gives 1. DISTINCT collapses rows that become identical after these
            // substitutions. The location and item filters are always written, with no null or
            // empty check, unlike the optional quality status filter below.
            qryBuilder.Select.Distinct.CRLF
                .EscTableColumnName(viewName, "LockingKey").CRLF.Comma
                .EscTableColumnName(viewName, "BaseType").CRLF.Comma
                .EscTableColumnName(viewName, "BaseEntry").CRLF.Comma
                .Append("COALESCE( ").EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_LINENUM")
                .Comma.EscTableColumnName(viewName, "BaseLine").Append(" )").As.EscColumnName("BaseLine").CRLF.Comma
                .EscTableColumnName(viewName, "ReservedQty").CRLF.Comma
                .EscTableColumnName(viewName, "Uom").CRLF.Comma
                .EscTableColumnName(viewName, "CardCode").CRLF.Comma
                .EscTableColumnName(viewName, "CardName").CRLF.Comma
                .EscTableColumnName(viewName, "BatchNumber").CRLF.Comma
                .Append("COALESCE( ").EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "DistNumber")
                .Comma.EscTableColumnName(RecordsetHelper.OSRN, "DistNumber").Comma.Append("'-' )").As.EscColumnName("DistNumber").CRLF
                .From.CRLF
                .EscTableName(viewName).WithNoLock.CRLF
                .LeftJoin.CRLF.EscTableName(RecordsetHelper.BEAS_RESERVATION_LINE).WithNoLock.CRLF
                .On.EscTableColumnName(viewName, "ExternalKey").Eq.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "InternalKey")
                .CRLF.LeftJoin.CRLF.EscTableName(RecordsetHelper.OSRN).WithNoLock.CRLF
                .On.EscTableColumnName(RecordsetHelper.OSRN, "ItemCode").Eq.EscTableColumnName(viewName, "ItemCode")
                .CRLF.And.EscTableColumnName(RecordsetHelper.OSRN, "SysNumber").Eq.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "SysNumber").CRLF
                .Where.CRLF.EscTableColumnName(viewName, "StorLocCode").Eq
                .AppendConstantValues(locationCode)
                .CRLF.And.EscTableColumnName(viewName, "ItemCode").Eq.AppendConstantValues(itemCode);

            if (!string.IsNullOrEmpty(qualityStatusCode))
            {
                qryBuilder.CRLF.And.EscTableColumnName(viewName, "QualityStatusCode").Eq
                    .AppendConstantValues(qualityStatusCode);
            }

            // luid chooses between one exact logistic unit and IS NULL. A null luid therefore
            // means locks not on a unit, not locks on any unit.
            qryBuilder.CRLF.And.EscTableColumnName(viewName, "LogUnitIdentKey");
            if (luid != null)
                qryBuilder.Eq.AppendConstantValues(luid.Value);
            else
                qryBuilder.IsNull.Append(string.Empty);
            // Without itriKey no transactional info filter is added, so rows with any
            // ItemTransactionalInfoKey, including NULL, are returned.
            if (itriKey.HasValue)
            {
                qryBuilder.CRLF.And.EscTableColumnName(viewName, "ItemTransactionalInfoKey").Eq
                    .AppendConstantValues(itriKey.Value);
            }

            // orderByClause is appended as raw SQL text without escaping. It must already be a
            // valid ORDER BY list for the columns selected above.
            if (!string.IsNullOrEmpty(orderByClause))
                qryBuilder.CRLF.OrderBy.CRLF
                    .Append(orderByClause);

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Add to query builder a condition for locking details query.
        /// </summary>
        /// <param name="qryBuilder">query builder to be build</param>
        /// <param name="cardCode">business partner card code</param>
        /// <param name="itemCode">item code represent the one item</param>
        /// <param name="baseType">base type</param>
        /// <param name="baseEntry">base entry</param>
        /// <param name="baseLine">base line</param>
        /// <param name="itriKey">item transactional internal key</param>
        public static void GetWhereClauseGetInventoryLockingByCustomerOrBeasOrder(
            DbQueryBuilder qryBuilder, string cardCode, string itemCode,
            string baseType, int? baseEntry, int? baseLine, int? itriKey)
        {
            // Appends three LEFT JOINs to derived tables, then WHERE and ORDER BY. The caller must
            // already have written a SELECT and FROM naming TORDENIA_INLD, because every join and
            // filter refers to its columns. Nothing may be added afterwards, since this ends with
            // ORDER BY. BEASTABLE1 links the lock's BaseEntry to a proposal picking DocEntry.
            // BEASTABLE2 maps that proposal's work order line keys to BEAS_FTSTL and its NUMMER.
            // BEASTABLE3 exposes the reservation's LINK_TYPE, matched on ExternalKey.
            qryBuilder.CRLF.LeftJoin.Append("(").Select
                .EscColumnName("DocEntry").Comma.EscColumnName("WoDocEntry").Comma.EscColumnName("WoLineNumber")
                .Comma.EscColumnName("WoLineNumber2")
                .From.EscTableName(RecordsetHelper.BEAS_WMS_PROPOSALPICKING).Append(")").As.EscTableName("BEASTABLE1")
                .On.EscTableColumnName("BEASTABLE1", "DocEntry").Eq.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "BaseEntry")
                .CRLF.LeftJoin.Append("(").Select
                .EscColumnName("BELNR_ID").Comma.EscColumnName("BELPOS_ID").Comma.EscColumnName("POS_ID").Comma
                .EscColumnName("NUMMER")
                .From.EscTableName(RecordsetHelper.BEAS_FTSTL).Append(")").As.EscTableName("BEASTABLE2")
                .On.EscTableColumnName("BEASTABLE1", "WoDocEntry").Eq.EscTableColumnName("BEASTABLE2", "BELNR_ID")
                .And.EscTableColumnName("BEASTABLE1", "WoLineNumber").Eq.EscTableColumnName("BEASTABLE2", "BELPOS_ID")
                .And.EscTableColumnName("BEASTABLE1", "WoLineNumber2").Eq.EscTableColumnName("BEASTABLE2", "POS_ID")
                .CRLF.LeftJoin.Append("(").Select
                .EscTableColumnNameWithAlias(RecordsetHelper.BEAS_RESERVATION_LINE, "InternalKey", "ExternalKey").Comma
                .EscColumnName("LINK_TYPE")
                .From.EscTableName(RecordsetHelper.BEAS_RESERVATION_LINE).Append(")").As.EscTableName("BEASTABLE3")
                .On.EscTableColumnName("BEASTABLE3", "ExternalKey").Eq.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ExternalKey")
                .CRLF.Where.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemCode").Eq.AppendConstantValues(itemCode)
                .CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey");

            // With no itriKey the filter becomes IS NULL instead of being dropped, so only locks
            // without transactional info qualify.
            if (itriKey.HasValue)
                qryBuilder.Eq.AppendConstantValues(itriKey.Value);
            else
                qryBuilder.Append(" IS NULL ");

            // This branch needs baseEntry and baseLine to have values, because .Value on a null
            // int? throws InvalidOperationException before any SQL exists. It matches locks of the
            // given BaseType whose proposal DocEntry and FTSTL NUMMER equal those values, whose
            // CardCode is NULL or empty, and whose reservation has no LINK_TYPE.
            qryBuilder.CRLF.And.Append(" ( ( ").EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "BaseType").Eq
                .AppendConstantValues(baseType)
                .And.EscTableColumnName("BEASTABLE1", "DocEntry").Eq.AppendConstantValues(baseEntry.Value)
                .And.EscTableColumnName("BEASTABLE2", "NUMMER").Eq.AppendConstantValues(baseLine.Value)
                .And.Append(" ( ").EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CardCode").IsNull.Or
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CardCode").Eq.AppendConstantValues(string.Empty).Append(" ) ")
                .And.EscTableColumnName("BEASTABLE3", "LINK_TYPE").IsNull
                .Append(") ");
            // The opening " ( ( " leaves one parenthesis open after the branch above closes, so
            // the optional OR sits inside it. The result is the branch OR CardCode = cardCode, and
            // the " ) " below closes it in both cases. An empty cardCode leaves the branch alone.
            if (!string.IsNullOrEmpty(cardCode))
            {
                qryBuilder.Or.CRLF.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CardCode").Eq.AppendConstantValues(cardCode);
            }

            // The unqualified BaseType in ORDER BY is resolved against the caller's select list
            // and tables. Rows with equal BaseType get no further ordering.
            qryBuilder.Append(" ) ").CRLF.OrderBy.EscColumnName("BaseType").Desc.Append("");
        }

        /// <summary>
        /// Lists locks with InvLockLevel 'D', not created by "WMS", whose reservation line has
        /// BASE_TYPE "wo" and no LINK_TYPE. Results are limited to the warehouse and the BEAS_FTSTL
        /// NUMMER taken from beasProduction. The inner joins drop locks with no reservation, no
        /// matching FTSTL line or no TORDENIA_OSEL location. TORDENIA_LUID and TORDENIA_ITRI are
        /// left joins, so locks off a unit or without transactional info stay, with NULL SSCC,
        /// IsFullPallet or BatchNumber.
        /// </summary>
        public static DbQueryBuilder GetQueryGetBeasReservationsForWorkOrderLine(BeasProductionOrderInfo beasProduction, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            // The reservation line reaches BEAS_FTSTL only when BASE_DOCENTRY, BASE_LINENUM and
            // BASE_LINENUM2 all equal BELNR_ID, BELPOS_ID and POS_ID. The NUMMER filter then picks
            // one line among those matches.
            qryBuilder.Select.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "StorLocCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "Quantity").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "QualityStatusCode").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_LUID, "IsFullPallet").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn(RecordsetHelper.TORDENIA_INLD, "LogUnitIdentKey").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_LUID, "SSCC").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_ITRI, "BatchNumber").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn(RecordsetHelper.TORDENIA_ITRI, "BestBeforeDate").CRLF.Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "InternalKey")
                .CRLF.From.CRLF.EscTableName(RecordsetHelper.TORDENIA_INLD)
                .CRLF.InnerJoin.EscTableName(RecordsetHelper.BEAS_RESERVATION_LINE).On.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ExternalKey").Eq.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "InternalKey")
                .CRLF.InnerJoin.EscTableName(RecordsetHelper.BEAS_FTSTL).On.CRLF
                .EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_DOCENTRY").Eq.EscTableColumnName(RecordsetHelper.BEAS_FTSTL, "BELNR_ID")
                .CRLF.And.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_LINENUM").Eq.EscTableColumnName(RecordsetHelper.BEAS_FTSTL, "BELPOS_ID")
                .CRLF.And.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_LINENUM2").Eq.EscTableColumnName(RecordsetHelper.BEAS_FTSTL, "POS_ID")
                .CRLF.InnerJoin.EscTableName(RecordsetHelper.TORDENIA_OSEL).On.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "StorLocCode").Eq.EscTableColumnName(RecordsetHelper.TORDENIA_OSEL, "Code")
                .CRLF.LeftJoin.EscTableName(RecordsetHelper.TORDENIA_LUID).On.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "LogUnitIdentKey").Eq.EscTableColumnName(RecordsetHelper.TORDENIA_LUID, "InternalKey")
                .CRLF.LeftJoin.EscTableName(RecordsetHelper.TORDENIA_ITRI).On.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "ItemTransactionalInfoKey").Eq.EscTableColumnName(RecordsetHelper.TORDENIA_ITRI, "InternalKey")
                .CRLF.Where.CRLF.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "InvLockLevel").Eq.AppendConstantValues('D')
                .CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_INLD, "CreatedBy").NotEq.AppendConstantValues("WMS")
                .CRLF.And.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "BASE_TYPE").Eq.AppendConstantValues("wo")
                .CRLF.And.EscTableColumnName(RecordsetHelper.BEAS_RESERVATION_LINE, "LINK_TYPE").IsNull
                .CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_OSEL, "TordeniaWhsCode").Eq
                .ParameterWithValue(beasProduction.TordeniaWarehouseCode)
                .And.EscTableColumnName(RecordsetHelper.BEAS_FTSTL, "NUMMER").Eq
                .ParameterWithValue(beasProduction.SelectedProductionOrderLineNum);
            return qryBuilder;
        }

        /// <summary>
        /// Returns every OITB row as item group name and code, with no WHERE clause.
        /// </summary>
        public static string GetQueryGetItemGroups(CultureInfo cultureDatabase)
        {
            StringBuilder queryText = new StringBuilder();
            queryText.Append("SELECT ");
            // Each column is written with an AS alias equal to its own name, so readers can find
            // the values by those names.
            SqlCommandHelper.AddTableColumnNameWithAs(queryText, RecordsetHelper.OITB, "ItmsGrpNam", "ItmsGrpNam");
            queryText.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryText, RecordsetHelper.OITB, "ItmsGrpCod", "ItmsGrpCod");
            queryText.Append(" FROM ");
            queryText.Append(SqlCommandHelper.EscapeTableName(RecordsetHelper.OITB));

            return queryText.ToString();
        }

        /// <summary>
        /// Picks one warehouse code for an item: the item's default warehouse when it is set,
        /// otherwise a code from OWHS. NULLIF turns an empty DfltWH into NULL, so the IFNULL
        /// fallback covers empty strings too. For example, DfltWH 'W01' returns 'W01', while DfltWH
        /// '' or NULL returns some OWHS.WhsCode.
        /// </summary>
        public static string GetQueryGetWarehouseCodeForItem(string itemCode, DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.AppendFormat("SELECT TOP 1 " + qryBuilder.IFNULL + "( NULLIF( {0}, '' ), {1} ) AS {2}",
                SqlCommandHelper.EscapeTableColumnName(RecordsetHelper.OITM, "DfltWH"),
                SqlCommandHelper.EscapeTableColumnName(RecordsetHelper.OWHS, "WhsCode"),
                SqlCommandHelper.EscapeColumnName("DfltWH"));
            // OITM and OWHS are separated by a comma, which makes a cross join: the item row pairs
            // with every warehouse except "*". TOP 1 keeps one pair, and with no ORDER BY the
            // database decides which warehouse supplies the fallback. If OWHS holds no code other
            // than "*", no row comes back even when DfltWH is set.
            qryBuilder.AppendFormat("\r\n FROM {0} {1}, {2}", SqlCommandHelper.EscapeTableName(RecordsetHelper.OITM),
                qryBuilder.WITH_NOLOCK,
                SqlCommandHelper.EscapeTableName(RecordsetHelper.OWHS));
            qryBuilder.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName(RecordsetHelper.OITM, "ItemCode"), qryBuilder.AsString(itemCode));
            qryBuilder.AppendFormat("\r\n AND {0} <> {1}",
                SqlCommandHelper.EscapeTableColumnName(RecordsetHelper.OWHS, "WhsCode"), qryBuilder.AsString("*"));
            return qryBuilder.ToString();
        }

        /// <summary>
        /// With a null or empty name, every shipping type is returned; otherwise only exact
        /// TrnspName matches. The name is formatted and escaped with dbCulture before it is
        /// inserted.
        /// </summary>
        public static string GetQueryGetShippingType(string shippingTypeName, CultureInfo dbCulture)
        {
            StringBuilder queryText = new StringBuilder(255);
            queryText.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OSHP, "TrnspCode");
            queryText.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OSHP, "TrnspName");
            queryText.Append(" FROM ");
            queryText.Append(SqlCommandHelper.EscapeTableName(RecordsetHelper.OSHP));
            if (!string.IsNullOrEmpty(shippingTypeName))
            {
                queryText.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OSHP, "TrnspName");
                queryText.Append(" = ");
                queryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shippingTypeName, dbCulture));
            }
            return queryText.ToString();
        }

        /// <summary>
        /// Finds a contact person by exact name within one business partner. Both filters are
        /// always written; neither argument is checked for null or empty before it is formatted
        /// with dbCulture.
        /// </summary>
        public static string GetQueryGetContactPerson(string contactPersonName, string cardCode, CultureInfo dbCulture)
        {
            StringBuilder queryText = new StringBuilder(255);
            queryText.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OCPR, "CntctCode");
            queryText.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OCPR, "Name");
            queryText.Append(" FROM ");
            queryText.Append(SqlCommandHelper.EscapeTableName(RecordsetHelper.OCPR));
            queryText.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OCPR, "Name");
            queryText.Append(" = ");
            queryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(contactPersonName, dbCulture));
            queryText.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryText, RecordsetHelper.OCPR, "CardCode");
            queryText.Append(" = ");
            queryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCulture));
            return queryText.ToString();
        }

        /// <summary>
        /// Production lines and SBO warehouse codes for every proposal line of one BEAS document.
        /// Lines whose ProductionLine has no TORDENIA_OSEL location or warehouse are dropped by the
        /// inner joins.
        /// </summary>
        public static string GetQueryGetProdLineAndWhsForBeasWOs(int beasDocEntry, DbTool dbtool)
        {
            // beasDocEntry is formatted with the tool's CultureInfo and inlined. The ORDER BY on
            // DocEntry, WO_POS and LineNum fixes the order of that document's proposal lines.
            DbQueryBuilder queryBuilder = dbtool
                .GetQueryBuilder(false)
                .Select.EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocEntry").Comma
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "WO_POS").Comma
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "LineNum").Comma
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "ProductionLine").Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_OSWH, "SboWhsCode").CRLF.From.EscTableName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING)
                .CRLF.InnerJoin.EscTableName(RecordsetHelper.TORDENIA_OSEL).On
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "ProductionLine").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_OSEL, "Code")
                .CRLF.InnerJoin.EscTableName(RecordsetHelper.TORDENIA_OSWH).On
                .EscTableColumnName(RecordsetHelper.TORDENIA_OSEL, "TordeniaWhsCode").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_OSWH, "Code")
                .CRLF.Where
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocEntry").Eq
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue(beasDocEntry, dbtool.CultureInfo)).CRLF
                .OrderBy
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocEntry").Comma
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "WO_POS").Comma
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "LineNum");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the TORDENIA_PLPL lines of open pick list proposals (header DocStatus 'O') that
        /// point at baseEntry and at one of the given lines through BaseType, BaseEntry and
        /// BaseLine.
        /// </summary>
        public static string GetQueryCheckExistingPickListProposal(int baseEntry, Collection<DocumentRef> positionLines, DbTool dbtool)
        {
            List<int> baseLines = new List<int>();

            // The DocEntry of each position line is collected and compared against
            // TORDENIA_PLPL.BaseLine.
            foreach (DocumentRef line in positionLines)
            {
                baseLines.Add(line.DocEntry);
            }

            // TORDENIA_PLPH is left joined, but the DocStatus filter in WHERE discards PLPL rows
            // that have no header. Only lines with an open header remain. The line numbers go into
            // the IN list through FormatAndEscapeColumnValue as a single formatted value.
            DbQueryBuilder queryBuilder = dbtool
                .GetQueryBuilder(false)
                .Select.EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "DocEntry").Comma
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "LineNum").CRLF.From.EscTableName(RecordsetHelper.TORDENIA_PLPL)
                .CRLF.LeftJoin.EscTableName(RecordsetHelper.TORDENIA_PLPH).On
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "DocEntry").Eq
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPH, "DocEntry")
                .CRLF.Where.EscTableColumnName(RecordsetHelper.TORDENIA_PLPH, "DocStatus").Eq
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbtool.CultureInfo)).CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "BaseType").Eq
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue("2147483000", dbtool.CultureInfo)).CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "BaseEntry").Eq
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, dbtool.CultureInfo)).CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "BaseLine").In.AppendFormat(" ( {0} )", SqlCommandHelper.FormatAndEscapeColumnValue(baseLines, dbtool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// One row per BEAS proposal line of the document, with its pick list proposal line if one
        /// exists. Lines with no proposal keep NULLs in the TORDENIA_PLPL and TORDENIA_PLPH columns.
        /// </summary>
        public static string GetQueryGetPickListProposal(int docEntry, DbTool dbtool)
        {
            // The PLPL match on BaseType, BaseEntry and BaseLine sits in the ON clause, not in
            // WHERE. That is what keeps proposal lines with no pick list line; moving it to WHERE
            // would drop them. FullStockStatus becomes '' when nothing joined. Quantity and
            // LogUnitIdentKey are each selected twice: once raw and once through
            // GetSelectPartIsColumnNull.
            DbQueryBuilder queryBuilder = dbtool
                .GetQueryBuilder(false)
                .Select.EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocEntry").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "LineNum").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "ItemCode").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "NotLockedQty").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "CardCode").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "SboWhsCode").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocDueDate").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "Quantity").Comma.CRLF
                .Append(SboRecordsetHelper.GetSelectPartIsColumnNull(RecordsetHelper.TORDENIA_PLPL, "Quantity", "Quantity")).Comma.CRLF
                .Append("COALESCE(")
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "FullStockStatus").Append(" , '' )").As.EscColumnName("FullStockStatus").Comma.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "LogUnitIdentKey").Comma.CRLF
                .Append(SboRecordsetHelper.GetSelectPartIsColumnNull(RecordsetHelper.TORDENIA_PLPL, "LogUnitIdentKey", "LogUnitIdentKey")).Comma.CRLF
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPH, "DestStorLocCode").CRLF.From
                .EscTableName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING).CRLF.LeftJoin.EscTableName(RecordsetHelper.TORDENIA_PLPL).On
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "BaseType").Eq
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue("2147483000", dbtool.CultureInfo)).CRLF
                .And.EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "BaseEntry").Eq.EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocEntry")
                .CRLF.And.EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "BaseLine").Eq.EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "LineNum")
                .CRLF.LeftJoin.EscTableName(RecordsetHelper.TORDENIA_PLPH).On
                .EscTableColumnName(RecordsetHelper.TORDENIA_PLPL, "DocEntry").Eq.EscTableColumnName(RecordsetHelper.TORDENIA_PLPH, "DocEntry")
                .CRLF.Where
                .EscTableColumnName(RecordsetHelper.BEASV_WMS_PROPOSAL_PICKING, "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbtool.CultureInfo));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Deletes TORDENIA_INLD rows with that BaseType and a BaseEntry strictly below
        /// beasDocEntry. For example, 120 removes rows with BaseEntry 119 and lower and keeps 120
        /// and above. The columns are unqualified because only one table is involved.
        /// </summary>
        public static string GetQueryDeleteOldRubbishLocks(int beasDocEntry, DbTool dbtool)
        {
            DbQueryBuilder queryBuilder = dbtool.GetQueryBuilder(false).DeleteFrom.EscTableName(RecordsetHelper.TORDENIA_INLD)
                .Where.EscColumnName("BaseType").Eq.AppendConstantValues("2147483000").And.EscColumnName("BaseEntry").Lt.AppendConstantValues(beasDocEntry);

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Finds open lines (LineStatus 'O') of one sales order for one item, together with the
        /// order's CardCode and CardName. The result has one row per matching line, identified only
        /// by RDR1.DocEntry. salesOrderDocEntry is an int appended directly, while strings go
        /// through AsString.
        /// </summary>
        public static string GetQueryGetOpenSalesOrderLine(int salesOrderDocEntry, string itemCode, string cardCode, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ",
                queryBuilder.AsIdentifier(RecordsetHelper.RDR1, "DocEntry"), ", ",
                queryBuilder.AsIdentifier(RecordsetHelper.ORDR, "CardCode"), ", ",
                queryBuilder.AsIdentifier(RecordsetHelper.ORDR, "CardName"),
                "\r\n FROM ", queryBuilder.AsIdentifier(RecordsetHelper.RDR1),
                "\r\n INNER JOIN ", queryBuilder.AsIdentifier(RecordsetHelper.ORDR),
                " ON ", queryBuilder.AsIdentifier(RecordsetHelper.ORDR, "DocEntry"), " = ", queryBuilder.AsIdentifier(RecordsetHelper.RDR1, "DocEntry"),
                "\r\n WHERE ", queryBuilder.AsIdentifier(RecordsetHelper.RDR1, "ItemCode"), " = ", queryBuilder.AsString(itemCode),
                " AND ", queryBuilder.AsIdentifier(RecordsetHelper.RDR1, "DocEntry"), " = ", salesOrderDocEntry,
                " AND ", queryBuilder.AsIdentifier(RecordsetHelper.RDR1, "LineStatus"), " = ", queryBuilder.AsString("O"));

            // An empty cardCode skips the partner check, so the order matches whatever its
            // partner. A non-empty one must equal ORDR.CardCode.
            if (!string.IsNullOrEmpty(cardCode))
            {
                queryBuilder.Append(" AND ", queryBuilder.AsIdentifier(RecordsetHelper.ORDR, "CardCode"), " = ", queryBuilder.AsString(cardCode));
            }

            return queryBuilder.ToString();
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class RecordsetHelper
    {
        /// <summary>
        /// The file modifier keeps these constants visible only inside this source file. Each value
        /// is identical to its name and reaches the SQL only through the escaping helpers, which
        /// add the quoting.
        /// </summary>
        public const string BEASV_WMS_PROPOSAL_PICKING = "BEASV_WMS_PROPOSAL_PICKING";
        public const string BEAS_FTSTL = "BEAS_FTSTL";
        public const string BEAS_RESERVATION_LINE = "BEAS_RESERVATION_LINE";
        public const string BEAS_WMS_PROPOSALPICKING = "BEAS_WMS_PROPOSALPICKING";
        public const string OCPR = "OCPR";
        public const string OITB = "OITB";
        public const string OITM = "OITM";
        public const string ORDR = "ORDR";
        public const string OSHP = "OSHP";
        public const string OSRN = "OSRN";
        public const string OWHS = "OWHS";
        public const string RDR1 = "RDR1";
        public const string TORDENIA_INLD = "TORDENIA_INLD";
        public const string TORDENIA_INVT = "TORDENIA_INVT";
        public const string TORDENIA_ITRI = "TORDENIA_ITRI";
        public const string TORDENIA_LUID = "TORDENIA_LUID";
        public const string TORDENIA_OSEL = "TORDENIA_OSEL";
        public const string TORDENIA_OSWH = "TORDENIA_OSWH";
        public const string TORDENIA_PLPH = "TORDENIA_PLPH";
        public const string TORDENIA_PLPL = "TORDENIA_PLPL";
        public const string TORDENIA_SENU = "TORDENIA_SENU";
    }
}
