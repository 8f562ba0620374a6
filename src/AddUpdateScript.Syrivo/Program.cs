/*
 * Sets up the database schema for the Syrivo add-on through SAP Business One. Main turns on
 * console logging and runs Execute. Execute opens one transaction scope and one SBO connection.
 * Inside them it creates the parcel-type user table and its user-defined object from the
 * attributes on SyrivoColliType, then adds two user fields to ODLN and a mandatory boolean field
 * to OITM. The private helpers add or update, by code or name, extensions, workflow scripts,
 * embedded SQL scripts and user fields on a connection the caller passes in.
 */
namespace AddUpdateScript
{
    using System;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Foundation.Resources;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using System.Reflection;
    using Fensanix.Sbo.Logex.Syrivo;
    using Fensanix.Foundation.Reflection;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Sbo.Logex.Syrivo.BusinessObjects;
    using Fensanix.Foundation;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;

    /// <summary>
    /// Main class for AddUpdateScript program
    /// </summary>
    class Program
    {
        #region Constants

        /// <summary>
        /// The connection string
        /// </summary>
        private static string CONNECTION_STRING = @"Server=sql-server.example;CompanyDB=SBODemo_US_50;ExtraDb=TORDENIA_SBODemo_US_50;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        #endregion

        #region Static readonly fields

        /// <summary>
        /// Standard class logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Main method

        /// <summary>
        /// Defines the entry point of the application.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // Console logging is set up before Execute runs, so anything logged during the
                // run, including the error logged below, can reach the console.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception e)
            {
                // Any exception from Execute stops here and is logged, not rethrown. The program
                // then still reaches the debugger pause below.
                s_log.Error("", e);
            }

            // The program waits for Enter only under a debugger, so the output stays readable
            // while debugging, and unattended runs exit at once.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        #endregion

        #region Main executing function

        /// <summary>
        /// This method starts the execution of the script
        /// </summary>
        private static void Execute()
        {
            // All schema changes below run inside this scope. If any step throws, Complete is
            // never reached and the scope is disposed without completing.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    // The connection must be open before the providers below are built on it.
                    conn.Open();

                    Console.WriteLine("Connection is open to database");


                    // Both providers work through the same open connection, so their changes
                    // happen inside the one scope.
                    var m_tordeniaDbVersionUpdater = new TordeniaDbVersionUpdaterProvider(conn);
                    var m_SboUserFieldsProvider = new SboUserFieldMDProvider(conn);

                    Console.WriteLine("Adding UDT's");
                    // The table and object definitions come from the attributes on
                    // SyrivoColliType, which take their names from SyrivoColliTypeTable. The table
                    // is created before the user-defined object that is registered on it.
                    m_tordeniaDbVersionUpdater.AddUpdateUserDefinedTable(typeof(SyrivoColliType));
                    m_tordeniaDbVersionUpdater.AddUpdateUserDefinedObject(typeof(SyrivoColliType));

                    Console.WriteLine("UDF's");

                    // Add UDF's
                    m_SboUserFieldsProvider.AddUpdateUserfield("ODLN", new SboColumnDefinitionAttribute("U_TORDENIA_KOR_REP", "Report", global::Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 15, global::Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None));
                    // Only the name, description and type are passed here. Size and subtype are
                    // left to the attribute constructor's own values.
                    m_SboUserFieldsProvider.AddUpdateUserfield("ODLN", new SboColumnDefinitionAttribute(columnName: "U_TORDENIA_K_SDDN", columnDescr: "Linked sales delivery doc num", fieldType: global::Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric));

                    // These values repeat the IsGlassContainer constants in TordeniaItemTableSyrivo
                    // (name, description, alphanumeric, size 1) and must be changed together with
                    // them.
                    var userFieldDefinition = new SboColumnDefinitionAttribute("U_TORDENIA_K_GLASS", "Is glass container?", global::Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 1, global::Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None);
                    // The boolean converter controls how the one-character alpha value is read and
                    // written as a boolean on the business object.
                    userFieldDefinition.SboBOColumnConverterType = typeof(SboBooleanConvertor);
                    // A mandatory field needs a value, so "N" is given as the default.
                    userFieldDefinition.DefaultValue = "N";
                    userFieldDefinition.IsMandatory = true;
                    // OITM is the item master table, so every item gets this flag.
                    m_SboUserFieldsProvider.AddUpdateUserfield("OITM", userFieldDefinition);
                }

                // Complete is called only after every step above has succeeded. "Done ..." prints
                // after the scope has been disposed.
                scope.Complete();
            }

            // This line is reached only when Execute did not throw. On failure, Main's catch
            // handles the exception instead.
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Adds the update extension.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="extensionTypeCode">The extension type code.</param>
        /// <param name="conn">The connection.</param>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            // Works as an upsert keyed on code. The first call with a given code adds a new
            // extension, and later calls with that code update it.
            var extensionProvider = new global::Fensanix.Foundation.Data.Sbo.Providers.TordeniaExtensionProvider(conn);
            global::Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaExtension extension = null;
            try
            {
                bool isNew = false;
                extension = extensionProvider.GetBO(code);
                if (extension == null)
                {
                    isNew = true;
                    extension = extensionProvider.GetNewBO();
                    // The code is set only on a new extension, because an existing one already has
                    // it from the lookup.
                    extension.Code = code;
                }
                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                // The type is stored as a string built from the type and its assembly name, not as
                // a Type object.
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNew) extensionProvider.AddBO(extension);
                else extensionProvider.UpdateBO(extension, false, false);
            }
            finally
            {
                // The extension is disposed even when AddBO or UpdateBO throws. It stays null if
                // GetBO itself threw, so nothing is disposed then.
                if (extension != null) extension.Dispose();
            }
        }

        /// <summary>
        /// Adds the update workflow script.
        /// </summary>
        /// <param name="executionType">Type of the execution.</param>
        /// <param name="name">The name.</param>
        /// <param name="sourceFilePath">The source file path.</param>
        /// <param name="sqlConn">The SQL connection.</param>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            // The workflow is found by name. Its ObjType then decides whether it can be treated as
            // a workflow script.
            var workflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            var tordeniaWorkflowScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript tordeniaWorkflowScript = null;

            if (workflow == null)
            {
                tordeniaWorkflowScript = tordeniaWorkflowScriptProvider.GetNewBO();
                tordeniaWorkflowScript.Name = name;
                // The new script is added with only its name. The execution type and source are
                // filled in below by the same path an existing script takes.
                tordeniaWorkflowScriptProvider.AddBO(tordeniaWorkflowScript);
            }
            else if (workflow.ObjType == "TORDENIA_WFSC")
            {
                // A workflow with this name but of another object type is left unchanged, and
                // tordeniaWorkflowScript stays null so nothing below runs.
                tordeniaWorkflowScript = tordeniaWorkflowScriptProvider.GetBO(workflow.InternalKey);
            }

            if (tordeniaWorkflowScript != null)
            {
                tordeniaWorkflowScript.ExecutionType = executionType;
                // The source is read from the file at sourceFilePath, compiled and saved using the
                // same connection.
                tordeniaWorkflowScriptProvider.UpdateSourceFromFileAndCompile(tordeniaWorkflowScript, sourceFilePath, sqlConn);
            }
        }

        /// <summary>
        /// Executes the table sql script.
        /// </summary>
        /// <param name="tableScript"></param>
        /// <param name="conn"></param>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            // The resource name is a fixed prefix plus the given file name, looked up in the
            // assembly that contains SboCommands. For example, "Items.sql" becomes
            // "Fensanix.Sbo.Logex.Syrivo.Scripts.Tables.Items.sql".
            var script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), "Fensanix.Sbo.Logex.Syrivo.Scripts.Tables." + tableScript);
            // The script is run on the connection the caller passes in. Messages go through this
            // class's logger.
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }

        /// <summary>
        /// Executes the stored procedure sql script.
        /// </summary>
        /// <param name="spScript"></param>
        /// <param name="conn"></param>
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            // This is the same lookup as for table scripts, but under the StoredProcedures
            // resource prefix.
            var script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), "Fensanix.Sbo.Logex.Syrivo.Scripts.StoredProcedures." + spScript);
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }

        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            // The provider is built on the connection the caller passes in. Whether the work runs
            // inside a transaction depends on the caller's context, not on this method.
            var sboUserFieldsProvider = new SboUserFieldMDProvider(conn);
            try
            {
                // All the given types are passed in one call. The provider reads the user field
                // definitions from these types.
                sboUserFieldsProvider.AddUpdateUserFields(types);
            }
            catch (System.Exception)
            {
                throw;
            }        
        }

#endregion
    }
}
