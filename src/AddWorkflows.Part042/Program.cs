/*
 * Adds or updates three workflow scripts in the database from C# source files, all inside one
 * transaction scope. Main opens a SQL connection, sets the helper's username from the connection
 * string, and then calls AddUpdateWorkflowScript once per script. That method looks the workflow
 * up by name and either adds a new script record or loads the existing one, then sets its
 * execution type and compiles it from the file. tScope.Complete is reached only after all three
 * calls return.
 */
using System;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo;
using System.Transactions;

namespace AddWorkflows {
	class Program {

		const string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US_38;ExtraDb=TORDENIA_SBODemo_US_38;UseTrusted=False;DbUserName=sa;DbPassword=<DB_PASSWORD>;UserName=manager;Password=<PASSWORD>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2005;DBCultureInfo=en-US;LicenseServer=localhost:30000";
		/// <summary>
		/// Each script path below is built from this relative root.
		/// </summary>
		const string SCRIPT_ROOT = @"..\WorkflowScripts";

		static void Main(string[] args) {

			using (var tScope = TordeniaDbConnection.GetNewTransactionScope()) {
				using (var sqlConn = new TordeniaDbConnectionSql(CONNECTION_STRING)) {
					sqlConn.Open();
					// the user its connection string names, which the direct connection looks up for its adds
					Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = sqlConn.ConnectionStringObject.UserName;
					Console.WriteLine("Connection is open to database");

                    AddUpdateWorkflowScript("MAIN_FLOW", "MainWarehouseFlowScriptMiviRex", $@"{SCRIPT_ROOT}\WorkflowScript_MainWarehouseFlowScript\WorkflowScript_MainWarehouseFlowScriptMiviRex.cs", sqlConn);
                    AddUpdateWorkflowScript("SUB_FLOW", "MovePartialSSCCScriptMiviRex", $@"{SCRIPT_ROOT}\WorkflowScript_MovePartialSSCCScript\WorkflowScript_MovePartialSSCCScriptMiviRex.cs", sqlConn);
                    AddUpdateWorkflowScript("SUB_FLOW", "ReceptionScriptMiviRex", $@"{SCRIPT_ROOT}\WorkflowScript_ReceptionScript\WorkflowScript_ReceptionScriptMiviRex.cs", sqlConn);
                }
				// This runs after the connection block has closed, so it is skipped if any of the
				// three script calls throws.
				tScope.Complete();
				Console.WriteLine("Done ...");
			}
		}

		static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn) {
			
			TordeniaWorkflowProvider wProvider = new TordeniaWorkflowProvider(sqlConn);
			TordeniaWorkflow wf = wProvider.GetWorkflowByName(name);

			TordeniaWorkflowScriptProvider wsProvider = new TordeniaWorkflowScriptProvider(sqlConn);
			TordeniaWorkflowScript wfs = null;
			// If a workflow with this name exists but is not a TORDENIA_WFSC script, wfs stays null and
			// nothing is changed or reported.
			if (wf == null) {
				// add workflow script
				wfs = wsProvider.GetNewBO();
				wfs.Name = name;
				// The new record is added with only its name; the execution type and source are
				// applied to the same object further down.
				wsProvider.AddBO(wfs);
			} else if (wf.ObjType == "TORDENIA_WFSC") {
				// update existing workflow script
				wfs = wsProvider.GetBO(wf.InternalKey);
			}

			if (wfs != null) {
				wfs.ExecutionType = executionType;
				// This runs for both new and existing scripts.
				wsProvider.UpdateSourceFromFileAndCompile(wfs, sourceFilePath, sqlConn);
			}
		}
	}
}
