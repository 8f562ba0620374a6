using System;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Shared;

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
            string tableHead = objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Tables.OrderTable : Constants.Sbo.Tables.InvoiceTable;
            string tableLine = objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Tables.OrderLineTable : Constants.Sbo.Tables.InvoiceLineTable;
            string tableLine12 = objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Tables.OrderLine12Table : Constants.Sbo.Tables.InvoiceLine12Table;
			
			// The quantity helpers must append a single bare expression, because the alias is
			// added right after them.
			qryBuilder.Append("SELECT ");
			if (objType == Constants.ObjType.SalesOrder)
            { 
                GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);
            }
			else
            {
				GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);
            }
			qryBuilder.Append(" AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SqlCommandHelper.NotLockedQtyColumnName));
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.OjbType, SqlCommandHelper.ObjTypeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DocEntry, SqlCommandHelper.DocEntryColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DocNum, SqlCommandHelper.DocNumColumnName);
			qryBuilder.Append(", ");
			// The due date comes from the line, while the hour, minute and AM/PM parts come from
			// the head.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.DueShipDate, SqlCommandHelper.DocDueDateColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DueDateHour, SqlCommandHelper.DocDueDateHourColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DueDateMinute, SqlCommandHelper.DocDueDateMinuteColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.DueDateAmPm, SqlCommandHelper.DocDueDateAmPmColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.CardCode, SqlCommandHelper.CardCodeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.CardName, SqlCommandHelper.CardNameColumnName);
			qryBuilder.Append(", ");
			// Orders and invoices keep the pick remark in different columns, but both come out
			// under the same alias so readers need not care which document type ran.
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, objType == Constants.ObjType.SalesOrder ? Constants.Sbo.Columns.PickRemark : Constants.Sbo.Columns.OIGEPickPackRemarks, SqlCommandHelper.PickPackRemarksColumnName);
			qryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.LineNum, SqlCommandHelper.LineNumOriginalColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ItemCode, SqlCommandHelper.ItemCodeOriginalColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.Dscription, SqlCommandHelper.ItemDescriptionOriginalColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.TreeType, SqlCommandHelper.TreeTypeOriginalColumnName);
			qryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShipToCode, SqlCommandHelper.DeliveryAddressCodeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShipToDescription, SqlCommandHelper.DeliveryAddressColumnName);
			qryBuilder.Append(", ");

			// Correlated subquery that yields the LineNum of the BOM root line that a component
			// line belongs to. It finds the closest earlier line by VisOrder whose TreeType is the
			// sales BOM type, and only when the current line is a component. For example, with
			// LineNum 4 at VisOrder 0 as the root and components at VisOrder 1 and 2, both
			// components get 4. Other lines get NULL because no row matches.
			qryBuilder.Append("(");

		    // A second alias over the same line table keeps the inner lookup rows apart from the
		    // outer line that the conditions correlate with.
		    var rootItemTable = "lookup_" + tableLine;
            if (qryBuilder is HanaQueryBuilder)
            {
                // Returns the same row as the SQL Server branch, but picks the closest root
                // through MAX(VisOrder) instead of TOP 1 with a descending sort. If the outer line
                // is not a component, the inner MAX is NULL and the equality finds no row.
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
                // The ORDER BY DESC below is what makes TOP 1 return the nearest preceding root
                // rather than any earlier one.
                qryBuilder.AppendFormat(" SELECT TOP 1 {0}", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "LineNum"));
                qryBuilder.AppendFormat(" FROM {0} {1}", SqlCommandHelper.EscapeTableName(tableLine),
                    SqlCommandHelper.EscapeTableName(rootItemTable));
                qryBuilder.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName(tableLine, "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} < {1}",
                    SqlCommandHelper.EscapeTableColumnName(rootItemTable, "VisOrder"),
                    SqlCommandHelper.EscapeTableColumnName(tableLine, "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "TreeType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.StringBomTypeSalesOrder));
                qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableLine, "TreeType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.StringBomComponentIngredient));
                qryBuilder.AppendFormat(" ORDER BY {0} DESC", SqlCommandHelper.EscapeTableColumnName(rootItemTable, "VisOrder"));
            }
			// Closes the parenthesis opened before the branch.
			qryBuilder.AppendFormat("\r\n ) AS {0}", SqlCommandHelper.EscapeColumnName(SqlCommandHelper.TreeRootLineNumColumnName));
			qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(tableLine, Constants.Sbo.Columns.Quantity, SqlCommandHelper.TreeItemQuantityColumnName));
			qryBuilder.Append(", ");

			qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(tableLine, Constants.Sbo.Columns.NumberOfPallets, SqlCommandHelper.SupplierPalletNumberColumnName));
			qryBuilder.Append(", ");
			qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(batchesTableName, Constants.Sbo.Columns.DistNumber, SqlCommandHelper.BatchNumberColumnName));
			qryBuilder.Flags(QBF.UPPERCASE);
			
			// When the line's UomEntry is -1, the unit falls back from the line's UnitMsr to the
			// item's inventory unit. Otherwise the line's UomCode is used, falling back to
			// UnitMsr.
			qryBuilder.AppendFormat(", CASE WHEN {0} = -1 THEN IFNULL({2}, {3}) ELSE  IFNULL({1}, {2}) END AS {4} ",
                SqlCommandHelper.EscapeTableColumnName(tableLine, Constants.Sbo.Columns.UomEntry),
                SqlCommandHelper.EscapeTableColumnName(tableLine, Constants.Sbo.Columns.UomCode),
                SqlCommandHelper.EscapeTableColumnName(tableLine, Constants.Sbo.Columns.UnitMsr),
				SqlCommandHelper.EscapeTableColumnName(Constants.Sbo.Tables.ItemTordenia, Constants.Sbo.Columns.InvntryUom),
				SqlCommandHelper.EscapeColumnName(SqlCommandHelper.UomColumnName));
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.NumPerMsr, SqlCommandHelper.QuantityPerUomColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.TrnsCode, SqlCommandHelper.TransferCodeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.OshpTable, Constants.Sbo.Columns.AutoShip, SqlCommandHelper.AutomaticShippingColumnName);
			// A NULL flag on the line counts as Yes, so multiple batches are allowed unless the
			// line says otherwise.
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			SqlCommandHelper.AddTableColumnName(qryBuilder, tableLine, Constants.Sbo.Columns.AllowMultipleBatches);
			qryBuilder.Append(", ");
			qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.YesNoYes));
			qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SqlCommandHelper.AllowMultipleBatchesColumnName));
			// Partial supply defaults to Yes at line level and, below, at header level when the
			// column is NULL.
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			SqlCommandHelper.AddTableColumnName(qryBuilder, tableLine, Constants.Sbo.Columns.BackOrdr);
			qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.YesNoYes));
			qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SqlCommandHelper.PartSupplyOnLine));
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			SqlCommandHelper.AddTableColumnName(qryBuilder, tableHead, Constants.Sbo.Columns.PartSupply);
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Constants.Const.YesNoYes));
            qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SqlCommandHelper.PartSupplyOnHeader));
			qryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.WhsCode, SqlCommandHelper.SboWhsCodeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.OshpTable, Constants.Sbo.Columns.CustomerCollect, SqlCommandHelper.IsCustomerCollectColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.IsSampleOrder, SqlCommandHelper.IsSampleOrderColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableHead, Constants.Sbo.Columns.PickListType, SqlCommandHelper.PickListTypeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.SplitOnItemPickType, SqlCommandHelper.SplitOnItemPickTypeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.ItemTordeniaModelTable, Constants.Sbo.Columns.ItemPickType, SqlCommandHelper.ItemPickTypeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.SplitOnItemPickType2, SqlCommandHelper.SplitOnItemPickType2ColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.ItemTordeniaModelTable, Constants.Sbo.Columns.ItemPickType2, SqlCommandHelper.ItemPickType2ColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.FullPalletPickListType, SqlCommandHelper.FullPalletPickListTypeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, Constants.Sbo.Tables.PickListTypeSettingsTable, Constants.Sbo.Columns.ItemPickPickListType, SqlCommandHelper.ItemPickPickListTypeColumnName);
			// Falls back to "S" when the business partner has no pick list type of its own.
			qryBuilder.Append(", " + qryBuilder.IFNULL + "( ");
			SqlCommandHelper.AddTableColumnName(qryBuilder, Constants.Sbo.Tables.BusinessPartnerTable, Constants.Sbo.Columns.PickListType);
			qryBuilder.Append(", ");
			qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S"));
			qryBuilder.Append(" ) AS ");
			qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SqlCommandHelper.PickListTypeOnBusinessPartnerColumnName));
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShippingQualityOptionTordenia, SqlCommandHelper.ShippingQualityOptionColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.PackagingType, SqlCommandHelper.PackagingTypeColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.PackagingTypeQuantity, SqlCommandHelper.PackagingTypeQuantityColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribCode1, SqlCommandHelper.BatchAttributeCode1ColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribValue1, SqlCommandHelper.BatchAttributeValue1ColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribCode2, SqlCommandHelper.BatchAttributeCode2ColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribValue2, SqlCommandHelper.BatchAttributeValue2ColumnName);
            qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribCode3, SqlCommandHelper.BatchAttributeCode3ColumnName);
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.BatchAttribValue3, SqlCommandHelper.BatchAttributeValue3ColumnName);
			qryBuilder.Append(", ");
            // Invoice lines do not have this column. A constant No under the same alias keeps the
            // column set identical for both document types.
            if (objType == Constants.ObjType.SalesOrder)
            { 
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.MinQty2Required, SqlCommandHelper.MinimumQuantityUom2RequiredColumnName);
            }
            else
            {
				SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, SqlCommandHelper.MinimumQuantityUom2RequiredColumnName, Constants.Const.YesNoNo);
			}
            // The country from the ship address table wins; the line-12 country is used only when
            // that one is NULL.
            qryBuilder.AppendFormat(", IFNULL({0}, {1}) AS {2}", 
				SqlCommandHelper.EscapeTableColumnName(Constants.Sbo.Tables.InvoiceShipAddressTable, Constants.Sbo.Columns.CountryCode), 
				SqlCommandHelper.EscapeTableColumnName(tableLine12, Constants.Sbo.Columns.CountryCodeInLine12), 
				SqlCommandHelper.EscapeColumnName(SqlCommandHelper.ShipToCountryCodeColumnName));
			qryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, tableLine, Constants.Sbo.Columns.ShelfLifeOverride, SqlCommandHelper.ShelfLifeOverrideColumnName);
            // This is the last column, so no separator follows it.
            qryBuilder.Flags(QBF.ACTION_SEARCH);
		}
    }
}
