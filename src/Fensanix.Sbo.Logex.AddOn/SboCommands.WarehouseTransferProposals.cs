/*
 * Builds SQL query text for lookups around warehouse transfer proposals and returns it as a string
 * without running it. The picklist query and the group list go through a DbQueryBuilder from the
 * supplied DbTool. The two transfer-document queries keep only input documents whose DocType is
 * "1250000001" and join their DocEntry values into a comma-separated IN list, one query at header
 * level and one at line level. When no input document has that type, neither of these two queries
 * gets a SELECT.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.AddOn
{
	public static partial class SboCommands
	{
		#region Public methods

		/// <summary>
		/// Returns TORDENIA_PLPL lines flagged MinimumQuantityUom2Required = 'Y' that have a
		/// TORDENIA_PLLI row pointing back at them. Only those PLLI rows whose base is
		/// proposalEntry and one of proposalLineNums count. Each result row carries the line's
		/// QuantityUom2 and the linking PLLI DocEntry.
		/// </summary>
		internal static string GetQueryMinimumWeightAndLinkedPickListLinesForForProposalLines(int proposalEntry, IList<int> proposalLineNums, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

			qb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "DocEntry");
			qb.Append(", ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "LineNum");
			qb.Append(", ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "QuantityUom2");
			qb.Append(", ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "DocEntry");
			qb.Append("\r\n FROM ");
			qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"), qb.WITH_NOLOCK);
			qb.Append("\r\n INNER JOIN ");
			qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"), qb.WITH_NOLOCK);
			qb.Append(" ON ");
			// The join matches base entry, base line and base type together, and the base type is
			// compared with the literal "TORDENIA_PLPH" formatted as a value. PLLI rows based on
			// other types do not link.
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseEntry");
			qb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "DocEntry");
			qb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseLine");
			qb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "LineNum");
			qb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseType");
			qb.Append(" = ");
			qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

			qb.Append("\r\n WHERE ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseEntry");
			qb.Append(" = ");
			// The proposal entry goes through EscapeColumnValue, while each line number below is
			// formatted with the given culture.
			qb.Append(SqlCommandHelper.EscapeColumnValue(proposalEntry));
			qb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLLI", "BaseLine");
			qb.Append(" IN (");

			// The delimiter starts empty and becomes ", " after the first value, so line numbers 1
			// and 3 give "IN (1, 3)".
			string delim = "";
			foreach (int proposalLineNum in proposalLineNums)
			{
				qb.Append(delim);
				qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(proposalLineNum, cultureInfo));
				delim = ", ";
			}

			qb.Append(") AND ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_PLPL", "MinimumQuantityUom2Required");
			qb.Append(" = 'Y'");
			return qb.ToString();
		}

		#region 426844
		/// <summary>
		/// Lists every business partner group code and name from OCRG, without a filter, ordered by
		/// group code.
		/// </summary>
		internal static string GetBusinessPartnerGroups(DbTool dbTool)
		{
			DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
			qb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(qb, "OCRG", "GroupCode");
			qb.Append(", ");
			SqlCommandHelper.AddTableColumnName(qb, "OCRG", "GroupName");
			qb.Append("\r\n FROM ");
			qb.Append(SqlCommandHelper.EscapeTableName("OCRG"));
			qb.Append("\r\n ORDER BY ");
			SqlCommandHelper.AddTableColumnName(qb, "OCRG", "GroupCode");
			return qb.ToString();
		}
		#endregion


		#region entry_data_warehousetransfer_merge_qty
		/// <summary>
		/// Selects header columns of the given documents of type "1250000001" that have no
		/// TORDENIA_DOLL row of that ObjType at all. Documents of any other type are ignored.
		/// </summary>
		internal static string GetAllWhsTransferDocumentsNoProposalsMade(Collection<DocumentRef> whsTransferDocEntries, CultureInfo cultureInfo)
		{
			List<int> whsTransferDocEntriesOnlyOrder = new List<int>();
			StringBuilder whsTransferDocEntriesOnlyOrderString = new StringBuilder();
			// Set once any document matches. If none does, the StringBuilder stays empty and the
			// method returns an empty string.
			bool requisition = false;
			foreach (DocumentRef doc in whsTransferDocEntries)
			{
				if (doc.DocType == "1250000001")
				{
					whsTransferDocEntriesOnlyOrder.Add(doc.DocEntry);
					requisition = true;
				}
			}
			// Index 0 is written without a leading comma, so entries 10 and 12 become "10, 12",
			// each formatted by FormatAndEscapeColumnValue.
			for (int order = 0; order < whsTransferDocEntriesOnlyOrder.Count; order++)
			{
				if (order.Equals(0))
				{
					whsTransferDocEntriesOnlyOrderString.AppendFormat("{0}", SqlCommandHelper.FormatAndEscapeColumnValue(whsTransferDocEntriesOnlyOrder[order], cultureInfo));
				}
				else
				{
					whsTransferDocEntriesOnlyOrderString.AppendFormat(", {0}", SqlCommandHelper.FormatAndEscapeColumnValue(whsTransferDocEntriesOnlyOrder[order], cultureInfo));
				}
			}
			StringBuilder cmd = new StringBuilder();
			if (requisition)
			{
				cmd.AppendFormat("SELECT {0}, {1}, {2}, {3}", new object[]
				{
					SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocEntry"),
					SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocNum"),
					SqlCommandHelper.EscapeTableColumnName("OWTQ", "ObjType"),
					SqlCommandHelper.EscapeTableColumnName("OWTQ", "CardName")
				});
				cmd.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OWTQ"));
				// The NOT IN subquery excludes a document as soon as any TORDENIA_DOLL row of this
				// type references it, whatever its line or quantity.
				cmd.AppendFormat("\r\n WHERE {0} NOT IN ( SELECT {1} FROM {2} WHERE {3} = {4} )"
					, SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocEntry")
					, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry")
					, SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")
					, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType")
					, SqlCommandHelper.FormatAndEscapeColumnValue("1250000001", cultureInfo));
				// Limits the result to the caller's documents from the list built above.
				cmd.AppendFormat("\r\n AND {0}  IN  ( {1} )", SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocEntry"), whsTransferDocEntriesOnlyOrderString.ToString());
			}
			return cmd.ToString();
		}
		#endregion

		#region entry_data_warehousetransfer_merge_qty
		/// <summary>
		/// Line-level variant: it returns request lines of the given "1250000001" documents
		/// together with their summed LockedQuantity from TORDENIA_DOLL. A line is kept when it is
		/// only partly locked on a document that already has lock rows, or when its quantities do
		/// not add up against DLN1.
		/// </summary>
		internal static string GetAllWhsTransferDocumentsPartiallyProposalsMade(System.Collections.ObjectModel.Collection<DocumentRef> whsTransferDocEntries, CultureInfo cultureInfo, DbTool dbTool)
		{
			List<int> whsTransferDocEntriesOnlyOrder = new List<int>();
			StringBuilder whsTransferDocEntriesOnlyOrderString = new StringBuilder();
			bool requisition = false;
			foreach (DocumentRef doc in whsTransferDocEntries)
			{
				if (doc.DocType == "1250000001")
				{
					whsTransferDocEntriesOnlyOrder.Add(doc.DocEntry);
					requisition = true;
				}
			}
			for (int order = 0; order < whsTransferDocEntriesOnlyOrder.Count; order++)
			{
				if (order.Equals(0))
				{
					whsTransferDocEntriesOnlyOrderString.AppendFormat("{0}", SqlCommandHelper.FormatAndEscapeColumnValue(whsTransferDocEntriesOnlyOrder[order], cultureInfo));
				}
				else
				{
					whsTransferDocEntriesOnlyOrderString.AppendFormat(", {0}", SqlCommandHelper.FormatAndEscapeColumnValue(whsTransferDocEntriesOnlyOrder[order], cultureInfo));
				}
			}

			// Translate is switched on only around the fragments that use IFNULL and switched off
			// before the others.
			DbQueryBuilder cmd = dbTool.GetQueryBuilder(false);

			if (requisition)
			{
				cmd.Flags(QBF.Translate);
				// IFNULL turns a missing T0 row, meaning no locks for the line, into a
				// LockedQuantity of 0.
				cmd.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}, IFNULL({7},0) AS {8}",
					new object[]
					{
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"),
						SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocNum"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "ObjType"),
						SqlCommandHelper.EscapeTableColumnName("OWTQ", "CardName"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "ItemCode"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "Quantity"),
						SqlCommandHelper.EscapeTableColumnName("T0", "LockedQuantity"),
						SqlCommandHelper.EscapeColumnName("LockedQuantity")
					}
					);
				cmd.Flags(QBF.TranslateOff);
				cmd.AppendFormat("\r\n FROM {0}", 
					new object[]
					{
						SqlCommandHelper.EscapeTableName("WTQ1")
					}
					);

				cmd.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} ",
					new object[]
					{
						SqlCommandHelper.EscapeTableName("OWTQ"),
						SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocEntry"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry")
					}
					);

				// Left-joined DLN1 rows are those based on the request line through entry, line
				// and type. DLN1.Quantity is NULL when none exists.
				cmd.AppendFormat("\r\n LEFT OUTER JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
					new object[]
					{
						SqlCommandHelper.EscapeTableName("DLN1"),
						SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseEntry"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"),
						SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseLine"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"),
						SqlCommandHelper.EscapeTableColumnName("DLN1", "BaseType"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "ObjType")
					}
					);

				#region 416541
				cmd.AppendFormat("\r\n LEFT OUTER JOIN {0} AS {1} ON {2} = {3} AND {4} = {5} AND {6} = {7}",
					new object[]
					{
						string.Format(" \r\n( SELECT {0},{1}, {2}, SUM({3}) AS {4} FROM {5} GROUP BY {0}, {1}, {2} ) \r\n",
							SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"),
							SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LineNum"),
							SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"),
							SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"),
							SqlCommandHelper.EscapeColumnName("LockedQuantity"),
							SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"))
						, SqlCommandHelper.EscapeColumnName("T0"),
						SqlCommandHelper.EscapeTableColumnName("T0", "DocEntry"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"),
						SqlCommandHelper.EscapeTableColumnName("T0", "ObjType"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "ObjType"),
						SqlCommandHelper.EscapeTableColumnName("T0", "LineNum"),
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum")
					}
					);
				#endregion

				// Restricts the query to the caller's documents.
				cmd.AppendFormat("\r\n WHERE {0}  IN  ( {1} )", new object[] { SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"), whsTransferDocEntriesOnlyOrderString.ToString() }
					);

				cmd.AppendFormat("\r\n  AND {0} = {1}", new object[]
					{
						SqlCommandHelper.EscapeTableColumnName("WTQ1", "ObjType"),
						SqlCommandHelper.FormatAndEscapeColumnValue("1250000001", cultureInfo)
					}
					);
				cmd.Flags(QBF.Translate);
				// Opens the outer OR group. Its first branch keeps lines whose locked total is
				// below OpenQty on documents already present in TORDENIA_DOLL. With OpenQty 10 and
				// locked 7, the line passes.
				cmd.AppendFormat("\r\n  AND ( ( IFNULL( {0}, 0) < {1} AND {2} IN ( {3} ) )"
					, SqlCommandHelper.EscapeTableColumnName("T0", "LockedQuantity")
					, SqlCommandHelper.EscapeTableColumnName("WTQ1", "OpenQty")
					, SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry")
					, string.Format("SELECT {0} FROM {1} WHERE {2} = {3}"
						, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry")
						, SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")
						, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType")
						, SqlCommandHelper.FormatAndEscapeColumnValue("1250000001", cultureInfo)
					)
				);
				cmd.Flags(QBF.TranslateOff);
				// Second branch, which also closes the group: it keeps lines where OpenQty plus
				// the DLN1 quantity differs from Quantity. With Quantity 10, OpenQty 6 and DLN1 4,
				// the sum equals 10, so this branch drops the line. Without a DLN1 row the sum is
				// NULL, so the comparison is never true.
				cmd.AppendFormat("\r\n  OR (  {0} + {1} ) <> {2} )"
					, SqlCommandHelper.EscapeTableColumnName("WTQ1", "OpenQty")
					, SqlCommandHelper.EscapeTableColumnName("DLN1", "Quantity")
					, SqlCommandHelper.EscapeTableColumnName("WTQ1", "Quantity")
					);
			}
			// When no document matched, nothing was appended to the builder before this call.
			return cmd.ToString();
		}
		#endregion

		#endregion
	}
}
