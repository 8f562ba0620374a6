/*
 * Runs the provider's database upgrade steps: it compiles and runs C# scripts found in a folder,
 * creates or updates a fixed set of stored procedures, and refreshes foreign keys and indices for
 * each table in TordeniaTables. Before a script's Main is invoked, the current connection string
 * is put into a static field of that script. On HANA, each procedure is installed on its own
 * freshly opened direct connection inside a bounded retry loop. On other server types, each
 * procedure is installed once on the shared Connection. Keys and indices each use one direct
 * connection and walk the table list in order while printing progress.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using SAPbobsCOM;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaDbVersionUpdaterProvider : SboProvider
    {
        #region Logic

        /// <summary>
        /// Executes scripts - all *.cs scripts will be executed from Custom.CSScripts folder.      
        /// </summary>		
		private void ExecuteScripts(string baseDirectory)
		{
			ConsoleWriteLine("Executing scripts...");

			// When the folder is missing, the method ends quietly after the header line;
			// Directory.GetFiles returns the files in no guaranteed order, so the run order of
			// scripts is not fixed.
			if (Directory.Exists(Path.Combine(baseDirectory, "Custom.CSScripts")))
			{
				foreach (string filePath in Directory.GetFiles(Path.Combine(baseDirectory, "Custom.CSScripts"), "*.cs"))
				{
					string code = File.ReadAllText(filePath);

					ConsoleWrite("\tFound custom '{0}'... ", Path.GetFileName(filePath));

					// The match is on the simple type name, so a Program class in any namespace
					// qualifies; when several exist, only the first one returned by GetTypes is
					// used.
					Type type = TordeniaGeneralProvider.CompileCode(filePath, code).GetTypes().FirstOrDefault(t => t.Name == "Program");

					if (type != null)
					{
						// Program
						FieldInfo field = type.GetField("CONNECTION_STRING", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

						if (field != null)
						{
							// The static field is assigned before Main runs, so the script sees
							// the live connection string; the target is null because the field is
							// static.
							field.SetValue(null, Connection.ConnectionStringObject.ToString(true, false));


							// Main
							MethodInfo main = type.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

							if (main != null)
							{
								ConsoleWriteLine("executing...");

								// Main receives an empty argument array; any exception the script
								// throws comes back wrapped in a TargetInvocationException and is
								// not caught here, so the remaining scripts do not run.
								main.Invoke(null, new object[] { new string[] { } });
							}
							else
								ConsoleWriteLine("'static void Main' not found, script skipped");
						}
						else
							ConsoleWriteLine("'static string CONNECTION_STRING' not found, script skipped");
					}
					else
						ConsoleWriteLine("'class Program' not found, script skipped");
				}
			}
		}

		private void UpdatingSPs()
		{
			if (Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
			{
				ConsoleWriteLine("Updating SPs...");

				UpdateSPForHANA("TORDENIA_SP_TN_LuidUniqueLocationCheck");
				UpdateSPForHANA("TORDENIA_SP_TN_SalesCorrectionInvoiceReversal");
				UpdateSPForHANA("TORDENIA_SP_TN_PurchaseCorrectionInvoiceReversal");
				UpdateSPForHANA("TORDENIA_SP_TN_PurchaseCorrectionInvoice");
				UpdateSPForHANA("TORDENIA_SP_TN_SalesCorrectionInvoice");
                UpdateSPForHANA("TORDENIA_SP_TransactionNotificationChecks");
                UpdateSPForHANA("TORDENIA_SP_TransactionNotificationStock");
                UpdateSPForHANA("TORDENIA_SP_TransactionNotificationDetail");

				// TORDENIA_SP_RebuildSequences is created only on HANA and without the retry wrapper,
				// so a failure here propagates immediately.
				CreateUpdateStoredProc("TORDENIA_SP_RebuildSequences", LogexDataSboAssembly, Connection, false);
			}
			else
			{
				ConsoleWriteLine("Updating SPs...");

                // These calls have no retry, so the first procedure that fails aborts every
                // procedure after it.
                CreateUpdateStoredProc("TORDENIA_SP_TN_LuidUniqueLocationCheck", LogexDataSboAssembly, Connection, false);
				CreateUpdateStoredProc("TORDENIA_SP_TN_SalesCorrectionInvoiceReversal", LogexDataSboAssembly, Connection, false);
				CreateUpdateStoredProc("TORDENIA_SP_TN_PurchaseCorrectionInvoiceReversal", LogexDataSboAssembly, Connection, false);
				CreateUpdateStoredProc("TORDENIA_SP_TN_PurchaseCorrectionInvoice", LogexDataSboAssembly, Connection, false);

				CreateUpdateStoredProc("TORDENIA_SP_TN_SalesCorrectionInvoice", LogexDataSboAssembly, Connection, false);
				CreateUpdateStoredProc("TORDENIA_SP_TransactionNotificationStock", LogexDataSboAssembly, Connection, false);
                CreateUpdateStoredProc("TORDENIA_SP_TransactionNotificationChecks", LogexDataSboAssembly, Connection, false);
                CreateUpdateStoredProc("TORDENIA_SP_TransactionNotificationDetail", LogexDataSboAssembly, Connection, false);
            }
		}

		private void UpdateSPForHANA(string storedProcedureName)
		{
			// The counter starts at 1, so at most TORDENIA_SP_INSTALL_MAX_RETRIES_HANA attempts are
			// made in total; for example, a limit of 3 gives attempts 1, 2 and 3, and the third
			// failure is rethrown.
			int tccRetriesCounter = 1;
			while (true)
			{
				try
				{
					// SQLScript procedures go over the direct connection, as the transaction notification does.
					using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GetDirectConnection(Connection.ConnectionStringObject))
					{
						connection.Open();
						CreateUpdateStoredProc(storedProcedureName, LogexDataSboAssembly, connection, false);
					}
					// The loop is left only after CreateUpdateStoredProc returns without throwing;
					// the using block has already disposed the connection at this point.
					break;
				}
				catch (Exception ex)
				{
					// If the limit is 1 or less, the first failure is rethrown at once.
					if (tccRetriesCounter >= TORDENIA_SP_INSTALL_MAX_RETRIES_HANA)
					{
						s_log.Error(null, ex);

						throw;
					}

					// Failures below the limit are logged only at Info level, and the next attempt
					// opens a new connection.
					s_log.Info(null, ex);
					ConsoleWriteLine("HANA compiler failed on attempt {0}, retrying...", tccRetriesCounter);
				}

				tccRetriesCounter++;
			}
		}

		private void UpdatingForeignKeys()
		{
			ConsoleWriteLine("\tUpdating foreign keys...");
			using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GetDirectConnection(Connection.ConnectionStringObject))
			{
				connection.Open();
				var tool = connection.DbTool;
				for (int i = 0; i < TordeniaTables.Length; i++)
				{
					// The leading carriage return overwrites the same console line, and {0,3} pads
					// the index to three characters, for example "Table   7/120"; the
					// ConsoleWriteLine after the loop ends this progress line.
					ConsoleWrite("\r\tTable {0,3}/{1}", i + 1, TordeniaTables.Length);
					// Only the key parts of each table are applied, one table at a time; if one
					// table throws, the loop stops and the tables before it stay updated.
					tool.CreateUpdateTableNotInTransaction(TordeniaTables[i],
						Foundation.Data.DbClient.DbTool.TableParts.Keys);
				}
				ConsoleWriteLine();
			}
		}

		private void UpdatingIndices()
		{
			ConsoleWriteLine("\tUpdating indices...");
			using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GetDirectConnection(Connection.ConnectionStringObject))
			{
				connection.Open();
				var tool = connection.DbTool;
				for (int i = 0; i < TordeniaTables.Length; i++)
				{
					ConsoleWrite("\r\tTable {0,3}/{1}", i + 1, TordeniaTables.Length);
					// This is the same walk as for foreign keys, but it touches only index parts,
					// on a separate connection.
					tool.CreateUpdateTableNotInTransaction(TordeniaTables[i],
						Foundation.Data.DbClient.DbTool.TableParts.Indexes);
				}
				ConsoleWriteLine();
			}
		}
        #endregion
    }
}
