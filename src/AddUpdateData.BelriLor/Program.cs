/*
 * Sets up the database for the add-on in one console run. It registers user-defined tables and
 * objects, extension records and their parameters, one seed pick list type, and user fields on
 * ORDR, OCRY, OCRD and OWHS. It then adds a formatted search, views built from embedded SQL
 * resources, and stored procedures. Execute runs each step with its own transaction scope and
 * connection, and calls Complete only at the end of the step. An exception stops the remaining
 * steps and reaches Main, which logs it. Embedded scripts go through PreprocessSqlScript, which
 * adjusts them to the target server's schema and dialect.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.BelriLor;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using SboCommands = Fensanix.Sbo.Logex.BelriLor.SboCommands;

namespace AddUpdateData
{
    /// <summary>
    /// Static entry point plus helpers. The helpers read embedded SQL resources from the assembly
    /// that contains SboCommands and add or update metadata records by code, so the whole run can
    /// be repeated against the same database.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Every step in Execute builds its connection from this one string. Its ServerType setting
        /// decides which branch PreprocessSqlScript takes, and its company schema name replaces the
        /// {DB-SCHEMA} placeholder. Because the field is public, static and mutable, changing it
        /// before Execute points every step at a different database.
        /// </summary>
        public static string CONNECTION_STRING = "Server=db.example:30015;ServerType=HANA;CompanyDB=TEST_20170215;ExtraDB=TORDENIA_TEST_20170215;UseTrusted=False;DbUserName=<db-user>;DbPassword=<db-password>;UserName=<user>;Password=<password>;LicenseServer=db.example:40000;DBCultureInfo=en-US;Pooling=True;MinPoolSize=2;MaxPoolSize=10";
        /// <summary>
        /// Used by Main for the final error log and passed to RunSqlScript by the script-running
        /// helpers.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Any exception from the test generation or from Execute is logged here and not rethrown,
        /// so the process still returns normally after a failed run.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // Runs before Execute. If it throws, the catch below logs the exception and
                // Execute is never called.
                QueryTester.GenerateTests();
                // Sets up console logging at the "WARN" level before any database work starts.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception ex)
            {
                // The exception is logged with an empty message, so everything useful in the log
                // comes from the exception itself.
                s_log.Error("", ex);
            }
            // Only when a debugger is attached does the program wait for Enter, which keeps the
            // console window open to read the output.
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Runs the setup steps one after another. Each using block opens a new scope and a new
        /// connection, does its work, and calls Complete as its last statement. A failure therefore
        /// leaves that step's scope uncompleted and skips every step after it.
        /// </summary>
        private static void Execute()
        {
            // db upgrade
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                // The connection has to be open before the updater provider is created on it.
                conn.Open();
                Console.WriteLine("Connection is open to database");

                TordeniaDbVersionUpdaterProvider upd = new TordeniaDbVersionUpdaterProvider(conn);

                //create master data

                upd.AddUpdateUserDefinedTable(typeof(TordeniaPickListTypeSOLMEREX));
                // Each type gets its table call first and its object call second. The same pair is
                // repeated for the next three types.
                upd.AddUpdateUserDefinedObject(typeof(TordeniaPickListTypeSOLMEREX));

                upd.AddUpdateUserDefinedTable(typeof(TordeniaPrioritySOLMEREX));
                upd.AddUpdateUserDefinedObject(typeof(TordeniaPrioritySOLMEREX));

                upd.AddUpdateUserDefinedTable(typeof(TordeniaTransporter));
                upd.AddUpdateUserDefinedObject(typeof(TordeniaTransporter));
                upd.AddUpdateUserDefinedTable(typeof(TordeniaBoxTypeByItem));
                upd.AddUpdateUserDefinedObject(typeof(TordeniaBoxTypeByItem));
                // This is reached only if all eight table and object calls above returned without
                // an exception.
                ts.Complete();
            }
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(CONNECTION_STRING, true)))
            {
                conn.Open();
                // SOLMEREX_OITM
                AddUpdateExtension("SOLMEREX_OITM", "KS Tools item master data interface", typeof(Fensanix.Sbo.Logex.BelriLor.Extensions.Interfacing.TordeniaItemMasterDataInterfaceBelriLor), "ISBOIMD", conn);
                AddUpdateExtension("SOLMEREX_PLRB", "KS Tools Pick List robot", typeof(Fensanix.Sbo.Logex.BelriLor.Generators.PickListRobot.PickListRobot), "PLRBT", conn);
                // The parameter code is the extension code and the general parameter code joined
                // by a dot, for example "SOLMEREX_PLRB" + "SOLMEREX_OPPO". The default value is a
                // view name that a later step of Execute creates. With seven positional arguments
                // plus grouping, this call goes to the overload that takes generalParameterCode.
                AddUpdateExtensionParameter("SOLMEREX_PLRB.SOLMEREX_OPPO", "Open production orders view", "SOLMEREX_PLRB", "CONVSTR", "TORDENIA_OPEN_PRODUCTION_ORDERS_SOLMEREX", "SOLMEREX_OPPO", conn, grouping: "Views");
                AddUpdateExtensionParameter("SOLMEREX_PLRB.SOLMEREX_OPTG", "Open picklists to group view", "SOLMEREX_PLRB", "CONVSTR", "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX", "SOLMEREX_OPTG", conn, grouping: "Views");
                AddUpdateExtension("SOLMEREX_WAC", "KS Tools WAC (Warehouse Automation Controller", typeof(Fensanix.Sbo.Logex.BelriLor.Generators.WarehouseAutomationController.WarehouseAutomationController), "WACONTR", conn);
                // Attaches to extension code "DEPIPRDC" with the CONVBOOL convertor. The default
                // is stored as the text "false".
                AddUpdateExtensionParameter("DEPIPRDC.PPC_CPFP", "Create proposal for picking?", "DEPIPRDC", "CONVBOOL", "false", "PPC_CPFP", conn);
                ts.Complete();
            }
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();
                TordeniaDbVersionUpdaterProvider upd = new TordeniaDbVersionUpdaterProvider(conn);
                // Seeds a single pick list type with code "PRD" that is flagged for production
                // use. It goes through the updater's add-or-update call, so a rerun does not need
                // the row to be absent.
                TordeniaPickListType obj = new TordeniaPickListType();
                obj.Code = "PRD";
                obj.Name = "Standard production";
                obj.UseForProduction = true;
                upd.AddUpdateUserDefinedObjectData(obj, null, null);

                var vDataProvider = new SboUserFieldMDProvider(conn);
                ts.Complete();
            }
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();
                // Passes a single type into the params array. The user fields declared on that
                // type are added or updated together.
                AddUpdateUserFieldsNotInTransaction(conn, typeof(TordeniaItemSOLMEREX));
                ts.Complete();
            }
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();

                // A one-character Alpha field on ORDR with a boolean convertor and the default
                // "Y". The formatted search added later fills this field from the field of the
                // same name in the pick list type table.
                var vNewUserField = new SboColumnDefinitionAttribute("U_TORDENIA_SOLMEREX_APLC", "Auto create pick list?", SboFieldType.Alpha, 1, SboFieldSubType.None);
                vNewUserField.SboBOColumnConverterType = typeof(SboBooleanConvertor);
                vNewUserField.DefaultValue = "Y";

                var vDataProvider = new SboUserFieldMDProvider(conn);
                vDataProvider.AddUpdateUserfield("ORDR", vNewUserField);

                ts.Complete();
            }
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();

                // A three-character Alpha field on OCRY, with no convertor and no default value.
                var vNewUserField = new SboColumnDefinitionAttribute("U_TORDENIA_EXAPAQ_CODE", "Exapaq Code Pays", SboFieldType.Alpha, 3, SboFieldSubType.None);


                var vDataProvider = new SboUserFieldMDProvider(conn);
                vDataProvider.AddUpdateUserfield("OCRY", vNewUserField);

                ts.Complete();
            }

            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();

                // A 70-character Alpha field on OCRD, with no convertor and no default value.
                var vNewUserField = new SboColumnDefinitionAttribute("U_TORDENIA_SOLMEREX_TRNSP_INFO", "Informations Transporteurs", SboFieldType.Alpha, 70, SboFieldSubType.None);


                var vDataProvider = new SboUserFieldMDProvider(conn);
                vDataProvider.AddUpdateUserfield("OCRD", vNewUserField);

                ts.Complete();
            }
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();

                // A one-character Alpha flag on OWHS with a boolean convertor. Its default is "N",
                // unlike the ORDR flag, which defaults to "Y".
                var vNewUserField = new SboColumnDefinitionAttribute("U_TORDENIA_SOLMEREX_IIWH", "Internal warehouse", SboFieldType.Alpha, 1, SboFieldSubType.None);
                vNewUserField.SboBOColumnConverterType = typeof(SboBooleanConvertor);
                vNewUserField.DefaultValue = "N";

                var vDataProvider = new SboUserFieldMDProvider(conn);
                vDataProvider.AddUpdateUserfield("OWHS", vNewUserField);

                ts.Complete();
            }

            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new SboConnection(CONNECTION_STRING))
            {
                conn.Open();
                // This step has to run after the ORDR field U_TORDENIA_SOLMEREX_APLC exists, because the
                // formatted search is attached to that field.
                AddUpdateFormattedSearches(conn);
                ts.Complete();
            }

            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new TordeniaDbConnectionHana(CONNECTION_STRING))
            {
                conn.Open();
                // The views are stored as embedded resources in the assembly that contains
                // SboCommands. Each resource name is the Scripts.Views namespace prefix, then the
                // view name, then ".sql", so the view name and the resource name must match.
                var vAssembly = Assembly.GetAssembly(typeof(SboCommands));

                var vCurrentViewName = "TORDENIA_PICKLIST_FOR_PRODUCTION_SOLMEREX";
                var vResourcesFileNameView = "Fensanix.Sbo.Logex.BelriLor.Scripts.Views." + vCurrentViewName + ".sql";
                // The query is the first argument here, so this call binds to the private overload
                // that handles dialect blocks, ISNULL and @ prefixes. It does not bind to the
                // public overload, which only substitutes the schema.
                conn.DbTool.CreateUpdateView(vCurrentViewName, PreprocessSqlScript(Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, vResourcesFileNameView), conn));

                vCurrentViewName = "TORDENIA_COMPONENT_SALES_ITEM_SOLMEREX";
                vResourcesFileNameView = "Fensanix.Sbo.Logex.BelriLor.Scripts.Views." + vCurrentViewName + ".sql";
                conn.DbTool.CreateUpdateView(vCurrentViewName, PreprocessSqlScript(Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, vResourcesFileNameView), conn));

                vCurrentViewName = "TORDENIA_OPEN_PRODUCTION_ORDERS_SOLMEREX";
                vResourcesFileNameView = "Fensanix.Sbo.Logex.BelriLor.Scripts.Views." + vCurrentViewName + ".sql";
                conn.DbTool.CreateUpdateView(vCurrentViewName, PreprocessSqlScript(Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, vResourcesFileNameView), conn));

                vCurrentViewName = "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX";
                vResourcesFileNameView = "Fensanix.Sbo.Logex.BelriLor.Scripts.Views." + vCurrentViewName + ".sql";
                conn.DbTool.CreateUpdateView(vCurrentViewName, PreprocessSqlScript(Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, vResourcesFileNameView), conn));

                // This stored procedure is executed between the view steps, so only the last view
                // below is created after it runs.
                conn.DbTool.ExecuteStoredProc(false, "TORDENIA_SP_Create_TMP_Tables");

                vCurrentViewName = "TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST_SOLMEREX";
                // Unlike the views above, this resource name is written out as a literal, so
                // renaming the view does not rename the resource.
                vResourcesFileNameView = "Fensanix.Sbo.Logex.BelriLor.Scripts.Views.TORDENIA_OPEN_DOCUMENT_REPORT_PICKLIST_SOLMEREX.sql";
                conn.DbTool.CreateUpdateView(vCurrentViewName, PreprocessSqlScript(Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, vResourcesFileNameView), conn));
                ts.Complete();
            }

            // sp add/update
            using (var ts = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = new TordeniaDbConnectionHana(CONNECTION_STRING))
            {
                conn.Open();

                Console.WriteLine("Connection is open to database");
                Console.WriteLine("Add Functions ");


                Console.WriteLine("Add SP TORDENIA_SP_BelriLorCreateTables");
                // Here the connection comes first, so this call binds to the public overload. That
                // overload only replaces {DB-SCHEMA} and applies no dialect conversion.
                conn.DbTool.CreateUpdateStoredProc("TORDENIA_SP_BelriLorCreateTables", PreprocessSqlScript(conn, GetStoredProcedureContent("TORDENIA_SP_BelriLorCreateTables.sql")), false);
                // The procedure is called right after it is created, inside the same scope, before
                // the next procedures are defined.
                conn.CreateCommand("CALL \"TORDENIA_SP_BelriLorCreateTables\"()").ExecuteNonQuery();

                // The script text is passed on exactly as read, with no placeholder substitution.
                conn.DbTool.CreateUpdateStoredProc("TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot", GetStoredProcedureContent("TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot.sql"), false);
                Console.WriteLine("Add SP TORDENIA_SP_BelriLorTransactionNotification");
                conn.DbTool.CreateUpdateStoredProc("TORDENIA_SP_BelriLorTransactionNotification", PreprocessSqlScript(conn, GetStoredProcedureContent("TORDENIA_SP_BelriLorTransactionNotification.sql")), false);
                ts.Complete();
            }
        }
        /// <summary>
        /// Uses the parameter code as the general parameter code as well. For example, code "X.Y"
        /// gets general parameter code "X.Y".
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode,
  string convertorCode, string defaultValue, TordeniaDbConnection conn, string grouping = null)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, code, conn, grouping: grouping);
        }
        /// <summary>
        /// Fills in sequence 0 and forwards grouping to the full overload.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode,
            string convertorCode, string defaultValue, string generalParameterCode, TordeniaDbConnection conn, string grouping = null)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, grouping, conn);
        }
        /// <summary>
        /// Looks up the parameter by code. If none is found, it creates a new one with that code.
        /// Either way, every field is overwritten with the arguments, so a rerun resets values
        /// edited in the database. Updates do not throw on validation errors, while adds use the
        /// provider's default validation behavior. The business object is disposed in finally,
        /// including when the add or update throws.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode,
            string convertorCode, string defaultValue, string generalParameterCode, int sequence, string grouping, TordeniaDbConnection conn)
        {
            var vDataProvider = new TordeniaExtensionParameterProvider(conn);
            TordeniaExtensionParameter vBO = null;
            try
            {
                bool vIsNew = false;
                vBO = vDataProvider.GetBO(code);
                if (vBO ==
                 null)
                {
                    vIsNew = true;
                    vBO = vDataProvider.GetNewBO();
                    vBO.Code = code;
                }

                vBO.Name = name;
                vBO.ExtensionCode = extensionCode;
                vBO.ConvertorCode = convertorCode;
                vBO.GeneralParameterCode = generalParameterCode;
                vBO.DefaultValue = defaultValue;
                vBO.Sequence = sequence;
                vBO.Grouping = grouping;

                if (vIsNew)
                {
                    vDataProvider.AddBO(vBO);
                }
                else
                {
                    vDataProvider.UpdateBO(vBO, throwExceptionIfValidationErrorExists: false);
                }
            }
            finally
            {
                if (vBO != null)
                {
                    vBO.Dispose();
                }
            }
        }
        /// <summary>
        /// Follows the same add-or-update pattern as the parameters. It stores the interface as the
        /// type-and-assembly name string built by ReflectionHelper, so moving or renaming that type
        /// changes the stored value.
        /// </summary>
        public static void AddUpdateExtensionType(string code, string name, Type interfaceType, TordeniaDbConnection conn)
        {
            var vDataProvider = new TordeniaExtensionTypeProvider(conn);
            TordeniaExtensionType vBO = null;
            try
            {
                bool vIsNew = false;
                vBO = vDataProvider.GetBO(code);
                if (vBO ==
                 null)
                {
                    vIsNew = true;
                    vBO = vDataProvider.GetNewBO();
                    vBO.Code = code;
                }

                vBO.Name = name;
                vBO.InterfaceType = Fensanix.Foundation.Reflection.ReflectionHelper.GetTypeAndAssemblyName(interfaceType);

                if (vIsNew)
                {
                    vDataProvider.AddBO(vBO);
                }
                else
                {
                    vDataProvider.UpdateBO(vBO, throwExceptionIfValidationErrorExists: false);
                }
            }
            finally
            {
                if (vBO != null)
                {
                    vBO.Dispose();
                }
            }
        }

        /// <summary>
        /// This overload takes a TordeniaDbConnection; the one below takes an SboConnection. Both have
        /// the same add-or-update body.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnection conn)
        {
            var vDataProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension vBO = null;
            try
            {
                bool vIsNew = false;
                vBO = vDataProvider.GetBO(code);
                if (vBO ==
                 null)
                {
                    vIsNew = true;
                    vBO = vDataProvider.GetNewBO();
                    vBO.Code = code;
                }

                vBO.Name = name;
                vBO.ExtensionTypeCode = extensionTypeCode;
                // Stores the type as a type-and-assembly name string rather than a Type, so the
                // record follows the type's name and the assembly that holds it.
                vBO.Type = Fensanix.Foundation.Reflection.ReflectionHelper.GetTypeAndAssemblyName(type);

                if (vIsNew)
                {
                    vDataProvider.AddBO(vBO);
                }
                else
                {
                    vDataProvider.UpdateBO(vBO, throwExceptionIfValidationErrorExists: false);
                }
            }
            finally
            {
                if (vBO != null)
                {
                    vBO.Dispose();
                }
            }
        }
        /// <summary>
        /// Only replaces every {DB-SCHEMA} with the quoted schema name, whatever the server type.
        /// For example, with schema S, "{DB-SCHEMA}.T" becomes "\"S\".T". It does nothing with
        /// dialect blocks, ISNULL or @ prefixes.
        /// </summary>
        public static String PreprocessSqlScript(TordeniaDbConnectionHana conn, String query)
        {
            query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            return query;
        }

        /// <summary>
        /// Reads a script from the Scripts.Functions resources and runs it as it is, without
        /// preprocessing, logging through s_log.
        /// </summary>
        private static void RunFunctionSqlScript(string script, TordeniaDbConnection conn)
        {
            var vAssembly = Assembly.GetAssembly(typeof(SboCommands));
            var vSql = Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, "Fensanix.Sbo.Logex.BelriLor.Scripts.Functions." + script);
            Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(s_log, vSql, conn);
        }
        /// <summary>
        /// Returns the raw text of a resource under Scripts.Functions. The file name must match the
        /// resource name exactly.
        /// </summary>
        private static string GetFunctionContent(string script)
        {
            var vAssembly = Assembly.GetAssembly(typeof(SboCommands));
            return Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, "Fensanix.Sbo.Logex.BelriLor.Scripts.Functions." + script);
        }
        /// <summary>
        /// Same as RunFunctionSqlScript, but reads from the Scripts.StoredProcedures resources.
        /// </summary>
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            var vAssembly = Assembly.GetAssembly(typeof(SboCommands));
            var vSql = Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, "Fensanix.Sbo.Logex.BelriLor.Scripts.StoredProcedures." + spScript);
            Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(s_log, vSql, conn);
        }
        /// <summary>
        /// Returns the raw text of a resource under Scripts.StoredProcedures. The caller decides
        /// whether it gets preprocessed.
        /// </summary>
        private static string GetStoredProcedureContent(string spScript)
        {
            var vAssembly = Assembly.GetAssembly(typeof(SboCommands));
            return Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, "Fensanix.Sbo.Logex.BelriLor.Scripts.StoredProcedures." + spScript);
        }
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            // The workflow is looked up by name. A new script is added if none exists. An existing
            // workflow is updated only when it is a script of type "TORDENIA_WFSC"; any other kind is
            // left unchanged.
            TordeniaWorkflow vWorkflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            TordeniaWorkflowScriptProvider tordeniaWorkflowScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript tordeniaWorkflow = null;
            if (vWorkflow == null)
            {
                tordeniaWorkflow = tordeniaWorkflowScriptProvider.GetNewBO();
                tordeniaWorkflow.Name = name;
                // A new script is added with its name only. The execution type and the compiled
                // source are applied by the update below.
                tordeniaWorkflowScriptProvider.AddBO(tordeniaWorkflow);
            }
            else
                if (vWorkflow.ObjType == "TORDENIA_WFSC")
            {
                tordeniaWorkflow = tordeniaWorkflowScriptProvider.GetBO(vWorkflow.InternalKey);
            }
            // This stays null when the name belongs to a workflow of another type, and then
            // nothing is written.
            if (tordeniaWorkflow != null)
            {
                tordeniaWorkflow.ExecutionType = executionType;
                // Loads the source from the file path on disk, not from an embedded resource, and
                // compiles it over the given SQL connection.
                tordeniaWorkflowScriptProvider.UpdateSourceFromFileAndCompile(tordeniaWorkflow, sourceFilePath, sqlConn);
            }
        }
        /// <summary>
        /// Same pattern as the other script runners, but reads from the Scripts.Tables resources.
        /// </summary>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            var vAssembly = Assembly.GetAssembly(typeof(SboCommands));
            var vSql = Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(vAssembly, "Fensanix.Sbo.Logex.BelriLor.Scripts.Tables." + tableScript);
            Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunSqlScript(s_log, vSql, conn);
        }
        private static void AddUpdateFormattedSearches(SboConnection conn)
        {
            int vQueryCategoryCode;
            // The "TORDENIA_ADD_ON_USER_QUERIES" category has to exist already, because the provider
            // result is used without a null check.
            using (var vCategory = new SboUserQueryCategoryProvider(conn).GetUserQueryCategoryByName("TORDENIA_ADD_ON_USER_QUERIES"))
            {
                // Only the numeric code is kept. The category object is disposed as soon as the
                // using block ends.
                vQueryCategoryCode = vCategory.Code;
            }

            var vDataProvider = new TordeniaDbVersionUpdaterProvider(conn);

            // The query is written in T-SQL syntax, and $[ORDR.U_TORDENIA_PLTY] takes the pick list
            // type from the open order. The result is the type's auto-create flag, where an empty
            // or null value becomes "N".
            Int32 vQueryCode = vDataProvider.AddUpdateUserQuery("TORDENIA_SOLMEREX_GET_AUTO_CREATE_PL", vQueryCategoryCode, "select ISNULL(NULLIF(U_TORDENIA_SOLMEREX_APLC,''),'N') from [@TORDENIA_PLTY]\r\n"
        + "where code = $[ORDR.U_TORDENIA_PLTY]");
            // The search fills U_TORDENIA_SOLMEREX_APLC on form "139" and refreshes when U_TORDENIA_PLTY changes.
            vDataProvider.AddUpdateFormattedSearch("139", "U_TORDENIA_SOLMEREX_APLC", "U_TORDENIA_SOLMEREX_APLC", vQueryCode, "U_TORDENIA_PLTY", false);
        }

        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, SboConnection conn)
        {
            // This overload is chosen when the connection argument's static type is SboConnection.
            // Its body matches the other overload.
            var vDataProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension vBO = null;
            try
            {
                bool vIsNew = false;
                vBO = vDataProvider.GetBO(code);
                if (vBO ==
                 null)
                {
                    vIsNew = true;
                    vBO = vDataProvider.GetNewBO();
                    vBO.Code = code;
                }

                vBO.Name = name;
                vBO.ExtensionTypeCode = extensionTypeCode;
                vBO.Type = Fensanix.Foundation.Reflection.ReflectionHelper.GetTypeAndAssemblyName(type);

                if (vIsNew)
                {
                    vDataProvider.AddBO(vBO);
                }
                else
                {
                    vDataProvider.UpdateBO(vBO, throwExceptionIfValidationErrorExists: false);
                }
            }
            finally
            {
                if (vBO != null)
                {
                    vBO.Dispose();
                }
            }
        }

        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            SboUserFieldMDProvider userFieldProvider = new SboUserFieldMDProvider(conn);
            try
            {
                // The types are passed in as one batch. Any exception goes up unchanged to the
                // caller's transaction scope.
                userFieldProvider.AddUpdateUserFields(types);
            }
            catch (Exception)
            {

                throw;
            }
        }
        // Translate query script to a form that can be executed in target DB.
        // E.g., convert T-SQL syntax ISNULL to HANA syntax. ISNULL is now
        // replaced with a HANA equivalent IFNULL.
        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            // The target name must match the text after "--<?DB:" in the script's conditional
            // blocks. In this overload, only HANA targets get the schema placeholder replaced.
            string vTargetDBType;
            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                vTargetDBType = "HANA";
                query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            }
            else
            {
                vTargetDBType = "MSSQL";
            }

            // Conditional blocks have the form "--<?DB:" + server name + body + "--?>". For
            // example, with a HANA target, "A--<?DB:HANAx--?>B" becomes "AxB", and with MSSQL it
            // becomes "AB".
            int vIndexDBOpen = query.IndexOf("--<?DB:");

            while (vIndexDBOpen >= 0)
            {
                int vIndexTagClose = query.IndexOf("--?>", vIndexDBOpen);
                // If an opening tag has no closing tag, processing stops there and the rest of the
                // text stays as it is.
                if (vIndexTagClose < 0)
                {
                    break;
                }

                // Only as many characters as the target name has are compared. When they match,
                // the block's body is kept.
                if (query.Substring(vIndexDBOpen + "--<?DB:".Length, vTargetDBType.Length) == vTargetDBType)
                {
                    query = query.Substring(0, vIndexDBOpen) + query.Substring(vIndexDBOpen + "--<?DB:".Length + vTargetDBType.Length, vIndexTagClose - vIndexDBOpen - "--<?DB:".Length - vTargetDBType.Length) + query.Substring(vIndexTagClose + "--?>".Length);
                    // Moves the resume position back by the length of the opening and closing
                    // markers that were removed, so it points into the shortened text near the end
                    // of the kept body.
                    vIndexTagClose -= "--<?DB:".Length + vTargetDBType.Length + "--?>".Length;
                }
                else
                {
                    query = query.Substring(0, vIndexDBOpen) + query.Substring(vIndexTagClose + "--?>".Length);
                    // The whole block was removed, so the search resumes where the block used to
                    // start.
                    vIndexTagClose = vIndexDBOpen;
                }
                vIndexDBOpen = query.IndexOf("--<?DB:", vIndexTagClose);
            }

            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                // Matches regardless of case and always writes "IFNULL(". Because both strings
                // have the same length, the saved index stays valid after each replacement.
                int vIndexISNULLOpen = query.IndexOf("ISNULL(", StringComparison.OrdinalIgnoreCase);
                while (vIndexISNULLOpen >= 0)
                {
                    int vIndexIFNULLOpen = vIndexISNULLOpen + "ISNULL(".Length;
                    query = query.Substring(0, vIndexISNULLOpen) + "IFNULL(" + query.Substring(vIndexIFNULLOpen);
                    vIndexISNULLOpen = query.IndexOf("ISNULL(", vIndexIFNULLOpen, StringComparison.OrdinalIgnoreCase);
                }

                // Every "@" that is followed by a letter and not preceded by a double quote
                // becomes "p_". For example, "@Code" becomes "p_Code", while "\"@TORDENIA_PLTY\"" is
                // left untouched. An "@" at the very start or very end of the script would index
                // outside the string.
                int vIndexVariablePrefixOpen = query.IndexOf("@");
                while (vIndexVariablePrefixOpen >= 0)
                {
                    // replace only variables
                    if (query[vIndexVariablePrefixOpen - 1] != '"' && Char.IsLetter(query[vIndexVariablePrefixOpen+1]))
                    {
                        query = query.Substring(0, vIndexVariablePrefixOpen) + "p_" + query.Substring(vIndexVariablePrefixOpen + 1);
                    }
                    // Resumes two characters on, which skips the "p_" just inserted, or the
                    // character after an "@" that was left alone.
                    vIndexVariablePrefixOpen = query.IndexOf("@", vIndexVariablePrefixOpen + 2);
                }
            }
            return query;
        }
    }
}
