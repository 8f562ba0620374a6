/*
 * Builds SQL text for reading warehouse inventory rows, and each method asks the given DbTool for
 * a DbQueryBuilder and returns the text without running it. GetSelectPartForTordeniaInventoryView
 * produces only a column list. GetQueryInventoryForKey puts that list in front of a FROM clause
 * and a key filter, and its joins must use the exact table names the column list reads from.
 * Quantity is either the stored stock figure or stock minus line locks held by other documents,
 * depending on whether a document reference is passed. GetQueryInventoryForPackedLuid builds its
 * own column list from move lines and pick list links, and GetQueryInventoryForFEFO appends a
 * best-before ordering to the text returned by GetQueryInventory.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.DbClient;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Get Part of query text with inventory columns for select statement
        /// </summary>        
        /// <param name="lockedByDocRefOrFree">This is Document (PLHE or FwdDoc) to check lock.
        /// If NULL, then Quantity = TORDENIA_INVT.Quantity else from TORDENIA_INVT.Quantity is sbtract Locked Quantity (that is common - when select free qty) 
        /// </param>      
        /// <param name="dbTool">DB Tool instance</param>
        public static String GetSelectPartForTordeniaInventoryView(DocumentRef lockedByDocRefOrFree, DbTool dbTool)
        {
            // The string starts with SELECT and ends after the MasterLUID column, with no FROM.
            // Aliases such as BatchNumber1, BatchNumber2 and ItemTransactionalKey are the column
            // names callers see in the result, so renaming one here changes the result shape of
            // every query that embeds this part.
            DbQueryBuilder sbo = dbTool.GetQueryBuilder();
            sbo.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_INVT", "ItemCode", "ItemCode");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber1"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));            
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalKey", "ItemTransactionalKey"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "InternalKey", "LUID"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "SSCC", "SSCC"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "LogisticCarrierCode", "LogisticCarrierCode"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "IsFullPallet", "IsFullPallet"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "ReadyForShipping", "IsReadyForShipping"));
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_OSWH", "SboWhsCode", "Warehouse");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_INVT", "StorLocCode", "StorLocCode");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_INVT", "QualityStatusCode", "QualityStatus");
            // With no document, Quantity is the stored TORDENIA_INVT.Quantity. With a document,
            // locks recorded in TORDENIA_INLD are subtracted, except those held by the given
            // document itself, so that document still sees the quantity it has locked as
            // available.
            if (lockedByDocRefOrFree == null) //select free qty
            {
                sbo.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_INVT", "Quantity", "Quantity");
            }
            else //chcek also Line locks and substract
            {            
                // The expression built here has the shape INVT.Quantity - IFNULL( ( SELECT
                // SUM(INLD.Quantity) ... ), 0 ) AS Quantity. The "( ( " opened at the IFNULL call
                // is closed by "), 0 )" further down, so both ends must be changed together.
                sbo.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"));
                sbo.Append(" - ");
                // When no lock row matches, SUM yields NULL and IFNULL turns it into 0. The stock
                // figure then passes through unchanged instead of the whole Quantity becoming
                // NULL.
                sbo.Append(sbo.IFNULL, "( ( ");
                sbo.AppendFormat("\r\n    SELECT SUM( {0} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"));
                sbo.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
                sbo.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"));
                // A lock is skipped only when both BaseType and BaseEntry equal the given
                // document, and the OR keeps locks from another document of the same type or from
                // any document of another type. Example: the document is type A with entry 5,
                // stock is 10, and there are locks of 3 by type A entry 6 and 2 by type A entry 5.
                // Only the 3 counts, giving Quantity 7.
                sbo.AppendFormat(" AND ( {0} <> {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lockedByDocRefOrFree.DocType, CultureInfo.InvariantCulture));
                sbo.AppendFormat(" OR {0} <> {1} )",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lockedByDocRefOrFree.DocEntry, CultureInfo.InvariantCulture));
                // Locks must match the inventory row on item, quality status, storage location,
                // transactional info key and logistic unit key, so only locks on this exact stock
                // row reduce it.
                sbo.AppendFormat("\r\n    AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "QualityStatusCode"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QualityStatusCode"));
                sbo.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
                // Wrapping both keys in IFNULL(...,0) lets a row without a batch record match a
                // lock without one, and the same holds for logistic units. A plain equality would
                // be unknown for NULL, and the lock would never be subtracted. A real key of 0 is
                // treated the same as no key.
                sbo.AppendFormat(" AND {0}( {1}, 0 ) = {0}( {2}, 0 )", sbo.IFNULL,
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"));
                sbo.AppendFormat(" AND {0}( {1}, 0 ) = {0}( {2}, 0 )", sbo.IFNULL,
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "LogUnitIdentKey"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"));
                // Both branches end in a column named Quantity, so consumers read the same column
                // whichever branch was taken.
                sbo.AppendFormat("), 0 ) AS {0}", SqlCommandHelper.EscapeColumnName("Quantity"));
            }
            // Uom falls back to the item's InvntryUom text when no OUOM row is joined, so it is
            // NULL only when both are missing.
            sbo.AppendFormat(", {0}({1}, {2}) AS {3} ", sbo.IFNULL,
                SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"),
                SqlCommandHelper.EscapeColumnName("Uom"));
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "UomDecimals");
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "QuantityUom2", "QuantityUom2"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2", "Uom2"));
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D", "Uom2Decimals");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_INVT", "InternalKey", "InventoryKey");
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LMLU", "MasterLUID", "MasterLUID"));

            return sbo.ToString();
        }

        /// <summary>
        /// Get query to select inventory data by inventory key
        /// </summary>
        internal static string GetQueryInventoryForKey(IList<Int32> inventoryKeyList, DbTool dbTool)
        {
            // Null is passed as the document, so Quantity here is the stored stock figure and no
            // locks are subtracted.
            DbQueryBuilder sbo = dbTool.GetQueryBuilder();

            // The select part expects the aliases TORDENIA_INVT, TORDENIA_OITM_MANAGED_BY_TORDENIA, TORDENIA_ITRI,
            // TORDENIA_LUID, TORDENIA_OSWH, OUOM and TORDENIA_LMLU to exist, so every query that uses it must
            // join all of these under the same names.
            sbo.Append(GetSelectPartForTordeniaInventoryView(null, dbTool));
            sbo.Append(" FROM ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // These inner joins drop any inventory row whose item has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA, whose storage location has no TORDENIA_OSEL row,
            // or whose location's warehouse has no TORDENIA_OSWH row. TORDENIA_OSEL is joined only
            // to reach the warehouse.
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sbo.Append(sbo.WITH_NOLOCK);
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_INVT", "ItemCode");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_INVT", "StorLocCode");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OSEL", "Code");
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OSEL", "TordeniaWhsCode");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OSWH", "Code");
            // Batch data, logistic unit, master pallet link and unit of measure are all left
            // joined, so a row without them is still returned with those columns NULL.
            sbo.Append(" LEFT JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_ITRI", "InternalKey");
            sbo.Append(" LEFT OUTER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_INVT", "LogUnitIdentKey");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LUID", "InternalKey");
            // The linked master pallet subselect gets the alias TORDENIA_LMLU, which the select part
            // reads MasterLUID from. The ON clause is appended right after it.
            GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", "TORDENIA_LMLU", sbo);
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_INVT", "LogUnitIdentKey");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LMLU", "LUID");
            sbo.Append("\r\n LEFT JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "OUOM", "UomEntry");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry");
            // The extra condition UomEntry <> -1 leaves OUOM unmatched for an item whose IUoMEntry
            // is -1, and the select part then reports InvntryUom as Uom.
            sbo.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbo, "OUOM", "UomEntry");
            sbo.Append(" <> -1 ");
            // The keys are rendered into the text by the builder's AsOwnType rather than passed as
            // parameters. The result is limited to rows whose TORDENIA_INVT.InternalKey is in the
            // list.
            sbo.AppendFormat("\r\n WHERE {0} IN ( {1} ) ",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"),
                        sbo.AsOwnType(inventoryKeyList));
            return sbo.ToString();
        }

        /// <summary>
        /// Get Query to select LUID Items
        /// </summary>
        internal static string GetQueryInventoryForPackedLuid(Int32 luid, DbTool dbTool)
        {
            // This query does not use the shared select part. Its columns come from move lines and
            // pick list links, not from TORDENIA_INVT, so locked quantity is never subtracted here.
            DbQueryBuilder sbo = dbTool.GetQueryBuilder();
            // Literals in this query are formatted with the DbTool's culture, while the lock
            // subquery in the shared select part uses the invariant culture.
            CultureInfo culture = dbTool.CultureInfo;

            sbo.Append("SELECT ");
            // Item code and description come from the move line, so ItemName is the text stored on
            // that line, not a value read from the item table.
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "ItemCode", "ItemCode");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "Dscription", "ItemName");
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalKey", "ItemTransactionalInfoKey"));
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "DestLogUnitIdentKey", "LUID");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_LUID", "SSCC", "SSCC");
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "LogisticCarrierCode", "LogisticCarrierCode"));
            sbo.Append(", ");
            sbo.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "IsFullPallet", "IsFullPallet"));
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_OSWH", "SboWhsCode", "Warehouse");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "DestStorLocCode", "StorLocCode");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "DestQualityStatusCode", "QualityStatus");
            sbo.Append(", ");
            // Quantity is the amount linked to the pick list (TORDENIA_LPLM), not the quantity on the
            // move line.
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_LPLM", "Quantity", "Quantity");
            sbo.Append(", ");
            // This overload writes into the builder itself instead of returning a string, so its
            // result is not passed to Append.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sbo, "TORDENIA_LPLM", "QuantityUom2", "QuantityUom2");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "QuantityPerUom", "QuantityPerUom");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "Uom", "Uom");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "Uom2", "Uom2");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_LPLM", "MoveDocEntry", "MoveDocEntry");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_LPLM", "MoveLineNum", "MoveLineNum");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_LPLM", "PickListDocEntry", "PickListDocEntry");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "TORDENIA_MVLI", "MasterLUID", "MasterLUID");
            sbo.Append(", ");
            // MasterSSCC reads from the second TORDENIA_LUID join, aliased MasterLUID below, and
            // is NULL when the move line has no master pallet.
            SqlCommandHelper.AddTableColumnNameWithAs(sbo, "MasterLUID", "SSCC", "MasterSSCC");
            sbo.Append(" FROM ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            sbo.Append(sbo.WITH_NOLOCK);
            // The inner join to TORDENIA_LPLM keeps only move lines linked to a pick list, and the
            // join to TORDENIA_PLHE requires that pick list header to exist. A move line linked to
            // several pick list lines yields one row per link.
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LPLM", "MoveDocEntry");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "DocEntry");
            sbo.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LPLM", "MoveLineNum");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "LineNum");
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_PLHE", "DocEntry");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LPLM", "PickListDocEntry");
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "DestStorLocCode");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OSEL", "Code");
            sbo.Append(" INNER JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OSEL", "TordeniaWhsCode");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_OSWH", "Code");
            // TORDENIA_PLLI is left joined, so a link whose pick list line is missing still
            // passes. Its LineStatus is NULL, and the IFNULL test below treats it as open.
            sbo.Append(" LEFT JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_PLLI", "DocEntry");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LPLM", "PickListDocEntry");
            sbo.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_PLLI", "LineNum");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LPLM", "PickListLineNum");
            sbo.Append(" LEFT JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "ItemTransactionalInfoKey");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_ITRI", "InternalKey");
            sbo.Append(" LEFT JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_LUID", "InternalKey");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            // TORDENIA_LUID is joined a second time under the alias MasterLUID to read the master
            // pallet's SSCC. It needs its own alias so the first TORDENIA_LUID join stays unambiguous.
            sbo.Append(" LEFT JOIN ");
            sbo.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sbo.Append(" AS ");
            sbo.Append(SqlCommandHelper.EscapeTableName("MasterLUID"));
            sbo.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbo, "MasterLUID", "InternalKey");
            sbo.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "MasterLUID");
            // Only links on open pick lists are returned: the header status must be O, and the
            // line status, defaulting to O when NULL, must also be O.
            sbo.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_PLHE", "DocStatus");
            sbo.Append(" = ");
            sbo.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", culture));
            sbo.AppendFormat(" AND {0} ( {1} , {2} ) = {2} ",
                sbo.IFNULL, 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", culture));
            // A row matches when the goods were moved onto the given unit directly or onto a unit
            // whose master is the given one. Example: for luid 40, a move line with
            // DestLogUnitIdentKey 40 is returned, and so is one with DestLogUnitIdentKey 41 and
            // MasterLUID 40.
            sbo.Append(" AND (");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            sbo.Append(" = ");
            sbo.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, culture));
            sbo.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_MVLI", "MasterLUID");
            sbo.Append(" = ");
            sbo.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, culture));
            sbo.Append(" )");

            return sbo.ToString();
        }

        /// <summary>
        /// Get Special query to Add Inventory Item by FEFO - directly applied sorting
        /// </summary>
        internal static string GetQueryInventoryForFEFO(string storLocCode, string tordeniaWarehouseCode, string sboWarehouseCode,
        Collection<string> itemCodes, Collection<string> batchNumbers, DateTime? bestBeforeDate, Int32? luid, IList<string> qualityStatusCodes,
        bool? fromPickLocation, Boolean onlyFromBin, DocumentRef lockedByDocRefOrFree, DocumentRef docRefFilter, DbTool dbTool)
        {
            // The text from GetQueryInventory is used unchanged and only an ORDER BY is added.
            // That text therefore must not carry its own ORDER BY. It must also expose
            // TORDENIA_ITRI and TORDENIA_INVT under those names, plus the output column that
            // GetSpecialColumnNameForNullCheck names for BestBeforeDate.
            DbQueryBuilder sbo = dbTool.GetQueryBuilder();
            sbo.Append(GetQueryInventory(storLocCode, tordeniaWarehouseCode, sboWarehouseCode, itemCodes, batchNumbers,
                    bestBeforeDate, luid, qualityStatusCodes, fromPickLocation, onlyFromBin,
                    lockedByDocRefOrFree, docRefFilter, dbTool));
            sbo.Append("\r\n ORDER BY ");
            // Rows are grouped first by the null-check value and then sorted by the dates
            // themselves in ascending order, so among dated rows the earliest expiry comes first.
            // InternalKey breaks ties between rows with the same date, which keeps their order the
            // same from one run to the next.
            sbo.Append(DbQueryBuilder.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("BestBeforeDate")));
            sbo.Append(" DESC , "); //first Null (IsNull function)
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_ITRI", "BestBeforeDate");
            sbo.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbo, "TORDENIA_INVT", "InternalKey");
            return sbo.ToString();
        }      
    }
}
