/*
 * Builds SQL SELECT statements that read a sales delivery note and related rows: the header with
 * address, partner and contact columns, its lines in order, one line's stock and batch data, and
 * one invoice or sales order line found by document number and line number. Each method writes the
 * statement into a StringBuilder, escapes every table and column name through SqlCommandHelper,
 * and embeds the integer keys as literals via FormatAndEscapeColumnValue with the given culture,
 * so the result is a finished string with no parameters. The methods share no state and can be
 * called in any order.
 */
using System;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public partial class TordeniaSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
	{
		#region Build Queries
		/// <summary>
		/// Nested with no access modifier, so it is private to TordeniaSalesDeliveryNoteProvider
		/// and usable from any of its partial parts.
		/// </summary>
		static class BuildQuery
		{
			/// <summary>
			/// Returns at most one row per matching partner row for the given DocEntry. The INNER
			/// JOIN on OCRD means a delivery note whose CardCode has no OCRD row yields no rows at
			/// all. The LEFT JOINs on DLN12 and OCPR keep the header when address or contact data
			/// is absent, leaving those columns NULL.
			/// </summary>
			public static string GetSboSalesDeliveryHeader(int docEntry, CultureInfo cultInfo)
			{
				StringBuilder queryBuilder = new StringBuilder();
				// ODLN.* comes first and the picked columns follow. Because ODLN also has
				// CntctCode (it is used in the join below), the result carries two CntctCode
				// columns, and the OCPR one is NULL when no contact row matches.
				queryBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("ODLN"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "StreetB"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "StreetS"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "StreetNoB"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "StreetNoS"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "CityB"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "CityS"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "ZipCodeB"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "ZipCodeS"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "CountryB"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "CountryS"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "GlbLocNumB"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("DLN12", "GlbLocNumS"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "GlblLocNum"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"));
				queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCPR", "Name"));
				queryBuilder.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("ODLN"));
				queryBuilder.AppendFormat("{0} INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("OCRD"));
				queryBuilder.AppendFormat("{0} ON {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("ODLN", "CardCode"));
				queryBuilder.AppendFormat("{0} LEFT JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("DLN12"));
				queryBuilder.AppendFormat("{0} ON {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("DLN12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ODLN", "DocEntry"));
				queryBuilder.AppendFormat("{0} LEFT JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("OCPR"));
				queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCPR", "CntctCode"), SqlCommandHelper.EscapeTableColumnName("ODLN", "CntctCode"));
				// The filter value is written into the text as a literal through
				// FormatAndEscapeColumnValue rather than passed as a command parameter.
				queryBuilder.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("ODLN", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
				return queryBuilder.ToString();
			}

			/// <summary>
			/// Returns every DLN1 row of one delivery note, sorted by LineNum ascending. An unknown
			/// docEntry gives an empty result, not an error.
			/// </summary>
			public static string GetSboSalesDeliveryLines(int docEntry, CultureInfo cultInfo)
			{
				StringBuilder queryBuilder = new StringBuilder();
				queryBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("DLN1"));
				queryBuilder.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("DLN1"));
				queryBuilder.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("DLN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
				queryBuilder.AppendFormat("{0}ORDER BY {1}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("DLN1", "LineNum"));
				return queryBuilder.ToString();
			}

			/// <summary>
			/// Starts from DLN1 and left-joins the stock rows, so a line without TORDENIA_INVD or
			/// TORDENIA_ITRI data still returns one row with NULL stock columns.
			/// </summary>
			public static string GetSboSalesDeliveryTordeniaLines(int docEntry, int lineNr, CultureInfo cultInfo)
			{
				StringBuilder queryBuilder = new StringBuilder();
				queryBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
				queryBuilder.Append(", ");
				// The helper writes straight into queryBuilder, so the ", " separators between the
				// three TORDENIA_ITRI columns are appended here between the calls.
				SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
				queryBuilder.Append(", ");
				SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
				queryBuilder.Append(", ");
				SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
				queryBuilder.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("DLN1"));
				queryBuilder.AppendFormat("{0} LEFT JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
				// A stock row must match the line on all three keys: type, DocEntry and LineNum.
				// If several TORDENIA_INVD rows match one line, the line comes back once per stock
				// row.
				queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "TransType"), SqlCommandHelper.EscapeTableColumnName("DLN1", "ObjType"));
				queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("DLN1", "DocEntry"));
				queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocLineNum"), SqlCommandHelper.EscapeTableColumnName("DLN1", "LineNum"));
				queryBuilder.AppendFormat("{0} LEFT JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
				// TORDENIA_ITRI hangs off TORDENIA_INVD, not DLN1. When no stock row exists, the
				// batch columns are NULL as well.
				queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "ItemTransactionalInfoKey"));
				// Both filters sit on DLN1 rather than on the joined tables. That is what keeps
				// the left joins from dropping a line that has no stock data. For example,
				// docEntry 10 and lineNr 2 still yield one row when TORDENIA_INVD has nothing for
				// that line.
				queryBuilder.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("DLN1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
				queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("DLN1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
				return queryBuilder.ToString();
			}

			/// <summary>
			/// The docNum value is compared with OINV DocNum, the invoice's document number.
			/// </summary>
			public static string GetSalesInvoiceQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
			{
				// OINV is joined only to filter by document number. Only INV1 columns are
				// selected, so no header fields appear in the result.
				StringBuilder queryBuilder = new StringBuilder();
				queryBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("INV1"));
				queryBuilder.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("INV1"));
				queryBuilder.AppendFormat("{0} INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("OINV"));
				queryBuilder.AppendFormat("{0} ON {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
				// The query does not limit the result to a single row. If more than one invoice
				// header carries the same DocNum, each matching line is returned.
				queryBuilder.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
				// lineNr is compared with INV1 LineNum, the invoice's own line numbering. A
				// delivery line number only matches if the caller passes the corresponding invoice
				// line.
				queryBuilder.AppendFormat("{0}AND {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
				return queryBuilder.ToString();
			}

			/// <summary>
			/// Same shape as the invoice query but reads the sales order lines in RDR1; the docNum
			/// value is again matched on the header's DocNum.
			/// </summary>
			public static string GetSalesOrderQuantityPerUom(int docNum, int lineNr, CultureInfo cultInfo)
			{
				// Reads RDR1 lines and joins ORDR only for the DocNum filter. As with the invoice
				// query, any header sharing that DocNum contributes its matching line.
				StringBuilder queryBuilder = new StringBuilder();
				queryBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RDR1"));
				queryBuilder.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("RDR1"));
				queryBuilder.AppendFormat("{0} INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("ORDR"));
				queryBuilder.AppendFormat("{0} ON {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
				queryBuilder.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(docNum, cultInfo));
				// The line filter uses RDR1 LineNum, so lineNr must be a sales order line number.
				queryBuilder.AppendFormat("{0}AND {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, cultInfo));
				return queryBuilder.ToString();
			}
		}
		#endregion
	}
}
