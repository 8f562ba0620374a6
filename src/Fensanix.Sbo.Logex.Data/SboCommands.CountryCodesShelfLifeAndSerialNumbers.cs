/*
 * Builds SQL text for several lookups: a country code for an invoice line or for the sales order a
 * production order came from, the base document of a pick list proposal, a shelf-life override on
 * an order or invoice line, serial number records with their warehouse quantities, a stock
 * allocation view filtered by item, warehouse and customer, and a production order reference on a
 * transfer request line. Each method takes a fresh builder from the DbTool, appends escaped table
 * and column names and culture-formatted values, and returns the text without running it. The
 * serial number methods all join OSRN to OSRQ on ItemCode and SysNumber and keep rows with stock
 * in one warehouse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
		/// <summary>
		/// Returns one Country column for a single invoice line. It is the country of the customer
		/// address named by the line's ShipToCode or, when no such address row exists, CountryS
		/// from INV12. Example: isShippingAddress true matches only CRD1 rows with AdresType 'S',
		/// and false matches 'B'. If the customer has no 'S' address of that name, CRD1.Country is
		/// null and the INV12 value is returned. If INV12 has no row either, Country is null.
		/// </summary>
		internal static string GetQueryGetCountryCodeForSalesInvoiceLine(int docentry, int lineNumber, bool isShippingAddress, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();
			query.Append("SELECT TOP 1 ");
			// The IFNULL expression sits between the CaseSensitiveDatabaseField flag and the
			// CaseSensitiveGetNameRestore call, so only that expression is built under the changed
			// setting; the FROM part is appended after the restore.
			query.Flags(QBF.CaseSensitiveDatabaseField);
			query.AppendFormat(" IFNULL({0}, {1}) AS {2}",
						SqlCommandHelper.EscapeTableColumnName("CRD1", "Country"),
						SqlCommandHelper.EscapeTableColumnName("INV12", "CountryS"),
						SqlCommandHelper.EscapeColumnName("Country")
						);
			query.Flags(QBF.CaseSensitiveGetNameRestore);
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("INV1"));
			// INV1 and OINV are inner-joined, so the line is only found when its OINV row exists;
			// OINV also supplies the CardCode for the address join.
			query.Append(" JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("OINV"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
			// The CRD1 join is LEFT, so an invoice line without a matching customer address still
			// yields a row and IFNULL can fall back to INV12.
			query.Append(" LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("CRD1"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OINV", "CardCode"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "ShipToCode"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
			query.Append(" = ");
			// The address type literal belongs to the join condition, not the WHERE clause, so a
			// non-matching type leaves the CRD1 columns null instead of removing the line.
			if (isShippingAddress)
			{
				query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureInfo));
			}
			else
			{
				query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("B", cultureInfo));
			}

			query.Append(" LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("INV12"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV12", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"));
			// DocEntry and LineNum together pick one invoice line; a pair that does not exist
			// returns no row at all.
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docentry, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNumber, cultureInfo));

			return query.ToString();
		}

		/// <summary>
		/// Returns CountryS of RDR12 for the sales order the production order points to through
		/// OWOR.OriginAbs. The inner join also requires OriginType 'S', so a production order of
		/// any other origin type, or one without an origin order, yields no row. An order without
		/// RDR12 rows yields a row whose Country is null.
		/// </summary>
		internal static string GetQueryGetCountryCodeForProductionOder(
					int productionOrderDocEntry,
					CultureInfo cultureInfo,
					DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();
			query.Append("SELECT TOP 1 ");
			// The column is aliased Country, the same name the invoice-line query returns.
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR12", "CountryS", "Country"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OWOR"));
			query.Append(" JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("ORDR"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "OriginAbs"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "OriginType"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(/*Sales order*/'S', cultureInfo));
			query.Append(" LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("RDR12"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR12", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, cultureInfo));

			return query.ToString();
		}

		internal static string GetQueryGetPickListProposalBaseDocument(int pickListProposalDocEntry,
					CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();
			query.Append("SELECT TOP 1 ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, cultureInfo));
			query.Append(" ORDER BY ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"));
			return query.ToString();
		}

		/// <summary>
		/// Reads U_TORDENIA_SHLF from the one sales order line given by DocEntry and LineNum. RDR1
		/// is the only table, so the unqualified column names in the WHERE clause cannot be
		/// ambiguous. There is no row when the line does not exist, and the value is null when the
		/// line carries no override.
		/// </summary>
		internal static string GetShelfLifeOverrideForSalesOrderLine(
			int docEntry, int lineNumber, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();
			query.Append("SELECT TOP 1 ");
			query.AddTableColumnName("RDR1", "U_TORDENIA_SHLF");
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNumber, cultureInfo));
			return query.ToString();
		}

		/// <summary>
		/// Returns U_TORDENIA_SHLF for an invoice line. It takes the line's own value first and,
		/// when that is null, the value of the RDR1 line the invoice line was based on.
		/// </summary>
		internal static string GetShelfLifeOverrideForARReserveInvoice(
			int docEntry, int lineNumber, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();
			query.Append("SELECT TOP 1 ");
			query.Flags(QBF.CaseSensitiveDatabaseField);
			query.AppendFormat(" IFNULL({0}, {1}) AS {2} ",
						SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_SHLF"),
						SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_SHLF"),
						SqlCommandHelper.EscapeColumnName("U_TORDENIA_SHLF")
						);
			query.Flags(QBF.CaseSensitiveGetNameRestore);
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("INV1"));
			// The LEFT JOIN finds the base line by BaseEntry and BaseLine, and also requires
			// RDR1.ObjType to equal INV1.BaseType. A line based on a document of another type
			// therefore finds no RDR1 row, and only its own value, possibly null, counts.
			query.Append(" LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "BaseEntry"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "BaseLine"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "BaseType"));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNumber, cultureInfo));
			return query.ToString();
		}

		/// <summary>
		/// Returns the DistNumber of each OSRN record of the item whose DistNumber is in
		/// serialNumbers, so the caller can tell which of the given numbers are already recorded.
		/// The FormatAndEscapeColumnValue overload for List&lt;string&gt; writes the values inside
		/// the IN parentheses. Example: for A1, A2 and A3, where only A2 is recorded, one row with
		/// A2 comes back.
		/// </summary>
		public static string GetQueryGetExistingSAPSerialNumbers(string itemCode, List<string> serialNumbers, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();

			query.Append("SELECT ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRN"));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
			query.Append(" IN ");
			query.Append("(");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(serialNumbers, cultureInfo));
			query.Append(")");

			return query.ToString();
		}

		/// <summary>
		/// Returns the OSRQ Quantity of the item's serial number in the given warehouse. The inner
		/// join on ItemCode and SysNumber pairs the serial number record with its quantity rows,
		/// and the WhsCode filter keeps one warehouse. A serial number with no quantity row for
		/// that warehouse gives no row rather than zero.
		/// </summary>
		public static string GetQueryGetSAPSerialNumberStockQuantityInWarehouse(string itemCode, string serialNumber, string sboWarehouseCode, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();

			query.Append("SELECT ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "Quantity"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRN"));

			query.Append(" JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRQ"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "SysNumber"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "SysNumber"));

			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "WhsCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouseCode, cultureInfo));

			return query.ToString();
		}

		/// <summary>
		/// Lists AbsEntry and DistNumber for up to top records of the item that have no DistNumber
		/// and a positive quantity in the warehouse, lowest AbsEntry first. Example: top 3 with
		/// such records at 10, 12, 15 and 20 returns 10, 12 and 15.
		/// </summary>
		public static string GetQueryGetDocumentReferencesToUpdateSerialNumbers(string itemCode, string warehouseCode, int top, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();

			// top goes into the text as an int through AppendFormat rather than through
			// FormatAndEscapeColumnValue.
			query.AppendFormat("SELECT TOP {0} ", top);
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRN"));

			query.Append(" JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRQ"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "SysNumber"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "SysNumber"));

			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
			// DistNumber IS NULL keeps only the records that carry no distribution number yet.
			query.Append(" IS NULL ");
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "Quantity"));
			query.Append(" > 0");
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "WhsCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, cultureInfo));
			query.Append(" ORDER BY ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"));
			return query.ToString();
		}

		/// <summary>
		/// Lists AbsEntry, DistNumber and SysNumber of the item's records with positive quantity in
		/// the warehouse, ordered by AbsEntry. With alsoGetEmptySerialNumbers false, records
		/// without a DistNumber are left out. With true they are kept, so the result includes every
		/// row GetQueryGetDocumentReferencesToUpdateSerialNumbers could pick, with no TOP limit.
		/// </summary>
		public static string GetQueryGetAllSAPSerialNumberReferences(string itemCode, string warehouseCode, bool alsoGetEmptySerialNumbers, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder query = dbTool.GetQueryBuilder();

			query.Append("SELECT ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "SysNumber"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRN"));

			query.Append(" JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("OSRQ"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "SysNumber"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "SysNumber"));

			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
			if (!alsoGetEmptySerialNumbers)
			{
				query.Append(" AND ");
				query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
				query.Append(" IS NOT NULL ");
			}
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "Quantity"));
			query.Append(" > 0");
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRQ", "WhsCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, cultureInfo));
			query.Append(" ORDER BY ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"));
			return query.ToString();
		}

		/// <summary>
		/// Selects all columns of the named view for one item and warehouse, narrowed by customer
		/// and customer group when given. viewName serves as both table name and column qualifier.
		/// The view must therefore have ItemCode and SboWhsCode, plus CardCode and GroupCode when
		/// those filters are used. Values are formatted with the DbTool's own culture.
		/// </summary>
		public static string GetStockAllocationScreenQuery(string viewName, string orderBy, string itemCode, string sboWhsCode, string customerFrom, string customerTo,
			int? customerGroup, DbTool dbTool)
		{
			var query = dbTool.GetQueryBuilder();

			query.Append("SELECT * ");
			query.Append("\r\n FROM ");
			query.Append(SqlCommandHelper.EscapeTableName(viewName));
			query.Append("\r\n WHERE ");
			query.AddTableColumnName(viewName, "ItemCode");
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
			query.Append("\r\n AND ");
			query.AddTableColumnName(viewName, "SboWhsCode");
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sboWhsCode, dbTool.CultureInfo));

			// customerFrom alone matches one CardCode. With customerTo as well it becomes an
			// inclusive string range; for example, C100 to C200 keeps C100, C150 and C200. A
			// customerTo without customerFrom is ignored.
			if (!String.IsNullOrEmpty(customerFrom))
			{
				query.Append("\r\n AND ");
				if (!String.IsNullOrEmpty(customerTo))
				{
					query.AddTableColumnName(viewName, "CardCode");
					query.Append(" >= ");
					query.Append(query.AsString(customerFrom));
					query.Append(" AND ");
					query.AddTableColumnName(viewName, "CardCode");
					query.Append(" <= ");
					query.Append(query.AsString(customerTo));
				}
				else
				{
					query.AddTableColumnName(viewName, "CardCode");
					query.Append(" = ");
					query.Append(query.AsString(customerFrom));
				}
			}

			if (customerGroup.HasValue)
			{
				query.Append("\r\n AND ");
				query.AddTableColumnName(viewName, "GroupCode");
				query.Append(" = ");
				query.Append(query.AsOwnType(customerGroup.Value));
			}

			// orderBy is appended after ORDER BY as given, with no escaping, so it must already be
			// valid column text for the view.
			if (!String.IsNullOrEmpty(orderBy))
			{
				query.Append("\r\n ORDER BY ", orderBy);
			}

			return query.ToString();
		}

		/// <summary>
		/// Reads U_TORDENIA_PRDE from a line of the transfer request with the given DocEntry. TOP 1
		/// has no ORDER BY, so which line supplies the value is left to the database.
		/// </summary>
		public static string GetQueryGetProductionOrderDocEntryForInventoryTransferRequest(
			int inventoryTransferRequestDocEntry, DbTool dbTool)
		{
			var query = dbTool.GetQueryBuilder();
			query.Append("SELECT TOP 1 ");
			query.AddTableColumnName("WTQ1", "U_TORDENIA_PRDE");
			query.Append("\r\n FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
			query.Append("\r\n WHERE ");
			query.AddTableColumnName("WTQ1", "DocEntry");
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(inventoryTransferRequestDocEntry, dbTool.CultureInfo));

			return query.ToString();
		}
	}
}
