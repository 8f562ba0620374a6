/*
 * Builds SQL text for read queries over production lines, pick-list proposals, quality statuses
 * and reasons, plus one stored-procedure call. Each query method appends fragments to a fresh
 * StringBuilder, with SqlCommandHelper writing the table-qualified column names and the
 * culture-formatted literals, and returns the finished string. The methods share no state and need
 * no order of calls. The reason lookups come in three overloads: the parameterless one forwards to
 * the bool? overload with null, and the string overload filters on a caller-named column. Only the
 * last method uses the connection's own query builder instead of a StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
		#region SELECT
		/// <summary>
		/// Lists active production lines in warehouses flagged with U_TORDENIA_IMBP = 'Y', sorted by
		/// name. A null or empty warehouse list adds no warehouse filter, so lines of all such
		/// warehouses are returned.
		/// </summary>
		internal static string GetQueryGetAllActiveProductionLines(IList<string> sboWarehouses, CultureInfo dbCultureInfo)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "Code");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "Name");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "InputLocationCode");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "OutputLocationCode");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "RestLocationCode");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "ProductionManagerType");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "OnlyOneStartedProductionOrderAllowed");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
			// All joins are inner, so a production line is returned only if its code has rows in
			// OSEL and OSSL and its warehouse chain reaches an OWHS row.
			builder.Append(" INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "Code");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "Code");
			builder.Append(" INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "Code");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSPL", "Code");
			builder.Append(" INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "TordeniaWhsCode");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSWH", "Code");
			builder.Append("\r\n INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("OWHS"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "OWHS", "WhsCode");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSWH", "SboWhsCode");
			// The U_TORDENIA_IMBP test sits in the ON clause of an inner join, so it filters rows
			// just as a WHERE term would. Its literal is formatted with the invariant culture,
			// while IsActive uses dbCultureInfo.
			builder.Append("\r\n AND ");
			SqlCommandHelper.AddTableColumnName(builder, "OWHS", "U_TORDENIA_IMBP");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			builder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "IsActive");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
			// The helper renders the whole list as the IN contents. For example, warehouses "01"
			// and "02" append AND <SboWhsCode> IN ( <"01">, <"02"> ), which keeps only lines in
			// those SBO warehouses.
			if (sboWarehouses != null && sboWarehouses.Count > 0)
			{
				builder.AppendFormat(
					"\r\n AND {0} IN ( {1} )", 
					SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), 
					SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbCultureInfo));
			}
			// Sorting uses the OSSL Name, not the OSPL Name that is selected.
			builder.Append(" ORDER BY ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "Name");
			return builder.ToString();
		}

		/// <summary>
		/// Returns open proposals for one customer and ship-to address that have no route line and
		/// no pick list. The LEFT JOIN to PLHE plus the PLHE.DocEntry IS NULL test keeps only
		/// proposals that no PLHE row references.
		/// </summary>
		internal static string GetQueryGetPickListProposalForCustomerAndShipToAddress(
			string customer, string shipToAddress, CultureInfo dbCultureInfo)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocEntry");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
			builder.Append(" LEFT JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocEntry");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLHE", "PickListProposalEntry");
			builder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "RouteLineDocEntry");
			builder.Append(" IS NULL AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLHE", "DocEntry");
			builder.Append(" IS NULL AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "CardCode");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customer, dbCultureInfo));
			builder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "ShipToAddress");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToAddress, dbCultureInfo));
			builder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocStatus");
			builder.Append(" = ");
			// The status is passed here as the string "O", while
			// GetQueryGetPickListProposalsForDocRef passes the char 'O'.
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));
			return builder.ToString();
		}

		/// <summary>
		/// Returns open, unrouted proposals without a pick list whose destination location belongs
		/// to the given warehouse and whose lines are based on any of the given documents. With an
		/// empty collection the document filter is left out, so every such proposal of the
		/// warehouse matches.
		/// </summary>
		internal static string GetQueryGetPickListProposalsForDocRef(Collection<DocumentRef> docRefs, string tordeniaWarehouseCode, CultureInfo dbCultureInfo)
		{
			var builder = new StringBuilder();
			// DISTINCT is needed because the header joins to every matching PLPL line, so without
			// it a proposal would repeat once per matching line.
			builder.Append("SELECT DISTINCT ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocEntry");
			builder.Append("\r\nFROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
			builder.Append("\r\nINNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocEntry");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPL", "DocEntry");
			builder.Append("\r\nINNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "Code");
			builder.Append(" = ");
			// The OSEL row of the destination storage location supplies TordeniaWhsCode, which
			// links the proposal to the warehouse filter below.
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DestStorLocCode");

			builder.Append("\r\nLEFT JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocEntry");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLHE", "PickListProposalEntry");

			builder.Append("\r\nWHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "DocStatus");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Convert.ToChar("O"), dbCultureInfo));
			builder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "TordeniaWhsCode");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCultureInfo));
			builder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLPH", "RouteLineDocEntry");
			builder.Append(" IS NULL AND ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLHE", "DocEntry");
			builder.Append(" IS NULL");

			// The copy leaves the caller's collection in its original order. Sorting uses
			// DocumentRef's own comparison, and the loop opens a new group each time DocType
			// differs from the previous element, so only adjacent equal types share one IN list.
			var sortedDocRefs = new List<DocumentRef>(docRefs);
			sortedDocRefs.Sort();

			var currentDocType = "";
			var separator = "";
			// The first group opens the outer AND bracket. After that, openingBracket closes the
			// previous IN list and its group and starts an OR group.
			var openingBracket = "\r\nAND ( ( ";
			// For example, type A with entries 5 and 8 and type B with entry 2 give AND ( (
			// BaseType = A AND BaseEntry IN ( 5, 8 ) ) OR ( BaseType = B AND BaseEntry IN ( 2 ) )
			// ) once the closing text below is added.
			foreach (var currentDocRef in sortedDocRefs)
			{
				if (currentDocType != currentDocRef.DocType)
				{
					currentDocType = currentDocRef.DocType;
					builder.Append(openingBracket);
					builder.AppendFormat(
						"{0} = {1} AND {2} IN ( ",
						SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"),
						SqlCommandHelper.FormatAndEscapeColumnValue(currentDocType, dbCultureInfo),
						SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
					openingBracket = " ) )\r\n   OR ( ";
					// The separator is reset when a group opens, so the first entry of each IN
					// list gets no leading comma.
					separator = "";
				}

				builder.Append(separator);
				builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(currentDocRef.DocEntry, dbCultureInfo));
				separator = ", ";
			}

			// Closes the last IN list, its group and the outer AND bracket. With no document
			// references nothing was opened, so nothing is closed.
			if (sortedDocRefs.Count > 0)
			{
				builder.Append(" ) )\r\n)");
			}
			return builder.ToString();
		}

		/// <summary>
		/// The aliases keep the result column names equal to the source column names.
		/// </summary>
		internal static string GetQueryGetAllQualityStatuses()
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_QYST", "Code", "Code");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_QYST", "Name", "Name");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
			builder.Append(" ORDER BY ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_QYST", "Name");
			return builder.ToString();
		}

		internal static string GetQueryGetAllReasons()
		{
			// A null filter adds no WHERE clause and formats no literal, so the invariant culture
			// passed here is never used.
			return GetQueryGetAllReasons((bool?)null, CultureInfo.InvariantCulture);
		}

		internal static string GetQueryGetAllReasons(bool? useForQualityStatusChange, CultureInfo dbCulture)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_REAS", "Code", "Code");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_REAS", "Name", "Name");
			builder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_REAS", "RequiresFreeText", "RequiresFreeText");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_REAS"));
			// true is matched against 'Y' and false against 'N'. The Convert.ToBoolean call runs
			// only after the null check, so it always receives a value.
			if (useForQualityStatusChange != null)
			{
				builder.Append(" WHERE ");
				SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_REAS", "UseForQualityStatusChange");
				builder.Append(" = ");
				builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Convert.ToBoolean(useForQualityStatusChange) ? "Y" : "N", dbCulture));
			}
			// The CASE key sorts rows with a null SequenceNumber after the numbered ones, which
			// are ordered by number. The query sets no order among the null rows. Both
			// placeholders use the same escaped column.
			builder.AppendFormat(" ORDER BY CASE WHEN {0} IS NULL THEN 1 ELSE 0 END, {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_REAS", "SequenceNumber"));
			return builder.ToString();
		}

        /// <summary>
        /// The string names a TORDENIA_REAS column that must hold 'Y'; null or empty means no filter.
        /// The name is placed as a column identifier, not as a value.
        /// </summary>
        internal static string GetQueryGetAllReasons(string tableNameOfPropertyThatIsTrue, CultureInfo dbCulture)
        {
            // Unlike the bool? overload, this one returns only Code and Name, without
            // RequiresFreeText.
            var builder = new StringBuilder();
            builder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_REAS", "Code", "Code");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_REAS", "Name", "Name");
            builder.Append(" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_REAS"));
            if (!string.IsNullOrEmpty(tableNameOfPropertyThatIsTrue))
            {
                builder.Append(" WHERE ");
                // The argument becomes a column identifier inside the TORDENIA_REAS qualifier, and
                // only the literal 'Y' is formatted as a value.
                SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_REAS", tableNameOfPropertyThatIsTrue);
                builder.Append(" = ");
                builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCulture));
            }
            builder.AppendFormat(" ORDER BY CASE WHEN {0} IS NULL THEN 1 ELSE 0 END, {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_REAS", "SequenceNumber"));
            return builder.ToString();
        }

        /// <summary>
        /// Returns the DocEntry of pick lists where a line's not-full-picking reason or the
        /// header's not-full-shipping reason equals the code. Without DISTINCT, a pick list appears
        /// once for each of its lines that matches, or once per line when the header matches. The
        /// unbracketed OR is the whole WHERE, so precedence does not affect the result.
        /// </summary>
        internal static string GetQueryGetPickListForReasons(string reasonCode, CultureInfo cultureDatabase)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLLI", "DocEntry");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
			builder.Append(" INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
			builder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLLI", "DocEntry");
			builder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLHE", "DocEntry");
			builder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLLI", "ReasonCodeNotFullPicking");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reasonCode, cultureDatabase));
			builder.Append(" OR ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_PLHE", "ReasonCodeNotFullShipping");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reasonCode, cultureDatabase));
			return builder.ToString();
		}

		/// <summary>
		/// Despite the name, this reads route headers from TORDENIA_RTHE and returns those whose
		/// not-full-shipping reason equals the code.
		/// </summary>
		internal static string GetQueryGetPickListForRoute(string reasonCode, CultureInfo cultureDatabase)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_RTHE", "DocEntry");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
			builder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_RTHE", "ReasonCodeNotFullShipping");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reasonCode, cultureDatabase));
			return builder.ToString();
		}

		/// <summary>
		/// Returns the DocEntry of each RPD1 row whose U_TORDENIA_RSNC equals the code, so a
		/// document repeats once per matching line.
		/// </summary>
		internal static string GetQueryGetPickListForPurchaseReturn(string reasonCode, CultureInfo cultureDatabase)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(builder, "RPD1", "DocEntry");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("RPD1"));
			builder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "RPD1", "U_TORDENIA_RSNC");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reasonCode, cultureDatabase));
			return builder.ToString();
		}

		/// <summary>
		/// Same pattern as the RPD1 query, applied to RDN1 rows.
		/// </summary>
		internal static string GetQueryGetPickListForSalesReturn(string reasonCode, CultureInfo cultureDatabase)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(builder, "RDN1", "DocEntry");
			builder.Append(" FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("RDN1"));
			builder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(builder, "RDN1", "U_TORDENIA_RSNC");
			builder.Append(" = ");
			builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reasonCode, cultureDatabase));
			return builder.ToString();
		}
		#endregion

		#region STORED PROCEDURES
		/// <summary>
		/// Unlike the methods above, this one builds its text with the connection's DbTool query
		/// builder. AsIdentifier writes the procedure name as an identifier, and the empty
		/// parentheses call it with no arguments.
		/// </summary>
		public static string GetExecuteFirstPurchaseDeliveryNoteDocEntryInTmp(Foundation.Data.Sbo.TordeniaDbConnection conn)
		{
			var dbQueryBuilder = conn.DbTool.GetQueryBuilder(false);
			dbQueryBuilder.Append("CALL ", 
				dbQueryBuilder.AsIdentifier("TORDENIA_SP_GetFirstPurchaseDeliveryNoteDocEntryInTmp"),
				"()");
			return dbQueryBuilder.ToString();
		}
		#endregion
	}
}
