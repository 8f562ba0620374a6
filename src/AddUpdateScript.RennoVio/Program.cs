/*
 * Console tool that creates or updates this customer's database objects in three transaction
 * scopes run one after another. The first opens a SQL connection. The second adds user-defined
 * tables, objects and fields through an SBO connection. The third runs a stored procedure script
 * read from an embedded resource. Each scope is completed only after its work returns. Execute has
 * no catch of its own, so an exception leaves the current scope uncompleted and skips every later
 * one.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Transactions;

using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.RennoVio.BusinessObjects;
using Fensanix.Sbo.Logex.RennoVio;
using Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables;
using Assembly = System.Reflection.Assembly;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Logger named after the declaring type; Main logs escaped exceptions to it and the script
        /// helpers pass it to SboRecordsetHelper.RunSqlScript.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Passed unchanged to every connection Execute opens, both the SQL kind and the SBO kind.
        /// </summary>
        private static string CONNECTION_STRING = "Server=dbserver.example;CompanyDB=Test;ExtraDb=TORDENIA_Test;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2012;DBCultureInfo=en-US;LicenseServer=dbserver.example:30000";
        static void Main(string[] args)
        {
            try
			{
				// Only messages at WARN level and above reach the console; the Console.WriteLine
				// progress lines are not affected by this setting.
				LogProvider.SetConsoleAppender("WARN");
				Execute();
			}
			catch (Exception ex)
			{
				// Any exception from Execute is logged here instead of ending the process
				// unhandled.
				s_log.Error("", ex);
			}
            
            // Pauses only under a debugger so the console output stays visible; a normal run exits
            // at once.
            if (Debugger.IsAttached)
			{
				Console.WriteLine("Press <Enter>");
				Console.ReadLine();
			}
        }
        
        static void Execute()
		{
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(CONNECTION_STRING))
			{
				conn.Open();
                Console.WriteLine("Tables");
				Console.WriteLine("Views");
				ts.Complete();
			}

			using (var ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (var conn = new SboConnection(CONNECTION_STRING))
				{
					conn.Open();
					Console.WriteLine("Connection is open to database");
					TordeniaDbVersionUpdaterProvider updaterProvider = new TordeniaDbVersionUpdaterProvider(conn);
					// The live loading table and its object are added before the item fields,
					// because the field declared on TordeniaItemMilarex names @TORDENIA_KF_LLTY as
					// its linked table.
					updaterProvider.AddUpdateUserDefinedTable(typeof(TordeniaLiveLoadingMilarex));
					updaterProvider.AddUpdateUserDefinedObject(typeof(TordeniaLiveLoadingMilarex));

					// The helper only rethrows, so a failure here leaves the scope without
					// ts.Complete.
					AddUpdateUserFieldsNotInTransaction(conn, typeof(TordeniaItemMilarex));

					updaterProvider.AddUpdateUserDefinedTable(typeof(TordeniaLinkLogisticCarrierProductionLineMilarex));
					updaterProvider.AddUpdateUserDefinedObject(typeof(TordeniaLinkLogisticCarrierProductionLineMilarex));

					Console.WriteLine("UDFs");
					SboUserFieldMDProvider tordeniaUDFMDProvider = new SboUserFieldMDProvider(conn);

					// Line-level fields are built by hand from the constants classes rather than
					// from a type, once for WOR1 and once for ITT1.
					SboColumnDefinitionAttribute productionOrderLineItemMustBeOnLogisticCarrier = new SboColumnDefinitionAttribute(TordeniaProductionOrderLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.NAME,
					                                                                                             TordeniaProductionOrderLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.DESCR,
					                                                                                             TordeniaProductionOrderLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.TYPE,
					                                                                                             TordeniaProductionOrderLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.SIZE,
					                                                                                             TordeniaProductionOrderLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.SUB_TYPE);
					// The convertor and the N default are set after construction because the
					// constructor takes only name, description, type, size and subtype.
					productionOrderLineItemMustBeOnLogisticCarrier.SboBOColumnConverterType = typeof(SboBooleanConvertor);
					productionOrderLineItemMustBeOnLogisticCarrier.DefaultValue = TordeniaProductionOrderLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.DEFAULT_VALUE;

					// WOR1 gets the field from TordeniaProductionOrderLineTableMilarex and ITT1
					// below gets the one from TordeniaProductTreeLineTableMilarex; both use the
					// same field name.
					tordeniaUDFMDProvider.AddUpdateUserfield("WOR1", productionOrderLineItemMustBeOnLogisticCarrier);

					SboColumnDefinitionAttribute productTreeLineItemMustBeOnLogisticCarrier = new SboColumnDefinitionAttribute(TordeniaProductTreeLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.NAME,
					                                                                                             TordeniaProductTreeLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.DESCR,
					                                                                                             TordeniaProductTreeLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.TYPE,
					                                                                                             TordeniaProductTreeLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.SIZE,
					                                                                                             TordeniaProductTreeLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.SUB_TYPE);
					productTreeLineItemMustBeOnLogisticCarrier.SboBOColumnConverterType = typeof(SboBooleanConvertor);
					productTreeLineItemMustBeOnLogisticCarrier.DefaultValue = TordeniaProductTreeLineTableMilarex.Columns.ItemMustBeOnLogisticCarrier.DEFAULT_VALUE;

					tordeniaUDFMDProvider.AddUpdateUserfield("ITT1", productTreeLineItemMustBeOnLogisticCarrier);
				}
				// Completing the scope lets it commit on dispose; without it, work enlisted in the
				// ambient transaction is rolled back when the using block ends.
				ts.Complete();
			}

			using (var ts = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (var conn = new SboConnection(CONNECTION_STRING))
				{
					conn.Open();
					Console.WriteLine("Connection is open to database");

					Console.WriteLine("Add SP ");
					// The resulting resource name is
					// Fensanix.Sbo.Logex.RennoVio.Scripts.StoredProcedures.TORDENIA_SP_Milarex_TransactionNotification.sql.
					RunStoredProcedureSqlScript("TORDENIA_SP_Milarex_TransactionNotification.sql", conn);
				}
				ts.Complete();
			}
            Console.WriteLine("Done ...");
		}

		/// <summary>
		/// Upserts an extension record keyed by code. An existing record is loaded and updated, and
		/// a missing one is created with that code and added. In both cases the name, the type code
		/// and the type and assembly name from ReflectionHelper are overwritten.
		/// </summary>
		private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
		{
			TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
			TordeniaExtension tordeniaExtension = null;
			try
			{
				bool isNewExtension = false;
				tordeniaExtension = extensionProvider.GetBO(code);
				if (tordeniaExtension == null)
				{
					isNewExtension = true;
					tordeniaExtension = extensionProvider.GetNewBO();
					tordeniaExtension.Code = code;
				}
				tordeniaExtension.Name = name;
				tordeniaExtension.ExtensionTypeCode = extensionTypeCode;
				tordeniaExtension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
				if (isNewExtension)
				{
					extensionProvider.AddBO(tordeniaExtension);
				}
				else
				{
					extensionProvider.UpdateBO(tordeniaExtension, false, false);
				}
			}
			finally
			{
				// Disposal runs whether AddBO or UpdateBO succeeded or threw; the null check
				// covers a lookup that threw before any object existed.
				if (tordeniaExtension != null)
				{
					tordeniaExtension.Dispose();
				}
			}
		}

		/// <summary>
		/// Looks up a workflow by name. If none is found, a new script with that name is created
		/// and added. If the workflow's object type is TORDENIA_WFSC, its script is loaded by
		/// internal key. A workflow of any other type is left alone, because wfScript stays null.
		/// </summary>
		private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
		{
			TordeniaWorkflow workflowData = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);

			TordeniaWorkflowScriptProvider workflowScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);
			TordeniaWorkflowScript wfScript = null;

			if (workflowData == null)
			{
				wfScript = workflowScriptProvider.GetNewBO();
				wfScript.Name = name;
				workflowScriptProvider.AddBO(wfScript);
			}
			else if (workflowData.ObjType == "TORDENIA_WFSC")
			{
				wfScript = workflowScriptProvider.GetBO(workflowData.InternalKey);
			}

			if (wfScript != null)
			{
				wfScript.ExecutionType = executionType;
				// A new or a loaded script gets the execution type before its source is read from
				// sourceFilePath and compiled.
				workflowScriptProvider.UpdateSourceFromFileAndCompile(wfScript, sourceFilePath, sqlConn);
			}
		}

		private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
		{
			// Script is read from an embedded resource of this customer's assembly,
			// under the Scripts.Tables namespace.
			string resource = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(TordeniaItemMilarex)), "Fensanix.Sbo.Logex.RennoVio.Scripts.Tables." + tableScript);
			SboRecordsetHelper.RunSqlScript(s_log, resource, conn);
		}

		/// <summary>
		/// Passes all given types to the user field provider in one call; the bare throw rethrows
		/// with the original stack trace kept.
		/// </summary>
		private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
		{
			SboUserFieldMDProvider userTableFiledProvider = new SboUserFieldMDProvider(conn);
			try
			{
				userTableFiledProvider.AddUpdateUserFields(types);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Works like RunTableSqlScript, but reads from the Scripts.StoredProcedures resource
		/// namespace of the assembly that contains TordeniaItemMilarex.
		/// </summary>
		private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
		{
			string resource = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(TordeniaItemMilarex)), "Fensanix.Sbo.Logex.RennoVio.Scripts.StoredProcedures." + spScript);
			SboRecordsetHelper.RunSqlScript(s_log, resource, conn);
		}
    }
}
