/*
 * Builds the SELECT column list of a query over sales order or invoice lines, appending SQL text
 * to a caller-supplied DbQueryBuilder so that another part of the program can add the FROM part.
 * The objType argument picks the head, line and line-12 tables once, and later branches reuse that
 * choice for the quantity expression, the remarks column and the minimum-quantity column. Most
 * columns are plain table.column AS alias pairs. A few are computed: a correlated subquery that
 * finds the parent line of a component, a unit-of-measure CASE, and IFNULL fallbacks. The
 * file-local Constants class supplies every table and column name used.
 */
using System;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Shared;
using ViewColumns = Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views.TordeniaSalesOrderLinesWithNotLockedQuantityViewDefinition.Columns;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
        /// <summary>
        /// Appends only the SELECT column list. The FROM part built elsewhere must bring in every
        /// table referenced here: the head, line and line-12 tables, the batches table, ItemTordenia,
        /// Oshp, the pick list type settings, ItemTordeniaModel, the business partner and the invoice
        /// ship address tables. Any objType other than SalesOrder is treated as an invoice.
        /// </summary>
        private static void GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(DbQueryBuilder qryBuilder, string objType, string batchesTableName)
        {
            // Each of the three table choices tests objType against the sales order value alone,
            // so any other value, including null or an unknown type, yields the invoice tables.
            string tableHead = objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Tables.OrderTable : Constants.Sbo.Tables.InvoiceTable;
            string tableLine = objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Tables.OrderLineTable : Constants.Sbo.Tables.InvoiceLineTable;
            string tableLine12 = objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Tables.OrderLine12Table : Constants.Sbo.Tables.InvoiceLine12Table;
			
			// Every column below is followed by ", " except the final one, so a new column must
			// carry its separator on the correct side or the SQL gets a dangling or missing comma.
			qryBuilder.Append("SELECT ");
			// The quantity helpers must append one bare expression with no alias, because the
			// alias is added right after this branch; both receive the batches table name, so that
			// table must be joined by the FROM part.
			if (objType == Constants.ObjType.SalesOrder)
            { 
                GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);
            }
			else
            {
				GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);
            }
			qryBuilder.Append(" AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(ViewColumns.NotLockedQuantity.NAME));
			qryBuilder.Append(", ");
			// ObjType is read from the stored head row rather than echoed from the objType
			// argument.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.OjbType, ViewColumns.ObjectType.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DocEntry, ViewColumns.DocEntry.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DocNum, ViewColumns.DocNum.NAME);
			qryBuilder.Append(", ");
			// The date comes from the line's ShipDate, while hour, minute and AM/PM come from the
			// head, so lines of one document can differ in date but share one time of day.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.DueShipDate, ViewColumns.DocDueDate.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DueDateHour, ViewColumns.DocDueDateHour.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DueDateMinute, ViewColumns.DocDueDateMinute.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DueDateAmPm, ViewColumns.DocDueDateAMPM.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.CardCode, ViewColumns.CardCode.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.CardName, ViewColumns.CardName.NAME);
			qryBuilder.Append(", ");
			// Orders and invoices take different constants here, but both constants hold the same
			// column name, so either branch reads the same head column.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Columns.PickRemark : Constants.Sbo.Columns.OIGEPickPackRemarks, ViewColumns.PickPackRemarks.NAME);
			qryBuilder.Append(", ");

			// LineNum here is the same column the root-line subquery below returns, so a
			// component's TreeRootLineNum can be matched against another row's LineNum within one
			// document.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.LineNum, ViewColumns.LineNum.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ItemCode, ViewColumns.ItemCode.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.Dscription, ViewColumns.Description.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.TreeType, ViewColumns.TreeType.NAME);
			qryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShipToCode, ViewColumns.ShipToCode.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShipToDescription, ViewColumns.ShipToAddress.NAME);
			qryBuilder.Append(", ");

			// Opens a scalar subquery that is closed and aliased after the dialect-specific text;
			// it must yield at most one row per outer line for the outer query to run.
			qryBuilder.Append("(");

		    // A second alias for the same line table lets the correlated subquery compare its own
		    // rows with the outer line row; without it the DocEntry and VisOrder conditions could
		    // not tell the two apart.
		    var rootItemTable = "lookup_" + tableLine;
            // For a component line this finds the nearest earlier line of the same document whose
            // TreeType is StringBomTypeSalesOrder and returns its LineNum. Example: root lines at
            // VisOrder 0 (LineNum 5) and 3 (LineNum 8), components at 1 and 4; for VisOrder 4 both
            // roots qualify, the highest VisOrder is 3, so the result is 8, and for VisOrder 1 it
            // is 5.
            if (qryBuilder is HanaQueryBuilder)
            {
                // Taken only for HanaQueryBuilder: a nested MAX finds the VisOrder of the nearest
                // preceding root line, and the outer lookup turns that VisOrder back into its
                // LineNum.
                qryBuilder.Append(
                    $@"
SELECT {qryBuilder.AsIdentifier(rootItemTable, "LineNum")}
FROM {qryBuilder.AsIdentifier(tableLine)} {qryBuilder.AsIdentifier(rootItemTable)}
WHERE {qryBuilder.AsIdentifier(rootItemTable, "DocEntry")} = {qryBuilder.AsIdentifier(tableLine, "DocEntry")} 
    AND {qryBuilder.AsIdentifier(rootItemTable, "VisOrder")} = ( 
       SELECT MAX( {qryBuilder.AsIdentifier(rootItemTable, "VisOrder")} )
       FROM {qryBuilder.AsIdentifier(tableLine)} {qryBuilder.AsIdentifier(rootItemTable)}
       WHERE {qryBuilder.AsIdentifier(rootItemTable, "DocEntry")} = {qryBuilder.AsIdentifier(tableLine, "DocEntry")} 
       AND {qryBuilder.AsIdentifier(rootItemTable, "VisOrder")} < {qryBuilder.AsIdentifier(tableLine, "VisOrder")}
       AND {qryBuilder.AsIdentifier(rootItemTable, "TreeType")} = {qryBuilder.AsString(Constants.Const.StringBomTypeSalesOrder)}
       AND {qryBuilder.AsIdentifier(tableLine, "TreeType")} = {qryBuilder.AsString(Constants.Const.StringBomComponentIngredient)}
    )");
            }
            else
            {
                // Other builders get the same lookup written with TOP 1 and ORDER BY VisOrder
                // DESC, which returns the nearest preceding root line directly instead of going
                // through MAX.
                qryBuilder.AppendFormat(" SELECT TOP 1 {0}", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "LineNum"));
                qryBuilder.AppendFormat(" FROM {0} {1}", SqlCommandHelper.EscapeTableName(tableLine),
                    SqlCommandHelper.EscapeTableName(rootItemTable));
                qryBuilder.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName(tableLine, "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} < {1}",
                    SqlCommandHelper.EscapeTableColumnName(rootItemTable, "VisOrder"),
                    SqlCommandHelper.EscapeTableColumnName(tableLine, "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "TreeType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.StringBomTypeSalesOrder, System.Globalization.CultureInfo.InvariantCulture));
                // This condition tests only the outer line, so for any line whose TreeType is not
                // the ingredient constant the WHERE is false for every row and the subquery yields
                // NULL.
                qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableLine, "TreeType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.StringBomComponentIngredient, System.Globalization.CultureInfo.InvariantCulture));
                qryBuilder.AppendFormat(" ORDER BY {0} DESC", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "VisOrder"));
            }
			// Closes the subquery opened before the branch, giving either the root line's LineNum
			// or NULL.
			qryBuilder.AppendFormat("\r\n ) AS {0}", SqlCommandHelper.EscapeColumnName(ViewColumns.TreeRootLineNum.NAME));
			// The line's own Quantity is exposed as TreeItemQuantity, separate from the
			// NotLockedQuantity expression at the start of the list.
			qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(tableLine, Constants.Sbo.Columns.Quantity, ViewColumns.TreeItemQuantity.NAME));
			qryBuilder.Append(", ");

			// Both helper calls return ready SQL text that is appended as is; the batch number is
			// read from batchesTableName, which therefore has to be present in the FROM part.
			qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(tableLine, Constants.Sbo.Columns.NumberOfPallets, ViewColumns.SupplierPalletNumber.NAME));
			qryBuilder.Append(", ");
			qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(batchesTableName, Constants.Sbo.Columns.DistNumber, ViewColumns.BatchNumber.NAME));
			qryBuilder.Flags(QBF.UPPERCASE);
			
			// When UomEntry is -1 the unit is unitMsr, falling back to the item's inventory unit;
			// otherwise UomCode is used, falling back to unitMsr. Example: UomEntry -1, unitMsr
			// NULL, InvntryUom 'kg' gives 'kg'; UomEntry 3, UomCode NULL, unitMsr 'box' gives
			// 'box'.
			qryBuilder.AppendFormat(", CASE WHEN {0} = -1 THEN IFNULL({2}, {3}) ELSE  IFNULL({1}, {2}) END AS {4} ",
                SqlCommandHelper.EscapeTableColumnName(tableLine, Constants.Sbo.Columns.UomEntry),
                SqlCommandHelper.EscapeTableColumnName(tableLine, Constants.Sbo.Columns.UomCode),
                SqlCommandHelper.EscapeTableColumnName(tableLine, Constants.Sbo.Columns.UnitMsr),
				SqlCommandHelper.EscapeTableColumnName(Constants.Sbo.Tables.ItemTordenia, Constants.Sbo.Columns.InvntryUom),
				SqlCommandHelper.EscapeColumnName(ViewColumns.Uom.NAME));
			qryBuilder.Append(", ");
			// NumPerMsr is passed through unchanged, next to the unit name chosen by the CASE
			// above.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.NumPerMsr, ViewColumns.QuantityPerUom.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.TrnsCode, ViewColumns.TrnsCode.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.OshpTable, Constants.Sbo.Columns.AutoShip, ViewColumns.AutomaticShipping.NAME);
			// The three IFNULL columns that follow default a missing multiple-batches, back-order
			// or part-supply flag to YesNoYes, so NULL in the table reads as yes in the result.
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			SqlCommandHelper.AddTableColumnName(qryBuilder, tableLine, Constants.Sbo.Columns.AllowMultipleBatches);
			qryBuilder.Append(", ");
			qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.YesNoYes, System.Globalization.CultureInfo.InvariantCulture));
			qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(ViewColumns.AllowMultipleBatches.NAME));
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			SqlCommandHelper.AddTableColumnName(qryBuilder, tableLine, Constants.Sbo.Columns.BackOrdr);
			qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.YesNoYes, System.Globalization.CultureInfo.InvariantCulture));
			qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(ViewColumns.PartSupplyOnLine.NAME));
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			// PartSupply is read from the head while the back-order flag above is read from the
			// line, so the result carries both levels under separate aliases.
			SqlCommandHelper.AddTableColumnName(qryBuilder, tableHead, Constants.Sbo.Columns.PartSupply);
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.YesNoYes, System.Globalization.CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(ViewColumns.PartSupplyOnHeader.NAME));
			qryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.WhsCode, ViewColumns.SboWhsCode.NAME);
			qryBuilder.Append(", ");
			// AutoShip above and CustomerCollect here are the only columns read from the shipping
			// type table, yet that table must still be joined for the query to compile.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.OshpTable, Constants.Sbo.Columns.CustomerCollect, ViewColumns.IsCustomerCollect.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.IsSampleOrder, ViewColumns.IsSampleOrder.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.PickListType, ViewColumns.PickListType.NAME);
			qryBuilder.Append(", ");
			// The settings table's split flags are paired with the item table's pick types:
			// SplitOnItemPickType with ItemPickType, SplitOnItemPickType2 with ItemPickType2.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.SplitOnItemPickType, ViewColumns.SplitOnItemPickType.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.ItemTordeniaModelTable, Constants.Sbo.Columns.ItemPickType, ViewColumns.ItemPickType.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.SplitOnItemPickType2, ViewColumns.SplitOnItemPickType2.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.ItemTordeniaModelTable, Constants.Sbo.Columns.ItemPickType2, ViewColumns.ItemPickType2.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.FullPalletPickListType, ViewColumns.SplitPickListFullPalletPickListType.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.ItemPickPickListType, ViewColumns.SplitPickListItemPickPickListType.NAME);
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			// The business partner's pick list type gets a literal default when NULL, unlike the
			// head's PickListType above, which is passed through without one.
			SqlCommandHelper.AddTableColumnName(qryBuilder, Constants.Sbo.Tables.BusinessPartnerTable, Constants.Sbo.Columns.PickListType);
			qryBuilder.Append(", ");
			qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", System.Globalization.CultureInfo.InvariantCulture));
			qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(ViewColumns.PickListTypeOnBusinessPartner.NAME));
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShippingQualityOptionTordenia, ViewColumns.ShippingQualityOption.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.PackagingType, ViewColumns.PackagingType.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.PackagingTypeQuantity, ViewColumns.PackagingTypeQuantity.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribCode1, ViewColumns.BatchAttributeCode1.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribValue1, ViewColumns.BatchAttributeValue1.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribCode2, ViewColumns.BatchAttributeCode2.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribValue2, ViewColumns.BatchAttributeValue2.NAME);
            qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribCode3, ViewColumns.BatchAttributeCode3.NAME);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribValue3, ViewColumns.BatchAttributeValue3.NAME);
			qryBuilder.Append(", ");
            // Only sales order lines read the minimum-quantity column; invoices get the YesNoNo
            // constant as a literal column under the same alias, so both variants return the same
            // column set.
            if (objType == Constants.ObjType.SalesOrder)
            { 
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.MinQty2Required, ViewColumns.MinimumQuantityUom2Required.NAME);
            }
            else
            {
				SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, ViewColumns.MinimumQuantityUom2Required.NAME, Constants.Const.YesNoNo);
			}
            // The country from the address table wins, and the line-12 table's CountryS is used
            // only when that value is NULL.
            qryBuilder.AppendFormat(", IFNULL({0}, {1}) AS {2}", 
				SqlCommandHelper.EscapeTableColumnName(Constants.Sbo.Tables.InvoiceShipAddressTable, Constants.Sbo.Columns.CountryCode), 
				SqlCommandHelper.EscapeTableColumnName(tableLine12, Constants.Sbo.Columns.CountryCodeInLine12), 
				SqlCommandHelper.EscapeColumnName(ViewColumns.ShipToCountryCode.NAME));
			qryBuilder.Append(", ");
			// The last column has no trailing comma, so the FROM part can be appended directly
			// after this method returns.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShelfLifeOverride, ViewColumns.ShelfLifeOverride.NAME);
            qryBuilder.Flags(QBF.ACTION_SEARCH);
		}
    }

    // Names of the tables and columns the queries above are built from.
    file static class Constants
    {
        /// <summary>
        /// Single-letter values that are either compared with TreeType in the root-line subquery or
        /// used as IFNULL defaults and as the invoice minimum-quantity literal.
        /// </summary>
        public static class Const
        {
            public const string StringBomComponentIngredient = "I";
            public const string StringBomTypeSalesOrder = "S";
            public const string YesNoNo = "N";
            public const string YesNoYes = "Y";
        }
        public static class ObjType
        {
            /// <summary>
            /// Compared with objType by every ternary and branch above; any other value selects the
            /// invoice tables and expressions.
            /// </summary>
            public const string SalesOrder = "17";
        }
        public static class Sbo
        {
            public static class Columns
            {
                public const string AllowMultipleBatches = "U_TORDENIA_AMBA";
                public const string AutoShip = "U_TORDENIA_AUSH";
                public const string BackOrdr = "BackOrdr";
                public const string BatchAttribCode1 = "U_TORDENIA_BAC1";
                public const string BatchAttribCode2 = "U_TORDENIA_BAC2";
                public const string BatchAttribCode3 = "U_TORDENIA_BAC3";
                public const string BatchAttribValue1 = "U_TORDENIA_BAV1";
                public const string BatchAttribValue2 = "U_TORDENIA_BAV2";
                public const string BatchAttribValue3 = "U_TORDENIA_BAV3";
                public const string CardCode = "CardCode";
                public const string CardName = "CardName";
                /// <summary>
                /// Country is read from the address table and CountryS from the line-12 table, and
                /// the ship-to country falls back from the first to the second.
                /// </summary>
                public const string CountryCode = "Country";
                public const string CountryCodeInLine12 = "CountryS";
                public const string CustomerCollect = "U_TORDENIA_CUCO";
                public const string DistNumber = "DistNumber";
                public const string DocEntry = "DocEntry";
                public const string DocNum = "DocNum";
                public const string Dscription = "Dscription";
                public const string DueDateAmPm = "U_TORDENIA_DDTA";
                public const string DueDateHour = "U_TORDENIA_DDTH";
                public const string DueDateMinute = "U_TORDENIA_DDTM";
                public const string DueShipDate = "ShipDate";
                public const string FullPalletPickListType = "U_TORDENIA_FullPalletPLTY";
                public const string InvntryUom = "InvntryUom";
                public const string IsSampleOrder = "U_TORDENIA_ISMP";
                public const string ItemCode = "ItemCode";
                public const string ItemPickPickListType = "U_TORDENIA_ItemPickPLTY";
                public const string ItemPickType = "U_TORDENIA_PITY";
                public const string ItemPickType2 = "U_TORDENIA_PTY2";
                public const string LineNum = "LineNum";
                public const string MinQty2Required = "U_TORDENIA_MQU2";
                public const string NumPerMsr = "NumPerMsr";
                public const string NumberOfPallets = "U_TORDENIA_SPNR";
                public const string OIGEPickPackRemarks = "PickRmrk";
                public const string OjbType = "ObjType";
                public const string PackagingType = "U_TORDENIA_PATY";
                public const string PackagingTypeQuantity = "U_TORDENIA_PATQ";
                public const string PartSupply = "PartSupply";
                public const string PickListType = "U_TORDENIA_PLTY";
                public const string PickRemark = "PickRmrk";
                public const string Quantity = "Quantity";
                public const string ShelfLifeOverride = "U_TORDENIA_SHLF";
                public const string ShipToCode = "ShipToCode";
                public const string ShipToDescription = "ShipToDesc";
                public const string ShippingQualityOptionTordenia = "U_TORDENIA_SQOP";
                public const string SplitOnItemPickType = "U_TORDENIA_ASUP";
                public const string SplitOnItemPickType2 = "U_TORDENIA_ASU2";
                public const string TreeType = "TreeType";
                public const string TrnsCode = "TrnsCode";
                public const string UnitMsr = "unitMsr";
                public const string UomCode = "UomCode";
                public const string UomEntry = "UomEntry";
                public const string WhsCode = "WhsCode";
            }
            public static class Tables
            {
                public const string BusinessPartnerTable = "OCRD";
                public const string InvoiceLine12Table = "INV12";
                public const string InvoiceLineTable = "INV1";
                public const string InvoiceShipAddressTable = "CRD1";
                public const string InvoiceTable = "OINV";
                /// <summary>
                /// ItemTordenia and ItemTordeniaModelTable hold the same table name, so the
                /// inventory unit and both item pick types come from one joined table.
                /// </summary>
                public const string ItemTordenia = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
                public const string ItemTordeniaModelTable = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
                public const string OrderLine12Table = "RDR12";
                public const string OrderLineTable = "RDR1";
                public const string OrderTable = "ORDR";
                public const string OshpTable = "OSHP";
                /// <summary>
                /// Source of the two split flags and the full-pallet and item-pick pick list types.
                /// </summary>
                public const string PickListTypeSettingsTable = "@TORDENIA_PLTY";
            }
        }
    }
}
