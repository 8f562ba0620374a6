/*
 * Copies rows from TORDENIA_* live tables into TORDENIA_AR_* archive tables, deletes rows from
 * live tables, and builds archive tables whose columns fit two column definitions.
 * BestFitColumnDef merges a current and a support definition, using s_dataTypePrecedence to pick
 * the wider type, and CreateArchiveTable turns merged definitions into a CREATE TABLE plus
 * indexes. The ArchiveWaves_* helpers split key sets into IN-list slices and run INSERT ... SELECT
 * or DELETE statements through one shared DbCommand and DbQueryBuilder, clearing the builder
 * before each statement. The prefix that SetArchiveSchema stores in m_archiveSchemaSql goes in
 * front of every INSERT target, so SetArchiveSchema must run after OpenDbConnection and before any
 * copy step.
 */
using Microsoft.Win32;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
	public partial class ArchivingController : IArchivingController, IDisposable
	{
		/// <summary>
		/// Lookup grid for merging two column types: row 0 lists the support type for each column,
		/// and column 0 of rows 1 to 12 lists the current type. Each cell holds the type that can
		/// hold values of both, so string types win over numbers and larger integers win over
		/// smaller ones. NTEXT appears only as a column, and a null cell marks DATETIME paired with
		/// a numeric type, which has no common type here.
		/// </summary>
		private static readonly string[][] s_dataTypePrecedence =
		{
			new[] { null, "NVARCHAR", "NTEXT", "NCHAR", "VARCHAR", "CHAR", "DATETIME", "DECIMAL", "NUMERIC", "BIGINT", "INT", "SMALLINT", "TINYINT", "BIT" }
			, new[] { "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR" }
			, new[] { "NCHAR", "NVARCHAR", "NVARCHAR", "NCHAR", "NVARCHAR", "NCHAR", "NCHAR", "NCHAR", "NCHAR", "NCHAR", "NCHAR", "NCHAR", "NCHAR", "NCHAR" }
			, new[] { "VARCHAR", "NVARCHAR", "NVARCHAR", "NVARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR", "VARCHAR" }
			, new[] { "CHAR", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", "CHAR", "CHAR", "CHAR", "CHAR", "CHAR", "CHAR", "CHAR", "CHAR" }
			, new[] { "DATETIME", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", "DATETIME", null, null, null, null, null, null, null }
			, new[] { "DECIMAL", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "DECIMAL", "DECIMAL", "DECIMAL", "DECIMAL", "DECIMAL", "DECIMAL", "DECIMAL" }
			, new[] { "NUMERIC", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "NUMERIC", "NUMERIC", "NUMERIC", "NUMERIC", "NUMERIC", "NUMERIC", "NUMERIC" }
			, new[] { "BIGINT", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "DECIMAL", "DECIMAL", "BIGINT", "BIGINT", "BIGINT", "BIGINT", "BIGINT" }
			, new[] { "INT", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "DECIMAL", "DECIMAL", "BIGINT", "INT", "INT", "INT", "INT" }
			, new[] { "SMALLINT", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "DECIMAL", "DECIMAL", "BIGINT", "INT", "SMALLINT", "SMALLINT", "SMALLINT" }
			, new[] { "TINYINT", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "DECIMAL", "DECIMAL", "BIGINT", "INT", "SMALLINT", "TINYINT", "TINYINT" }
			, new[] { "BIT", "NVARCHAR", "NVARCHAR", "NCHAR", "VARCHAR", "CHAR", null, "DECIMAL", "DECIMAL", "BIGINT", "INT", "SMALLINT", "TINYINT", "BIT" }
		};

		/// <summary>
		/// GetCurrentMethod inside a static field initializer runs in the type initializer, so
		/// DeclaringType is ArchivingController and the logger is named after this class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private int m_defaultMaxObjectsPerTransaction = 100;

		/// <summary>
		/// Returns a new definition that keeps the support column's name and primary-key flag but
		/// widens type, nullability, length, precision and scale so that data of either column
		/// fits. Neither input is changed.
		/// </summary>
		private static DbmUtil.ColumnDef BestFitColumnDef(DbmUtil.ColumnDef currentColumnDef, DbmUtil.ColumnDef supportColumnDef)
		{
			// The result is nullable when either side is nullable or leaves nullability unknown
			// (null). It is NOT NULL only when both sides are explicitly false.
			var bestFitColumnDef = new DbmUtil.ColumnDef
			{
				Name = supportColumnDef.Name,
				Nullable = (supportColumnDef.Nullable == true || supportColumnDef.Nullable == null || currentColumnDef.Nullable == true || currentColumnDef.Nullable == null),
				PrimaryKey = supportColumnDef.PrimaryKey
			};

			// This is an exact, case-sensitive match. Types that differ only in case, such as
			// "int" and "INT", go through the table below, whose match ignores case and returns
			// the upper-case name.
			if (supportColumnDef.DataType == currentColumnDef.DataType)
			{
				bestFitColumnDef.DataType = supportColumnDef.DataType;
			}
			else
			{
				int rowIdx = -1;

				//use the current data type for row selection
				for (int r = 1; r < s_dataTypePrecedence.Length; r++)
				{
					if (String.Compare(s_dataTypePrecedence[r][0], currentColumnDef.DataType, StringComparison.OrdinalIgnoreCase) == 0)
					{
						rowIdx = r;
						break;
					}
				}

				//use the support data type for column selection
				int colIdx = -1;
				// Column 0 of the header is null and is skipped, so only the thirteen named
				// support types can match.
				for (int c = 1; c < s_dataTypePrecedence[0].Length; c++)
				{
					if (String.Compare(s_dataTypePrecedence[0][c], supportColumnDef.DataType, StringComparison.OrdinalIgnoreCase) == 0)
					{
						colIdx = c;
						break;
					}
				}

				// Example: current INT selects row 9 and support DECIMAL selects column 7, giving
				// "DECIMAL". Current VARCHAR with support NCHAR gives "NVARCHAR". Current DATETIME
				// with support INT gives null.
				bestFitColumnDef.DataType = s_dataTypePrecedence[rowIdx][colIdx];
			}

			// A length of -1 on either side wins, giving MAX. Otherwise the larger length is used,
			// with a missing length counted as 0. Example: 50 and null gives 50, and 50 and -1
			// gives -1. Length stays null only when both sides lack it.
			if ((supportColumnDef.Length != null) || (currentColumnDef.Length != null))
			{
				bestFitColumnDef.Length = supportColumnDef.Length == -1 || currentColumnDef.Length == -1
					? -1 // length -1 signifies MAX in DB terms
					: Math.Max(supportColumnDef.Length ?? 0, currentColumnDef.Length ?? 0);
			}

			// Precision and scale are each maxed on their own. Example: (10,2) and (8,4) gives
			// precision 10 and scale 4.
			if ((supportColumnDef.NumericPrecision != null) || (currentColumnDef.NumericPrecision != null))
			{
				bestFitColumnDef.NumericPrecision = Math.Max(supportColumnDef.NumericPrecision ?? 0, currentColumnDef.NumericPrecision ?? 0);
			}

			if ((supportColumnDef.NumericScale != null) || (currentColumnDef.NumericScale != null))
			{
				bestFitColumnDef.NumericScale = Math.Max(supportColumnDef.NumericScale ?? 0, currentColumnDef.NumericScale ?? 0);
			}

			return bestFitColumnDef;
		}

		/// <summary>
		/// Builds and runs CREATE TABLE for the archive name on the action's own connection. It
		/// then adds a unique primary-key index and each declared index. The CREATE must run first,
		/// because the indexes refer to the new table.
		/// </summary>
		private static void CreateArchiveTable(ArchiveTableAction action)
		{
			var sql = action.DbTool.GetQueryBuilder();
			sql.Append("CREATE TABLE ", sql.AsIdentifier(action.TableDef.ArchiveName), " (\r\n     ");

			var primaryKeyColumns = new List<string>();
			// The separator is empty for the first column and becomes a leading comma for each
			// later column, so the list never ends with a stray comma.
			var sep = "";
			foreach (var columnDef in action.TableDef.Columns)
			{
				// The Specified flags record whether a value was given, so a missing length,
				// precision or scale is passed as absent rather than as 0.
				var typeDef = new DbTypeDef(new ColumnDefXml
				{
					Type = columnDef.DataType.ToUpper(),
					Length = columnDef.Length ?? 0, LengthSpecified = columnDef.Length != null,
					Precision = columnDef.NumericPrecision ?? 0, PrecisionSpecified = columnDef.NumericPrecision != null,
					Scale = columnDef.NumericScale ?? 0, ScaleSpecified = columnDef.NumericScale != null
				});

				string hanaArchiveColumnType = null;

				// On HANA, a string column without a positive length gets " CS_STRING" after its
				// type, and a binary column gets " CS_RAW". Other servers and other types get no
				// suffix, because appending a null adds nothing.
				if (action.DbTool.DbServerType == DbServerType.HANA)
				{
					switch (typeDef.Type)
					{
						case DbType.AnsiString:
						case DbType.String:
							if (typeDef.Length <= 0)
							{
								hanaArchiveColumnType = " CS_STRING";
							}
							break;
						case DbType.Binary:
							hanaArchiveColumnType = " CS_RAW";
							break;
					}
				}

				// Only an explicit true makes the column NULL; a null flag gives NOT NULL.
				// BestFitColumnDef never leaves this flag null.
				var columnIsNullable = columnDef.Nullable != null && columnDef.Nullable == true;

				sql.Append(sep, sql.AsIdentifier(columnDef.Name), " ", sql.AsTypeDef(typeDef), hanaArchiveColumnType, columnIsNullable ? " NULL" : " NOT NULL");
				sep = "\r\n   , ";

				// Primary-key columns are collected in column order and become the key of the
				// unique index created after the table.
				if (columnDef.PrimaryKey != null && columnDef.PrimaryKey == true)
				{
					primaryKeyColumns.Add(columnDef.Name);
				}
			}
			sql.Append("\r\n)");

			var dbCmd = action.DbTool.DbConnection.CreateCommand();
			dbCmd.CommandText = sql;
			dbCmd.ExecuteNonQuery();

			// The key index is clustered when the table declares a primary key and either leaves
			// Clustered unspecified or sets it true. Without a declared primary key, the index is
			// non-clustered.
			var pkIsClustered = action.TableDef.PrimaryKey != null && (!action.TableDef.PrimaryKey.ClusteredSpecified || action.TableDef.PrimaryKey.Clustered);
			action.DbTool.AddUpdateIndex(action.TableDef.ArchiveName,
																			IndexFlags.Unique | (pkIsClustered ? IndexFlags.Clustered : IndexFlags.NonClustered),
																			primaryKeyColumns.ToArray(), null);

			// An index is unique or clustered only when the flag is both specified and true;
			// otherwise it gets Default or NonClustered.
			foreach (var index in action.TableDef.Indices)
			{
				action.DbTool.AddUpdateIndex(action.TableDef.ArchiveName,
																				(index.UniqueSpecified && index.Unique ? IndexFlags.Unique : IndexFlags.Default)
																				| (index.ClusteredSpecified && index.Clustered ? IndexFlags.Clustered : IndexFlags.NonClustered),
																				index.Columns.Select(c => c.Name).ToArray(),
																				index.IncludeColumns.Select(c => c.Name).ToArray());
			}
		}

		/// <summary>
		/// Opens the direct connection once and then reuses it on later calls.
		/// </summary>
		private void OpenDbConnection()
		{
			if (m_companyDbConn == null)
			{
				m_companyDbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct);
			}
		}

		/// <summary>
		/// Stores the prefix for archive table names. An empty or null name, or a server type other
		/// than HANA or MSSQL, leaves the prefix null, so archive tables are addressed without a
		/// qualifier. A non-empty name needs m_companyDbConn to be open already.
		/// </summary>
		private void SetArchiveSchema(string dbOrSchema)
		{
			m_archiveSchemaSql = null; // nothing = Standard

			if (!String.IsNullOrEmpty(dbOrSchema))
			{
				var sql = m_companyDbConn.DbTool.GetQueryBuilder(false);
				switch (m_companyDbConn.DbTool.DbServerType)
				{
					case DbServerType.HANA:
						m_archiveSchemaSql = sql.AsIdentifier(dbOrSchema) + ".";
						break;
					// On MSSQL the name is treated as a database, so the prefix is the quoted name
					// followed by ".dbo.". On HANA it is a schema, so only a dot follows the name.
					case DbServerType.MSSQL:
						m_archiveSchemaSql = sql.AsIdentifier(dbOrSchema) + ".dbo.";
						break;
				}
			}
		}

		#region ArchiveWaves()

		/// <summary>
		/// Copies TORDENIA_PLPH headers and then their TORDENIA_PLPL lines into the archive tables,
		/// one key slice at a time. It copies only;
		/// ArchiveWaves_ClearPicklistProposalRowsFromLiveDb removes the live rows.
		/// </summary>
		private void ArchiveWaves_ArchivePickListPropsalRows(HashSet<int> plphKeysToMoveList, string plphColumns, string plplColumns, DbCommand dbCmd, DbQueryBuilder qb)
		{
			// Keys go in slices of IN_CLAUSE_LENGTH. For example, with 250 keys and a slice length
			// of 100, i takes the values 0, 100 and 200, giving slices of 100, 100 and 50. An
			// empty set runs no statements.
			for (int i = 0; i < plphKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				// The set is not changed inside the loop, so its enumeration order stays the same
				// and each Skip/Take returns a disjoint slice. The integer keys are written into
				// the SQL as a literal comma list.
				var plphKeysSection = String.Join(",", plphKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PLPH"), " ( ", plphColumns, " )",
						"\r\n SELECT ", plphColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_PLPH"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plphKeysSection, ")",
						"  ORDER BY ", qb.AsIdentifier("DocEntry")
					);
					dbCmd.ExecuteNonQuery();

					// Lets Windows Forms handle pending messages between long statements, so the
					// UI stays responsive. UI event handlers can run at this point.
					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PLPL"), " ( ", plplColumns, " )",
						"\r\n SELECT ", plplColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_PLPL"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plphKeysSection, ")",
						"  ORDER BY ", qb.AsIdentifier("DocEntry"), ", ", qb.AsIdentifier("LineNum")
					);
					dbCmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Copies TORDENIA_PLHE headers and their TORDENIA_PLDD, TORDENIA_PLLI and TORDENIA_PLLO
		/// rows, using the same slice for all four tables. After each slice, the archive holds a
		/// header together with its child rows.
		/// </summary>
		private void ArchiveWaves_ArchivePickListRows(HashSet<int> plheKeysToMoveList, string plheColumns, string plddColumns, string plliColumns, string plloColumns, DbCommand dbCmd, DbQueryBuilder qb)
		{
			for (int i = 0; i < plheKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				var plheKeysSection = String.Join(",", plheKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PLHE"), " ( ", plheColumns, " )",
						"\r\n SELECT ", plheColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_PLHE"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plheKeysSection, ")",
						"  ORDER BY ", qb.AsIdentifier("DocEntry")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PLDD"), " ( ", plddColumns, " )",
						"\r\n SELECT ", plddColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_PLDD"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plheKeysSection, ")",
						"  ORDER BY ", qb.AsIdentifier("DocEntry")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PLLI"), " ( ", plliColumns, " )",
						"\r\n SELECT ", plliColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_PLLI"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plheKeysSection, ")",
						"  ORDER BY ", qb.AsIdentifier("DocEntry"), ", ", qb.AsIdentifier("LineNum")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					// TORDENIA_PLLO links to the header through PickListDocEntry, not DocEntry.
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PLLO"), " ( ", plloColumns, " )",
						"\r\n SELECT ", plloColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_PLLO"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("PickListDocEntry"), " IN (", plheKeysSection, ")",
						"  ORDER BY ", qb.AsIdentifier("PickListDocEntry")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Deletes children before the header (links, lines, details, then TORDENIA_PLHE), so no line is
		/// left pointing at a removed header.
		/// </summary>
		private void ArchiveWaves_ClearPicklistRowsFromLiveDb(HashSet<int> plheKeysToMoveList, DbCommand dbCmd, DbQueryBuilder qb)
		{
			// The DELETEs carry no archive prefix, so they act on the live tables. Each slice is
			// removed from all four tables before the next slice starts.
			for (int i = 0; i < plheKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				var plheKeysSection = String.Join(",", plheKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PLLO"),
						"  WHERE ", qb.AsIdentifier("PickListDocEntry"), " IN (", plheKeysSection, ")"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PLLI"),
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plheKeysSection, ")"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PLDD"),
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plheKeysSection, ")"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PLHE"),
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", plheKeysSection, ")"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Removes TORDENIA_PLPL lines before their TORDENIA_PLPH headers for each slice. It
		/// affects only live tables and should run after ArchiveWaves_ArchivePickListPropsalRows
		/// has copied the same keys.
		/// </summary>
		private void ArchiveWaves_ClearPicklistProposalRowsFromLiveDb(HashSet<int> plphKeysToMoveList, DbCommand dbCmd, DbQueryBuilder qb)
		{
			for (int i = 0; i < plphKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				var plphKeysSection = String.Join(",", plphKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PLPL"),
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", plphKeysSection, " )"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PLPH"),
						"  WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", plphKeysSection, " )"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Only prepares the command: it selects the DocEntry of TORDENIA_MVLI rows whose BaseType
		/// is the string 'TORDENIA_MVHE' and whose BaseEntry is in the given list. The caller runs
		/// the command. The list is inserted as given, so it must already be a comma-separated SQL
		/// list.
		/// </summary>
		private void ArchiveWaves_SelectDocEntries(string mvheKeysSection, DbCommand dbCmd, DbQueryBuilder qb)
		{
			qb.Clear();
			{
				dbCmd.CommandText = qb.Append(
					"SELECT ", qb.AsIdentifier("DocEntry"),
					"\r\n FROM ", qb.AsIdentifier("TORDENIA_MVLI"), qb.WITH_NOLOCK,
					"\r\n WHERE ", qb.AsIdentifier("BaseType"), " = ", qb.AsString("TORDENIA_MVHE"),
					"\r\n AND ", qb.AsIdentifier("BaseEntry"), " IN (", mvheKeysSection, ")"
				);
			}
		}

		/// <summary>
		/// For each slice of TORDENIA_PLHE keys, moves rows of four tables to the archive by
		/// copying them and then deleting them with the same filter. Each table's DELETE directly
		/// follows its INSERT, so the rows removed are those matched by the copy.
		/// </summary>
		private void ArchiveWaves_ArchiveLeaftables(HashSet<int> plheKeysToMoveList, string piopColumns, string lplmColumns, string dlplColumns, string wdetColumns, DbCommand dbCmd, DbQueryBuilder qb)
		{
			for (int i = 0; i < plheKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				var objKeysSection = String.Join(",", plheKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				// The builder is cleared first, so no old SQL from an earlier step or slice is
				// appended to.
				qb.Clear();
				dbCmd.CommandText = qb.Append(
					"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_PIOP"), " ( ", piopColumns, " )",
					"\r\n SELECT ", piopColumns,
					"\r\n FROM ", qb.AsIdentifier("TORDENIA_PIOP"), qb.WITH_NOLOCK,
					"  WHERE ", qb.AsIdentifier("PickListDocEntry"), " IN ( ", objKeysSection, " )",
					"  ORDER BY ", qb.AsIdentifier("InternalKey")
				);
				dbCmd.ExecuteNonQuery();

				Application.DoEvents();

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_PIOP"),
						"  WHERE ", qb.AsIdentifier("PickListDocEntry"), " IN ( ", objKeysSection, " )"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_LPLM"), " ( ", lplmColumns, " )",
						"\r\n SELECT ", lplmColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_LPLM"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("PickListDocEntry"), " IN ( ", objKeysSection, " )",
						"  ORDER BY ", qb.AsIdentifier("InternalKey")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_LPLM"),
						"  WHERE ", qb.AsIdentifier("PickListDocEntry"), " IN ( ", objKeysSection, " )"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					// TORDENIA_DLPL is matched through PickListLineDocEntry against the same
					// header keys used for the other three tables.
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_DLPL"), " ( ", dlplColumns, " )",
						"\r\n SELECT ", dlplColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_DLPL"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("PickListLineDocEntry"), " IN ( ", objKeysSection, " )",
						"  ORDER BY ", qb.AsIdentifier("InternalKey")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_DLPL"),
						"  WHERE ", qb.AsIdentifier("PickListLineDocEntry"), " IN ( ", objKeysSection, " )"
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					// TORDENIA_WDET holds rows for several object types. Only rows with ObjType
					// 'TORDENIA_PLHE' and a matching DocEntry are copied and then deleted.
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_WDET"), " ( ", wdetColumns, " )",
						"\r\n SELECT ", wdetColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_WDET"), qb.WITH_NOLOCK,
						"  WHERE ", qb.AsIdentifier("ObjType"), " = ", qb.AsString("TORDENIA_PLHE"), " AND ", qb.AsIdentifier("DocEntry"), " IN ( ", objKeysSection, " )",
						"  ORDER BY ", qb.AsIdentifier("ObjType"), ", ", qb.AsIdentifier("DocEntry")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_WDET"),
						"  WHERE ", qb.AsIdentifier("ObjType"), " = ", qb.AsString("TORDENIA_PLHE"), " AND ", qb.AsIdentifier("DocEntry"), " IN ( ", objKeysSection, " )"
					);
					dbCmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Moves TORDENIA_INVD rows, selected by InternalKey, to the archive by copying each slice
		/// and then deleting it. Unlike the other helpers, it takes a list of string keys and calls
		/// DoEvents nowhere.
		/// </summary>
		private void ArchiveWaves_ArchiveInventoryDetails(List<string> invdKeysToMoveList, DbCommand dbCmd, DbQueryBuilder qb, string invdColumns)
		{
			for (int i = 0; i < invdKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				// String keys are joined into the IN list exactly as given, so each one must
				// already be a valid SQL literal. Duplicate keys only repeat a value in the list.
				var invdKeysSection = String.Join(",", invdKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_INVD"), " ( ", invdColumns, " )",
						"\r\n SELECT ", invdColumns,
						"\r\n FROM ", qb.AsIdentifier("TORDENIA_INVD"), qb.WITH_NOLOCK,
						"\r\n WHERE ", qb.AsIdentifier("InternalKey"), " IN (", invdKeysSection, ")",
						"\r\n ORDER BY ", qb.AsIdentifier("InternalKey")
					);
					dbCmd.ExecuteNonQuery();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
						"DELETE FROM ", qb.AsIdentifier("TORDENIA_INVD"),
						"\r\n WHERE ", qb.AsIdentifier("InternalKey"), " IN (", invdKeysSection, ")"
					);
					dbCmd.ExecuteNonQuery();
				}

				// Clears the builder at the end of each slice as well as before each statement.
				qb.Clear();
			}
		}

		/// <summary>
		/// Copies TORDENIA_MVHE headers and their TORDENIA_MVLI lines, ordered by DocEntry and
		/// LineNum. It does not delete the live rows.
		/// </summary>
		private void ArchiveWaves_ArchiveMoves(HashSet<int> mvheKeysToMoveList, DbCommand dbCmd, DbQueryBuilder qb, string mvheColumns, string mvliColumns)
		{
			for (int i = 0; i < mvheKeysToMoveList.Count; i += IN_CLAUSE_LENGTH)
			{
				var mvheKeysSection = string.Join(",", mvheKeysToMoveList.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
					  "INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_MVHE"), " ( ", mvheColumns, " )",
					  "\r\n SELECT ", mvheColumns,
					  "\r\n FROM ", qb.AsIdentifier("TORDENIA_MVHE"), qb.WITH_NOLOCK,
					  "  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", mvheKeysSection, ")",
					  "  ORDER BY ", qb.AsIdentifier("DocEntry")
					);
					dbCmd.ExecuteNonQuery();

					Application.DoEvents();
				}

				qb.Clear();
				{
					dbCmd.CommandText = qb.Append(
					  "INSERT INTO ", this.m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_MVLI"), " ( ", mvliColumns, " )",
					  "\r\n SELECT ", mvliColumns,
					  "\r\n FROM ", qb.AsIdentifier("TORDENIA_MVLI"), qb.WITH_NOLOCK,
					  "  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", mvheKeysSection, ")",
					  "  ORDER BY ", qb.AsIdentifier("DocEntry"), ", ", qb.AsIdentifier("LineNum")
					);
					dbCmd.ExecuteNonQuery();
				}
			}

			// Besides the call after each header copy, one more message pump runs after all slices
			// are done.
			Application.DoEvents();
		}

		#endregion
	}
}
