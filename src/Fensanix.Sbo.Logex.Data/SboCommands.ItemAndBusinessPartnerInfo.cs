/*
 * Builds SQL SELECT text for two kinds of lookups: item master data with packaging,
 * unit-of-measure, barcode and optional version counts, and business partner records. Nothing is
 * executed here; each method asks the connection's DbTool for a fresh query builder, so
 * dialect-dependent pieces such as IFNULL, WITH_NOLOCK and identifier quoting come from that
 * builder. Both list-based methods add an IN filter only when the list has entries, so an empty
 * list selects every row of the base table. The single-partner method wraps its code in a
 * one-element list and delegates. Callers read the result by the column names and aliases chosen
 * here, so renaming an alias changes what callers must look up.
 */
using System.Collections;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the item query as a string. An item can come back on several rows, because the
        /// TORDENIA_IPTY left join yields one row per matching packaging row, and the OBCD join can
        /// split those further. The final ORDER BY keeps all rows of one item together. With an
        /// empty itemCodes list there is no WHERE clause and every row of
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA is returned.
        /// </summary>
        internal static string GetQueryGetItemInfos(IList<string> itemCodes, TordeniaDbConnection connection)
        {
            // A new builder is taken per call, so the text of one query never leaks into another;
            // everything below appends to this one instance in order, and the column order of the
            // result follows the order of these appends.
            var queryBuilder = connection.DbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOUN"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_RETR"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HBBD"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SLID"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem"), 
                ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManBtchNum"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));

            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "TreeType"));
            // Some columns go through SboRecordsetHelper instead of AsIdentifier; the fragment it
            // returns is placed in the select list at this position, with the same name passed for
            // both name arguments.
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ILRP", "U_TORDENIA_ILRP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ILRC"));
			queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_NRSN"));
			queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_NRSR"));
			queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_QSPR", "U_TORDENIA_QSPR"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_QSCR", "U_TORDENIA_QSCR"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_RQSR", "U_TORDENIA_RQSR"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_QSSR", "U_TORDENIA_QSSR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SBCP"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_EXDP", "U_TORDENIA_EXDP"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_EXDR", "U_TORDENIA_EXDR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInBuy"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInSale"));

            // The unit name falls back in two steps: the UomCode of the joined OUOM row, or, when
            // the LEFT JOIN found no row and so gives NULL, the item's own SalUnitMsr text. The
            // alias reuses the item column name, so callers read one column under one name either
            // way.
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0}, {1}) AS {2}", SqlCommandHelper.EscapeTableColumnName("OUOM_SAL", "UomCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SalUnitMsr"), SqlCommandHelper.EscapeColumnName("SalUnitMsr"));
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0}, {1}) AS {2}", SqlCommandHelper.EscapeTableColumnName("OUOM_PUR", "UomCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "BuyUnitMsr"), SqlCommandHelper.EscapeColumnName("BuyUnitMsr"));
            // Because the OUOM_INV join excludes UomEntry -1, an item whose IUoMEntry is -1 gets
            // NULL here and InvntryUom is returned in its place.
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0}, {1}) AS {2}", SqlCommandHelper.EscapeTableColumnName("OUOM_INV", "UomCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), SqlCommandHelper.EscapeColumnName("InvntryUom"));

            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SBCO", "U_TORDENIA_SBCO"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PBCO", "U_TORDENIA_PBCO"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PILR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PILP"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2", "U_TORDENIA_UOM2"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQU2"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CSUM"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CSU2"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UMPU"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UMMT"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_U2MT"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UMIT"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UMSA"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HBN2"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_QSRC"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PIMG"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PREM"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "PicturName"));
            // OADP appears in FROM with a comma and no join condition, so every item row is
            // combined with each OADP row; BitmapPath is therefore the same value on every item
            // row when OADP holds one row.
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("OADP", "BitmapPath"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_VIDE"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "UgpEntry"));
            // All TORDENIA_IPTY columns can be NULL, because that table is LEFT JOINed; an item
            // with no packaging rows still appears once, with these columns empty.
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "PackagingTypeCode", "PackagingTypeCode"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "Barcode", "Barcode"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "BarcodeType", "BarcodeType"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "AskDuringReception", "AskDuringReception"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "Quantity", "Quantity"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "ItemLabelReportKey", "ItemLabelReportKey"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "ItemLabelReportNumberOfCopies", "ItemLabelReportNumberOfCopies"));
            // UomName comes from OUOM under the alias OUOM_PTY, which is matched on the packaging
            // type code, not on a UomEntry.
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("OUOM_PTY", "UomName", "UomName"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_IPTY", "HideDuringEnteringQuantity", "HideDuringEnteringQuantity"));
            // BcdCode depends on the OBCD join condition built further down and is NULL when no
            // barcode row matches.
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("OBCD", "BcdCode", "BcdCode"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_BCTY"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HNVA"));
            queryBuilder.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LSPT", "U_TORDENIA_LSPT"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SLDR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HSER"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DLCS"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DLCP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_APPP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_APDP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DPQT"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQLU"));
            // The serial number format comes from a LEFT JOIN on U_TORDENIA_SNFO and is NULL when the
            // item has no format or the code does not match.
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("@TORDENIA_ISFT", "U_TORDENIA_SNFO"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManSerNum"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_TLSN"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_IMBP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "MngMethod"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UFTR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_AQIL"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_BUPQ"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CSOR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CWSC"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CWQC"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_3PIP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_3POP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CWTO"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PCSA"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PCPU"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PIBP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_NIOP"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_FSNC"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_WCRE"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_WCPR"));
            queryBuilder.Append(", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ISLT"), ", ",
                queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PRWD"), ", ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_RQBD"));

            // The IsBeasVersionedItem column is present in both branches, so the result always has
            // the same columns; only its value source changes. The branch here must agree with the
            // one deciding the BEAS_ITEM_VERSIONCount join below, because this expression refers
            // to that derived table.
            if (StartUpValues.GetStartUpValues(connection).IsBeasVersionSupportedByWMS)
            {
                // IFNULL turns the NULL from the left join into 0 for items that have no version
                // rows.
                queryBuilder.CRLF.Comma.If_Null.Append("( ").EscTableColumnName("BEAS_ITEM_VERSIONCount", "NumOfBeasVersions").Append(", 0)");
            }
            else
            {
                // Without version support the column is the constant 0 for every row.
                queryBuilder.Append(", 0 ");
            }
            // The alias is appended once after either branch, so both branches end with the same
            // column name.
            queryBuilder.As.EscColumnName("IsBeasVersionedItem");

            // Both base tables are read with the builder's WITH_NOLOCK text, as are all joined
            // tables below.
            queryBuilder.Append("\r\n FROM ", SqlCommandHelper.EscapeTableName("OADP"), queryBuilder.WITH_NOLOCK, ", ", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), queryBuilder.WITH_NOLOCK);

            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("TORDENIA_IPTY", "ItemCode"), " = ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableNameWithAlias("OUOM", "OUOM_PTY"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("OUOM_PTY", "UomCode"), " = ", queryBuilder.AsIdentifier("TORDENIA_IPTY", "PackagingTypeCode"));
            // The extra condition UomEntry <> -1 keeps -1 from matching an OUOM row, so the
            // fallback to InvntryUom in the select list applies.
            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableNameWithAlias("OUOM", "OUOM_INV"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("OUOM_INV", "UomEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry"), " AND ", queryBuilder.AsIdentifier("OUOM_INV", "UomEntry"), " <> -1 ");
            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableNameWithAlias("OUOM", "OUOM_SAL"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("OUOM_SAL", "UomEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SUoMEntry"));
            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableNameWithAlias("OUOM", "OUOM_PUR"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("OUOM_PUR", "UomEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "PUoMEntry"));
            // Items whose U_TORDENIA_SNFO is empty or matches no Code get NULL for the joined
            // columns.
            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableName("@TORDENIA_ISFT"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("@TORDENIA_ISFT", "Code"), " = ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SNFO"));
            queryBuilder.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableName("OBCD"), queryBuilder.WITH_NOLOCK);
            // When the packaging type code matches no OUOM row, OUOM_PTY.UomEntry is NULL and
            // IFNULL substitutes -1, so the join then looks for OBCD rows of that item stored with
            // UomEntry -1. For example, a packaging row with a code missing from OUOM is compared
            // as -1 = OBCD.UomEntry.
            queryBuilder.AppendFormat(" ON " + queryBuilder.IFNULL + "({0}, {1})", queryBuilder.AsIdentifier("OUOM_PTY", "UomEntry"), -1);
            // The condition also requires TORDENIA_IPTY.ItemCode to equal OBCD.ItemCode; when an
            // item has no packaging row that value is NULL, the comparison is not true, and no
            // barcode row is joined for it.
            queryBuilder.Append(" = ", queryBuilder.AsIdentifier("OBCD", "UomEntry"), " AND ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), " = ", queryBuilder.AsIdentifier("OBCD", "ItemCode"), " AND ", queryBuilder.AsIdentifier("TORDENIA_IPTY", "ItemCode"), " = ", queryBuilder.AsIdentifier("OBCD", "ItemCode"));

            if (StartUpValues.GetStartUpValues(connection).IsBeasVersionSupportedByWMS)
            {
                // The derived table groups BEAS_ITEM_VERSION by ItemCode and counts rows, giving
                // at most one row per item, so this join does not multiply item rows. An item with
                // three version rows gets NumOfBeasVersions 3; an item with none gets no match and
                // NULL.
                queryBuilder.CRLF.LeftJoin.Append(" ( ").Select.EscTableColumnName("BEAS_ITEM_VERSION", "ItemCode");
                queryBuilder.Comma.Append(" COUNT(*) ").As.EscColumnName("NumOfBeasVersions");
                queryBuilder.From.EscTableName("BEAS_ITEM_VERSION");
                queryBuilder.WithNoLock.GroupBy.EscTableColumnName("BEAS_ITEM_VERSION", "ItemCode").Append(" ) ").As.EscTableName("BEAS_ITEM_VERSIONCount");
                queryBuilder.CRLF.On.EscTableColumnName("BEAS_ITEM_VERSIONCount", "ItemCode").Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");                
            }

            // Only a non-empty list adds a filter; duplicate codes in the list do not duplicate
            // rows, since IN matches each item once.
            if (itemCodes.Count > 0)
            {
                queryBuilder.Append("\r\n WHERE ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
                // The codes are rendered into the IN list by AsOwnType rather than passed as
                // parameters, so the list is part of the returned text.
                queryBuilder.Append(" IN ( ", queryBuilder.AsOwnType(itemCodes), " )");
            }

            // Sorting by ItemCode and then by the packaging Quantity keeps an item's rows adjacent
            // and puts its packaging rows in ascending quantity order.
            queryBuilder.Append("\r\n ORDER BY ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), ", ", queryBuilder.AsIdentifier("TORDENIA_IPTY", "Quantity"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds the same query as GetBusinessPartnerInfos for one code; since the list always
        /// holds one entry, the WHERE clause is always added.
        /// </summary>
        internal static string GetBusinessPartnerInfo(string cardCode, TordeniaDbConnection dbConn)
        {
            return GetBusinessPartnerInfos(new List<string>() { cardCode }, dbConn);
        }

        /// <summary>
        /// Returns the partner query as a string with one row per matching OCRD record, since no
        /// table is joined. An empty cardCodes list adds no WHERE clause and selects every partner;
        /// duplicate codes in the list still give one row per partner.
        /// </summary>
        internal static string GetBusinessPartnerInfos(List<string> cardCodes, TordeniaDbConnection dbConn)
        {
            // Unlike the item query, OCRD is read here without the builder's WITH_NOLOCK text.
            var queryBuilder = dbConn.DbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT ", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardName"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardType"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "CntctPrsn"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "Currency"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "LicTradNum"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "ShipToDef"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "BillToDef"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "frozenFor"));
            queryBuilder.Append(", ");
            // This overload receives the builder and writes into it directly, so the separating
            // comma must be appended as its own step first; leaving out the preceding Append would
            // join two columns without a comma.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "OCRD", "frozenFrom", "frozenFrom");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "OCRD", "frozenTo", "frozenTo");
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "validFor"));
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "OCRD", "validFrom", "validFrom");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "OCRD", "validTo", "validTo");
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_DLCA"));
            // A partner with U_TORDENIA_GSDL unset reads as "C" instead of NULL, and the alias
            // keeps the original column name.
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0},{1}) AS {2}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_GSDL"), queryBuilder.AsString("C"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_GSDL"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PPTY"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_LBPA"));
            // The yes/no labelling and printing flags read as "N" when not set, so a partner with
            // no value behaves as if the option were off. The default is written inside the
            // literal quotes here, while U_TORDENIA_GSDL above uses AsString.
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0},'{1}') AS {2}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_EPNR"), "N", SqlCommandHelper.EscapeColumnName(("U_TORDENIA_EPNR")));
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0},'{1}') AS {2}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_LCAR"), "N", SqlCommandHelper.EscapeColumnName(("U_TORDENIA_LCAR")));
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0},'{1}') AS {2}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_LLSR"), "N", SqlCommandHelper.EscapeColumnName(("U_TORDENIA_LLSR")));
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0},'{1}') AS {2}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_ILUR"), "N", SqlCommandHelper.EscapeColumnName(("U_TORDENIA_ILUR")));
            queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "({0},'{1}') AS {2}", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_MPOR"), "N", SqlCommandHelper.EscapeColumnName(("U_TORDENIA_MPOR")));
            // Columns appended without IFNULL, such as these two, come back NULL when the partner
            // has no value.
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_SPRM"));
            queryBuilder.Append(", ", SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_SPRP"));
            
            // The FROM clause is appended only after every select item, since the builder produces
            // text strictly in append order.
            queryBuilder.Append("\r\n FROM ", SqlCommandHelper.EscapeTableName("OCRD"));

            if (cardCodes.Count > 0)
            {
                // As in the item query, the codes are rendered into the IN list by AsOwnType and
                // become part of the returned text.
                queryBuilder.Append("\r\n WHERE ", queryBuilder.AsIdentifier("OCRD", "CardCode"), " IN (", queryBuilder.AsOwnType(cardCodes), ")");
            }

            // The text is returned unexecuted; running it and reading the columns by their aliases
            // is left to the caller.
            return queryBuilder.ToString();
        }
    }
}
