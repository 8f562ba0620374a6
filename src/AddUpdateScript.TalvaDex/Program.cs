/*
 * Registers three extension entries and two custom user fields in one transaction, then runs two
 * view SQL scripts in a second transaction. Main turns on console logging, calls Execute, logs any
 * exception and pauses when a debugger is attached. The private helpers read script text from
 * embedded resources of the assembly that holds SboCommandsVH and hand it to SboRecordsetHelper,
 * or add or update extension and workflow records through their providers. Both connections use
 * CONNECTION_STRING. The second scope begins only after the first has been completed and disposed.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.TalvaDex.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.TalvaDex.Extensions.Interfacing;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Transactions;

namespace AddUpdateScript
{
	class Program
	{
		#region Private Fields
        /// <summary>
        /// Semicolon-separated key=value settings, passed unchanged to both SboConnection and
        /// TordeniaDbConnectionSql in Execute.
        /// </summary>
        private static String CONNECTION_STRING = "Server=localhost;" +
                                                  "CompanyDB=SBODemo_US_50;" +
                                                  "ExtraDb=TORDENIA_SBODemo_US_50;" +
                                                  "UseTrusted=False;" +
                                                  "DbUserName=sa;" +
                                                  "DbPassword=<db-password>;" +
                                                  "UserName=manager;" +
                                                  "Password=<password>;" +
                                                  "Pooling=True;" +
                                                  "MinPoolSize=2;" +
                                                  "MaxPoolSize=10;" +
                                                  "ServerType=MSSQL2008;" +
                                                  "DBCultureInfo=en-US;" +
                                                  "LicenseServer=localhost:30000";
		/// <summary>
		/// Logger named after Program. It is handed to every RunSqlScript call and used by Main for
		/// any exception that reaches it.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Private Methods

		/// <summary>
		/// Runs the SQL scripts stored in the extension assembly resource file
		/// </summary>		
		private static void RunViewSqlScript(String viewScript, TordeniaDbConnection conn)
		{
			// The resource name is a fixed namespace prefix plus the file name, e.g.
			// "Fensanix.Sbo.Logex.TalvaDex.Scripts.Views." +
			// "TORDENIA_VH_ROUTE_PLANNING_DETAILS.sql".
			String sqlScript = ResourceHelper.ReadResourceContentAsString(
					Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.TalvaDex.SboCommandsVH)),
					"Fensanix.Sbo.Logex.TalvaDex.Scripts.Views." + viewScript);
			SboRecordsetHelper.RunSqlScript(s_log, sqlScript, conn);
		}

		/// <summary>
		/// Looks the extension up by code, creates it when absent, then overwrites name, type code
		/// and type in both cases before saving.
		/// </summary>
		private static void AddUpdateExtension(String code, String name, Type type, String extensionTypeCode, TordeniaDbConnectionSql conn)
		{
			TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(conn);
			TordeniaExtension extension = null;
			try
			{
                // A null result means no record with this code yet, so a new business object is
                // created and flagged for AddBO.
                extension = extProvider.GetBO(code);
				Boolean add = false;
				if(extension == null)
				{
				    extension = extProvider.GetNewBO();
					extension.Code = code;
					add = true;
                }
                extension.Name = name;
				extension.ExtensionTypeCode = extensionTypeCode;
				// The type is stored as the string built by ReflectionHelper from the type and its
				// assembly, not as the Type object.
				extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

				if (add)
				{
					extProvider.AddBO(extension);
					// Returning here keeps a new record from also going through UpdateBO. The
					// finally block still disposes it.
					return;
				}
				extProvider.UpdateBO(extension);
			}
			finally
			{
				// Stays null when GetBO or GetNewBO throws, so nothing is disposed in that case.
				if (extension != null)
				{
					extension.Dispose();
				}
			}			
		}

        /// <summary>
        /// Only script-type workflows (TORDENIA_WFSC) are updated; a workflow of another type under the
        /// same name is left unchanged.
        /// </summary>
        private static void AddUpdateWorkflowScript(String executionType, String name, String sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            TordeniaWorkflowProvider wfProvider = new TordeniaWorkflowProvider(sqlConn);
            TordeniaWorkflowScriptProvider discProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            // Lookup is by name. A null result means no workflow of any type has that name.
            TordeniaWorkflow wf = wfProvider.GetWorkflowByName(name);
            TordeniaWorkflowScript wfs = null;
            if (wf == null)
            {
                wfs = discProvider.GetNewBO();
                wfs.Name = name;
                // The new script is added before ExecutionType and source are set, so the compile
                // step below works on an existing record.
                discProvider.AddBO(wfs);
            }
            else if (wf.ObjType == "TORDENIA_WFSC")
            {
                wfs = discProvider.GetBO(wf.InternalKey);
            }
            if (wfs != null)
            {
                wfs.ExecutionType = executionType;
                discProvider.UpdateSourceFromFileAndCompile(wfs, sourceFilePath, sqlConn);
            }
        }
		/// <summary>
		/// Runs the SQL scripts stored in the extension assembly resource file -- TABLES
		/// </summary>
		private static void RunTableSqlScript(String tableScript, TordeniaDbConnection conn)
		{
			// Same resource lookup as the view helper, with the Tables namespace prefix.
			String sqlScript = ResourceHelper.ReadResourceContentAsString(
					Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.TalvaDex.SboCommandsVH)),
					"Fensanix.Sbo.Logex.TalvaDex.Scripts.Tables." + tableScript);
			SboRecordsetHelper.RunSqlScript(s_log, sqlScript, conn);
		}

		private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
		{
			var provider = new SboUserFieldMDProvider(conn);
			try
			{
				// All given types are passed to the provider in one call. The params array may be
				// empty.
				provider.AddUpdateUserFields(types);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Runs the SQL scripts stored in the extension assembly resource file -- STORED PROCEDURES
		/// </summary>
		private static void RunStoredProcedureSqlScript(String spScript, TordeniaDbConnection conn)
		{
			// Same resource lookup, with the StoredProcedures namespace prefix.
			String sqlScript = ResourceHelper.ReadResourceContentAsString(
					Assembly.GetAssembly(typeof(Fensanix.Sbo.Logex.TalvaDex.SboCommandsVH)),
					"Fensanix.Sbo.Logex.TalvaDex.Scripts.StoredProcedures." + spScript);
			SboRecordsetHelper.RunSqlScript(s_log, sqlScript, conn);
		}
		#endregion

		#region Application Main

		static void Main(string[] args)
		{
			try
			{
				// Only messages at WARN level or above reach the console.
				LogProvider.SetConsoleAppender("WARN");

				Execute();
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so the process ends through the normal
				// path.
				s_log.Error("", ex);
			}
			// Keeps the console window open for reading output only during a debugging session.
			if (Debugger.IsAttached)
			{
				Console.WriteLine("Press <Enter>");
				Console.ReadLine();
			}
		}

		static void Execute()
		{
			// Extensions and user fields share this scope. Disposing it without reaching Complete
			// does not commit it.
			using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (SboConnection conn = new SboConnection(CONNECTION_STRING))
				{
					conn.Open();
					Console.WriteLine("Connection is open to database");

					TordeniaDbVersionUpdaterProvider versionProvider = new TordeniaDbVersionUpdaterProvider(conn);

					// Each call pairs a code with an interface type and an extension type code,
					// handled by the version provider's own add-or-update.
					versionProvider.AddUpdateExtension(code: "VH_SOI",
															 name: "SBO sales order im-/exporter for Fabrikam",
															 type: typeof(SboSalesOrderInterface),
															 extensionTypeCode: "ISBOSRDR");

					versionProvider.AddUpdateExtension(code: "VH_SDI",
															 name: "SBO sales delivery im-/exporter for Fabrikam",
															 type: typeof(SboSalesDeliveryInterface),
															 extensionTypeCode: "ISBOSDLN");

					versionProvider.AddUpdateExtension(code: "VH_SII",
															 name: "SBO sales invoice im-/exporter for Fabrikam",
															 type: typeof(SboSalesInvoiceInterface),
															 extensionTypeCode: "ISBOSINV");

					//Custom Userfields
					var sboUfdProvider = new SboUserFieldMDProvider(conn);
					// Built from the VH table constants: the name without the "U_" prefix, Alpha,
					// size 1, no subtype.
					var EDICustomerUserField = new SboColumnDefinitionAttribute(TordeniaBusinessPartnerVHTable.Columns.EDICustomer.NAME_WITHOUT_U_, //TORDENIA_VH_EDI 
																				TordeniaBusinessPartnerVHTable.Columns.EDICustomer.DESCR, //EDI klant?
																				SboFieldType.Alpha,
																				1,
																				SboFieldSubType.None);
					// The boolean convertor, default "N" and mandatory flag make this
					// single-character field hold a yes/no value.
					EDICustomerUserField.SboBOColumnConverterType = typeof(SboBooleanConvertor);
					EDICustomerUserField.DefaultValue = "N";
					EDICustomerUserField.IsMandatory = true;
					// "OCRD" is the table that receives the EDI field.
					sboUfdProvider.AddUpdateUserfield("OCRD", EDICustomerUserField);

					// A Memo field of size 254 with a literal name, not taken from a table
					// constant.
					var InactiveItemsUserField = new SboColumnDefinitionAttribute("TORDENIA_VH_INIT",
																				  "Inactive or non-existent items",
																				  SboFieldType.Memo,
																				  254,
																				  SboFieldSubType.None);
					sboUfdProvider.AddUpdateUserfield("ORDR", InactiveItemsUserField);
				}
				// Complete runs after the inner using has closed the SboConnection but while the
				// scope is still open.
				transaction.Complete();
			}

			#region Views / SQL definitions

			// A second, separate scope. Its work does not depend on the first scope's outcome once
			// that scope has committed.
			using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(CONNECTION_STRING))
				{
					conn.Open();
					Console.WriteLine("Tables/Views");

					// The two view scripts run in this order on the same connection.
					RunViewSqlScript("TORDENIA_VH_ROUTE_PLANNING_DETAILS.sql", conn);
					RunViewSqlScript("TORDENIA_VH_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS.sql", conn);					

					// Here Complete is called while the connection is still open, unlike the first
					// block.
					transaction.Complete();
				}
			}
			#endregion // Views

			Console.WriteLine("Done ...");
		}
		#endregion
        
	}
}
