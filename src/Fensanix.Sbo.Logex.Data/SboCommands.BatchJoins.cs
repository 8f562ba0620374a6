/*
 * Builds SQL fragments that sum batch quantities from the OITL and ITL1 transaction tables, joined
 * to OBTN on item code and system number. Each fragment is a LEFT JOIN derived table grouped per
 * document line and batch, and it keeps only groups with a nonzero or positive total. Each
 * fragment ends at its alias with no ON clause, so the caller must append the join condition. One
 * builder appends to a DbQueryBuilder with parameters and optional NOLOCK hints. The other returns
 * a plain string, with values formatted inline and rows keyed by allocation columns. A third
 * method builds a full SELECT on the first fragment and narrows it through TORDENIA_ITRI.
 */
using System;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data {
	/// <summary>
	/// Only versionless SBO SQL commands can go here!
	/// </summary>
	public static partial class SboCommands {
		/// <summary>
		/// Appends to the given builder and returns that same instance, so calls can chain. Each
		/// output row holds a document line (DocEntry, DocLine, DocType, CardCode) and one batch
		/// (DistNumber, ExpDate, ItemCode), with the summed quantity in AllocQty. The text ends
		/// right after the alias, so the caller must append "ON ..." next, as
		/// GetQueryGetBatchLinkedToSalesDocument does.
		/// </summary>
		public static DbQueryBuilder GetBatchJoinSelectPart( DbQueryBuilder qryBuilder,
			string batchesTableName, int? docEntry, string objType, string linkedLineTableName, bool useWithNoLock,
			bool isDocumentWithBatchAllocation ) {
			qryBuilder.Append( "\r\n LEFT JOIN (" );
			qryBuilder.AppendFormat( "\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "DocEntry" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "CardCode" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "DocLine" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "DocType" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "DistNumber" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "ExpDate" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "ItemCode" ) );
			// With batch allocation the AllocQty column sums ITL1.AllocQty as is. Otherwise it
			// sums ITL1.Quantity and takes the absolute value, so quantities of -3 and -2 give 5.
			// Both branches name the column AllocQty, and the HAVING clause below repeats the same
			// branch.
			if (isDocumentWithBatchAllocation) {
				qryBuilder.AppendFormat( ", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName( "ITL1", "AllocQty" ), SqlCommandHelper.EscapeColumnName("AllocQty") );
			} else {
				qryBuilder.AppendFormat( ", ABS(SUM( {0} )) AS {1}", SqlCommandHelper.EscapeTableColumnName( "ITL1", "Quantity" ), SqlCommandHelper.EscapeColumnName("AllocQty") );
			}
			qryBuilder.AppendFormat( "\r\n    FROM {0}", SqlCommandHelper.EscapeTableName( "OITL" ) );
			// The same useWithNoLock flag adds the builder's WITH_NOLOCK text after every table in
			// this subquery, including the optional linked-line and OINV joins.
			if ( useWithNoLock ) {
				qryBuilder.Append( qryBuilder.WITH_NOLOCK );
			}
			qryBuilder.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "ITL1" ) );
			if ( useWithNoLock ) {
				qryBuilder.Append( qryBuilder.WITH_NOLOCK );
			}
			qryBuilder.AppendFormat( " ON {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "ITL1", "LogEntry" ),
				SqlCommandHelper.EscapeTableColumnName( "OITL", "LogEntry" ) );
			qryBuilder.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "OBTN" ) );
			if ( useWithNoLock ) {
				qryBuilder.Append( qryBuilder.WITH_NOLOCK );
			}
			// OBTN rows are matched on ItemCode and SysNumber together, so each ITL1 row resolves
			// to one batch of its item.
			qryBuilder.AppendFormat( " ON {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "OBTN", "ItemCode" ),
				SqlCommandHelper.EscapeTableColumnName( "ITL1", "ItemCode" ) );
			qryBuilder.AppendFormat( " AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "OBTN", "SysNumber" ),
				SqlCommandHelper.EscapeTableColumnName( "ITL1", "SysNumber" ) );

			// A null or empty linkedLineTableName skips all of these joins. When it is given, the
			// inner joins keep only transaction rows whose line exists in that table with
			// LineStatus 'O'.
			if (!String.IsNullOrEmpty( linkedLineTableName ) ) {
				qryBuilder.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( linkedLineTableName ) );
				if ( useWithNoLock ) {
					qryBuilder.Append( qryBuilder.WITH_NOLOCK );
				}
				qryBuilder.AppendFormat( " ON {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "DocEntry" ),
					SqlCommandHelper.EscapeTableColumnName( "OITL", "DocEntry" ) );
				qryBuilder.AppendFormat( " AND {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "LineNum" ),
					SqlCommandHelper.EscapeTableColumnName( "OITL", "DocLine" ) );
				qryBuilder.AppendFormat( " AND {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "ObjType" ),
					SqlCommandHelper.EscapeTableColumnName( "OITL", "DocType" ) );
				qryBuilder.AppendFormat( " AND {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "LineStatus" ),
					SqlCommandHelper.FormatAndEscapeColumnValue( Convert.ToChar("O"), qryBuilder.Tool.CultureInfo) );

				// Select Invoice Instalment line only if we are selecting batches for Invoice line
				if ( linkedLineTableName == "INV1" ) {
					qryBuilder.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "OINV" ) );
					if ( useWithNoLock ) {
						qryBuilder.Append( qryBuilder.WITH_NOLOCK );
					}
					qryBuilder.AppendFormat( " ON {0} = {1}",
						SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "DocEntry" ),
						SqlCommandHelper.EscapeTableColumnName( "OINV", "DocEntry" ) );
					qryBuilder.AppendFormat( " AND {0} = {1}",
						SqlCommandHelper.EscapeTableColumnName( "OINV", "isIns" ),
						SqlCommandHelper.FormatAndEscapeColumnValue( "Y", qryBuilder.Tool.CultureInfo) );

				}
			}

			// The conjunction starts as WHERE and becomes AND after the first optional filter, so
			// the fixed Apply conditions below still join correctly. For example, docEntry 12 with
			// no objType gives "WHERE OITL.DocEntry = parameter AND OITL.DocEntry =
			// OITL.ApplyEntry ...".
			string conjunction = " WHERE ";
			if ( docEntry.HasValue ) {
				qryBuilder.AppendFormat( "\r\n    {0} {1} = ",
						conjunction, SqlCommandHelper.EscapeTableColumnName( "OITL", "DocEntry" ) )
					.ParameterWithValue( docEntry );
				conjunction = " AND ";
			}
			if ( !String.IsNullOrEmpty( objType ) ) {
				qryBuilder.AppendFormat( "\r\n    {0} {1} = ",
						conjunction, SqlCommandHelper.EscapeTableColumnName( "OITL", "DocType" ) )
					.ParameterWithValue( objType );
				conjunction = " AND ";
			}

			// These three conditions are always written, so only rows whose entry, line and type
			// equal their Apply counterparts are summed.
			qryBuilder.AppendFormat( "\r\n    {0} {1} = {2}", conjunction,
				SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"),
				SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyEntry"));
			qryBuilder.AppendFormat( "\r\n    AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"),
				SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"));
			qryBuilder.AppendFormat( "\r\n    AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"),
				SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyType"));


			// The GROUP BY lists the non-aggregated select columns. A column added to the SELECT
			// above needs a matching entry here, or the SQL is rejected.
			qryBuilder.AppendFormat( "\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "DocEntry" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "CardCode" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "DocLine" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "DocType" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableName( "DistNumber" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableName( "ExpDate" ) );
			qryBuilder.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "ItemCode" ) );
			// Groups that net to zero are dropped. For example, +4 and -4 on one batch and line
			// give 0 and vanish. In the allocation branch, negative totals are dropped as well.
			if (isDocumentWithBatchAllocation) {
				qryBuilder.AppendFormat( " HAVING SUM( {0} ) > 0 ",SqlCommandHelper.EscapeTableColumnName( "ITL1", "AllocQty" ));
			} else {
				qryBuilder.AppendFormat( " HAVING ABS(SUM( {0} )) > 0 ",SqlCommandHelper.EscapeTableColumnName( "ITL1", "Quantity" ));
			}
			// The alias is escaped as a table name, and callers address the columns through it,
			// for example alias.DistNumber and alias.AllocQty.
			qryBuilder.AppendFormat( "\r\n ) {0} ", SqlCommandHelper.EscapeTableName( batchesTableName ) );
			return qryBuilder;
		}

		/// <summary>
		/// Builds a derived table like GetBatchJoinSelectPart's, but as a standalone string keyed
		/// by OITL.AllocatEnt, AllocateLn and AllocateTp, and it always sums ITL1.AllocQty. It adds
		/// no NOLOCK hints and no Apply conditions. Values are formatted into the text with
		/// dbCultureInfo instead of being passed as parameters. The caller must still append the ON
		/// clause after the alias.
		/// </summary>
		public static string GetAllocatedBatchJoinSelectPart(string batchesTableName,
			int? docEntry, string objType, string linkedLineTableName, CultureInfo dbCultureInfo) {
			StringBuilder sqlCodeSB = new StringBuilder();

			sqlCodeSB.Append( "\r\n LEFT JOIN (" );
			sqlCodeSB.AppendFormat( "\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocatEnt" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocateLn" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocateTp" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "DistNumber" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "ExpDate" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "ItemCode" ) );
			sqlCodeSB.AppendFormat( ", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName( "ITL1", "AllocQty" ), SqlCommandHelper.EscapeColumnName("AllocQty") );
			sqlCodeSB.AppendFormat( "\r\n    FROM {0}", SqlCommandHelper.EscapeTableName( "OITL" ) );
			sqlCodeSB.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "ITL1" ) );
			sqlCodeSB.AppendFormat( " ON {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "ITL1", "LogEntry" ),
				SqlCommandHelper.EscapeTableColumnName( "OITL", "LogEntry" ) );
			sqlCodeSB.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "OBTN" ) );
			sqlCodeSB.AppendFormat( " ON {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "OBTN", "ItemCode" ),
				SqlCommandHelper.EscapeTableColumnName( "ITL1", "ItemCode" ) );
			sqlCodeSB.AppendFormat( " AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "OBTN", "SysNumber" ),
				SqlCommandHelper.EscapeTableColumnName( "ITL1", "SysNumber" ) );
			
			// The linked-line table is matched on the allocation columns here, not on DocEntry,
			// DocLine and DocType.
			if (!String.IsNullOrEmpty( linkedLineTableName ) ) {
				sqlCodeSB.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( linkedLineTableName ) );
				sqlCodeSB.AppendFormat( " ON {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "DocEntry" ),
					SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocatEnt" ) );
				sqlCodeSB.AppendFormat( " AND {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "LineNum" ),
					SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocateLn" ) );
				sqlCodeSB.AppendFormat( " AND {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "ObjType" ),
					SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocateTp" ) );
				sqlCodeSB.AppendFormat( " AND {0} = {1}",
					SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "LineStatus" ),
					SqlCommandHelper.FormatAndEscapeColumnValue( Convert.ToChar( "O" ), dbCultureInfo ) );
				
				// Select Invoice Instalment line only if we are selecting batches for Invoice line
				if ( linkedLineTableName == "INV1" ) {
					sqlCodeSB.AppendFormat( "\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName( "OINV" ) );
					sqlCodeSB.AppendFormat( " ON {0} = {1}",
						SqlCommandHelper.EscapeTableColumnName( linkedLineTableName, "DocEntry" ),
						SqlCommandHelper.EscapeTableColumnName( "OINV", "DocEntry" ) );
					sqlCodeSB.AppendFormat( " AND {0} = {1}",
						SqlCommandHelper.EscapeTableColumnName( "OINV", "isIns" ),
						SqlCommandHelper.FormatAndEscapeColumnValue( "Y", dbCultureInfo) );
				}
			}

			// Both filters are optional here. If docEntry and objType are both absent, no WHERE
			// clause is written and every allocated batch row is summed.
			string conjunction = " WHERE ";
			if ( docEntry.HasValue ) {
				sqlCodeSB.AppendFormat( "\r\n    {0} {1} = {2}",
						conjunction, SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocatEnt" )
						, SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));
				conjunction = " AND ";
			}

			if (!string.IsNullOrEmpty(objType)) {
				sqlCodeSB.AppendFormat("\r\n    {0} {1} = {2}",
					conjunction, SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateTp")
					, SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbCultureInfo));
			}

			// The grouping keys follow the allocation columns, and HAVING keeps only positive
			// AllocQty totals.
			sqlCodeSB.AppendFormat( "\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocatEnt" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocateLn" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OITL", "AllocateTp" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableName( "DistNumber" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableName( "ExpDate" ) );
			sqlCodeSB.AppendFormat( ", {0}", SqlCommandHelper.EscapeTableColumnName( "OBTN", "ItemCode" ) );
			sqlCodeSB.AppendFormat( " HAVING SUM( {0} ) > 0 ",SqlCommandHelper.EscapeTableColumnName( "ITL1", "AllocQty" ));
			sqlCodeSB.AppendFormat( "\r\n ) {0} ", SqlCommandHelper.EscapeTableName( batchesTableName ) );
			return sqlCodeSB.ToString();
		}

		#region Query base part
		/// <summary>
		/// Returns the batch numbers allocated to one line of a base document that also match the
		/// given TORDENIA_ITRI internal key. Any baseType other than 13 or 202 is read from RDR1.
		/// </summary>
		internal static DbQueryBuilder GetQueryGetBatchLinkedToSalesDocument(int docEntry, int lineNum,
			string baseType, int itemTransactionalInfoKey, DbTool dbTool ) {
			// One builder collects the outer SELECT, the embedded batch subquery and all
			// parameters, so they are all bound together.
			DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder( false );

			// SalesInvoice reads INV1. ProductionOrder reads WOR1 and also switches the DocType
			// match to the baseType value. Any other value, including null, falls back to RDR1.
			string baseTable = "RDR1"; // Base for Sales Order and Base for Sales Quotations
			string detectBatchesByBaseType = null;
			if (baseType == SboObjectTypes.SalesInvoice) { // Base for A/R Invoice
				baseTable = "INV1";
			} else if (baseType == SboObjectTypes.ProductionOrder) { // Base for production document
				baseTable = "WOR1";
				detectBatchesByBaseType = baseType;
			}

			qryBuilder.AppendFormat( "SELECT {0}", SqlCommandHelper.EscapeTableColumnName( "BATCH", "DistNumber" ) );
			qryBuilder.AppendFormat( "\r\nFROM {0}", SqlCommandHelper.EscapeTableName( baseTable ) );
			// The null linked table skips the line-status and instalment joins, NOLOCK is off, and
			// AllocQty is summed. docEntry and baseType also filter inside the subquery.
			GetBatchJoinSelectPart( qryBuilder, "BATCH", docEntry, baseType, null, false, true );
			// This ON clause completes the LEFT JOIN opened by the call above and ties each batch
			// group to the base line by entry and line number.
			qryBuilder.AppendFormat( "\r\n ON {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "BATCH", "DocEntry" ),
				SqlCommandHelper.EscapeTableColumnName( baseTable, "DocEntry" ) );
			qryBuilder.AppendFormat( " AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "BATCH", "DocLine" ),
				SqlCommandHelper.EscapeTableColumnName( baseTable, "LineNum" ) );
			qryBuilder.AppendFormat( " AND {0} = ", SqlCommandHelper.EscapeTableColumnName( "BATCH", "DocType" ) );
			// For production orders the batch DocType is compared with the baseType value passed
			// as a parameter. For the other bases it is compared with the base table's own ObjType
			// column.
			if (String.IsNullOrEmpty( detectBatchesByBaseType )) {
				qryBuilder.Append( SqlCommandHelper.EscapeTableColumnName( baseTable, "ObjType" ) );
			} else {
				qryBuilder.ParameterWithValue( detectBatchesByBaseType );
			}
			// The join on batch number and item code ties each batch to TORDENIA_ITRI. The InternalKey
			// filter below then narrows the result to one record.
			qryBuilder.AppendFormat( "\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_ITRI" ) );
			qryBuilder.AppendFormat( " ON {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "TORDENIA_ITRI", "BatchNumber" ),
				SqlCommandHelper.EscapeTableColumnName( "BATCH", "DistNumber" ) );
			qryBuilder.AppendFormat( " AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName( "TORDENIA_ITRI", "ItemCode" ),
				SqlCommandHelper.EscapeTableColumnName( "BATCH", "ItemCode" ) );
			// docEntry, lineNum and the key are passed through ParameterWithValue rather than
			// formatted into the text.
			qryBuilder.AppendFormat( "\r\nWHERE {0} = ", SqlCommandHelper.EscapeTableColumnName( baseTable, "DocEntry" ) )
				.ParameterWithValue( docEntry );
			qryBuilder.AppendFormat( "\r\nAND {0} = ", SqlCommandHelper.EscapeTableColumnName( baseTable, "LineNum" ) )
				.ParameterWithValue( lineNum );
			qryBuilder.AppendFormat( "\r\nAND {0} = ", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_ITRI", "InternalKey" ) )
				.ParameterWithValue( itemTransactionalInfoKey );
			// Because BATCH is left-joined, a line with no batch gets a NULL AllocQty. This
			// comparison and the inner join on DistNumber drop such lines, so only lines with a
			// positive allocated quantity return rows.
			qryBuilder.AppendFormat( "\r\nAND {0} > 0", SqlCommandHelper.EscapeTableColumnName( "BATCH", "AllocQty" ) );
			return qryBuilder;
		}
		#endregion Query base part
	}
}
