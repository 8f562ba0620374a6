/*
 * Archives aged rows from the company database into an archive database and checks that the
 * archive tables match the company tables. VerifyArchiveTablesStructure builds case-insensitive
 * maps of company and archive table definitions and compares them. It changes no schema itself: it
 * fills the caller's dictionaries with deferred ArchiveTableAction items. ExecuteArchiving reuses
 * those maps, sets the cutoff date and the progress callback in fields, then runs the archiving
 * steps in a fixed order. On MSSQL it then rebuilds indexes, and finally reports picklist counts
 * from before and after. This file fills m_companyTableDefs only in VerifyArchiveTablesStructure,
 * which ExecuteArchiving then reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Timer = System.Timers.Timer;
using Fensanix.Foundation;
using Fensanix.Foundation.Licensing;
using System.Configuration.Install;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Threading;
using System.Reflection;
using System.Collections.Concurrent;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System.Data;
using System.Data.Common;
using Fensanix.Foundation.Data.DbClient;
using System.ComponentModel;
using System.ComponentModel.Design;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
	public partial class ArchivingController : IArchivingController, IDisposable
	{
		/// <summary>
		/// Passed as the third argument of every progress callback call in this file.
		/// </summary>
		private const int DEFAULT_LINE_BACKWARD = 1;
		private const int DISPLAY_INFO_ROWS = 2;
		private const int IN_CLAUSE_LENGTH = 20000;

		#region Properties
		public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }
		#endregion

		#region Internal variables
		private TordeniaDbConnection m_archiveDbConn;
		private string m_archiveSchemaSql;
		private TordeniaSortedDictionary<string, DbmUtil.TableDef> m_archiveTableDefs;
		private TordeniaDbConnection m_companyDbConn;
		private TordeniaSortedDictionary<string, DbmUtil.TableDef> m_companyTableDefs;
		/// <summary>
		/// SQL literal of the archiving cutoff date, set by ExecuteArchiving. With daysToKeepLive
		/// of 30 it holds the date thirty days before today, rendered by the company connection's
		/// query builder.
		/// </summary>
		private string m_maxDateSql;
		/// <summary>
		/// Receives the message, a flag and a line count; kept in a field so the step methods share
		/// the callback given to ExecuteArchiving.
		/// </summary>
		private Action<string, bool, int> m_progressReport;
		/// <summary>
		/// Static, so the value is shared by every controller instance in the process rather than
		/// held per object.
		/// </summary>
		private static DateTime s_currentTime;
		/// <summary>
		/// Accumulated by ElapsedTime and reset to zero at the start of each ExecuteArchiving run;
		/// static like s_currentTime.
		/// </summary>
		private static TimeSpan s_elapsedTime;
		#endregion Internal variables


		#region Implementation IDisposable

		/// <summary>
		/// Null-conditional calls let disposal work even when either connection was never created.
		/// </summary>
		public void Dispose()
		{
			m_companyDbConn?.Dispose();
			m_archiveDbConn?.Dispose();
		}
		#endregion Implementation IDisposable


		#region Event handling methods

		/// <summary>
		/// Timer handler: adds the span between the tick's signal time and s_currentTime to the
		/// running total.
		/// </summary>
		private static void ElapsedTime(Object source, System.Timers.ElapsedEventArgs e)
		{
			s_elapsedTime += e.SignalTime - s_currentTime;
		}

		/// <summary>
		/// Builds text such as "1 day, 5 minutes, 1 second" from the day, hour, minute and second
		/// parts, leaving out zero parts. Milliseconds are ignored, so a 0.4 second span gives the
		/// fallback text.
		/// </summary>
		private static string DisplayEstimatedTime(TimeSpan timeSpan)
		{
			bool nonzeroValues = false;

			string estimatedTime = "";
			if (timeSpan.Days > 0)
			{
				nonzeroValues = true;
				// Inside the > 0 check, "< 2" means exactly one, which selects the singular word;
				// the same pattern repeats for each unit below.
				if (timeSpan.Days < 2)
				{
					estimatedTime += timeSpan.Days.ToString() + " day, ";
				}
				else
				{
					estimatedTime += timeSpan.Days.ToString() + " days, ";
				}
			}
			if (timeSpan.Hours > 0)
			{
				nonzeroValues = true;
				if (timeSpan.Hours < 2)
				{
					estimatedTime += timeSpan.Hours.ToString() + " hour, ";
				}
				else
				{
					estimatedTime += timeSpan.Hours.ToString() + " hours, ";
				}
			}
			if (timeSpan.Minutes > 0)
			{
				nonzeroValues = true;
				if (timeSpan.Minutes < 2)
				{
					estimatedTime += timeSpan.Minutes.ToString() + " minute, ";
				}
				else
				{
					estimatedTime += timeSpan.Minutes.ToString() + " minutes, ";
				}
			}
			if (timeSpan.Seconds > 0)
			{
				nonzeroValues = true;
				if (timeSpan.Seconds < 2)
				{
					estimatedTime += timeSpan.Seconds.ToString() + " second";
				}
				else
				{
					estimatedTime += timeSpan.Seconds.ToString() + " seconds";
				}
			}
			// Reached only when days, hours, minutes and seconds are all zero, i.e. a span under
			// one second.
			if (!nonzeroValues)
			{
				estimatedTime = "less than 1 minute";
			}

			return estimatedTime;
		}

		#endregion Event handling methods
		
		#region Implementation of IArchivingController

		/// <summary>
		/// Runs archiving for records older than daysToKeepLive days. An exception in any step is
		/// reported and logged but not rethrown, so index rebuilding and the final counts still
		/// run.
		/// </summary>
		public void ExecuteArchiving(string archiveDatabase, int daysToKeepLive, Action<string, bool, int> progressReport)
		{
			OpenDbConnection();

			SetArchiveSchema(archiveDatabase);

			// The archive map is null when VerifyArchiveTablesStructure has not filled it on this
			// instance. It is then rebuilt from each company table that has an ArchiveName, and
			// ScanDb reads the live archive structure into it.
			if (m_archiveTableDefs == null)
			{
				progressReport.Invoke("Reloading archive database structure", true, DEFAULT_LINE_BACKWARD);

				m_archiveTableDefs = new TordeniaSortedDictionary<string, DbmUtil.TableDef>(StringComparer.InvariantCultureIgnoreCase);
				foreach (KeyValuePair<string, DbmUtil.TableDef> tableDefPair in m_companyTableDefs)
				{
					if (!string.IsNullOrEmpty(tableDefPair.Value.ArchiveName))
					{
						m_archiveTableDefs.Add(tableDefPair.Value.ArchiveName, new DbmUtil.TableDef { Name = tableDefPair.Value.ArchiveName });
					}
				}
				DbmUtil.ScanDb(m_companyDbConn, archiveDatabase, m_archiveTableDefs, false);
			}
						
			DbQueryBuilder queryBuilder = m_companyDbConn.DbTool.GetQueryBuilder(false);

			// DateTime.Today has no time part, so the cutoff is midnight daysToKeepLive days ago.
			// For example, 0 keeps only today's records live.
			m_maxDateSql = queryBuilder.AsOwnType(DateTime.Today.AddDays(-daysToKeepLive));
			m_progressReport = progressReport;

			// Cleared so the timer total from an earlier run on any instance does not carry over.
			s_elapsedTime = new TimeSpan(0);

			DbCommand dbCommand = m_companyDbConn.CreateCommand();
			// The 900 second timeout is set only for MSSQL; other servers keep the command's
			// default.
			if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
			{
				dbCommand.CommandTimeout = 900;
			}

			// ArchivingInfo supplies TablePrefix, which qualifies the archive table name in the
			// count queries below.
			ArchivingInfo info = new ArchivingInfo();
			info.Set(archiveDatabase, m_companyDbConn.DbTool);

			//Get count of live picklists
			dbCommand.CommandText = "SELECT COUNT(*) FROM " + queryBuilder.AsIdentifier("TORDENIA_PLHE");
			// Counts before archiving, used in the summary at the end of the method.
			int liveCount = SystemInt32Convertor.ObjectToInt(dbCommand.ExecuteScalar());
			//Get count of archived picklists

			dbCommand.CommandText = "SELECT COUNT(*) FROM " + info.TablePrefix + queryBuilder.AsIdentifier("TORDENIA_AR_PLHE");
			int archivedCount = SystemInt32Convertor.ObjectToInt(dbCommand.ExecuteScalar());

			DateTime overallStart = DateTime.Now;

			var parameterGenerationProvider = new TordeniaParameterValueProvider(m_companyDbConn);
			var licenseParameters = parameterGenerationProvider.GetParameterValuesAsDictionary("ARCHCTRL", true, true, false, true);
			// The object-per-transaction limit comes from the AR-MOPT value of the ARCHCTRL
			// parameter set; 10000 is used when that key is absent.
			m_defaultMaxObjectsPerTransaction = Convert.ToInt32(licenseParameters.TryGetValue("AR-MOPT", out TordeniaParameterValue maxObjectPerTransactionParameter) ? Convert.ToInt32(maxObjectPerTransactionParameter.ParameterValue) : 10000);

			// Steps run in this order. An exception stops every later step, but control continues
			// after the catch.
			try
			{
				m_progressReport.Invoke("Step #1 / 9: Archiving Inventory Transactions for SBO documents (TORDENIA_INVD)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveInventoryDetailsForSBO();

				m_progressReport.Invoke("Step #2 / 9: Archiving Bare and SBO/TORDENIA Moves (TORDENIA_MVHE, TORDENIA_MVLI)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveBareAndCycleCountMoves();

				m_progressReport.Invoke("Step #3 / 9: Archiving Container Records (TORDENIA_COHE, TORDENIA_COLI)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveContainers();

				// Step 4 only reports "Skipped"; no archiving method is called for it.
				m_progressReport.Invoke("Step #4 / 9: Archiving Document Start/Stop Times (TORDENIA_DSST)...", true, DEFAULT_LINE_BACKWARD);
				m_progressReport.Invoke("Skipped", true, DEFAULT_LINE_BACKWARD);

				m_progressReport.Invoke("Step #5 / 9: Archiving Interface Monitor Records (TORDENIA_IMHE, TORDENIA_IMLE)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveInterfaceMonitor();

				m_progressReport.Invoke("Step #6 / 9: Archiving TORDENIA Move Orders (TORDENIA_MOHE, TORDENIA_MOLI)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveMoveOrders();

				m_progressReport.Invoke("Step #7 / 9: Archiving TORDENIA Routes (TORDENIA_RTHE, TORDENIA_RTLI)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveRoutes();

				m_progressReport.Invoke("Step #8 / 9: Archiving TORDENIA Waves (TORDENIA_WAVE)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveWaves();

				m_progressReport.Invoke("Step #9 / 9: Archiving Serial Numbers (TORDENIA_SELD, TORDENIA_SENU)...", true, DEFAULT_LINE_BACKWARD);
				ArchiveSerialNumbers();

				m_progressReport.Invoke(string.Format("Consumed time for the archiving phases: {0}", DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - overallStart.Ticks))), true, DEFAULT_LINE_BACKWARD);

			}
			catch (Exception ex)
			{
				m_progressReport.Invoke("Archiving stopped because of an unexpected error:\r\n" + ex.Message, true, DEFAULT_LINE_BACKWARD);
				s_log.Error("", ex);
			}

			// MSSQL only: rebuilds all indexes on every company table in m_companyTableDefs,
			// sorting in tempdb. tableName tracks the current table so an error message can name
			// it.
			if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
			{
				string tableName = "";
				try
				{
					DateTime start = DateTime.Now;
					m_progressReport.Invoke("Rebuilding indexes on ...", true, DEFAULT_LINE_BACKWARD);
					foreach (DbmUtil.TableDef def in m_companyTableDefs.Values)
					{
						m_progressReport.Invoke("Rebuilding indexes on " + def.Name, false, DEFAULT_LINE_BACKWARD);
						tableName = def.Name;

						dbCommand.CommandText = "ALTER INDEX ALL ON " + queryBuilder.AsIdentifier(def.Name) + " REBUILD WITH (SORT_IN_TEMPDB = ON)";
						// Timeout is reassigned on each pass; a failure ends the remaining
						// rebuilds but not the count report that follows.
						dbCommand.CommandTimeout = 900;

						dbCommand.ExecuteNonQuery();
					}
					m_progressReport.Invoke(string.Format("Consumed time for rebuilding the indexes: {0}", DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - start.Ticks))), true, DEFAULT_LINE_BACKWARD);
				}
				catch (Exception ex)
				{
					m_progressReport.Invoke(string.Format("Rebuilding indexes stopped because of an error on {0} table: {1}\r\n", tableName, ex.Message), true, DEFAULT_LINE_BACKWARD);
				}
			}

			//Get count of live picklists
			dbCommand.CommandText = "SELECT COUNT(*) FROM " + queryBuilder.AsIdentifier("TORDENIA_PLHE");
			int newLiveCount = SystemInt32Convertor.ObjectToInt(dbCommand.ExecuteScalar());
			//Get count of archived picklists

			dbCommand.CommandText = "SELECT COUNT(*) FROM " + info.TablePrefix + queryBuilder.AsIdentifier("TORDENIA_AR_PLHE"); ;
			int newArchivedCount = SystemInt32Convertor.ObjectToInt(dbCommand.ExecuteScalar());

			m_progressReport.Invoke("\r\nBefore:\r\nLive PickLists: " + liveCount.ToString() +
				"\r\nArchived PickLists: " + archivedCount.ToString() + "\r\n\r\nAfter:\r\nLive PickLists: " + newLiveCount.ToString() +
				"\r\nArchived PickLists: " + newArchivedCount.ToString() + "\r\nDifference: " + (newArchivedCount - archivedCount).ToString(), true, DEFAULT_LINE_BACKWARD);

			// Measured from overallStart, so this total includes index rebuilding, unlike the
			// earlier phase time.
			m_progressReport.Invoke(string.Format("Total consumed time for the entire archiving: {0}", DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - overallStart.Ticks))), true, DEFAULT_LINE_BACKWARD);
		}
		/// <summary>
		/// Compares table definitions found in the assembly with the company and archive databases.
		/// It queues create actions for missing archive tables or a differing database collation in
		/// tablesToCreate, and per-table column and index actions in tablesToUpdate, keyed by
		/// archive table name. It also replaces both table definition maps used later by
		/// ExecuteArchiving.
		/// </summary>
		public void VerifyArchiveTablesStructure(string archiveDatabase, TordeniaDictionary<string, ArchiveTableAction> tablesToCreate, TordeniaDictionary<string, List<ArchiveTableAction>> tablesToUpdate, Action<string, bool, int> progressReport)
		{
			progressReport.Invoke("Checking the archive tables...", true, DEFAULT_LINE_BACKWARD);

			OpenDbConnection();

			SetArchiveSchema(archiveDatabase);

			DbQueryBuilder queryBuilder = m_companyDbConn.DbTool.GetQueryBuilder(false);
			DbCommand dbCommand = m_companyDbConn.CreateCommand();

			//*** Collation of archive database.
			string companyDbCollation = "";
			// The collation is read only on MSSQL. On other servers both collations stay equal, so
			// Phase 3 never queues a collation change there.
			if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
			{
				dbCommand.CommandText = "SELECT collation_name FROM sys.databases WHERE database_id = DB_ID()";
				companyDbCollation = dbCommand.ExecuteScalar().ToString();
			}
			string archiveDbCollation = companyDbCollation;

			DbTool dbTool = m_companyDbConn.DbTool;
			// With no archive database name, no archive connection is opened and dbTool stays the
			// company tool.
			if (archiveDatabase != null && !string.IsNullOrEmpty(archiveDatabase))
			{
				try
				{
					// Copies the company connection string with CompanyDB switched to the archive
					// database, giving a direct connection to it.
					SboConnectionString archiveDbConnStr = SboConnectionString.ParseStringToObject(m_companyDbConn.ConnectionStringObject.ToString(true, false), true);
					archiveDbConnStr.CompanyDB = archiveDatabase;
					m_archiveDbConn = TordeniaDbConnectionMgr.GetDirectConnection(archiveDbConnStr);
					m_archiveDbConn.Open();
					dbTool = m_archiveDbConn.DbTool;

					switch (dbTool.DbServerType)
					{
						case DbServerType.MSSQL:
							archiveDbCollation = m_archiveDbConn.CreateCommand("SELECT collation_name FROM sys.databases WHERE database_id = DB_ID()").ExecuteScalar().ToString();

							//check if the ANSI tables are there, if not throw exception
							dbCommand.CommandText = "SELECT TOP 1 * FROM " + queryBuilder.AsIdentifier(archiveDatabase, "INFORMATION_SCHEMA") + "." + queryBuilder.AsIdentifier("TABLES");
							// The reader is opened and closed only so the query fails if the
							// archive INFORMATION_SCHEMA.TABLES cannot be read. Any failure in
							// this block becomes a FensanixException.
							using (DbDataReader reader = dbCommand.ExecuteReader())
							{
							}
							break;
					}
				}
				catch (Exception ex)
				{
					throw new FensanixException("Archive database does not exist or you have insufficient access rights", ex);
				}
			}

			TordeniaSortedDictionary<string, DbmUtil.TableDef> scannedTableDefs = new TordeniaSortedDictionary<string, DbmUtil.TableDef>(StringComparer.InvariantCultureIgnoreCase);
			// Collects table definitions from the assembly that declares TordeniaOseGeneralTable.
			DbmUtil.ScanAssembly(typeof(TordeniaOseGeneralTable).Assembly, scannedTableDefs);

			// Both maps are created anew, case-insensitive, so each call starts from an empty
			// state.
			m_companyTableDefs = new TordeniaSortedDictionary<string, DbmUtil.TableDef>(StringComparer.InvariantCultureIgnoreCase);
			m_archiveTableDefs = new TordeniaSortedDictionary<string, DbmUtil.TableDef>(StringComparer.InvariantCultureIgnoreCase);

			int index = 0;
			progressReport.Invoke("\tPhase #1: Checking the table definitions...", true, DEFAULT_LINE_BACKWARD);
			progressReport.Invoke("\tInitializing...", true, DEFAULT_LINE_BACKWARD);
			// Pumps the Windows Forms message queue so progress text can repaint while this long
			// work runs on the calling thread.
			System.Windows.Forms.Application.DoEvents();
			foreach (KeyValuePair<string, DbmUtil.TableDef> tableDefPair in scannedTableDefs)
			{
				index++;
				if (!string.IsNullOrEmpty(tableDefPair.Value.ArchiveName))
				{
					// The column list is emptied before Phase 2 scans the company database into
					// this same definition object.
					tableDefPair.Value.Columns.Clear();
					m_companyTableDefs.Add(tableDefPair.Value.Name, tableDefPair.Value);
					m_archiveTableDefs.Add(tableDefPair.Value.ArchiveName, new DbmUtil.TableDef { Name = tableDefPair.Value.ArchiveName });

					// The divisor counts all scanned tables, including those without an archive
					// name. For example, the 50th of 200 shows 25%.
					int definitionPercentage = index == 0 ? 0 : (index * 100) / scannedTableDefs.Count;
					progressReport.Invoke(string.Format("\t{0} ==> {1} ({2}%)", tableDefPair.Value.Name, tableDefPair.Value.ArchiveName.Length == 0 ? "n.a." : tableDefPair.Value.ArchiveName, definitionPercentage.ToString()), false, DEFAULT_LINE_BACKWARD);
					System.Windows.Forms.Application.DoEvents();
				}
			}

			progressReport.Invoke("\tPhase #2: Scanning the database tables...", false, DEFAULT_LINE_BACKWARD);
			System.Windows.Forms.Application.DoEvents();
			// The company tables are scanned with a null database name; the archive tables are
			// scanned by name through the company connection.
			DbmUtil.ScanDb(m_companyDbConn, null, m_companyTableDefs, false);
			DbmUtil.ScanDb(m_companyDbConn, archiveDatabase, m_archiveTableDefs, false);


			// Collects one table's update actions; it is handed over and replaced once that table
			// has any.
			List<ArchiveTableAction> action = new List<ArchiveTableAction>();
			progressReport.Invoke("\tPhase #3: Checking the collation of the tables... ", true, DEFAULT_LINE_BACKWARD);
			System.Windows.Forms.Application.DoEvents();
			if (string.Compare(companyDbCollation, archiveDbCollation, StringComparison.OrdinalIgnoreCase) != 0)
			{
				// Queued under the fixed key "<db-collation>". When run, it changes the archive
				// database to the company collation captured here.
				tablesToCreate.Add("<db-collation>", new ArchiveTableAction
				{
					Action = (ArchiveTableAction action2) =>
					{
						DbQueryBuilder queryBuilder2 = action2.DbTool.GetQueryBuilder(false);
						DbCommand dbCommand2 = action2.DbTool.DbConnection.CreateCommand();

						// Kills every other session in the target database, taking each lowest
						// remaining spid in turn, so the database can then be switched to
						// single-user mode.
						dbCommand2.CommandText = @"
							DECLARE @dbname SYSNAME;

							SET @dbname = " + queryBuilder2.AsString(action2.Database) + @";

							DECLARE @spid INT;
							DECLARE @sql NVARCHAR(50);
							SELECT @spid = MIN(spid) FROM master.dbo.sysprocesses
							WHERE dbid = db_id(@dbname) AND spid <> @@SPID;
							WHILE @spid IS NOT NULL
							BEGIN
							SET @sql = 'KILL ' + CAST(@spid AS NVARCHAR(10));
							EXECUTE (@sql);
							SELECT @spid = min(spid) FROM master.dbo.sysprocesses
							WHERE dbid = db_id(@dbname) AND spid <> @@SPID AND spid > @spid;
							END";
						dbCommand2.ExecuteNonQuery();

						dbCommand2.CommandText = "ALTER DATABASE " + queryBuilder2.AsIdentifier(action2.Database) + " SET SINGLE_USER WITH ROLLBACK AFTER 30";
						dbCommand2.ExecuteNonQuery();

						// The finally block returns the database to MULTI_USER even when the
						// COLLATE statement fails.
						try
						{
							dbCommand2.CommandText = "ALTER DATABASE " + queryBuilder2.AsIdentifier(action2.Database) + " COLLATE " + companyDbCollation;
							dbCommand2.ExecuteNonQuery();
						}
						finally
						{
							dbCommand2.CommandText = "ALTER DATABASE " + queryBuilder2.AsIdentifier(action2.Database) + " SET MULTI_USER";
							dbCommand2.ExecuteNonQuery();
						}
					},
					Database = archiveDatabase,
					DbTool = dbTool
				});
			}

			index = 0;
			progressReport.Invoke("\tPhase #4: Verifying the archive tables...", true, DEFAULT_LINE_BACKWARD);
			progressReport.Invoke("\tInitializing...", true, DEFAULT_LINE_BACKWARD);
			System.Windows.Forms.Application.DoEvents();
			foreach (DbmUtil.TableDef companyTableDef in m_companyTableDefs.Values)
			{
				index++;

				// The primary key comes from the table's definition class, with its inheritance
				// flattened into one layout.
				TableDefXml companyTableXml = DbmTool.GetTableDef(companyTableDef.TableDefClass, TableDefLayout.FlattenInheritance);
				companyTableDef.PrimaryKey = companyTableXml.PrimaryKey;

				// Copies the clustered setting from the class-defined index that has the same
				// columns in the same order, compared as "+"-joined names.
				foreach (IndexDefXml indexDef in companyTableDef.Indices)
				{
					var companyIndexDef = companyTableXml.Indices.FirstOrDefault(i =>
						i.Columns.Count == indexDef.Columns.Count
						&& string.Join("+", (from c in i.Columns select c.Name).ToArray()) == string.Join("+", (from c in indexDef.Columns select c.Name).ToArray())
					);

					if (companyIndexDef != null && companyIndexDef.ClusteredSpecified)
					{
						indexDef.Clustered = companyIndexDef.Clustered;
						indexDef.ClusteredSpecified = true;
					}
				}

				var tableDef = m_archiveTableDefs[companyTableDef.ArchiveName];
				// No columns found in the archive database means the table does not exist there,
				// so a create action is queued under its archive name.
				if (tableDef.Columns.Count <= 0)
				{
					ArchiveTableAction createAction = new ArchiveTableAction
					{
						Action = CreateArchiveTable,
						TableDef = companyTableDef,
						DbTool = dbTool
					};

					tablesToCreate.Add(companyTableDef.ArchiveName, createAction);
				}
				else
				{
					// Starts as every archive column; each matched column is removed below, so the
					// leftovers exist only in the archive table.
					List<DbmUtil.ColumnDef> removedColumns = new List<DbmUtil.ColumnDef>(tableDef.Columns);
					foreach (DbmUtil.ColumnDef companyTableColumn in companyTableDef.Columns)
					{
						var archiveColumn = tableDef.Columns.FirstOrDefault(c => c.Name == companyTableColumn.Name);
						// When the archive column exists, BestFitColumnDef chooses the target
						// definition. An action is queued if the column is missing or its
						// condensed type differs, ignoring case.
						var targetColumn = archiveColumn == null ? companyTableColumn : BestFitColumnDef(archiveColumn, companyTableColumn);

						if (archiveColumn == null || (string.Compare(archiveColumn.CondensedType, targetColumn.CondensedType, StringComparison.OrdinalIgnoreCase) != 0))
						{
							ArchiveTableAction updateAction = new ArchiveTableAction
							{
								Action = AddUpdateArchiveTableColumn,
								Database = archiveDatabase,
								TableDef = tableDef,
								ColumnDef = targetColumn,
								DbTool = dbTool
							};

							action.Add(updateAction);
						}

						// When archiveColumn is null, List.Remove finds nothing and the list is
						// unchanged.
						removedColumns.Remove(archiveColumn);
					}

					foreach (DbmUtil.ColumnDef col in removedColumns)
					{
						// Archive-only columns that are not nullable, or whose nullability is
						// unknown, are marked nullable on the definition object and queued for
						// alteration so they no longer need a value.
						if (!col.Nullable.HasValue || !col.Nullable.Value)
						{
							col.Nullable = true;
							ArchiveTableAction updateAction = new ArchiveTableAction
							{
								Action = AddUpdateArchiveTableColumn,
								Database = archiveDatabase,
								TableDef = tableDef,
								ColumnDef = col,
								DbTool = dbTool
							};

							action.Add(updateAction);
						}
					}
					foreach (IndexDefXml companyIndexDef in companyTableDef.Indices)
					{
						// Indexes are matched by column count and ordered column names. An action
						// is queued when there is no match or the include-column lists differ in
						// name or order.
						var idx = (tableDef.Indices.FirstOrDefault(i =>
							i.Columns.Count == companyIndexDef.Columns.Count
							&& string.Join("+", (from c in i.Columns select c.Name).ToArray()) == string.Join("+", (from c in companyIndexDef.Columns select c.Name).ToArray())
						));

						if (idx == null || ((idx.Unique && idx.UniqueSpecified != idx.Unique && idx.UniqueSpecified) || string.Join("+", idx.IncludeColumns.Select(c => c.Name).ToArray()) != string.Join("+", companyIndexDef.IncludeColumns.Select(c => c.Name).ToArray())))
						{
							action.Add(new ArchiveTableAction()
							{
								Action = AddUpdateArchiveTableIndex,
								Database = archiveDatabase,
								TableDef = tableDef,
								IndexDef = companyIndexDef,
								DbTool = dbTool
							});
						}
					}

					// Only tables that need changes get an entry, and a fresh list keeps entries
					// from sharing one list.
					if (action.Count > 0)
					{
						tablesToUpdate.Add(companyTableDef.ArchiveName, action);
						action = new List<ArchiveTableAction>();
					}
				}

				// Percentage of company tables processed so far, e.g. the 3rd of 12 shows 25%.
				int percentage = index == 0 ? 0 : (index * 100) / m_companyTableDefs.Count;
				progressReport.Invoke(string.Format("\t{0} ==> {1} ({2}%)", companyTableDef.Name, companyTableDef.ArchiveName.Length == 0 ? "n.a." : companyTableDef.ArchiveName, percentage.ToString()), false, DEFAULT_LINE_BACKWARD);
				System.Windows.Forms.Application.DoEvents();
			}
			progressReport.Invoke("Checking complete...", false, DEFAULT_LINE_BACKWARD);
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion Implementation of IArchivingController
	}
}
