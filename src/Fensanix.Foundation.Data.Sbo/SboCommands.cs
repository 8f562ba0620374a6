/*
 * Builds SQL text for lookups against the SBO database and the TORDENIA_ tables: users, formatted
 * searches, saved queries, navigation by primary key, concurrency checks on business objects,
 * localization, change history, extension parameters, units of measure and batch numbers. The
 * class is static with no fields, so each method is independent and can be called in any order.
 * Two building styles are mixed. One uses StringBuilder with SqlCommandHelper escaping names and
 * rendering values as literals. The other uses a fluent DbQueryBuilder from
 * DbTool.GetQueryBuilder(false), which can branch on the server type or bind values as parameters.
 * Some methods return only a WHERE condition or ORDER BY list without its keyword, for the caller
 * to splice into a larger statement.
 */
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using System.Text;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo
{
	/// <summary>Helper class for generating SBO database specific commands</summary>
	internal static class SboCommands
	{
		#region General commands
		
		/// <summary>Gets the query to get user with the specified code.</summary>
		/// <param name="userCode">The user code.</param>
		/// <returns>The query to execute.</returns>
		public static string GetQueryGetUserByCode(string userCode)
		{
			// The finished statement is SELECT INTERNAL_K FROM OUSR WHERE USER_CODE = code OR
			// USER_CODE = SboUsername OR DomainUser = code. Up to several rows can match, and
			// without ORDER BY their order is not fixed.
			StringBuilder sb = new StringBuilder(255);

			// Table and column names go through EscapeTableName and EscapeColumnName, while values
			// go through FormatAndEscapeColumnValue; every StringBuilder method in this class
			// keeps that split.
			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("INTERNAL_K"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OUSR"));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("USER_CODE"));
			sb.Append(" = ");
			// Values in the general commands are rendered with the invariant culture rather than a
			// database culture, so the text does not vary with the current thread culture.
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userCode, CultureInfo.InvariantCulture));
			sb.Append(" OR ");
			sb.Append(SqlCommandHelper.EscapeColumnName("USER_CODE"));
			sb.Append(" = ");
			// Second alternative: the row of the SboHelper.SboUsername account is matched as well,
			// whatever userCode holds.
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.SboUsername, CultureInfo.InvariantCulture));
			sb.Append(" OR ");
			// Third alternative compares the same userCode against the DomainUser column.
			sb.Append(SqlCommandHelper.EscapeColumnName("DomainUser"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userCode, CultureInfo.InvariantCulture));

			return sb.ToString();
		}

		/// <summary>Gets the query for getting the <see cref="CSHS.IndexID"/> of a searchable column.</summary>
		/// <param name="formType">Form type to find the column in.</param>
		/// <param name="itemUID">The item UID.</param>
		/// <param name="columnUID">The column UID (if the searchable column is a matrix).</param>
		/// <returns>The query.</returns>
		public static string GetQueryGetFormattedSearchIndex(string formType, string itemUID, string columnUID)
		{
			// The statement is SELECT IndexID FROM CSHS WHERE FormID = formType AND ItemID =
			// itemUID, with a ColID test added only when a column UID is given.
			StringBuilder sb = new StringBuilder(255);
			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("IndexID"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("CSHS"));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("FormID"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(formType, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemID"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemUID, CultureInfo.InvariantCulture));

			// Only a non-empty columnUID adds the ColID condition; with null or empty every CSHS
			// row for the form and item matches, whatever its ColID. For example formType, itemUID
			// and columnUID all set give three ANDed conditions.
			if (!String.IsNullOrEmpty(columnUID))
			{
				sb.Append(" AND ");
				sb.Append(SqlCommandHelper.EscapeColumnName("ColID"));
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(columnUID, CultureInfo.InvariantCulture));
			}

			return sb.ToString();
		}

		/// <summary>Gets the query to get user query with the specified name.</summary>
		/// <param name="name">The name of the query</param>
		/// <returns>The query to execute.</returns>
		public static string GetQueryGetUserQueryByName(string name)
		{
			// Selects the internal key and category of OUQR rows whose QName equals name; no TOP
			// or ORDER BY limits the result, so any number of rows may come back.
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("IntrnalKey"));
            // Separator between the two selected columns; the extra spaces only affect layout.
            sb.Append(" , ");
            sb.Append(SqlCommandHelper.EscapeColumnName("QCategory"));
            sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OUQR"));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("QName"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(name, CultureInfo.InvariantCulture));

			return sb.ToString();
		}

        /// <summary>Gets the query to get user query category with the specified name.</summary>
        /// <param name="name">The name of the query</param>
        /// <returns>The query to execute.</returns>
        public static string GetQueryGetUserQueryCategoryByName(string name)
        {
            // Same shape as GetQueryGetUserQueryByName, but against OQCN by CatName; the
            // CategoryId it returns can be compared with the QCategory column selected there.
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CategoryId"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OQCN"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CatName"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(name, CultureInfo.InvariantCulture));

            return sb.ToString();
        }

        #endregion

        #region SboBo commands

        /// <summary>Gets the query to get the first bo of an SBO table</summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="primaryKeyColumnName">Name of the primary key column.</param>
		/// <param name="updateLock">if set to <c>true</c> [update lock].</param>
		/// <param name="dbTool"></param>
		public static string GetQueryGetFirstBO(string tableName, string primaryKeyColumnName, bool updateLock, DbTool dbTool)
		{
			// The builder quotes names with AsIdentifier for its own dialect, which the two
			// branches below need because their locking and row-limiting syntax differ.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			// The dialects differ in how the lowest key is found and locked: HANA uses TOP 1 with
			// ORDER BY and a trailing FOR UPDATE, the other servers use MIN with a WITH(UPDLOCK)
			// table hint.
			if (dbTool.DbServerType == DbServerType.HANA)
			{
				// For table T with key K this yields SELECT TOP 1 K AS BO FROM T ORDER BY K, plus
				// FOR UPDATE when updateLock is set. An empty table returns no row at all.
				queryBuilder
					.Append("SELECT TOP 1 ", queryBuilder.AsIdentifier(primaryKeyColumnName),
						" AS BO", " FROM ", queryBuilder.AsIdentifier(tableName),
						" ORDER BY ", queryBuilder.AsIdentifier(primaryKeyColumnName));

				if (updateLock)
				{
					queryBuilder.Append(" FOR UPDATE ");
				}
			}
			else
			{
				// MIN over the key always yields exactly one row named BO; on an empty table that
				// row holds NULL instead of no row, unlike the HANA branch.
				queryBuilder.Append("SELECT MIN( ", queryBuilder.AsIdentifier(primaryKeyColumnName), " ) AS BO",
						" FROM ", queryBuilder.AsIdentifier(tableName));
				if (updateLock)
				{
					// The hint is appended directly after the table name, where table hint syntax
					// requires it.
					queryBuilder.Append(" WITH(UPDLOCK) ");
				}
			}
			return queryBuilder.ToString();
		}

		/// <summary>Gets the query to get the last bo of an SBO table</summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="primaryKeyColumnName">Name of the primary key column.</param>
		public static string GetQueryGetLastBO(string tableName, string primaryKeyColumnName)
		{
			// MAX over the key returns the last BO by key order in a single row named BO, NULL for
			// an empty table. There is no lock option and no server-type branch here;
			// SqlCommandHelper escaping is used for every server.
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT MAX(");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(") AS BO FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName(tableName));

			return sb.ToString();
		}

		/// <summary>Gets the query to get the first bo before a concrete key of an SBO table</summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="primaryKeyColumnName">Name of the primary key column.</param>
		/// <param name="key">The key.</param>
		public static string GetQueryGetPreviousBO(string tableName, string primaryKeyColumnName, string key)
		{
			// Finds the greatest key strictly below key. The less-than filter drops the current
			// row, DESC puts the nearest one first and TOP 1 keeps it. With keys 10, 20, 30 and
			// key 25, rows 10 and 20 pass and 20 is returned; with key 10 no row comes back.
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT TOP 1 ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(" AS BO FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName(tableName));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(" < ");
			// key arrives as a string and is rendered as a string literal, so the comparison
			// follows the column's type rules; on a character column the order is textual, where
			// for example '9' sorts after '10'.
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, CultureInfo.InvariantCulture));
			sb.Append(" ORDER BY ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(" DESC");

			return sb.ToString();
		}

		/// <summary>Gets the query to get the first bo after a concrete key of an SBO table</summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="primaryKeyColumnName">Name of the primary key column.</param>
		/// <param name="key">The key.</param>
		public static string GetQueryGetNextBO(string tableName, string primaryKeyColumnName, string key)
		{
			// Mirror of GetQueryGetPreviousBO for the following key.
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT TOP 1 ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(" AS BO FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName(tableName));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			// Strictly greater keys only, sorted ascending because the ORDER BY below has no DESC,
			// so TOP 1 is the nearest following key. With keys 10, 20, 30 and key 20 the result is
			// 30; with key 30 no row comes back.
			sb.Append(" > ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, CultureInfo.InvariantCulture));
			sb.Append(" ORDER BY ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));

			return sb.ToString();
		}

		#endregion

		#region SboDocumentLine and SboStockTransferLine commands

		/// <summary>Gets the query to get the batch numbers of a document line for which to create SboBatchNumber</summary>
		public static string GetQueryGetBatchNumbersDocumentLine<L>(SboDocument<L> doc, L docLine)
			where L : SboDocumentLine, new()
		{
			StringBuilder sb = new StringBuilder(255);

            sb.AppendFormat("\r\n    SELECT {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "InDate", "InDate"));

            sb.AppendFormat(", {0} AS {1}",
                SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"),
                SqlCommandHelper.EscapeColumnName("BaseLinNum"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "DistNumber", "BatchNum"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "ItemCode", "ItemCode"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "ExpDate", "ExpDate"));

            sb.AppendFormat(",  CAST(NULL AS NVARCHAR(100)) AS {0}",
                SqlCommandHelper.EscapeColumnName("SuppSerial"));

            sb.AppendFormat(",  CAST(NULL AS NVARCHAR(100))  AS {0}",
                SqlCommandHelper.EscapeColumnName("IntrSerial"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "Location", "Located"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "CreateDate", "PrdDate"));

            sb.AppendFormat(", CAST( {0} AS NVARCHAR(4000) ) AS {1} ",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "Notes"),
                SqlCommandHelper.EscapeColumnName("Notes"));

            sb.AppendFormat(", SUM( {0} ) AS {1}",
                SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"),
                SqlCommandHelper.EscapeColumnName("Quantity"));

            sb.AppendFormat("\r\n    FROM {0}",
                SqlCommandHelper.EscapeTableName("OITL"));

            sb.AppendFormat("\r\n    INNER JOIN {0}",
                SqlCommandHelper.EscapeTableName("ITL1"));

            sb.AppendFormat(" ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"),
                SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));

            sb.AppendFormat("\r\n    INNER JOIN {0}",
                SqlCommandHelper.EscapeTableName("OBTN"));

            sb.AppendFormat(" ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));

            sb.AppendFormat(" AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"),
                SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));

			sb.Append(" WHERE ");

            sb.AppendFormat(" {0} = 2",
                SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));

            sb.AppendFormat(" AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyEntry"),
				SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocEntry, CultureInfo.InvariantCulture));

			sb.AppendFormat(" AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"),
				SqlCommandHelper.FormatAndEscapeColumnValue(docLine.LineNum, CultureInfo.InvariantCulture));

			sb.AppendFormat(" AND {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyType"),
				SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocObjectCodeEx, CultureInfo.InvariantCulture));

            sb.AppendFormat("\r\n   GROUP BY {0}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "InDate"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "Location"));

            sb.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "CreateDate"));

            sb.AppendFormat(", CAST( {0} AS NVARCHAR(4000) )",
                SqlCommandHelper.EscapeTableColumnName("OBTN", "Notes"));

            sb.AppendFormat(" HAVING SUM( {0} ) > 0",
                SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));

			return sb.ToString();
		}

		/// <summary>Gets the query to get the SBO batch number for which to create SboBatchNumber</summary>
		[Obsolete]
		public static string GetQueryGetBatchNumbersDocumentLineOldIBT1<L>(SboDocument<L> doc, L docLine)
			where L : SboDocumentLine, new()
		{
			string iobtReference = SqlCommandHelper.EscapeTableName("OIBT") + ".";
			string ibt1Reference = SqlCommandHelper.EscapeTableName("IBT1") + ".";

			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("InDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseLinNum"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ExpDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("SuppSerial"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("IntrSerial"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Located"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("PrdDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Notes"));
			sb.Append(", ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OIBT"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("IBT1"));
			sb.Append(" ON ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(" AND ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(" AND ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));

			sb.Append(" WHERE ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocEntry, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseLinNum"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docLine.LineNum, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocObjectCodeEx, CultureInfo.InvariantCulture));

			return sb.ToString();
		}

		/// <summary>Gets the query to get the SBO batch number for which to create SboBatchNumber</summary>
		public static string GetQueryGetBatchNumbersStockTransferLine<L>(SboStockTransfer<L> doc, L docLine)
			where L : SboStockTransferLine, new()
		{
			string iobtReference = SqlCommandHelper.EscapeTableName("OIBT") + ".";
			string ibt1Reference = SqlCommandHelper.EscapeTableName("IBT1") + ".";

			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("InDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseLinNum"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ExpDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("SuppSerial"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("IntrSerial"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Located"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("PrdDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Notes"));
			sb.Append(", ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OIBT"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("IBT1"));
			sb.Append(" ON ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(" AND ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(" AND ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));

			sb.Append(" WHERE ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocEntry, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseLinNum"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docLine.LineNum, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocObjectCode, CultureInfo.InvariantCulture));

			return sb.ToString();
		}

		/// <summary>Gets the query to get the SBO batch number for which to create SboBatchNumber</summary>
		public static string GetQueryGetBatchNumbersStockTransferRequestLine<L>(SboStockTransferRequest<L> doc, L docLine)
			where L : SboStockTransferRequestLine, new()
		{
			string iobtReference = SqlCommandHelper.EscapeTableName("OIBT") + ".";
			string ibt1Reference = SqlCommandHelper.EscapeTableName("IBT1") + ".";

			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("InDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseLinNum"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ExpDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("SuppSerial"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("IntrSerial"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Located"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("PrdDate"));
			sb.Append(", ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Notes"));
			sb.Append(", ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OIBT"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("IBT1"));
			sb.Append(" ON ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(" AND ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BatchNum"));
			sb.Append(" AND ");
			sb.Append(iobtReference);
			sb.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));
			sb.Append(" = ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("WhsCode"));

			sb.Append(" WHERE ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocEntry, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseLinNum"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docLine.LineNum, CultureInfo.InvariantCulture));
			sb.Append(" AND ");
			sb.Append(ibt1Reference);
			sb.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(doc.DocObjectCode, CultureInfo.InvariantCulture));

			return sb.ToString();
		}
		#endregion

		#region SboBusinessObject commands

		/// <summary>Gets the query to check if bo was changed</summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="primaryKeyColumnName">Name of the primary key column.</param>
		/// <param name="primaryKeyValue">The primary key value.</param>
		/// <param name="versionNumberColumnName">Name of the version number column.</param>
		/// <param name="versionNumberHashedValue">The version number hashed value.</param>
		/// <param name="updateLock">if set to <c>true</c> [update lock].</param>
		/// <param name="dbConn"></param>
		public static string GetQueryIsBoChanged(string tableName,
				string primaryKeyColumnName, object primaryKeyValue,
				string versionNumberColumnName, string versionNumberHashedValue, bool updateLock,
				TordeniaDbConnection dbConn)
		{
			// The query returns the key row only while the row exists and the MD5 of its version
			// column still equals versionNumberHashedValue; an empty result means the row was
			// removed or its version moved on since the hash was taken.
			DbQueryBuilder queryBuilder = dbConn.DbTool.GetQueryBuilder(false);
			queryBuilder.Append("SELECT ", queryBuilder.AsIdentifier(primaryKeyColumnName), " FROM ", queryBuilder.AsIdentifier(tableName));
			// The update lock is placed by server type: non-HANA servers get WITH(UPDLOCK) right
			// after the table name and before WHERE, HANA gets FOR UPDATE at the very end. Here
			// the type is read from ConnectionStringObject.ServerType.
			if (updateLock && dbConn.ConnectionStringObject.ServerType != SboServerType.HANA)
			{
				//this works in a weird way for HANA, so not using it
				queryBuilder.Append(" WITH(UPDLOCK) ");
			}
			// The trailing AND is left open on purpose; the hashed-version comparison appended
			// next completes it.
			queryBuilder.Append(" WHERE " , queryBuilder.AsIdentifier(primaryKeyColumnName), " = " , queryBuilder.AsOwnType(primaryKeyValue), " AND ");
			// HashMD5 turns the version column into the dialect's MD5 expression so hashes are
			// compared on the server. versionNumberHashedValue must be in the same format as that
			// expression's output, otherwise the row never matches and looks changed.
			queryBuilder.HashMD5(versionNumberColumnName);
			queryBuilder.Append(" = ", queryBuilder.AsOwnType(versionNumberHashedValue));
			// FOR UPDATE has to follow the whole WHERE clause on HANA, which is why this second
			// test exists instead of one combined branch above.
			if (updateLock && dbConn.ConnectionStringObject.ServerType == SboServerType.HANA)
			{
				queryBuilder.Append(" FOR UPDATE");
			}
			return queryBuilder.ToString();
		}

		/// <summary>Gets the WHERE clause to select the lines of a parent</summary>
		/// <param name="parentColumnName">Name of the parent column.</param>
		/// <param name="parentKeyValue">The parent key value.</param>
		/// <param name="dbCultureInfo">The database culture info.</param>
		public static string GetWhereClauseGetLines(string parentColumnName, object parentKeyValue, CultureInfo dbCultureInfo)
		{
			// Returns only parentColumnName = value, without WHERE. The value is formatted with
			// dbCultureInfo, so dates and numbers follow the database culture instead of the
			// invariant culture used by the general commands.
			StringBuilder whereClause = new StringBuilder(100);
			whereClause.Append(SqlCommandHelper.EscapeColumnName(parentColumnName));
			whereClause.Append(" = ");
			whereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentKeyValue, dbCultureInfo));

			return whereClause.ToString();
		}

		/// <summary>Gets the query to get a the codes of the lines of a parent</summary>
		/// <param name="primaryKeyColumnName">Name of the primary key column.</param>
		/// <param name="parentLinkColumnName">Name of the parent link column.</param>
		/// <param name="parentLinkColumnValue">The parent link column value.</param>
		/// <param name="lineType">Type of the line.</param>
		/// <param name="versionColumnName">Name of the version column.</param>
		/// <param name="updateLock">if set to <c>true</c> [update lock].</param>
		/// <param name="dbConn"></param>
		public static string GetQueryGetLineCodes(string primaryKeyColumnName,
				string parentLinkColumnName, object parentLinkColumnValue,
				Type lineType, string versionColumnName, bool updateLock,
				TordeniaDbConnection dbConn)
		{
			// The line table is not passed in but read from the metadata registered for lineType,
			// so lineType must be known to BusinessObjectsInfo.Instance.
			BusinessObjectInfo lineInfo = BusinessObjectsInfo.Instance[lineType];
			DbQueryBuilder queryBuilder = dbConn.DbTool.GetQueryBuilder(false);

			// Every line key is returned under the alias Key, so the reader does not need the
			// actual primary key column name.
			queryBuilder.Append("SELECT ", queryBuilder.AsIdentifier(primaryKeyColumnName), " AS ", queryBuilder.AsIdentifier("Key"));

			// A null versionColumnName returns keys only; otherwise the MD5 of the version column
			// comes back as VersionHashed, built with the same HashMD5 call that
			// GetQueryIsBoChanged compares against.
			if (versionColumnName != null)
			{
				queryBuilder.Append(", ").HashMD5(versionColumnName).As.EscColumnName("VersionHashed");
			}

			queryBuilder.Append(" FROM ", queryBuilder.AsIdentifier(lineInfo.TableName));
			// Lock placement follows the rule of GetQueryIsBoChanged: table hint before WHERE on
			// non-HANA servers, FOR UPDATE at the end on HANA.
			if (updateLock && dbConn.ConnectionStringObject.ServerType != SboServerType.HANA)
			{
				//this works in a weird way for HANA, so not using it
				queryBuilder.Append(" WITH(UPDLOCK) ");
			}
			// All lines whose parent link equals parentLinkColumnValue are selected; there is no
			// ORDER BY, so row order is left to the server.
			queryBuilder.Append(" WHERE ", queryBuilder.AsIdentifier(parentLinkColumnName), " = ", queryBuilder.AsOwnType(parentLinkColumnValue));
			if (updateLock && dbConn.ConnectionStringObject.ServerType == SboServerType.HANA)
			{
				queryBuilder.Append(" FOR UPDATE");
			}

			return queryBuilder.ToString();
		}

		/// <summary>Gets the query to execute a transaction notification</summary>
		/// <param name="objectType">Type of the object.</param>
		/// <param name="transactionType">Type of the transaction.</param>
		/// <param name="numberOfPrimaryKeyColumns">The number of primary key columns.</param>
		/// <param name="primaryKeyColumnNames">The primary key column names.</param>
		/// <param name="primaryKeyColumnValues">The primary key column values.</param>
		/// <param name="dbCultureInfo">The database culture info.</param>
		public static string GetQueryExecuteTransactionNotification(string objectType,
				string transactionType, int numberOfPrimaryKeyColumns, string primaryKeyColumnNames,
				string primaryKeyColumnValues, CultureInfo dbCultureInfo)
		{
			// Builds an EXEC of TORDENIA_SP_TransactionNotification with five positional
			// arguments: object type, transaction type, key column count, key names, key values.
			// The arguments are positional, so this order must match the procedure's parameter
			// list. Names and values arrive as single strings.
			StringBuilder query = new StringBuilder(100);

			query.Append("EXEC TORDENIA_SP_TransactionNotification ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objectType, dbCultureInfo));
			query.Append(", ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(transactionType, dbCultureInfo));
			query.Append(", ");
			// The integer count goes through the same helper and is formatted with dbCultureInfo
			// like the strings around it.
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(numberOfPrimaryKeyColumns, dbCultureInfo));
			query.Append(", ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(primaryKeyColumnNames, dbCultureInfo));
			query.Append(", ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(primaryKeyColumnValues, dbCultureInfo));

			return query.ToString();
		}

		/// <summary>Gets the query to get a new item number</summary>
		/// <param name="docEntry">The doc entry.</param>
		/// <param name="lineType">Type of the line.</param>
		/// <param name="dbCultureInfo">The database culture info.</param>
		public static string GetQueryNewItemNumber(int docEntry, Type lineType, CultureInfo dbCultureInfo)
		{
			BusinessObjectInfo lineInfo = BusinessObjectsInfo.Instance[lineType];
			StringBuilder query = new StringBuilder(100);

			query.Append("SELECT MAX(");
			query.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
			query.Append(") AS MAX FROM ");
			query.Append(SqlCommandHelper.EscapeTableName(lineInfo.TableName));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

			return query.ToString();
		}
		#endregion

		/// <summary>Gets the query to get the all the ship to addresses of a customer</summary>
		/// <param name="cardCode">The card code.</param>
		/// <param name="cultureInfo"></param>
		/// <returns>The query to execute.</returns>
		internal static string GetQueryGetShipToAddresses(string cardCode, CultureInfo cultureInfo)
		{
			// Lists the addresses of business partner cardCode from CRD1 whose AdresType is S,
			// returning the address name as Code and the street as Address.
			// AddTableColumnNameWithAs writes the qualified column and its alias straight into sb.
			StringBuilder sb = new StringBuilder(100);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Address", "Code");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Street", "Address");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("CRD1"));
			sb.Append(" WHERE ");
			// The WHERE columns are not qualified with the table name; CRD1 is the only table in
			// FROM, so they resolve without it.
			sb.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));
			sb.Append(" AND ");
			sb.Append(SqlCommandHelper.EscapeColumnName("AdresType"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureInfo));

			return sb.ToString();
		}

		/// <summary>Gets the count of a records</summary>
		public static string GetQueryGetCountRecords(string tableName, string primaryKeyColumnName, object primaryKeyValue, CultureInfo cultureDatabase)
		{
			// COUNT always yields one row, aliased BO, so the caller gets 0 when the key is absent
			// rather than an empty result; with a unique key the count is 0 or 1.
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT COUNT(");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(") AS BO FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName(tableName));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName(primaryKeyColumnName));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(primaryKeyValue, cultureDatabase));

			return sb.ToString();
		}

		/// <summary>
		/// Returns an ORDER BY list without the keyword: TORDENIA_PROP.Name, then
		/// TORDENIA_PROP.Code to order properties with equal names. The DbQueryBuilder only
		/// assembles the text, which is returned as a string.
		/// </summary>
		public static string GetOrderByClauseProperties(CultureInfo cultureInfo, DbTool dbTool)
		{
			var associatedSbo = dbTool.GetQueryBuilder(false);

			SqlCommandHelper.AddTableColumnName(associatedSbo, "TORDENIA_PROP", "Name");
			associatedSbo.Append(", ");
			SqlCommandHelper.AddTableColumnName(associatedSbo, "TORDENIA_PROP", "Code");
			
			return associatedSbo.ToString();
		}

		/// <summary>
		/// Returns, without WHERE, the two-part key of one document line. docEntry 15 and lineNum 2
		/// give DocEntry = 15 AND LineNum = 2, with both numbers formatted by cultureDatabase.
		/// </summary>
		public static string GetWhereClauseGetDocLine(int docEntry, int lineNum, CultureInfo cultureDatabase)
		{
			StringBuilder whereClause = new StringBuilder(254);

			whereClause.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
			whereClause.Append(" = ");
			whereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
			whereClause.Append(" AND ");	
			whereClause.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
			whereClause.Append(" = ");
			whereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, cultureDatabase));

			return whereClause.ToString();
		}
		/// <summary>
		/// Single-column counterpart of GetWhereClauseGetDocLine for rows keyed by InternalKey
		/// alone.
		/// </summary>
		public static string GetWhereClauseGetLine(int internalKey, CultureInfo cultureDatabase)
		{
			StringBuilder whereClause = new StringBuilder(254);

			whereClause.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
			whereClause.Append(" = ");
			whereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(internalKey, cultureDatabase));

			return whereClause.ToString();
		}

		/// <summary>
		/// Joins localization keys TORDENIA_LOKY to their properties TORDENIA_LOPR and values
		/// TORDENIA_LOVL, and each value to its OLNG language, giving one row per stored value. All
		/// joins are inner, so a key without properties or values, or a value whose LangCode has no
		/// OLNG row, is left out.
		/// </summary>
		public static string GetAllLocalizationData(
			string[] applicationTypeCodes, 
			CultureInfo cultureDatabase)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LOKY", "LocKey", "LocalizationKey");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LOPR", "Property", "LocalizationProperty");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LOPR", "ExtensionCode", "ConvertorCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LOVL", "Value", "LocalizationValueAsString");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LOVL", "LangCode", "LanguageCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_LOVL", "InternalKey", "LocalizationValueCode");

			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOKY"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOPR"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOKY", "InternalKey");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOPR", "ParentKey");
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOVL"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOPR", "InternalKey");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOVL", "ParentKey");
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("OLNG"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "OLNG", "Code");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOVL", "LangCode");

			// Each application type code adds one AppTypeCode equality test, ORed together inside
			// parentheses. An empty array adds no WHERE at all, so keys of every application type
			// are returned; a null array throws at the Length access. Two codes give one WHERE
			// with two tests joined by OR.
			string whereOrAnd = " WHERE ";
			if (applicationTypeCodes.Length > 0)
			{
				sb.Append(whereOrAnd);
				sb.Append(" (");
				for (int i = 0; i < applicationTypeCodes.Length; i++)
				{
					// OR goes before every code except the first, so the list has no leading or
					// trailing OR.
					if (i > 0)
					{
						sb.Append(" OR ");
					}
					SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOKY", "AppTypeCode");
					sb.Append(" = ");
					sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(applicationTypeCodes[i], cultureDatabase));
				}
				sb.Append(" )");
				whereOrAnd = " AND ";
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns the InternalKey of TORDENIA_LOKY rows with the given LocKey and AppTypeCode.
		/// </summary>
		public static string GetQueryGetLocalizationKeyByLocalizationKey(
			string localizationKey, 
			string applicationTypeCode,
			int? ignoreThisCode,
			CultureInfo cultureDatabase)
		{
			StringBuilder query = new StringBuilder(255);

			query.Append("SELECT ");
			query.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOKY"));
			query.Append(" WHERE ");
			query.Append(SqlCommandHelper.EscapeColumnName("LocKey"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(localizationKey, cultureDatabase));
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeColumnName("AppTypeCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(applicationTypeCode, cultureDatabase));

			// When ignoreThisCode has a value, the row with that InternalKey is excluded, so the
			// result shows only other rows with the same key and application type; null keeps
			// every match.
			if (ignoreThisCode != null)
			{
				query.Append(" AND ");
				query.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
				query.Append(" <> ");
				query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreThisCode.Value, cultureDatabase));
			}
			// Ordering by InternalKey makes the lowest matching key the first row, so the result
			// order stays stable when several rows match.
			query.Append(" ORDER BY ");
			query.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));

			return query.ToString();
		}

		/// <summary>
		/// Reads Code, Name, Type and ExtensionTypeCode from TORDENIA_EXTE, sorted by Name. Only a
		/// null extensionType skips the filter and returns extensions of all types; any other
		/// string, empty included, is compared.
		/// </summary>
		internal static string GetQueryGetAllExtensionsOfTypeLocalized(CultureInfo culture, string extensionType, CultureInfo dbCulture)
		{
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Name"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Type"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("ExtensionTypeCode"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_EXTE"));

			if (extensionType != null)
			{
				sb.Append(" WHERE ");
				sb.Append(SqlCommandHelper.EscapeColumnName("ExtensionTypeCode"));
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(extensionType, dbCulture));
			}

			sb.Append(" ORDER BY ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Name"));

			return sb.ToString();
		}

		/// <summary>
		/// Lists every OLNG row with Code, Name, ShortName and U_TORDENIA_CULT, sorted by Name; it
		/// has no input, so every call returns the same text.
		/// </summary>
		internal static string GetQueryGetAllUserLanguages()
		{
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Name"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("ShortName"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_CULT"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OLNG"));

			sb.Append(" ORDER BY ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Name"));

			return sb.ToString();
		}

		/// <summary>
		/// Same columns as GetQueryGetAllUserLanguages but unsorted. A null languageCode returns
		/// every language; otherwise WHERE Code = languageCode is added, formatted with the
		/// invariant culture.
		/// </summary>
		internal static string GetQueryGetUserLanguage(int? languageCode)
		{
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("Name"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("ShortName"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_CULT"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OLNG"));

			if (languageCode != null)
			{
				sb.Append(" WHERE ");
				sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(languageCode, CultureInfo.InvariantCulture));
			}

			return sb.ToString();
		}

		internal static string GetQueryGetIsInventoryItem(
			string itemCode, 
			CultureInfo cultureDatabase,
			DbTool dbTool)
		{
			// A DbQueryBuilder is used here so that WITH_NOLOCK can supply the dialect's no-lock
			// hint, while names and values still go through SqlCommandHelper.
			DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OITM"));
			// The hint sits directly after the table name and before the optional WHERE, the
			// position a table hint needs.
			sb.Append(sb.WITH_NOLOCK);

			// A null itemCode leaves out the filter and returns ItemCode and InvntItem for every
			// item in OITM.
			if (itemCode != null)
			{
				sb.Append(" WHERE ");
				sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Collects the ship-to texts (Address2) of customer from ORDR rows with DocStatus O and
		/// from OINV rows with InvntSttus O and isIns Y. UNION ALL keeps duplicates inside the
		/// derived table, and the outer SELECT DISTINCT reduces them so each address appears once.
		/// </summary>
		internal static string GetQueryGetDistinctShipToAddressesForCustomer(string customer, CultureInfo cultureDatabase)
		{
			StringBuilder sb = new StringBuilder(255);

			// A derived table in FROM must carry an alias in SQL Server, so the union is closed
			// and named with this one.
			const string unionTableAlias = "UNIONTABLE";

			sb.Append("SELECT DISTINCT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("ShipToAddress"));
			sb.Append(" FROM (");

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "Address2", "ShipToAddress");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("ORDR"));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customer, cultureDatabase));
			sb.Append(" AND ");
			sb.Append(SqlCommandHelper.EscapeColumnName("DocStatus"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
			sb.Append("UNION ALL SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "OINV", "Address2", "ShipToAddress");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OINV"));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customer, cultureDatabase));
			sb.Append(" AND ");
			sb.Append(SqlCommandHelper.EscapeColumnName("InvntSttus"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
			sb.Append(" AND ");
			sb.Append(SqlCommandHelper.EscapeColumnName("isIns"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

			// Closes the parenthesis opened after FROM and names the derived table; nothing else
			// in the query refers to that alias.
			sb.Append(" ) ");
			sb.Append(SqlCommandHelper.EscapeTableName(unionTableAlias));

			return sb.ToString();
		}

		/// <summary>Gets the query to get the default ship to address of a customer</summary>
		/// <param name="cardCode">The card code.</param>
		/// <param name="cultureDatabase">The culture database.</param>
		/// <returns>The query to execute.</returns>
		internal static string GetQueryGetDefaultShipToAddress(string cardCode, CultureInfo cultureDatabase)
		{
			// Returns the customer's default ship-to: OCRD.ShipToDef as Code and the Street of the
			// matching CRD1 address as Address.
			StringBuilder sb = new StringBuilder(100);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRD", "ShipToDef", "Code");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Street", "Address");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("OCRD"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("CRD1"));
			sb.Append(" ON ");
			// The join matches the address name against ShipToDef and also requires the same
			// CardCode and AdresType S, so an address with that name belonging to another partner
			// or of another type is not picked up.
			SqlCommandHelper.AddTableColumnName(sb, "OCRD", "ShipToDef");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "CRD1", "Address");
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardCode");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "CRD1", "CardCode");
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "CRD1", "AdresType");
			sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureDatabase));
			// Filtering on CRD1.CardCode equals filtering on OCRD.CardCode because the join
			// equates them. A partner without ShipToDef, or whose ShipToDef has no matching S
			// address, returns no row.
			sb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "CRD1", "CardCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureDatabase));

			return sb.ToString();
		}

		internal static string GetQueryGetHistoryConfigByTableName(string tableName, CultureInfo cultureDatabase)
		{
			// Returns the InternalKey of the TORDENIA_HCOH rows whose TableName equals tableName.
			StringBuilder sb = new StringBuilder(255);

			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_HCOH"));
			sb.Append(" WHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("TableName"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tableName, cultureDatabase));

			return sb.ToString();
		}

		/// <summary>
		/// Lists the column names of tableName using each server's own catalog access.
		/// </summary>
		internal static string GetQueryGetColumnsForTable(string tableName, TordeniaDbConnection dbConn)
		{
			var queryBuilder = dbConn.DbTool.GetQueryBuilder(false);

			// On HANA the system view TABLE_COLUMNS is read, restricted to CURRENT_SCHEMA so
			// equally named tables of other schemas are not mixed in; the result has the single
			// column COLUMN_NAME.
			if (dbConn.ConnectionStringObject.ServerType == SboServerType.HANA)
			{
				queryBuilder.Append("SELECT ", queryBuilder.AsIdentifier("COLUMN_NAME"), " FROM ", queryBuilder.AsIdentifier("TABLE_COLUMNS"),
					" WHERE ", queryBuilder.AsIdentifier("SCHEMA_NAME"), " = CURRENT_SCHEMA",
					" AND ", queryBuilder.AsIdentifier("TABLE_NAME"), " = ", queryBuilder.AsString(tableName));
			}
			else
			{
				// Other servers run the SQL Server procedure sp_columns, whose result set has many
				// columns, COLUMN_NAME among them, so a reader handling both branches must take
				// that column by name, not by position.
				queryBuilder.Append(" EXEC ", "sp_columns", " ", queryBuilder.AsString(tableName));
			}

			return queryBuilder.ToString();
		}

		/// <summary>
		/// Returns the InternalKey of every history configuration header, ordered by the name of
		/// the table each one configures.
		/// </summary>
		internal static string GetQueryGetAllHistoryConfigs()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HCOH", "InternalKey", "InternalKey");

			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_HCOH"));

			sb.Append(" ORDER BY ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HCOH", "TableName");

			return sb.ToString();
		}

		/// <summary>
		/// Reads TableName and TableDescription from TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG, each
		/// aliased to its own name, sorted by TableName.
		/// </summary>
		internal static string GetQueryGetAllTableNamesForHistoryConfig()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG", "TableName", "TableName");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG", "TableDescription", "TableDescription");

			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG"));

			sb.Append(" ORDER BY ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_TABLE_NAMES_FOR_HISTORY_CONFIG", "TableName");

			return sb.ToString();
		}

		/// <summary>
		/// Reads history entries joined to OUSR through UserSign = INTERNAL_K, so each row carries
		/// the user code as USER; entries whose UserSign has no OUSR row are dropped by the inner
		/// join. Every non-empty filter adds one condition.
		/// </summary>
		internal static string GetQueryGetHistory(
			string tableName, 
			string columnName,
			DateTime? from,
			DateTime? to,
			string user,
			CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "ColumnName", "ColumnName");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "CreateDate", "CreateDate");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "CreateTime", "CreateTime");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "DatabaseUserName", "DatabaseUserName");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "HostName", "HostName");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "NewValue", "NewValue");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "OldValue", "OldValue");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "OperationType", "OperationType");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "PrimaryKey", "PrimaryKey");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_HIST", "TableName", "TableName");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "OUSR", "USER_CODE", "USER");

			sb.Append("\r\n FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_HIST"));
			sb.Append("\r\n INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("OUSR"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HIST", "UserSign");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "OUSR", "INTERNAL_K");

			// andOrWhereWord holds the keyword for the next condition: WHERE before the first, AND
			// after it. The user filter gives it a special value that also closes a parenthesis.
			string andOrWhereWord = "\r\n WHERE ";
			if (!String.IsNullOrEmpty(tableName))
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HIST", "TableName");
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tableName, cultureInfo));

				andOrWhereWord = "\r\n AND ";
			}

			if (!String.IsNullOrEmpty(columnName))
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HIST", "ColumnName");
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(columnName, cultureInfo));

				andOrWhereWord = "\r\n AND ";
			}

			// The user test is an OR, so it opens a parenthesis; instead of closing it at once,
			// andOrWhereWord becomes ') AND ', letting the next condition close it while joining.
			// With user u and from set this gives WHERE ( USER_CODE = u OR USER_CODE = SboUsername
			// ) AND CreateDate >= from.
			if (!String.IsNullOrEmpty(user))
			{
				sb.Append(andOrWhereWord + " ( ");
				SqlCommandHelper.AddTableColumnName(sb, "OUSR", "USER_CODE");
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(user, cultureInfo));
				sb.Append(" OR ");
				SqlCommandHelper.AddTableColumnName(sb, "OUSR", "USER_CODE");
				sb.Append(" = ");
				// Entries recorded under the SboHelper.SboUsername account are returned together
				// with those of user.
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.SboUsername, cultureInfo));

				andOrWhereWord = "\r\n ) AND ";
			}

			// from and to bound CreateDate inclusively on both ends, each formatted with
			// cultureInfo.
			if (from != null)
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HIST", "CreateDate");
				sb.Append(" >= ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(from.Value, cultureInfo));

				andOrWhereWord = "\r\n AND ";
			}

			if (to != null)
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HIST", "CreateDate");
				sb.Append(" <= ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(to.Value, cultureInfo));

				andOrWhereWord = "\r\n AND ";
			}

			// If the user filter was the last one added, no later condition used up the pending ')
			// AND ', so the parenthesis is closed here. With only user set the text becomes WHERE
			// ( ... OR ... ) and then ORDER BY; a later from or to resets the word to AND, so this
			// test is false.
			if (andOrWhereWord == "\r\n ) AND ")
			{
				sb.Append("\r\n ) ");
			}

			// CreateDate DESC lists the newest dates first; entries of the same date have no fixed
			// order, since CreateTime is not sorted.
			sb.Append("\r\n ORDER BY ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_HIST", "CreateDate");
			sb.Append(" DESC ");
			return sb.ToString();
		}

		/// <summary>
		/// Reads the current transaction id from the SQL Server view
		/// sys.dm_tran_current_transaction and casts it to NVARCHAR, returned as text under the
		/// column name transaction_id.
		/// </summary>
		public static string GetQueryGetTransactionId()
		{
			return "SELECT CAST([transaction_id] AS NVARCHAR) AS transaction_id FROM sys.dm_tran_current_transaction";
		}

		/// <summary>
		/// Gets the same id through the CURRENT_TRANSACTION_ID() function instead of the system
		/// view; the result column has no name, so it has to be read by position.
		/// </summary>
		public static string GetQueryGetTransactionIdWithoutUserPermissions()
		{
			return "SELECT CAST(CURRENT_TRANSACTION_ID( ) AS NVARCHAR)";
		}

		/// <summary>
		/// Returns the builder itself rather than a string, so the caller can append more or
		/// execute it through the builder. parameterSet is inserted twice as a constant: as the
		/// fallback for ParameterSet and inside the join condition.
		/// </summary>
		internal static DbQueryBuilder GetQueryGetParameterValue(
			string property, string parameterSet, bool useDefaultValueIfNeeded, 
			DbTool dbTool)
		{
			// Each value column falls back to the extension parameter definition through IsNull.
			// When a value row is missing, the parameter code and value come from TORDENIA_EXPA,
			// and the parameter set becomes the requested one. With useDefaultValueIfNeeded the
			// join is a right join, so every defined parameter appears even without a stored
			// value. Otherwise the inner join returns only parameters that have a value row. The
			// ParameterSet test sits in the ON clause rather than the WHERE clause so that the
			// right join still keeps definitions whose values belong to other sets. The property
			// condition accepts rows where PropertyCode is null, so a value stored without a
			// property applies to every property of the extension. The WHERE on property is added
			// only when property is non-empty. An empty property returns all properties.
			return dbTool.GetQueryBuilder(false).Select.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PAVA", "Canceled", "Canceled").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PAVA", "CreateDateTime", "CreateDateTime").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PAVA", "InternalKey", "InternalKey").Comma.CRLF
				.If_Null.Append(" ( ").CRLF
					.EscTableColumnName("TORDENIA_PAVA", "ParameterCode").Comma
					.EscTableColumnName("TORDENIA_EXPA", "GeneralParameterCode").Append(" ) ").CRLF
					.As.EscColumnName("ParameterCode").Comma.CRLF
				.If_Null.Append(" ( ").CRLF
					.EscTableColumnName("TORDENIA_PAVA", "ParameterValue").Comma
					.EscTableColumnName("TORDENIA_EXPA", "DefaultValue").Append(" ) ").CRLF
					.As.EscColumnName("ParameterValue").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PROP", "Code", "PropertyCode").Comma.CRLF
				.If_Null.Append(" ( ").CRLF
					.EscTableColumnName("TORDENIA_PAVA", "ParameterSet").Comma
					.AppendConstantValues(parameterSet).Append(" ) ").CRLF
					.As.EscColumnName("ParameterSet").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PAVA", "UpdateDateTime", "UpdateDateTime").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PAVA", "UserSign", "UserSign").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_PAVA", "Version", "Version").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_EXPA", "GeneralParameterCode", "GeneralParameterCode").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_EXPA", "ConvertorCode", "ConvertorCode").Comma.CRLF
				.EscTableColumnNameWithAlias("TORDENIA_EXPA", "Name", "Name").CRLF
				.From.CRLF.EscTableName("TORDENIA_PAVA").CRLF
				.If_(useDefaultValueIfNeeded).RightJoin.Else_.InnerJoin.EndIf_
					.EscTableName("TORDENIA_EXPA").On.CRLF
					.EscTableColumnName("TORDENIA_PAVA", "ParameterCode")
					.Eq.EscTableColumnName("TORDENIA_EXPA", "Code").CRLF
					.And.CRLF
					.EscTableColumnName("TORDENIA_PAVA", "ParameterSet")
					.Eq.AppendConstantValues(parameterSet).CRLF
				.InnerJoin.EscTableName("TORDENIA_PROP").On.CRLF
					.EscTableColumnName("TORDENIA_PROP", "ExtensionCode")
					.Eq.EscTableColumnName("TORDENIA_EXPA", "ExtensionCode").CRLF
					.And.CRLF.Append(" ( ").CRLF
					.EscTableColumnName("TORDENIA_PROP", "Code")
					.Eq.EscTableColumnName("TORDENIA_PAVA", "PropertyCode").CRLF
					.Or.CRLF
					.EscTableColumnName("TORDENIA_PAVA", "PropertyCode").IsNull.Append(" ) ").CRLF
				.If_(!String.IsNullOrEmpty(property)).Where.CRLF
					.EscTableColumnName("TORDENIA_PROP", "Code")
					.Eq.AppendConstantValues(property)
				.EndIf_;
		}

		/// <summary>
		/// Lists each ParameterSet value that occurs in TORDENIA_PAVA once; sets that occur only in
		/// TORDENIA_EXPA definitions are not listed.
		/// </summary>
		internal static DbQueryBuilder GetAllParameterSets(DbTool dbTool)
		{
			return dbTool.GetQueryBuilder(false).Select.Distinct
				.EscTableColumnName("TORDENIA_PAVA", "ParameterSet")
				.From.CRLF.EscTableName("TORDENIA_PAVA");
		}

		/// <summary>
		/// Reads stored values straight from TORDENIA_PAVA without the TORDENIA_EXPA fallbacks of
		/// GetQueryGetParameterValue, so a missing value row gives no row here.
		/// </summary>
		internal static string GetQueryGetParameterValueFromData(
			string property, string parameterCode, string generalParameterCode,
			string parameterSet, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "Canceled", "Canceled");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "CreateDateTime", "CreateDateTime");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "InternalKey", "InternalKey");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "ParameterCode", "ParameterCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "ParameterValue", "ParameterValue");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "PropertyCode", "PropertyCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "UpdateDateTime", "UpdateDateTime");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "UserSign", "UserSign");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "Version", "Version");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVA", "GeneralParameterCode", "GeneralParameterCode");

			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PAVA"));

			// property, parameterCode and generalParameterCode are optional filters; each
			// non-empty one adds a condition, and andOrWhereWord supplies WHERE for the first and
			// AND for the rest.
			string andOrWhereWord = " WHERE ";
			if (!String.IsNullOrEmpty(property))
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVA", "PropertyCode");
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(property, cultureInfo));
				andOrWhereWord = " AND ";
			}

			if (!String.IsNullOrEmpty(parameterCode))
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVA", "ParameterCode");
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterCode, cultureInfo));
				andOrWhereWord = " AND ";
			}

			if (!String.IsNullOrEmpty(generalParameterCode))
			{
				sb.Append(andOrWhereWord);
				SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVA", "GeneralParameterCode");
				sb.Append(" = ");
				sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(generalParameterCode, cultureInfo));
				andOrWhereWord = " AND ";
			}

			// The ParameterSet test is appended unconditionally, so the statement always has a
			// WHERE. Parameter code P and set S give WHERE ParameterCode = P AND ParameterSet = S;
			// with all optional filters empty it is WHERE ParameterSet = S alone.
			sb.Append(andOrWhereWord);
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVA", "ParameterSet");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterSet, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Returns, without WHERE, the condition selecting the TORDENIA_EXPA definitions of one
		/// extension in one parameter set.
		/// </summary>
		internal static string GetWhereClauseGetParametersOfExtension(string extensionCode, string parameterSet, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "ExtensionCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(extensionCode, cultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "ParameterSet");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterSet, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// ORDER BY list without the keyword: definitions sort by Grouping, then by Sequence within
		/// a group, and Name settles remaining ties.
		/// </summary>
		internal static string GetOrderByClauseGetParametersOfExtension(CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "Grouping");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "Sequence");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "Name");

			return sb.ToString();
		}

		/// <summary>
		/// Full statement selecting Code, Name and ConvertorCode of the definitions that meet the
		/// same two conditions as GetWhereClauseGetParametersOfExtension.
		/// </summary>
		internal static string GetQueryGetParameter(string extensionCode, string parameterSet, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_EXPA", "Code", "Code");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_EXPA", "Name", "Name");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_EXPA", "ConvertorCode", "ConvertorCode");

			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_EXPA"));
			sb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "ExtensionCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(extensionCode, cultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "ParameterSet");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterSet, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Returns PropertyCode = propertyCode without WHERE; the column is not table-qualified, so
		/// it fits statements where only one table has a PropertyCode column.
		/// </summary>
		public static string GetWhereClauseGetParameterValues(string propertyCode, CultureInfo cultureDatabase)
		{
			StringBuilder whereClause = new StringBuilder(254);

			whereClause.Append(SqlCommandHelper.EscapeColumnName("PropertyCode"));
			whereClause.Append(" = ");
			whereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(propertyCode, cultureDatabase));

			return whereClause.ToString();
		}

		/// <summary>
		/// Returns ExtensionTypeCode = extensionTypeCode without WHERE, unqualified like
		/// GetWhereClauseGetParameterValues.
		/// </summary>
		public static string GetWhereClauseGetExtensionsOfType(string extensionTypeCode, CultureInfo cultureDatabase)
		{
			StringBuilder whereClause = new StringBuilder(254);

			whereClause.Append(SqlCommandHelper.EscapeColumnName("ExtensionTypeCode"));
			whereClause.Append(" = ");
			whereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(extensionTypeCode, cultureDatabase));

			return whereClause.ToString();
		}

		/// <summary>
		/// Returns the code itself once for each TORDENIA_EXPA row holding it, so the number of
		/// rows shows how many definitions use generalParameterCode.
		/// </summary>
		internal static string GetQueryGetGeneralParameterCode(string generalParameterCode, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_EXPA", "GeneralParameterCode", "GeneralParameterCode");

			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_EXPA"));
			sb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_EXPA", "GeneralParameterCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(generalParameterCode, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Returns, without WHERE, the condition selecting the TORDENIA_PAVV valid values listed
		/// for one parameter.
		/// </summary>
		internal static string GetWhereClauseGetParametersValidValuesOfExtension(string parameterCode, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVV", "ParameterCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterCode, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Returns the InternalKey of the TORDENIA_PAVV row that lists parameterValidValue for
		/// parameterCode; no row means the value is not among those listed.
		/// </summary>
		internal static string GetQueryGetParameterValidValue(string parameterCode, string parameterValidValue, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PAVV", "InternalKey", "InternalKey");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PAVV"));
			sb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVV", "ParameterCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterCode, cultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAVV", "ParameterValidValue");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameterValidValue, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Returns the OLNG Code of the language whose ShortName equals shortName, compared under
		/// the database collation.
		/// </summary>
		internal static string GetLanguageCodeByShortName(string shortName, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OLNG", "Code"));
			sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OLNG"));
			sb.AppendFormat("\r\n WHERE {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OLNG", "ShortName"),
				SqlCommandHelper.FormatAndEscapeColumnValue(shortName, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Both sides go through UPPER, so the UomCode match ignores letter case whatever the
		/// column collation; uomCode kg finds a row stored as KG.
		/// </summary>
		internal static string GetUomEntryOfUomCode(string uomCode, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OUOM", "UomEntry"));
			sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OUOM"));
			sb.AppendFormat("\r\n WHERE UPPER({0}) = UPPER({1})",
				SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"),
				SqlCommandHelper.FormatAndEscapeColumnValue(uomCode, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Reverse of GetUomEntryOfUomCode: returns the UomCode of the numeric UomEntry.
		/// </summary>
		internal static string GetUomCodeOfUomEntry(int uomEntry, CultureInfo cultureInfo)
		{
			StringBuilder sb = new StringBuilder(254);

			sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"));
			sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OUOM"));
			sb.AppendFormat("\r\n WHERE {0} = {1}",
				SqlCommandHelper.EscapeTableColumnName("OUOM", "UomEntry"),
				SqlCommandHelper.FormatAndEscapeColumnValue(uomEntry, cultureInfo));

			return sb.ToString();
		}

		/// <summary>
		/// Multiplies the unit's Weight1 by WightInMG of its OWGT weight unit, giving milligrams
		/// per unit of measure uom. Weight1 2 with a WightInMG of 1000 yields 2000. The LEFT JOIN
		/// keeps the unit when no OWGT row matches, and the product is then NULL.
		/// </summary>
		public static string GetConversionToMiligrams(int uom, DbTool dbTool)
		{
			return dbTool.GetQueryBuilder(false)
				.Select.EscTableColumnName("OUOM", "Weight1").Append(" * ").EscTableColumnName("OWGT", "WightInMG").From.EscTableName("OUOM")
				.CRLF.LeftJoin.EscTableName("OWGT").On.EscTableColumnName("OWGT", "UnitCode").Eq.EscTableColumnName("OUOM", "WghtUnit")
				.CRLF.Where.AppendFormat(SqlCommandHelper.FormatAndEscapeColumnValue(uom, dbTool.CultureInfo)).Eq.EscTableColumnName("OUOM", "UomEntry").ToString();
		}

		/// <summary>
		/// Reads the user's SUPERUSER flag with company fields from CINF. OUSR and CINF are listed
		/// with a comma, a cross join, so every CINF row pairs with the user's row. PrsWkCntEb
		/// comes from OUSR and falls back to CINF through the null function. Both tables carry the
		/// no-lock hint.
		/// </summary>
		public static DbQueryBuilder GetFeedbackSystemCacheData(string user, DbTool dbTool)
		{
			DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

			qb.Select.CRLF.EscTableColumnName("OUSR", "SUPERUSER").CRLF.Comma
				.EscTableColumnName("CINF", "InstallNo").CRLF.Comma
				.EscTableColumnName("CINF", "Version").CRLF.Comma
				.EscTableColumnName("CINF", "LawsSet").CRLF.Comma
				.If_Null.Append("(").EscTableColumnName("OUSR", "PrsWkCntEb").CRLF.Comma
				.EscTableColumnName("CINF", "PrsWkCntEb").Append(") AS").CRLF
				.EscColumnName("PrsWkCntEb")
				.CRLF.From.CRLF.EscTableName("OUSR").WithNoLock.CRLF
				.Comma.EscTableName("CINF").WithNoLock.CRLF
				.Where.CRLF
				.EscColumnName("USER_CODE").Eq.ParameterWithValue(user);

			// The user code is bound as a parameter, not a literal, so the returned builder
			// carries both the text and the value and must be executed as a builder.
			return qb;
		}

		public static DbQueryBuilder GetQueryGetCountForBatchNumberExistence(string itemCode, String batchNumber, DbTool dbTool)
		{
			// Counts OBTN rows for the item whose DistNumber equals batchNumber; 0 means that
			// batch does not exist for the item. Both values are bound as parameters of the
			// returned builder.
			return dbTool.GetQueryBuilder(false).Select.Append(" COUNT(*) ").CRLF.From.EscTableName("OBTN").CRLF
				             .Where.EscTableColumnName("OBTN", "ItemCode").Eq.ParameterWithValue(itemCode).CRLF
				             .And.EscTableColumnName("OBTN", "DistNumber").Eq.ParameterWithValue(batchNumber);
		}

		public static DbQueryBuilder GetNonClosedSboDocuments(Type documentType, DbTool dbTool)
		{
			string tableName = null;
			// The table name comes from the SboTableDefinitionAttribute of documentType; without
			// that attribute tableName stays null and is handed to EscTableName as it is.
			SboTableDefinitionAttribute atribute = Fensanix.Foundation.Data.Sbo.Utilities.SboAttributeHelper.GetSboTableDefinitionAttribute(documentType);
			if (atribute != null)
			{
				tableName = atribute.TableName;
			}

			// DocStatus <> C is not true for NULL in SQL, so rows with a NULL DocStatus are not
			// returned either.
			return dbTool.GetQueryBuilder(false).Select.EscColumnName("DocEntry")
				.From.EscTableName(tableName).Where.EscColumnName("DocStatus").NotEq.AppendConstantValues("C");
		}

		public static DbQueryBuilder GetNonClosedProductionOrders(DbTool dbTool)
		{
			// Same shape as GetNonClosedSboDocuments, fixed to OWOR and its Status column with the
			// value L excluded; rows with a NULL Status are likewise left out.
			return dbTool.GetQueryBuilder(false).Select.EscColumnName("DocEntry")
				.From.EscTableName("OWOR").Where.EscColumnName("Status").NotEq.AppendConstantValues("L");
		}

		internal static DbQueryBuilder GetQueryGetUserFields(DbTool dbTool, string tableName)
		{
			// Lists AliasID and Descr from CUFD where TableID equals tableName, bound as a
			// parameter and compared exactly as given.
			return dbTool.GetQueryBuilder(false).Select
				.EscColumnName("AliasID").Comma
				.EscColumnName("Descr").From.EscTableName("CUFD")
				.Where.EscColumnName("TableID").Eq.ParameterWithValue(tableName);
		}
	}
}
