/*
 * A console tool that registers the pick list robot's extension record in the database. It opens
 * one transaction scope and, inside it, one SboConnection built from CONNECTION_STRING. On that
 * connection it adds or updates the extension under PickListRobot.IDs.ExtCode and then creates a
 * user field metadata provider. The scope is completed only when both steps succeed. The private
 * helpers take an already open connection and upsert extension and workflow script records, run
 * embedded SQL scripts or add user fields.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.EvbeTec.Generators.PickListRobot;
using Fensanix.Sbo.Logex.EvbeTec.ViewObjects.Definitions.Views;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Reflection;
using System.Transactions;

namespace AddUpdateScript {
	class Program {

		private static string CONNECTION_STRING = "Server=sboserver.example;CompanyDB=SBODemo_US_320;ExtraDb=TORDENIA_SBODemo_US_320;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";
		/// <summary>
		/// Logger named after Program, resolved once from the declaring type of the static
		/// initializer.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Any exception from Execute is logged at Error level and not rethrown, so Main still
		/// returns normally when the update fails.
		/// </summary>
		static void Main(string[] args) {
			try {
				// Set the log level
				LogProvider.SetConsoleAppender("WARN");

				Execute();
			} catch (Exception e) {
				s_log.Error("", e);
			}

			// Pause in debug mode
			if (System.Diagnostics.Debugger.IsAttached) {
				Console.WriteLine("Press <Enter>");
				Console.ReadLine();
			}
		}

		private static void Execute() {
			// If an exception leaves this block before Complete, disposing the scope does not
			// commit the work done on the connection.
			using (var ts = TordeniaDbConnection.GetNewTransactionScope()) {
				using (var conn = new SboConnection(CONNECTION_STRING)) {
					conn.Open();
					Console.WriteLine("Connection is open to database");

					// The code must match TordeniaExtensionCodesCFL.PICKLIST_ROBOT, which carries the
					// same value.
					new TordeniaDbVersionUpdaterProvider(conn).AddUpdateExtension(
						Fensanix.Sbo.Logex.EvbeTec.Generators.PickListRobot.PickListRobot.IDs.ExtCode,
						"EvbeTec - Pick list robot",
						typeof(Fensanix.Sbo.Logex.EvbeTec.Generators.PickListRobot.PickListRobot),
						"PLRBT"
					);

					new SboUserFieldMDProvider(conn);
				}
				// Only reached after both provider calls succeeded, so a failure in either leaves
				// nothing committed.
				ts.Complete();
			}
			Console.WriteLine("Done ...");
		}




		/// <summary>
		/// Upserts an extension row keyed by code: GetBO returning null means none exists, so a new
		/// business object gets the code. Name, extension type code and the type's
		/// type-and-assembly name are overwritten in both cases. AddBO or UpdateBO is chosen from
		/// that null check. The finally block disposes the business object even when loading or
		/// saving throws.
		/// </summary>
		private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn) {
			TordeniaExtensionProvider tordeniaExtProvider = new TordeniaExtensionProvider(conn);
			TordeniaExtension tordeniaExt = null;
			try {
				bool bNew = false;
				tordeniaExt = tordeniaExtProvider.GetBO(code);
				if (tordeniaExt == null) {
					bNew = true;
					tordeniaExt = tordeniaExtProvider.GetNewBO();
					tordeniaExt.Code = code;
				}
				tordeniaExt.Name = name;
				tordeniaExt.ExtensionTypeCode = extensionTypeCode;
				tordeniaExt.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
				if (bNew) {
					tordeniaExtProvider.AddBO(tordeniaExt);
				} else {
					tordeniaExtProvider.UpdateBO(tordeniaExt);
				}
			} finally {
				if (tordeniaExt != null) {
					tordeniaExt.Dispose();
				}

			}
		}

		/// <summary>
		/// With no workflow of this name a new script is created. An existing workflow of another
		/// object type than TORDENIA_WFSC is left untouched.
		/// </summary>
		private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn) {
			var lib = new TordeniaWorkflowProvider(sqlConn);
			var tordeniaWorkflow = lib.GetWorkflowByName(name);

			var wfScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);

			Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaWorkflowScript wfScript = null;
			if (tordeniaWorkflow == null) {
				// A new script is added with only its name set; ExecutionType and source are then
				// applied by the same path used for an existing script below.
				wfScript = wfScriptProvider.GetNewBO();
				wfScript.Name = name;

				wfScriptProvider.AddBO(wfScript);
			} else if (tordeniaWorkflow.ObjType == "TORDENIA_WFSC") {
				wfScript = wfScriptProvider.GetBO(tordeniaWorkflow.InternalKey);
			}

			// wfScript is still null only when a workflow of this name exists with another object
			// type, so nothing is compiled for it.
			if (wfScript != null) {
				wfScript.ExecutionType = executionType;
				wfScriptProvider.UpdateSourceFromFileAndCompile(wfScript, sourceFilePath, sqlConn);
			}
		}

		/// <summary>
		/// Reads an embedded resource from the assembly that holds SboCommands, named by the
		/// Scripts.Tables namespace prefix plus tableScript, and runs its SQL on conn, logging
		/// through s_log.
		/// </summary>
		private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn) {
			var mesScript = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.EvbeTec.SboCommands)), "Fensanix.Sbo.Logex.EvbeTec.Scripts.Tables." + tableScript);
			Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(s_log, mesScript, conn);
		}

		/// <summary>
		/// Creates its own user field provider on the given connection and opens no transaction
		/// scope; the catch rethrows unchanged, so exceptions reach the caller as if there were no
		/// try.
		/// </summary>
		private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types) {

			var userFieldProvider = new SboUserFieldMDProvider(conn);
			try {
				userFieldProvider.AddUpdateUserFields(types);
			} catch (Exception) {
				throw;
			}
		}

		/// <summary>
		/// Same as RunTableSqlScript, but the resource name is taken from the
		/// Scripts.StoredProcedures namespace.
		/// </summary>
		private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn) {
			var mesScript = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.EvbeTec.SboCommands)), "Fensanix.Sbo.Logex.EvbeTec.Scripts.StoredProcedures." + spScript);
			Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(s_log, mesScript, conn);
		}
	}
}
