/*
 * Writes the FROM and JOIN part of a combined free-stock query. One inventory source at the
 * requested grouping level sets the row grain, and coarser inventory sources and locked-quantity
 * sources of the same or coarser level are left-joined to it. After the select list, the sources
 * come either from TMP_TN_GetFreeStock tables on the MSSQL path or from inline sources built by
 * BuildCombinedFreeStockInventoryFromPart and BuildCombinedFreeStockLockedFromPart with the
 * GetFreeStockParams filters. Each ON clause comes from BuildCombinedFreeStockJoinOnPart and is
 * keyed to the coarser level of the pair. An inner join to TORDENIA_OITM_MANAGED_BY_TORDENIA and
 * level-dependent lookup joins follow, and no WHERE clause is written.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
            #region Commmon queries

        /// <summary>
        /// Appends to qryBuilder in a fixed order: the select list, the sources with their ON
        /// clauses, the managed-item join, then the lookups. Each ON clause is written straight
        /// after the table it belongs to, so reordering the calls inside a case would attach
        /// conditions to the wrong join. Any GroupingLevel other than ItemQualityStatus,
        /// BatchNumberBestBeforeDate, LUID or Detail throws a FensanixException built by
        /// InventoryGroupingLevelNotSupported.
        /// </summary>
        private static void BuildCombinedFreeStockWithoutWhereClause(DbQueryBuilder qryBuilder, GetFreeStockParams parameters, DbTool dbTool)
        {
            // The select list is written first. The same string "MasterLUIDTable" is the alias
            // given to the second TORDENIA_LUID join in the LUID lookups below, so the two must
            // stay in step if either is renamed.
            BuildCombinedFreeStockSelectPart(qryBuilder, parameters, "MasterLUIDTable");

            // The temp-table path is taken only when the server is MSSQL and the level compares at
            // or above Detail in the enum's order. Every other combination goes to the inline
            // branch, including every non-MSSQL server. For a given level both branches produce
            // the same aliases, so the code after the if/else works the same whichever branch ran.
            if (dbTool.DbServerType == DbServerType.MSSQL && parameters.GroupingLevel >= InventoryGroupingLevel.Detail)
            {
                // This branch only references tables named TMP_TN_GetFreeStock...; nothing here
                // creates or fills them, so they must exist when the finished query runs. The
                // table after From sets the row grain, and every other table is attached with
                // LeftJoin.
                switch (parameters.GroupingLevel)
                {
                    case InventoryGroupingLevel.ItemQualityStatus:
                        // Item level has two sources, inventory and locked, matched only on
                        // ItemCode, QualityStatus and TordeniaWhsCode. Because the join is LEFT,
                        // an item with stock but no locked row stays in the result with NULL
                        // locked columns.
                        qryBuilder
                            .From
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryItem",
                                "InventoryItem")
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedItem",
                                "LockedItem");
                        // The level passed is ItemQualityStatus, which is LockedItem's own level,
                        // so no LUID or ItriKey comparison is written for this pair.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryItem",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        break;

                    case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                        // At batch level InventoryBatch sets the grain. InventoryItem and
                        // LockedItem are joined with item-level keys, so the same item-level
                        // values attach to every batch row of that item, status and warehouse. For
                        // example, two batches of one item in one warehouse and status give two
                        // rows that carry identical InventoryItem and LockedItem columns.
                        qryBuilder
                            .From
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryBatch",
                                "InventoryBatch")
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryItem",
                                "InventoryItem");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryBatch",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedItem",
                                "LockedItem");
                        // LockedItem is joined against InventoryBatch's columns, not
                        // InventoryItem's, so its match depends only on the batch row's three
                        // common keys.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryBatch",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedBatch",
                                "LockedBatch");
                        // LockedBatch is matched at its own level, which adds IFNULL(ItriKey, 0)
                        // on both sides, so locked quantities attach only to the batch with the
                        // same key.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryBatch",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);
                        break;

                    case InventoryGroupingLevel.LUID:
                        // LUID level has six sources. The level passed to each join is the joined
                        // table's own level. InventoryBatch and LockedBatch add the ItriKey match,
                        // LockedLUID adds the LUID match as well, and the item-level tables use
                        // only the three common keys.
                        qryBuilder
                            .From
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryLUID",
                                "InventoryLUID")
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryBatch",
                                "InventoryBatch");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryItem",
                                "InventoryItem");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedItem",
                                "LockedItem");
                        // LockedItem matches every LUID row of its item, status and warehouse.
                        // With two LUIDs of one item, both rows repeat the same locked item
                        // values.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedBatch",
                                "LockedBatch");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedLUID",
                                "LockedLUID");
                        // LockedLUID is the only source here matched at LUID level. That gives
                        // five key comparisons: ItemCode, QualityStatus, TordeniaWhsCode, LUID and
                        // ItriKey.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "LockedLUID",
                            InventoryGroupingLevel.LUID);
                        break;

                    case InventoryGroupingLevel.Detail:
                        // Detail level has eight sources, with InventoryDetail as the grain. The
                        // number of ON keys grows with the joined table's level, from three for
                        // the item tables up to six for LockedDetail, which also matches
                        // LocationCode.
                        qryBuilder
                            .From
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryDetail",
                                "InventoryDetail")
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryLUID",
                                "InventoryLUID");
                        // InventoryLUID is joined here as it is in the LUID case. The Detail
                        // lookups below rely on this because the OldestSerialPerLuid join
                        // references the InventoryLUID alias.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "InventoryLUID",
                            InventoryGroupingLevel.LUID);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryBatch",
                                "InventoryBatch");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockInventoryItem",
                                "InventoryItem");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedItem",
                                "LockedItem");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedBatch",
                                "LockedBatch");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedLUID",
                                "LockedLUID");
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedLUID",
                            InventoryGroupingLevel.LUID);

                        qryBuilder
                            .LeftJoin
                            .EscTableNameWithAlias(
                                "TMP_TN_GetFreeStockLockedDetail",
                                "LockedDetail");
                        // Only LockedDetail is matched on LocationCode. Every coarser locked
                        // source ignores the location, so one locked row can attach to several
                        // detail rows at different locations.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedDetail",
                            InventoryGroupingLevel.Detail);
                        break;

                    default:
                        // Reached for any level that passed the MSSQL check but is not one of the
                        // four cases. The error gets the level's ToString() name and s_log.
                        throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, parameters.GroupingLevel.ToString()));
                }
            }
            else
            {
                // On the inline path each source is written by a helper that starts with its own
                // keyword string: "\r\n  FROM " for the first source and "\r\n  LEFT JOIN " for
                // the rest. Each source is followed at once by its ON clause. The sources and join
                // levels per grouping level are the same as in the temp-table branch.
                switch (parameters.GroupingLevel)
                {
                    case InventoryGroupingLevel.ItemQualityStatus:
                        // Inventory sources receive PrioritizeByPickLocations and, at item level,
                        // ItemTransactionalInfoKey. They receive none of the Ignore* values, which
                        // go only to the locked sources.
                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  FROM ",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);

                        // Locked sources take IgnoreDocType, IgnoreDocEntry, IgnoreDocLine and
                        // IgnoreCardCode along with the shared filters, and they receive no
                        // PrioritizeByPickLocations.
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryItem",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        break;

                    case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                        // Only sources built at ItemQualityStatus level get
                        // parameters.ItemTransactionalInfoKey. Batch, LUID and detail sources,
                        // inventory or locked, are passed default in that slot.
                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  FROM ",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);
                        // The item-level inventory source is built with ItemQualityStatus as its
                        // level even though the query's level is batch. Its rows are then joined
                        // back to each batch row on the three common keys.
                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryBatch",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus);

                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryBatch",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);
                        // LockedBatch is matched at batch level, so its ON clause adds
                        // IFNULL(ItriKey, 0) on both sides to the three item keys.
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryBatch",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);
                        break;

                    case InventoryGroupingLevel.LUID:
                        // Same six sources and join levels as the MSSQL LUID case, each built
                        // inline with the shared filters.
                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  FROM ",
                            "InventoryLUID",
                            InventoryGroupingLevel.LUID,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);

                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);
                        // A LUID row and a batch row match when their ItriKey values agree, or
                        // when both are NULL because of the IFNULL in the join helper.
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);

                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);

                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus);
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);
                        // LockedLUID is built at LUID level and matched on five keys, so a unit's
                        // locked quantity lands only on that unit's row.
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedLUID",
                            InventoryGroupingLevel.LUID,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryLUID",
                            "LockedLUID",
                            InventoryGroupingLevel.LUID);
                        break;

                    case InventoryGroupingLevel.Detail:
                        // Detail inline uses eight sources, built and joined in the same order as
                        // the MSSQL Detail case.
                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  FROM ",
                            "InventoryDetail",
                            InventoryGroupingLevel.Detail,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);

                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "InventoryLUID",
                            InventoryGroupingLevel.LUID,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "InventoryLUID",
                            InventoryGroupingLevel.LUID);

                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "InventoryBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);

                        // This is the one Detail-level source given ItemTransactionalInfoKey. The
                        // managed-item inner join after the switch also keys on its InventoryItem
                        // alias.
                        BuildCombinedFreeStockInventoryFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            parameters.PrioritizeByPickLocations,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "InventoryItem",
                            InventoryGroupingLevel.ItemQualityStatus);
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            parameters.ItemTransactionalInfoKey,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedItem",
                            InventoryGroupingLevel.ItemQualityStatus);
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedBatch",
                            InventoryGroupingLevel.BatchNumberBestBeforeDate);
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedLUID",
                            InventoryGroupingLevel.LUID,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedLUID",
                            InventoryGroupingLevel.LUID);
                        // LockedDetail is the only locked source built at Detail level. Its join
                        // adds LocationCode on top of LUID and ItriKey.
                        BuildCombinedFreeStockLockedFromPart(
                            qryBuilder,
                            "\r\n  LEFT JOIN ",
                            "LockedDetail",
                            InventoryGroupingLevel.Detail,
                            parameters.TordeniaWarehouseCode,
                            parameters.BatchNumber,
                            parameters.ExcludeLostAndFound,
                            parameters.ExcludeDisallowedLocations,
                            parameters.IsPickLocation,
                            parameters.OnlyFromBinLocation,
                            parameters.IgnoreDocType,
                            parameters.IgnoreDocEntry,
                            parameters.IgnoreDocLine,
                            parameters.IgnoreCardCode,
                            parameters.ItemCode,
                            default,
                            parameters.ListOfBatchAttributes,
                            dbTool.CultureInfo);
                        BuildCombinedFreeStockJoinOnPart(
                            qryBuilder,
                            "InventoryDetail",
                            "LockedDetail",
                            InventoryGroupingLevel.Detail);
                        break;

                    default:
                        // Same guard as the temp-table branch, for any level outside the four
                        // cases.
                        throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, parameters.GroupingLevel.ToString()));
                }
            }

            #region TORDENIA_OITM_MANAGED_BY_TORDENIA pre filter
            
            // An inner join, so any item that is not in TORDENIA_OITM_MANAGED_BY_TORDENIA is dropped from
            // the result. It uses the InventoryItem alias because that alias exists at every
            // grouping level, so this one join serves all four cases.
            qryBuilder
                .InnerJoin
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .On
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
                .Eq
                .EscTableColumnName("InventoryItem", "ItemCode");

            #endregion

            // The lookup joins add up as the level gets finer through goto case. Detail adds
            // location and serial data and then falls into LUID. LUID adds logistic-unit data and
            // falls into batch. Batch adds TORDENIA_ITRI. The item level adds nothing.
            switch (parameters.GroupingLevel)
            {
                // Detail reaches the LUID and batch lookups through goto case. Both source
                // branches define InventoryLUID and InventoryBatch at this level, so all three
                // blocks can reference them.
                case InventoryGroupingLevel.Detail:
                    // The inner join on TORDENIA_OSSL removes detail rows whose LocationCode has no
                    // TORDENIA_OSSL row. TORDENIA_OSWA is a left join, so a missing row there keeps the
                    // stock row with NULL columns.
                    qryBuilder
                        .InnerJoin
                        .EscTableName("TORDENIA_OSSL")
                        .On
                        .EscTableColumnName("InventoryDetail", "LocationCode")
                        .Eq
                        .EscTableColumnName("TORDENIA_OSSL", "Code")
                        .LeftJoin
                        .EscTableName("TORDENIA_OSWA")
                        .On
                        .EscTableColumnName("InventoryDetail", "LocationCode")
                        .Eq
                        .EscTableColumnName("TORDENIA_OSWA", "Code")
                        .LeftJoin.Append("(");

                    // The derived table OldestSerialPerLuid has one row per TORDENIA_SENU.LUID,
                    // holding the lowest SerialNumber under MIN for the requested item. The item
                    // code is passed through ParameterWithValue rather than written into the SQL
                    // text. The opening parenthesis was appended after LeftJoin above, and the
                    // closing parenthesis, alias and ON clause follow this select, so these pieces
                    // must stay in this order.
                    qryBuilder
                        .Select
                        .EscTableColumnNameWithAlias("TORDENIA_SENU", "LUID", "LUID")
                        .Comma.Min.Append("(").EscTableColumnName("TORDENIA_SENU", "SerialNumber").Append(")").As.EscColumnName("SerialNumber")
                        .From.EscTableName("TORDENIA_SENU")
                        .Where.EscTableColumnName("TORDENIA_SENU", "ItemCode").Eq.ParameterWithValue(parameters.ItemCode)
                        .GroupBy.EscTableColumnName("TORDENIA_SENU", "LUID");

                    // The derived table is joined on InventoryLUID.LUID rather than a detail
                    // column, so every detail row of one unit gets the same serial. A unit with no
                    // serial row keeps SerialNumber NULL because the join is LEFT.
                    qryBuilder.Append(")").As.EscTableName("OldestSerialPerLuid")
                        .On.EscTableColumnName("InventoryLUID", "LUID").Eq.EscTableColumnName("OldestSerialPerLuid", "LUID");
                    goto case InventoryGroupingLevel.LUID;
                // Reached directly for LUID and through goto from Detail. Both source branches
                // define InventoryLUID at these two levels.
                case InventoryGroupingLevel.LUID:
                    // TORDENIA_LUID is joined twice: once for the unit itself, and once under the alias
                    // MasterLUIDTable for its master unit. Both are left joins, so rows without a
                    // LUID or without a master unit stay in the result.
                    qryBuilder
                        .LeftJoin.EscTableName("TORDENIA_LUID")
                        .On.EscTableColumnName("InventoryLUID", "LUID").Eq.EscTableColumnName("TORDENIA_LUID", "InternalKey")
                        .LeftJoin.EscTableNameWithAlias("TORDENIA_LUID", "MasterLUIDTable")
                        .On.EscTableColumnName("InventoryLUID", "MasterLUID").Eq.EscTableColumnName("MasterLUIDTable", "InternalKey");
                    goto case InventoryGroupingLevel.BatchNumberBestBeforeDate;
                // Reached for the batch, LUID and Detail levels, each of which has an
                // InventoryBatch alias. At item level no InventoryBatch exists, which is why
                // ItemQualityStatus stops before this join.
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    // Batch attributes come from TORDENIA_ITRI through InventoryBatch.ItriKey. A row
                    // with no batch key keeps NULL batch columns.
                    qryBuilder
                        .LeftJoin.EscTableName("TORDENIA_ITRI")
                        .On.EscTableColumnName("InventoryBatch", "ItriKey").Eq.EscTableColumnName("TORDENIA_ITRI", "InternalKey");
                    break;
                case InventoryGroupingLevel.ItemQualityStatus:
                    break;
                // Any level outside the four cases has already thrown in the source switch above.
                // This branch is reached only if the two switches stop covering the same levels.
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, parameters.GroupingLevel.ToString()));
            }
        }

        /// <summary>
        /// Appends the ON clause that links secondAsTable to firstAsTable at groupingLevel, and it
        /// has to follow the join of secondAsTable directly. Keys build up as the level gets finer:
        /// every level compares ItemCode, QualityStatus and TordeniaWhsCode.
        /// BatchNumberBestBeforeDate adds ItriKey, LUID adds LUID and ItriKey, and Detail adds
        /// LocationCode, LUID and ItriKey. For example, ("InventoryLUID", "LockedBatch",
        /// BatchNumberBestBeforeDate) compares four keys: the three common ones and IFNULL(ItriKey,
        /// 0) on both aliases.
        /// </summary>
        private static void BuildCombinedFreeStockJoinOnPart(DbQueryBuilder qryBuilder, string firstAsTable, string secondAsTable, InventoryGroupingLevel groupingLevel)
        {
            // These three equalities are written at every level, so both aliases must expose
            // ItemCode, QualityStatus and TordeniaWhsCode.
            qryBuilder
                .On.EscTableColumnName(firstAsTable, "ItemCode").Eq.EscTableColumnName(secondAsTable, "ItemCode")
                .And.EscTableColumnName(firstAsTable, "QualityStatus").Eq.EscTableColumnName(secondAsTable, "QualityStatus")
                .And.EscTableColumnName(firstAsTable, "TordeniaWhsCode").Eq.EscTableColumnName(secondAsTable, "TordeniaWhsCode");

            // Cases fall through with goto case, so a finer level keeps every key of the coarser
            // ones without repeating them.
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.Detail:
                    // Location is compared only at Detail; no coarser level writes a LocationCode
                    // comparison.
                    qryBuilder.And.EscTableColumnName(firstAsTable, "LocationCode").Eq.EscTableColumnName(secondAsTable, "LocationCode");
                    goto case InventoryGroupingLevel.LUID;
                case InventoryGroupingLevel.LUID:
                    // LUID is compared through the builder's IFNULL text with 0 on both sides.
                    // Plain equality would fail when both LUIDs are NULL, because NULL = NULL is
                    // not true in SQL, and the left join would leave the locked columns NULL. With
                    // IFNULL two NULLs compare as 0 = 0, and a NULL also matches a stored 0. The
                    // comparison is wrapped in QBF.CaseSensitiveDatabaseField flags.
                    qryBuilder
                        .Flags(QBF.CaseSensitiveDatabaseField)
                            .And.Append(qryBuilder.IFNULL).Append("(").EscTableColumnName(firstAsTable, "LUID").Append(", 0)").Eq
                            .Append(qryBuilder.IFNULL).Append("(").EscTableColumnName(secondAsTable, "LUID").Append(", 0)")
                        .Flags();
                    goto case InventoryGroupingLevel.BatchNumberBestBeforeDate;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    // ItriKey gets the same IFNULL treatment, so stock without a batch key still
                    // matches a locked row that also has none.
                    qryBuilder
                        .Flags(QBF.CaseSensitiveDatabaseField)
                            .And.Append(qryBuilder.IFNULL).Append("(").EscTableColumnName(firstAsTable, "ItriKey").Append(", 0)").Eq
                            .Append(qryBuilder.IFNULL).Append("(").EscTableColumnName(secondAsTable, "ItriKey").Append(", 0)")
                        .Flags();
                    break;
                // Item level needs nothing beyond the three common keys.
                case InventoryGroupingLevel.ItemQualityStatus:
                    break;
                // Any other level throws, naming the groupingLevel argument rather than the
                // request's own level.
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
            }
        }
        #endregion
    }
}
