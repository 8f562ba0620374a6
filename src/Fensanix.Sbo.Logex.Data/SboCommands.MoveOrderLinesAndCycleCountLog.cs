/*
 * Builds SQL queries for move order lines, stock lookups by product, flagging storage locations
 * for counting, cycle count log lines, serial numbers from the inventory transaction log, document
 * line base references and removal of quality-level locks. Each method stands alone and returns
 * either a DbQueryBuilder or finished SQL text without running it, so the caller decides when and
 * how to execute. Some methods use the fluent builder chain with constant values, others append
 * escaped literals through SqlCommandHelper, and one binds its value as a parameter. The only
 * shared input is the DbTool or culture passed in, which supplies the builder and the formatting
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
		#region Methods: public

		/// <summary>
		/// Every argument that is not null adds one equality filter, and the filters are joined
		/// with AND. If all arguments are null, the query returns every row of TORDENIA_MOLI. The
		/// Version column is returned as an MD5 hash under the alias Version, not as its raw value.
		/// String arguments are checked only for null, so an empty string still filters on an empty
		/// value.
		/// </summary>
		public static DbQueryBuilder GetMoveOrderLines(DbTool dbTool, int? docEntry, int? lineNum,
			int? baseEntry, int? baseLine, string baseType, int? destinationLogisticUnitIdentKey,
			string destinationStorageLocationCode, string itemCode, string itemDescription,
			int? itemTransactionalInfoKey, TordeniaDocumentLineStatus? lineStatus,
			TordeniaMoveOrderStatus? moveOrderLineStatus, double? openQuantity,
			double? openQuantityUom2, string qualityStatusCode, double? quantity,
			double? quantityPerUom, double? quantityUom2,
			int? sourceLogisticUnitIdentKey,
			int? sourceMasterLogisticUnitIdentKey, string sourceStorageLocationCode,
			TordeniaMoveOrderStockLevel? stockLevel, string uom, string uom2, string waBoxCode)
		{
			// The WHERE clause starts with 1 = 1 so that each optional filter below can begin with
			// And, without tracking whether an earlier filter was already added.
			DbQueryBuilder builder = dbTool.GetQueryBuilder(false).
				Select.EscTableColumnName("TORDENIA_MOLI", "DocEntry").Comma.
				EscTableColumnName("TORDENIA_MOLI", "LineNum").Comma.
				HashMD5("TORDENIA_MOLI", "Version", "Version").Comma.
				EscTableColumnName("TORDENIA_MOLI", "BaseEntry").Comma.
				EscTableColumnName("TORDENIA_MOLI", "BaseLine").Comma.
				EscTableColumnName("TORDENIA_MOLI", "BaseType").Comma.
				EscTableColumnName("TORDENIA_MOLI", "DestLogUnitIdentKey").Comma.
				EscTableColumnName("TORDENIA_MOLI", "DestStorLocCode").Comma.
				EscTableColumnName("TORDENIA_MOLI", "ItemCode").Comma.
				EscTableColumnName("TORDENIA_MOLI", "Dscription").Comma.
				EscTableColumnName("TORDENIA_MOLI", "ItemTransactionalInfoKey").Comma.
				EscTableColumnName("TORDENIA_MOLI", "LineStatus").Comma.
				EscTableColumnName("TORDENIA_MOLI", "MoveOrderLineStatus").Comma.
				EscTableColumnName("TORDENIA_MOLI", "OpenQty").Comma.
				EscTableColumnName("TORDENIA_MOLI", "OpenQtyUom2").Comma.
				EscTableColumnName("TORDENIA_MOLI", "QualityStatusCode").Comma.
				EscTableColumnName("TORDENIA_MOLI", "Quantity").Comma.
				EscTableColumnName("TORDENIA_MOLI", "QuantityPerUom").Comma.
				EscTableColumnName("TORDENIA_MOLI", "QuantityUom2").Comma.
				EscTableColumnName("TORDENIA_MOLI", "SrcLogUnitIdentKey").Comma.
				EscTableColumnName("TORDENIA_MOLI", "SrcMasterLogUnitIdentKey").Comma.
				EscTableColumnName("TORDENIA_MOLI", "SrcStorLocCode").Comma.
				EscTableColumnName("TORDENIA_MOLI", "StockLevel").Comma.
				EscTableColumnName("TORDENIA_MOLI", "Uom").Comma.
				EscTableColumnName("TORDENIA_MOLI", "Uom2").Comma.
				EscTableColumnName("TORDENIA_MOLI", "WABoxCode").
				From.EscTableName("TORDENIA_MOLI").
				Where.Append("1 = 1");

			// Example: docEntry 5, lineNum 2 and every other argument null give WHERE 1 = 1 AND
			// DocEntry = 5 AND LineNum = 2.
			if (docEntry.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "DocEntry").Eq.AppendConstantValues(docEntry);

			if (lineNum.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "LineNum").Eq.AppendConstantValues(lineNum);

			if (baseEntry.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "BaseEntry").Eq.AppendConstantValues(baseEntry);

			if (baseLine.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "BaseLine").Eq.AppendConstantValues(baseLine);

			if (baseType != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "BaseType").Eq.AppendConstantValues(baseType);

			if (destinationLogisticUnitIdentKey.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "DestLogUnitIdentKey").Eq.
					AppendConstantValues(destinationLogisticUnitIdentKey);

			if (destinationStorageLocationCode != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "DestStorLocCode").Eq.
					AppendConstantValues(destinationStorageLocationCode);

			if (itemCode != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "ItemCode").Eq.AppendConstantValues(itemCode);

			if (itemDescription != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "Dscription").Eq.AppendConstantValues(itemDescription);

			if (itemTransactionalInfoKey.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "ItemTransactionalInfoKey").Eq.
					AppendConstantValues(itemTransactionalInfoKey);

			// The two status enums go through their convertors, so the comparison uses the column
			// form of the value and not the enum itself.
			if (lineStatus.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "LineStatus").Eq.
					AppendConstantValues(TordeniaDocumentLineStatusConvertor.Me.ConvertBOPropertyToColumn(lineStatus));

			if (moveOrderLineStatus.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "MoveOrderLineStatus").Eq.
					AppendConstantValues(TordeniaMoveOrderStatusConvertor.Me.ConvertBOPropertyToColumn(moveOrderLineStatus));

			// Quantity filters compare doubles for exact equality, so a row matches only if its
			// stored value equals the argument exactly.
			if (openQuantity.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "OpenQty").Eq.AppendConstantValues(openQuantity);

			if (openQuantityUom2.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "OpenQtyUom2").Eq.AppendConstantValues(openQuantityUom2);

			if (qualityStatusCode != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "QualityStatusCode").Eq.
					AppendConstantValues(qualityStatusCode);

			if (quantity.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "Quantity").Eq.AppendConstantValues(quantity);

			if (quantityPerUom.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "QuantityPerUom").Eq.AppendConstantValues(quantityPerUom);

			if (quantityUom2.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "QuantityUom2").Eq.AppendConstantValues(quantityUom2);

			if (sourceLogisticUnitIdentKey.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "SrcLogUnitIdentKey").Eq.
					AppendConstantValues(sourceLogisticUnitIdentKey);

			if (sourceMasterLogisticUnitIdentKey.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "SrcMasterLogUnitIdentKey").Eq.
					AppendConstantValues(sourceMasterLogisticUnitIdentKey);

			if (sourceStorageLocationCode != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "SrcStorLocCode").Eq.
					AppendConstantValues(sourceStorageLocationCode);

			if (stockLevel.HasValue)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "StockLevel").Eq.AppendConstantValues(stockLevel);

			if (uom != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "Uom").Eq.AppendConstantValues(uom);

			if (uom2 != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "Uom2").Eq.AppendConstantValues(uom2);

			if (waBoxCode != null)
				builder.And.EscTableColumnName("TORDENIA_MOLI", "WABoxCode").Eq.AppendConstantValues(waBoxCode);

			// Sorting by DocEntry and then LineNum returns the lines of each document together and
			// in line order.
			return builder.OrderBy.EscTableColumnName("TORDENIA_MOLI", "DocEntry").
				Comma.EscTableColumnName("TORDENIA_MOLI", "LineNum");
		}

		/// <summary>
		/// Returns SQL text for the stock rows of managed items, ordered by item name. An inner
		/// join to TORDENIA_INVT keeps only items that have inventory rows. A left join to
		/// TORDENIA_ITRI adds batch and best-before data where it exists. Each optional argument
		/// adds one filter; the SSCC filter also depends on forceSpecific.
		/// </summary>
		public static string GetProductsFromStockOrderByName(string gtin, string itemCode, string locationCode,
			string sscc, bool forceSpecific, int? luid, bool? isLogisticCarrier, PackagingUnit packagingUnit,
			DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

			queryBuilder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ProductCode");
			queryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE",
				"ProductDescription");
			queryBuilder.Append(", ");

			// The barcode expression is chosen from packagingUnit by AddBarcodeUsingPackagingUnit
			// and is returned under the alias GTIN.
			AddBarcodeUsingPackagingUnit(queryBuilder, packagingUnit, "GTIN");
			queryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom",
				"InventoryUom");
			queryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2",
				"Uom2");
			queryBuilder.Append(", ");

			// For each nullable column, the helper returns ready-made select text under the given
			// alias, which is appended as it is.
			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "QualityStatusCode",
				"QualityStatusCode"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "SSCC", "SSCC"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "LogUnitIdentKey", "LogUnitIdentKey"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "ItemTransactionalInfoKey",
				"ItemTransactionalInfoKey"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "InternalKey",
				"InternalKey"));
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "StorLocCode",
				"DefaultLocationCode"));
			queryBuilder.Append(", ");

			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "Quantity",
				"Quantity");
			queryBuilder.Append(", ");

			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "QuantityUom2",
				"QuantityUom2"));

			queryBuilder.Append(" FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			// The NOLOCK hint is added after the first table only, not after the joined tables.
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);

			// The inner join drops any item that has no row in TORDENIA_INVT.
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			queryBuilder.Append(" ON ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			queryBuilder.Append(".");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("ItemCode"));
			queryBuilder.Append(" = ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			queryBuilder.Append(".");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("ItemCode"));

			// The left join keeps inventory rows that have no transactional info; for those rows
			// the TORDENIA_ITRI columns, such as BatchNumber and BestBeforeDate, come back null.
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
			queryBuilder.Append(" ON ", queryBuilder.AsIdentifier("TORDENIA_INVT", "ItemTransactionalInfoKey"));
			queryBuilder.Append(" = ", queryBuilder.AsIdentifier("TORDENIA_ITRI", "InternalKey"));

			// clause starts as WHERE and becomes AND after the first filter is added. If no filter
			// applies, no WHERE clause is written and all stock rows are returned. Example:
			// itemCode A and locationCode L, with every other filter absent, give WHERE ItemCode =
			// A AND StorLocCode = L, each value escaped.
			string clause = " WHERE ";

			// String filters use IsNullOrEmpty, so an empty string means no filter here, unlike
			// GetMoveOrderLines, which checks only for null.
			if (!string.IsNullOrEmpty(gtin))
			{
				queryBuilder.Append(clause);
				AddWhereClauseSearchForBarcode(queryBuilder, gtin);
				clause = " AND ";
			}

			if (!string.IsNullOrEmpty(itemCode))
			{
				queryBuilder.Append(clause);
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
				queryBuilder.Append(".");
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
				queryBuilder.Append(" = ");
				queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture));

				clause = " AND ";
			}

			// A given sscc is matched exactly. With no sscc, forceSpecific limits the result to
			// rows without an SSCC, and without forceSpecific the SSCC is not constrained.
			// forceSpecific has no effect when an sscc is given.
			if (!string.IsNullOrEmpty(sscc))
			{
				queryBuilder.Append(clause);
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
				queryBuilder.Append(".");
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
				queryBuilder.Append(" = ");
				queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sscc, CultureInfo.InvariantCulture));

				clause = " AND ";
			}
			else if (forceSpecific)
			{
				queryBuilder.Append(clause);
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
				queryBuilder.Append(".");
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
				queryBuilder.Append(" IS NULL ");

				clause = " AND ";
			}

			if (!string.IsNullOrEmpty(locationCode))
			{
				queryBuilder.Append(clause);
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
				queryBuilder.Append(".");
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
				queryBuilder.Append(" = ");
				queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, CultureInfo.InvariantCulture));

				clause = " AND ";
			}

			if (luid != null)
			{
				// The extra spaces in the format string only add whitespace to the SQL and change
				// nothing else.
				queryBuilder.AppendFormat(" {0} {1}.{2}  = {3} ", clause,
					SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
					SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"),
					SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, CultureInfo.InvariantCulture));

				clause = " AND ";
			}

			// true compares U_TORDENIA_LOCA with Y and false compares it with N; null adds no
			// filter.
			if (isLogisticCarrier != null)
			{
				queryBuilder.Append(clause);
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
				queryBuilder.Append(".");
				queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_LOCA"));
				queryBuilder.Append(" = ");

				queryBuilder.Append(isLogisticCarrier.Value
					? SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture)
					: SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));

				clause = " AND ";
			}

			// The sort uses ItemName, which is not part of the select list.
			queryBuilder.Append(" ORDER BY ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			queryBuilder.Append(".");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemName"));

			return queryBuilder.ToString();
		}

		/// <summary>
		/// Returns UPDATE text that marks the listed storage locations as needing a count. Only
		/// rows whose IsActive is Y and whose Code is in locationCodes are changed. For each such
		/// row, Version goes up by one, UpdateDate, UpdateTime and UserSign are set to the current
		/// local time and userSign, and NeedsToBeCounted is set to Y.
		/// </summary>
		public static string SetLocationsNeedsToBeCounted(List<string> locationCodes, DbTool dbTool, int userSign)
		{
			var queryBuilder = dbTool.GetQueryBuilder(false);

			queryBuilder.AppendFormat(" UPDATE {0}",
				new object[] { SqlCommandHelper.EscapeTableName("TORDENIA_OSSL") });

			queryBuilder.Append(" SET ");
			// Version is increased by one relative to its stored value instead of being set, so
			// each call moves it forward on every affected row.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Version");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Version");
			queryBuilder.Append(" + 1 ");
			queryBuilder.Append(", ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UpdateDate"));
			queryBuilder.Append(" = ");
			// The date and the time are converted separately by SboHelper and are formatted with
			// the culture of dbTool.
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertDateToSboDate(DateTime.Now), dbTool.CultureInfo));
			queryBuilder.Append(", ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UpdateTime"));
			queryBuilder.Append(" = ");
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertTimeToSboTime(DateTime.Now), dbTool.CultureInfo));
			queryBuilder.Append(", ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
			queryBuilder.Append(" = ");
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
			queryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "NeedsToBeCounted");
			queryBuilder.Append(" = ", queryBuilder.AsString("Y"));

			// The UPDATE ... FROM form names TORDENIA_OSSL a second time as the source of the rows
			// to change.
			queryBuilder.Append("\r\n FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));

			queryBuilder.Append("\r\n WHERE ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "IsActive");
			queryBuilder.Append(" = ", queryBuilder.AsString("Y"));

			queryBuilder.Append("\r\n AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
			// The code list is handed to the builder's Append overload, which writes the values
			// inside the IN parentheses.
			queryBuilder.Append(" IN ( ", locationCodes, " )");

			return queryBuilder.ToString();
		}

		/// <summary>
		/// Finds cycle count log lines for one item. The ItemCode filter is always applied.
		/// BatchNumber, BestBeforeDate and InternalBatchNumber are filtered only when itemInfo
		/// provides them, so a missing batch matches lines with any batch. Example: item X with
		/// batch B1 and no date gives WHERE ItemCode = X AND BatchNumber = B1. Rows are ordered by
		/// DocEntry only, so the query does not fix the order of lines within one DocEntry.
		/// </summary>
		public static DbQueryBuilder GetCycleCountLogDocEntriesLineNums(DbTool dbTool,
			CycleCountInventoryItemInfo itemInfo)
		{
			return dbTool.GetQueryBuilder(false).
				Select.EscTableColumnName("TORDENIA_CCLL", "DocEntry").
				Comma.EscTableColumnName("TORDENIA_CCLL", "LineNum").
				From.EscTableName("TORDENIA_CCLL").
				Where.EscTableColumnName("TORDENIA_CCLL", "ItemCode").
				Eq.AppendConstantValues(itemInfo.ItemCode).
				If_(!string.IsNullOrEmpty(itemInfo.BatchNumber)).
				And.EscTableColumnName("TORDENIA_CCLL", "BatchNumber").
				Eq.AppendConstantValues(itemInfo.BatchNumber).
				EndIf_.
				If_(itemInfo.BestBeforeDate != null).
				And.EscTableColumnName("TORDENIA_CCLL", "BestBeforeDate").
				Eq.AppendConstantValues(itemInfo.BestBeforeDate).
				EndIf_.
				If_(!string.IsNullOrEmpty(itemInfo.SecondBatchNumber)).
				And.EscTableColumnName("TORDENIA_CCLL", "InternalBatchNumber").
				Eq.AppendConstantValues(itemInfo.SecondBatchNumber).
				EndIf_.
				OrderBy.EscTableColumnName("TORDENIA_CCLL", "DocEntry");
		}

		/// <summary>
		/// Lists the serial numbers recorded for one document line. OITL is joined to ITL1 on
		/// LogEntry and ItemCode, and ITL1 is joined to OSRN on SysNumber and ItemCode, so each
		/// serial belongs to the same item as the log entry. The filter uses ApplyType, ApplyEntry
		/// and ApplyLine. Because there is no DISTINCT, a serial that appears in several log
		/// entries for the line is returned once per entry.
		/// </summary>
		public static DbQueryBuilder GetSerialNumbersForDocumentLineBasedOnDocEntryLineNumUsingInventoryTransactionLog(DbTool dbTool, int objectType, int docEntry, int lineNum)
		{
			return dbTool.GetQueryBuilder(false)
				.Select.EscTableColumnNameWithAlias("OSRN", "DistNumber", "SerialNumber")
				.From.EscTableName("OITL")
				.Join.EscTableName("ITL1")
				.On.EscTableColumnName("OITL", "LogEntry")
				.Eq.EscTableColumnName("ITL1", "LogEntry")
				.And.EscTableColumnName("OITL", "ItemCode")
				.Eq.EscTableColumnName("ITL1", "ItemCode")
				.Join.EscTableName("OSRN")
				.On.EscTableColumnName("ITL1", "SysNumber")
				.Eq.EscTableColumnName("OSRN", "SysNumber")
				.And.EscTableColumnName("ITL1", "ItemCode")
				.Eq.EscTableColumnName("OSRN", "ItemCode")
				.Where.EscTableColumnName("OITL", "ApplyType").Eq.AppendConstantValues(objectType)
				.And.EscTableColumnName("OITL", "ApplyEntry").Eq.AppendConstantValues(docEntry)
				.And.EscTableColumnName("OITL", "ApplyLine").Eq.AppendConstantValues(lineNum);
		}

		/// <summary>
		/// The caller supplies the line table name. Column names are not qualified, so this works
		/// only on a table that has BaseType, BaseEntry, BaseLine, DocEntry and LineNum.
		/// </summary>
		public static DbQueryBuilder GetBaseDocTypeEntryLineNumOfDocumentLine(DbTool dbTool, string documentLineTableName, int docEntry, int lineNum)
		{
			return dbTool.GetQueryBuilder(false)
				.Select.EscColumnName("BaseType").Comma.EscColumnName("BaseEntry").Comma.EscColumnName("BaseLine")
				.From.EscTableName(documentLineTableName)
				.Where.EscColumnName("DocEntry").Eq.AppendConstantValues(docEntry)
				.And.EscColumnName("LineNum").Eq.AppendConstantValues(lineNum);
		}

		/// <summary>
		/// Lines of one sales invoice with their base reference and quantity.
		/// </summary>
		public static DbQueryBuilder GetSalesInvoiceLineInfo(int docEntry, DbTool dbTool)
		{
			// docEntry is bound as a parameter, unlike the constant values used elsewhere here.
			// All lines of the invoice are returned, and no sort order is set.
			return dbTool.GetQueryBuilder(false)
				.Select.EscColumnName("DocEntry").Comma.EscColumnName("LineNum").Comma.EscColumnName("Quantity")
				.Comma.EscColumnName("BaseType").Comma.EscColumnName("BaseEntry").Comma.EscColumnName("BaseLine")
				.From.EscTableName("INV1")
				.Where.EscColumnName("DocEntry").Eq.ParameterWithValue(docEntry);
		}

		/// <summary>
		/// Builds the text with a plain StringBuilder, without a DbTool. The document and line
		/// numbers are formatted with cultureInfo. InvQty is returned under the alias Quantity, and
		/// the U_TORDENIA line fields are returned under short aliases such as Batch, BBD, Location
		/// and LUID.
		/// </summary>
		public static string GetDocumentLineInfoForSelectStock(int docEntry, int? lineNum, string lineTableName, CultureInfo cultureInfo)
		{
			var selectStringBuilder = new StringBuilder();

			selectStringBuilder.Append("SELECT ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "LineNum"));
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "DocEntry"));
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTableName, "InvQty", "Quantity"));
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "BaseType"));
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "BaseLine"));
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "BaseEntry"));
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "ItemCode"));
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "Dscription", "ItemName");
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "CodeBars"));
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "UomCode", "Uom");
			selectStringBuilder.Append(", ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTableName, "Dscription", "ItemName"));
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_BATC", "Batch");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_BAT2", "Batch2");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_BBDT", "BBD");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_QUAN", "U_TORDENIA_QUAN");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_LOCO", "Location");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_QYSC", "QualityStatus");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_LUID", "LUID");
			selectStringBuilder.Append(", ");
			SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(selectStringBuilder, lineTableName, "U_TORDENIA_SSCC", "SSCC");
			selectStringBuilder.Append(" FROM ");
			selectStringBuilder.Append(SqlCommandHelper.EscapeTableName(lineTableName));
			// Example: docEntry 10 with lineNum 3 gives WHERE DocEntry = 10 AND LineNum = 3. A
			// null lineNum leaves out the second condition, so every line of document 10 is
			// returned.
			selectStringBuilder.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(lineTableName, "DocEntry"),
				SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));

			if (lineNum != null)
				selectStringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(lineTableName, "LineNum"),
					SqlCommandHelper.FormatAndEscapeColumnValue(lineNum.Value, cultureInfo));

			return selectStringBuilder.ToString();
		}

		/// <summary>
		/// Returns a DELETE that removes every TORDENIA_INLD row whose InvLockLevel equals the
		/// character Q, with no other condition. The char is formatted with cultureInfo, and the
		/// builder is returned without being run.
		/// </summary>
		public static DbQueryBuilder RemoveItemQualityLevelLockingsBeforeMinimumStockReserve(CultureInfo cultureInfo, DbTool dbTool)
		{
			var queryBuilder = dbTool.GetQueryBuilder(false);

			queryBuilder.Append(@"DELETE FROM ");
			queryBuilder.AppendFormat(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
			queryBuilder.AppendFormat(@" WHERE {0} = {1}", 
				SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "InvLockLevel"), 
				SqlCommandHelper.FormatAndEscapeColumnValue('Q', cultureInfo));

			return queryBuilder;
		}
		#endregion
	}
}
