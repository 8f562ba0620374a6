/*
 * Builds the SELECT list of a query that returns one row per transfer request line in WTQ1, along
 * with header data from OWTQ and settings from shipping type, business partner, pick list type,
 * item and batch tables. GetSelectPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView
 * writes the leading quantity expression through a companion method and then appends the remaining
 * columns under fixed aliases. The SQL differs by server type only where HANA is detected: the
 * lookup of each component line's tree root uses a different subquery. Only the SELECT and its
 * columns are written here, so every table name referenced must be defined by the FROM and joins
 * appended to the same builder afterwards.
 */
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Shared;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region WTQ1

        /// <summary>
        /// Appends to qryBuilder in place and returns nothing. batchesTableName is the table or
        /// alias that the quantity expression and the BatchNumber column read from. Each column
        /// after the first starts with its own ", " separator, so a new column must bring its own
        /// leading comma and must not end with one.
        /// </summary>
        private static void GetSelectPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView(DbQueryBuilder qryBuilder, string batchesTableName)
        {
            #region Select[Part]ForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView

            //
            // Select[Part]ForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView
            // PURPOSE: Returns view for transfer
            //
            // Insert new columns after the NotLockedQty column
            //
            qryBuilder.Append("SELECT ");
            // The quantity expression comes first and is aliased NotLockedQty. Its SQL is produced
            // by the companion method from the same batchesTableName, so both must name the same
            // batch source.
            GetQuantityPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);
            qryBuilder.Append(" AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("NotLockedQty"));

            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "ObjType", "ObjType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "DocEntry", "DocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "DocNum", "DocNum");
            qryBuilder.Append(", ");
            // The due date is taken from the line's ShipDate, not from the header, while the hour,
            // minute and AM/PM parts below come from header user fields.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "ShipDate", "DocDueDate");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "U_TORDENIA_DDTH", "DocDueDateHour");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "U_TORDENIA_DDTM", "DocDueDateMinute");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "U_TORDENIA_DDTA", "DocDueDateAMPM");
                
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "CardCode", "CardCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "CardName", "CardName");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWTQ", "PickRmrk", "PickPackRemarks");

            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "LineNum", "LineNum");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "ItemCode", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "Dscription", "Dscription");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "TreeType", "TreeType");
            // qryBuilder.IFNULL supplies the server's null-coalescing function. A line-level
            // ship-to code wins and the header value is used only when the line's value is NULL.
            qryBuilder.AppendFormat(", {0}({1}, {2}) AS {3} ",
                                    qryBuilder.IFNULL,
                                    SqlCommandHelper.EscapeTableColumnName("WTQ1", "ShipToCode"),
                                    SqlCommandHelper.EscapeTableColumnName("OWTQ", "ShipToCode"),
                                    SqlCommandHelper.EscapeColumnName("ShipToCode"));
            // The line's ship-to description likewise falls back to the header Address. The result
            // is exposed as ShipToAddress.
            qryBuilder.AppendFormat(", {0}({1}, {2}) AS {3} ",
                                    qryBuilder.IFNULL,
                                    SqlCommandHelper.EscapeTableColumnName("WTQ1", "ShipToDesc"),
                                    SqlCommandHelper.EscapeTableColumnName("OWTQ", "Address"),
                                    SqlCommandHelper.EscapeColumnName("ShipToAddress"));
            // Opens a scalar subquery that yields TreeRootLineNum: for a component line (TreeType
            // 'I'), the LineNum of the nearest earlier line in the same document with TreeType
            // 'S'. For any other line the WHERE matches nothing and the column is NULL.
            qryBuilder.Append(", (");
            //compatibility part of lines macro
            if (qryBuilder.Tool.DbServerType == DbServerType.HANA)
            {
                // The HANA branch avoids TOP and ORDER BY in the correlated subquery. It picks the
                // nearest 'S' line by requiring, through NOT EXISTS below, that no other 'S' line
                // lies between the candidate and the current line.
                qryBuilder.AppendFormat(" SELECT {0}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "LineNum"));
                qryBuilder.AppendFormat(" FROM {0} {1}",
                                        SqlCommandHelper.EscapeTableName("WTQ1"),
                                        SqlCommandHelper.EscapeTableName("lookup_WTQ1"));
                qryBuilder.AppendFormat(" WHERE {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "DocEntry"),
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} < {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "VisOrder"),
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "TreeType"),
                                        SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "TreeType"),
                                        SqlCommandHelper.FormatAndEscapeColumnValue("I", CultureInfo.InvariantCulture));
                qryBuilder.Append("AND NOT EXISTS(");
                qryBuilder.Append(" SELECT 1");
                qryBuilder.AppendFormat(" FROM {0} {1}",
                                        SqlCommandHelper.EscapeTableName("WTQ1"),
                                        SqlCommandHelper.EscapeTableName("lookup_WTQ1_2"));
                qryBuilder.AppendFormat(" WHERE {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1_2", "DocEntry"),
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "DocEntry"));
                // The strict bounds lookup_WTQ1 < lookup_WTQ1_2 < current line keep the candidate
                // itself from counting as its own blocker.
                qryBuilder.AppendFormat(" AND {0} < {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1_2", "VisOrder"),
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} > {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1_2", "VisOrder"),
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1_2", "TreeType"),
                                        SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
                qryBuilder.Append(")");
            }
            else
            {
                qryBuilder.AppendFormat(" SELECT TOP 1 {0}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "LineNum"));
                qryBuilder.AppendFormat(" FROM {0} {1}",
                                        SqlCommandHelper.EscapeTableName("WTQ1"),
                                        SqlCommandHelper.EscapeTableName("lookup_WTQ1"));
                qryBuilder.AppendFormat(" WHERE {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "DocEntry"),
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"));
                // VisOrder, the display order, decides which line is earlier. LineNum is only what
                // is returned, so the two may differ.
                qryBuilder.AppendFormat(" AND {0} < {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "VisOrder"),
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "TreeType"),
                                        SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                                        SqlCommandHelper.EscapeTableColumnName("WTQ1", "TreeType"),
                                        SqlCommandHelper.FormatAndEscapeColumnValue("I", CultureInfo.InvariantCulture));
                qryBuilder.AppendFormat(" ORDER BY {0} DESC",
                                        SqlCommandHelper.EscapeTableColumnName("lookup_WTQ1", "VisOrder"));
            }
            //end of compatibility part
            qryBuilder.AppendFormat(" ) AS {0}", SqlCommandHelper.EscapeColumnName("TreeRootLineNum"));
            // Exposes the line's raw Quantity again under the alias TreeItemQuantity, separate
            // from the computed NotLockedQty.
            qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("WTQ1", "Quantity", "TreeItemQuantity"));

            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("WTQ1", "U_TORDENIA_SPNR", "SupplierPalletNumber"));
            qryBuilder.Append(", ");
            // BatchNumber is read from DistNumber of the batch source passed in, so its value
            // depends on how that table is joined to the line.
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(batchesTableName, "DistNumber", "BatchNumber"));
            // The unit of measure prefers UomCode and falls back to unitMsr when UomCode is NULL.
            qryBuilder.AppendFormat(", {0}({1}, {2}) AS {3} ",
                                    qryBuilder.IFNULL,
                                    SqlCommandHelper.EscapeTableColumnName("WTQ1", "UomCode"),
                                    SqlCommandHelper.EscapeTableColumnName("WTQ1", "unitMsr"),
                                    SqlCommandHelper.EscapeColumnName("Uom"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "NumPerMsr", "QuantityPerUom");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "TrnsCode", "TrnsCode");

                
            qryBuilder.Append(", ");
            // Shipping-type settings come from OSHP, so the row carries the automatic-shipping
            // flag of the line's shipping type.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OSHP", "U_TORDENIA_AUSH", "AutomaticShipping");
            qryBuilder.Append(", ");
            // AllowMultipleBatches defaults to 'Y' when the line's user field is NULL, so an unset
            // field allows multiple batches.
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "WTQ1", "U_TORDENIA_AMBA");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("AllowMultipleBatches"));
                
            qryBuilder.Append(", ");
            // PartSupplyOnLine also defaults to 'Y' when BackOrdr is NULL.
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "WTQ1", "BackOrdr");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PartSupplyOnLine"));
                
            qryBuilder.Append(", ");
            // PartSupplyOnHeader reads the header PartSupply flag with the same 'Y' default, so
            // both levels can be compared by the consumer.
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWTQ", "PartSupply");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PartSupplyOnHeader"));

            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "WhsCode", "SboWhsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "FromWhsCod", "FromWhsCod");

            qryBuilder.Append(", ");
            // The customer-collect flag is taken from the shipping type, not from the document.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OSHP", "U_TORDENIA_CUCO", "IsCustomerCollect");

                
            qryBuilder.Append(", ");
            // Adds a constant string column: every row of this view reports IsSampleOrder as 'N'.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsSampleOrder", "N");

            // NULLIF turns an empty header pick list type into NULL, so that both '' and NULL on
            // the header fall back to the business partner's value. Without NULLIF an empty string
            // would be returned as is.
            qryBuilder.AppendFormat(", {0}( NULLIF( {1}, '' ), {2} ) AS {3} ",
                                    qryBuilder.IFNULL,
                                    SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY"),
                                    SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"), SqlCommandHelper.EscapeColumnName("PickListType"));

            qryBuilder.Append(", ");
            // The split settings and the full-pallet and item-pick list types come from the pick
            // list type table. The item pick types come from the item table referenced under its
            // managed-by alias, so both names must be available in the FROM.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            qryBuilder.Append(", ");
            // The business partner's own pick list type is also returned on its own, defaulting to
            // 'S' when NULL, unlike PickListType above, which has no default.
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "U_TORDENIA_PLTY");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
                

            qryBuilder.Append(", ");
            // Shipping quality and packaging settings are copied unchanged from the line's user
            // fields.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_SQOP", "ShippingQualityOption");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_PATY", "PackagingType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_PATQ", "PackagingTypeQuantity");
            
            qryBuilder.Append(", ");
            // Three code/value pairs of batch attribute criteria taken from the line, returned
            // without defaults.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_BAC1", "BatchAttributeCode1");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_BAV1", "BatchAttributeValue1");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_BAC2", "BatchAttributeCode2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_BAV2", "BatchAttributeValue2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_BAC3", "BatchAttributeCode3");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_BAV3", "BatchAttributeValue3");

            qryBuilder.Append(", ");
            // The line's minimum quantity in the second unit of measure, read from a user field,
            // is returned as MinimumQuantityUom2Required.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WTQ1", "U_TORDENIA_MQU2", "MinimumQuantityUom2Required");

            
            qryBuilder.Append(", ");
            // Adds a string-typed NULL column named ShipToCountryCode, because this query has no
            // country value for the line.
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToCountryCode");

            qryBuilder.Append(", ");
            // ShelfLifeOverride is always NULL here. The cast to int gives the result column a
            // defined type and is the last column, so nothing follows it with a comma.
            SqlCommandHelper.AddNullColumnCastedWithName(qryBuilder, "ShelfLifeOverride", "int");
                        
            #endregion
        }
        #endregion WTQ1
    }
}
