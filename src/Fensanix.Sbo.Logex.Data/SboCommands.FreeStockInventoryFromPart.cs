
/*
 * Builds a parenthesised SQL subquery that sums free stock in TORDENIA_INVT for each item, quality
 * status and warehouse, and adds more columns depending on the grouping level. It appends to the
 * caller's builder in one pass: the join text, the SELECT list, the FROM and JOIN clauses, the
 * WHERE filters, a GROUP BY that mirrors the select, and then the closing parenthesis with an
 * optional alias. The select and GROUP BY branches must change together, because every
 * non-aggregated column that is selected has to be grouped. Filters are added only for the
 * arguments that are supplied.
 */
namespace Fensanix.Sbo.Logex.Data
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;

    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Extensions;
    using Fensanix.Sbo.Logex.Data.SearchParams;
    using Fensanix.Sbo.Logex.Shared.Enums;

    public static partial class SboCommands
    {
        /// <summary>
        /// Returns nothing; the whole result is the text and parameters written into qryBuilder. An
        /// unsupported grouping level throws after part of the SELECT has already been written.
        /// </summary>
        private static void BuildCombinedFreeStockInventoryFromPart(DbQueryBuilder qryBuilder, string join,
            string asTableName, InventoryGroupingLevel groupingLevel, string tordeniaWarehouseCode, string batchNumber,
            bool excludeLostAndFound, bool excludeDisallowedLocations, bool? isPickLocation, bool onlyFromBin, string itemCode,
            int? itriKey, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
            bool prioritizePickLocations, CultureInfo cultureDatabase)

        {
            // The join text is emitted exactly as given, before the opening parenthesis, so the
            // subquery can sit inside the caller's outer statement.
            qryBuilder.Append(join);
            // With IFNULL, an all-NULL group gives a second-unit total of 0; a plain SUM would
            // give NULL.
            qryBuilder
                .Append("(")
                .Select.Append("SUM(").EscTableColumnName("TORDENIA_INVT", "Quantity").Append(")").As.EscColumnName("InventoryQuantity").Comma
                .Append("SUM(").Append(qryBuilder.IFNULL + "(").EscTableColumnName("TORDENIA_INVT", "QuantityUom2").Append(", 0)").Append(")").As.EscColumnName("InventoryQuantityUom2").Comma
                .EscTableColumnNameWithAlias("TORDENIA_INVT", "ItemCode", "ItemCode").Comma
                .EscTableColumnNameWithAlias("TORDENIA_INVT", "QualityStatusCode", "QualityStatus").Comma
                .EscTableColumnNameWithAlias("TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
            // Only Detail adds location columns here, while the other known levels add nothing.
            // Any other level throws, and the builder is left holding a partial query.
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    break;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    break;
                case InventoryGroupingLevel.Detail:
                    qryBuilder.Comma.EscTableColumnNameWithAlias("TORDENIA_INVT", "StorLocCode", "LocationCode")
                        .Comma.EscTableColumnNameWithAlias("TORDENIA_OSSL", "LocationType", "LocationType")
                        .Comma.EscTableColumnNameWithAlias("TORDENIA_INVT", "InternalKey", "InternalKey");
                    break;
                case InventoryGroupingLevel.LUID:
                    break;
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
            }

            // Both Detail and LUID select these columns, and they depend on the TORDENIA_LMLU join
            // that is added further down for the same two levels.
            if (groupingLevel == InventoryGroupingLevel.Detail || groupingLevel == InventoryGroupingLevel.LUID)
            {
                qryBuilder.Comma.EscTableColumnNameWithAlias("TORDENIA_INVT", "LogUnitIdentKey", "LUID")
                    .Comma.EscTableColumnNameWithAlias("TORDENIA_LMLU", "MasterLUID", "MasterLUID");
            }

            if (groupingLevel != InventoryGroupingLevel.ItemQualityStatus)
            {
                // IsPickLoc comes from TORDENIA_OSSL, so that table must be joined. Detail joins
                // it with an inner join, and the other non-ItemQualityStatus levels join it with a
                // left join when this flag is set.
                if (prioritizePickLocations)
                {
                    qryBuilder.Comma.EscTableColumnName("TORDENIA_OSSL", "IsPickLoc");
                }
                else if (groupingLevel == InventoryGroupingLevel.BatchNumberBestBeforeDate)
                {
                    // For BatchNumberBestBeforeDate without prioritisation, an IsPickLoc column
                    // holding NULL is still produced. Detail and LUID get no IsPickLoc column in
                    // this case.
                    qryBuilder = qryBuilder.Comma.NULL.EscColumnName("IsPickLoc");
                }

                // The ItriKey column is grouped by TORDENIA_INVT.ItemTransactionalInfoKey, and the
                // GROUP BY below also adds batch number, internal batch number and best-before
                // date, so each batch and date keeps its own row even though only the key is
                // selected.
                qryBuilder.Comma.EscTableColumnNameWithAlias("TORDENIA_INVT", "ItemTransactionalInfoKey", "ItriKey");
            }

            // The inner joins keep only stock whose location exists in TORDENIA_OSEL and whose
            // item is in TORDENIA_OITM_MANAGED_BY_TORDENIA. The left join to TORDENIA_ITRI keeps
            // stock that has no transactional info, with NULL batch columns.
            qryBuilder.From.EscTableName("TORDENIA_INVT")
                .InnerJoin.EscTableName("TORDENIA_OSEL").WithNoLock
                .On.EscTableColumnName("TORDENIA_OSEL", "Code").Eq
                .EscTableColumnName("TORDENIA_INVT", "StorLocCode")
                .InnerJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock
                .On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq
                .EscTableColumnName("TORDENIA_INVT", "ItemCode")
                .LeftJoin.EscTableName("TORDENIA_ITRI").WithNoLock
                .On.EscTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey").Eq
                .EscTableColumnName("TORDENIA_ITRI", "InternalKey");

            // TORDENIA_LMLU is a left join, so logistic units without a master still appear, with a
            // NULL MasterLUID.
            if (groupingLevel == InventoryGroupingLevel.Detail || groupingLevel == InventoryGroupingLevel.LUID)
            {
                GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", "TORDENIA_LMLU", qryBuilder);
                // This ON clause is written after the sub-select that was appended as
                // TORDENIA_LMLU, and it joins that sub-select by logistic unit key.
                qryBuilder.On.EscTableColumnName("TORDENIA_INVT", "LogUnitIdentKey").Eq
                    .EscTableColumnName("TORDENIA_LMLU", "LUID");
            }

            if (groupingLevel == InventoryGroupingLevel.Detail)
            {
                // At Detail level, stock at a location with no TORDENIA_OSSL row is dropped. The
                // pick-location test is added to this ON clause with AND, which filters the inner
                // join just as a WHERE would.
                qryBuilder.InnerJoin.EscTableName("TORDENIA_OSSL").WithNoLock
                    .On.EscTableColumnName("TORDENIA_INVT", "StorLocCode").Eq.EscTableColumnName("TORDENIA_OSSL", "Code");

                if (isPickLocation != null)
                {
                    qryBuilder = qryBuilder.And.EscTableColumnName("TORDENIA_OSSL", "IsPickLoc").Eq;
                    // The boolean goes through SboBooleanConvertor to its column form and is then
                    // written as a literal using the database culture, not as a parameter.
                    qryBuilder.Append(
                        SqlCommandHelper.FormatAndEscapeColumnValue(new SboBooleanConvertor().ConvertBOPropertyToColumn(isPickLocation.Value), cultureDatabase));
                }

                // Restricts Detail rows to locations that also have a TORDENIA_OSBI row. This flag
                // has no effect at other levels.
                if (onlyFromBin)
                {
                    qryBuilder.InnerJoin.EscTableName("TORDENIA_OSBI").WithNoLock
                        .On.EscTableColumnName("TORDENIA_INVT", "StorLocCode").Eq.EscTableColumnName("TORDENIA_OSBI", "Code");
                }
            }
            else if (groupingLevel != InventoryGroupingLevel.ItemQualityStatus && prioritizePickLocations)
            {
                // A left join is used here, so no stock rows are lost. Locations without a
                // TORDENIA_OSSL row give a NULL IsPickLoc.
                qryBuilder.LeftJoin.EscTableName("TORDENIA_OSSL").WithNoLock
                    .On.EscTableColumnName("TORDENIA_INVT", "StorLocCode").Eq.EscTableColumnName("TORDENIA_OSSL", "Code");
            }

            // The first filter that is written uses WHERE and each later one uses AND. For
            // example, with only a warehouse code given, the result is WHERE
            // TORDENIA_OSEL.TordeniaWhsCode = parameter. With no filters at all, no WHERE is
            // written.
            string tmpWhere = "\r\n    WHERE ";

            if (!string.IsNullOrEmpty(itemCode))
            {
                qryBuilder.Append(tmpWhere).EscTableColumnName("TORDENIA_INVT", "ItemCode").Eq.ParameterWithValue(itemCode);
                tmpWhere = " AND ";
            }

            // When both exclusion flags are true, only the disallowed-locations list is applied
            // and the lost-and-found exclusion is skipped.
            if (excludeDisallowedLocations)
            {
                qryBuilder = qryBuilder.Append(tmpWhere).EscTableColumnName("TORDENIA_OSEL", "Code").Not.In.Append("(");
                qryBuilder.Append(GetQueryGetDisallowedLocationsForOrderByLevelLUID());
                qryBuilder.Append(" ) ");
                tmpWhere = " AND ";
            }
            else if (excludeLostAndFound)
            {
                qryBuilder.Append(tmpWhere);
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSEL", "Code");
                qryBuilder.Not.In.Append(" ( ");
                // The inner query lists every warehouse's lost-and-found location. IFNULL turns a
                // NULL into an empty string, because a NULL in a NOT IN list makes the test
                // unknown for every row and would filter out all stock.
                qryBuilder.Flags(QBF.PARENTHESIS)
                    .Select.Append(qryBuilder.IFNULL + "(").EscTableColumnName("TORDENIA_OSWH", "StorLocLostAndFound").Comma
                    .Append("'' )")
                    .Flags(QBF.APPEND_SELECT);
                qryBuilder.From.EscTableName("TORDENIA_OSWH");
                qryBuilder.Append(" ) "); 
                tmpWhere = " AND ";
            }

            // Only null skips this filter, so an empty string still adds a condition that compares
            // against an empty code.
            if (tordeniaWarehouseCode != null)
            {
                qryBuilder.Append(tmpWhere);
                qryBuilder.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode").Eq.ParameterWithValue(tordeniaWarehouseCode);
                tmpWhere = " AND ";
            }

            // A batch number takes precedence over itriKey, and when both are missing there is no
            // batch filter. Rows with no TORDENIA_ITRI match have a NULL BatchNumber and so fail
            // the batch-number test.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                qryBuilder.Append(tmpWhere).EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Eq.ParameterWithValue(batchNumber);
                tmpWhere = " AND ";
            }
            else if (itriKey != null)
            {
                qryBuilder.Append(tmpWhere).EscTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey").Eq.ParameterWithValue(itriKey);
                tmpWhere = " AND ";
            }

            // The attribute helper receives the current connector, and tmpWhere is not updated
            // afterwards, so this must stay the last filter before GROUP BY.
            if (listOfBatchAttributes != null && listOfBatchAttributes.Keys.Count > 0)
            {
                AddBatchAttributesWhereClause(qryBuilder, tmpWhere, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), listOfBatchAttributes);
            }

            // These three keys match the three non-aggregated columns that every level selects.
            qryBuilder.GroupBy.EscTableColumnName("TORDENIA_INVT", "ItemCode").Comma
                .EscTableColumnName("TORDENIA_INVT", "QualityStatusCode").Comma
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode");
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    break;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    break;
                case InventoryGroupingLevel.Detail:
                    qryBuilder.Comma.EscTableColumnName("TORDENIA_INVT", "StorLocCode")
                        .Comma.EscTableColumnName("TORDENIA_OSSL", "LocationType")
                        .Comma.EscTableColumnName("TORDENIA_INVT", "InternalKey");
                    break;
                case InventoryGroupingLevel.LUID:
                    break;
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
            }

            if (groupingLevel == InventoryGroupingLevel.Detail || groupingLevel == InventoryGroupingLevel.LUID)
            {
                qryBuilder.Comma.EscTableColumnName("TORDENIA_INVT", "LogUnitIdentKey").Comma
                    .EscTableColumnName("TORDENIA_LMLU", "MasterLUID");
            }

            if (groupingLevel != InventoryGroupingLevel.ItemQualityStatus)
            {
                // These columns come from the left-joined TORDENIA_ITRI, so stock without
                // transactional info forms one group with NULL batch values for each remaining
                // key.
                qryBuilder.Comma.EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Comma
                    .EscTableColumnName("TORDENIA_ITRI", "InternalBatchNumber").Comma
                    .EscTableColumnName("TORDENIA_ITRI", "BestBeforeDate").Comma.EscTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey");

                // IsPickLoc is grouped only when it was selected from TORDENIA_OSSL. The NULL
                // constant used for BatchNumberBestBeforeDate needs no grouping.
                if (prioritizePickLocations)
                {
                    qryBuilder.Comma.EscTableColumnName("TORDENIA_OSSL", "IsPickLoc");
                }
            }

          // When an alias is given, the subquery is closed and named with it; otherwise it is only
          // closed, on a new line, and left without a name.
          if (!string.IsNullOrEmpty(asTableName))
          {
              qryBuilder.Append(" ) ").As.EscColumnName(asTableName);
          }
          else
          {
              qryBuilder.Append(" \r\n )");
          }
        }
    }
}
