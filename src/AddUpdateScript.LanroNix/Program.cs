/*
 * Sets up an SAP Business One company for the LanroNix extensions in three phases, each in its own
 * transaction scope. First it registers extensions and extension parameters over a SQL connection,
 * then it creates or updates four views from embedded SQL scripts, and last it adds user-defined
 * fields and a version property through an SboConnection. Extensions and parameters are looked up
 * by code and then added or updated, so a second run rewrites their fields instead of duplicating
 * them. View scripts pass through PreprocessSqlScript, which adapts them to the server type read
 * from the connection string. Because each phase commits on its own, a failure in a later phase
 * rolls back only that phase.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.LanroNix;
using Fensanix.Sbo.Logex.LanroNix.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.LanroNix.Extensions.Interfacing;
using Fensanix.Sbo.Logex.LanroNix.Generators.BarcodeController;
using Fensanix.Sbo.Logex.LanroNix.Generators.PickListRobot;
using SAPbobsCOM;

namespace AddUpdateScript {
    /// <summary>
    /// Console entry point; every member is static and shares the connection string and logger
    /// declared at the bottom.
    /// </summary>
    class Program {
        /// <summary>
        /// Runs the setup once and logs exceptions instead of propagating them, so the process ends
        /// normally even when a phase fails. The Enter prompt keeps the console open only when a
        /// debugger is attached.
        /// </summary>
        static void Main(string[] args) {
            try {
                // Sets the console appender to WARN; progress is printed with Console.WriteLine
                // directly, not through the logger.
                LogProvider.SetConsoleAppender("WARN");
                Execute();

            } catch (Exception e) {
                // The empty message leaves the exception itself as the entry's content; by now the
                // failing phase's scope has been disposed without Complete, so its work is rolled
                // back.
                s_log.Error( "", e );
            }
            if( Debugger.IsAttached ) {
                Console.WriteLine( "Press <Enter>" );
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Three phases run in a fixed order, each committing only when its Complete call is
        /// reached. Phase one registers extensions whose parameters name the views that phase two
        /// creates, and phase three adds fields to OCRD and ORDR.
        /// </summary>
        private static void Execute() {
            // The scope is created before the connection is opened, and the connection is disposed
            // before Complete is called.
            using( TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope() ) {
                using( TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql( CONNECTION_STRING ) ) {
                    conn.Open();
                    // the user its connection string names, which the direct connection looks up for its adds
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = conn.ConnectionStringObject.UserName;

                    Console.WriteLine( "Connection is open to database" );

                    Console.WriteLine( "Extensions" );
                    // Registers the barcode controller under code TRTBCC with extension type IBC;
                    // the class is stored as type-and-assembly-name text, so renaming or moving
                    // LanroNixBarcodeController changes what the next run stores.
                    AddUpdateExtension( "TRTBCC",
                        "LanroNix barcode controller - Extension for item quantity",
                        typeof( LanroNixBarcodeController ),
                        "IBC",
                        conn );
                    // The pick list robot extension comes before its parameters, which all name
                    // PICKLIST_ROBOT as their extension code.
                    AddUpdateExtension( TordeniaExtensionCodesTT.PICKLIST_ROBOT,
                        "Pick list robot controller - Extension for pick list robot",
                        typeof( PickListRobot ),
                        "PLRBT",
                        conn );
                    // Uses the seven-argument overload, so the parameter code doubles as its
                    // general parameter code and the sequence is 0; grouping is null and CONVSTR
                    // is the convertor code for every parameter here. Each of these default values
                    // is the name of a view that the second phase creates.
                    AddUpdateExtensionParameter( TordeniaExtensionCodesTT.PICKLIST_ROBOT_OPEN_SALES_ORDER_LINES_VIEW_NAME,
                        "View name for open sales order lines",
                        TordeniaExtensionCodesTT.PICKLIST_ROBOT,
                        "CONVSTR",
                        "TORDENIA_TT_OPEN_SALES_ORDER_LINES",
                        null,
                        conn );
                    // The default is a column list; each name must be a column of
                    // TORDENIA_TT_OPEN_SALES_ORDER_LINES.
                    AddUpdateExtensionParameter( TordeniaExtensionCodesTT.PICKLIST_ROBOT_OPEN_SALES_ORDER_LINES_ORDER_BY,
                        "Order by clause for the open sales order lines view",
                        TordeniaExtensionCodesTT.PICKLIST_ROBOT,
                        "CONVSTR",
                        "DocEntry, DocLineShipDate, ItemCode",
                        null,
                        conn );
                    // This default is the same literal as a view name used in phase two; the two
                    // are written separately and have to be changed together.
                    AddUpdateExtensionParameter( TordeniaExtensionCodesTT.PICKLIST_ROBOT_SALES_ORDER_LINES_TO_CLOSE,
                        "View name for sales order lines to be closed",
                        TordeniaExtensionCodesTT.PICKLIST_ROBOT,
                        "CONVSTR",
                        "TORDENIA_TT_SALES_ORDER_LINES_TO_CLOSE",
                        null,
                        conn );
                    // Same pairing: this default names the TORDENIA_TT_MOVE_PARTIAL_QUANTITY view
                    // built in phase two.
                    AddUpdateExtensionParameter( TordeniaExtensionCodesTT.PICKLIST_ROBOT_MOVE_PARTIAL_QUANTITY,
                        "View name for moving partial quantity to Lost & Found",
                        TordeniaExtensionCodesTT.PICKLIST_ROBOT,
                        "CONVSTR",
                        "TORDENIA_TT_MOVE_PARTIAL_QUANTITY",
                        null,
                        conn );
                    AddUpdateExtensionParameter( TordeniaExtensionCodesTT.PICKLIST_ROBOT_CREATE_PICK_LISTS,
                        "View name for creating pick lists",
                        TordeniaExtensionCodesTT.PICKLIST_ROBOT,
                        "CONVSTR",
                        "TORDENIA_TT_CREATE_PICK_LISTS",
                        null,
                        conn );
                    // The ASN interface extension uses type code IPMXASN, the same code the third
                    // phase registers as a version property.
                    AddUpdateExtension( "TT_ASN", "ITordeniaAdvanceShippingNoticeInterface - LanroNix",
                        typeof(TordeniaAdvanceShippingNoticeInterfaceLanroNix),
                        "IPMXASN", conn );
                }
                // Commits the registrations; any exception above skips this line and the scope's
                // disposal rolls the phase back.
                transactionScope.Complete();
            }

            // The second phase opens a fresh scope and connection; the first phase is already
            // committed at this point.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(CONNECTION_STRING)) {
                conn.Open();

                Console.WriteLine("Tables");

                Console.WriteLine("Views");
                // View scripts are embedded resources in the assembly that defines SboCommands,
                // named by namespace path, view name and .sql, for example
                // Fensanix.Sbo.Logex.LanroNix.Scripts.Views.TORDENIA_TT_CREATE_PICK_LISTS.sql.
                Assembly sqlScriptAssembly = Assembly.GetAssembly(typeof(SboCommands));
                string viewName = "TORDENIA_TT_OPEN_SALES_ORDER_LINES";
                string resourceName = "Fensanix.Sbo.Logex.LanroNix.Scripts.Views." + viewName + ".sql";
                // Each script is read, rewritten for the server type by PreprocessSqlScript, and
                // handed to CreateUpdateView under the view name; these names match the NAME
                // constants of the view definition classes.
                conn.DbTool.CreateUpdateView(viewName, PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(sqlScriptAssembly, resourceName), conn));

                viewName = "TORDENIA_TT_SALES_ORDER_LINES_TO_CLOSE";
                resourceName = "Fensanix.Sbo.Logex.LanroNix.Scripts.Views." + viewName + ".sql";
                conn.DbTool.CreateUpdateView(viewName, PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(sqlScriptAssembly, resourceName), conn));

                viewName = "TORDENIA_TT_MOVE_PARTIAL_QUANTITY";
                resourceName = "Fensanix.Sbo.Logex.LanroNix.Scripts.Views." + viewName + ".sql";
                conn.DbTool.CreateUpdateView(viewName, PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(sqlScriptAssembly, resourceName), conn));

                viewName = "TORDENIA_TT_CREATE_PICK_LISTS";
                resourceName = "Fensanix.Sbo.Logex.LanroNix.Scripts.Views." + viewName + ".sql";
                conn.DbTool.CreateUpdateView(viewName, PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(sqlScriptAssembly, resourceName), conn));

                transactionScope.Complete();
            }

            // The third phase uses SboConnection rather than the SQL connection class; the user
            // field and version providers below are built on it.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            using( SboConnection conn = new SboConnection( CONNECTION_STRING ) ) {
                conn.Open();

                Console.WriteLine( "UDFs" );
                SboUserFieldMDProvider sboUserFieldMDProvider = new SboUserFieldMDProvider( conn );
                // Credit approval is a one-character alpha field on OCRD, the business partner
                // table, converted by SboBooleanConvertor and defaulting to "N"; the open sales
                // order lines view's CreditAppv column constant names this field.
                SboColumnDefinitionAttribute column =
                    new SboColumnDefinitionAttribute( "U_EVBERA_CREDITAPPV", "Credit approval", SboFieldType.Alpha, 1, SboFieldSubType.None ) {
                        SboBOColumnConverterType  = typeof(SboBooleanConvertor),
                        DefaultValue              = "N"
                    };
                sboUserFieldMDProvider.AddUpdateUserfield("OCRD", column);

                // The remaining business partner fields are numeric with sizes 20, 3, 3, 3 and 5;
                // the create pick lists view lists all five as columns.
                column = new SboColumnDefinitionAttribute("U_EVBERA_ShipFrequency", "Shipping frequency", SboFieldType.Numeric, 20, SboFieldSubType.None);
                sboUserFieldMDProvider.AddUpdateUserfield("OCRD", column);

                column = new SboColumnDefinitionAttribute("U_EVBERA_Complete", "Complete", SboFieldType.Numeric, 3, SboFieldSubType.None);
                sboUserFieldMDProvider.AddUpdateUserfield("OCRD", column);

                column = new SboColumnDefinitionAttribute("U_EVBERA_AsPossible", "As complete as possible", SboFieldType.Numeric, 3, SboFieldSubType.None);
                sboUserFieldMDProvider.AddUpdateUserfield("OCRD", column);

                column = new SboColumnDefinitionAttribute("U_EVBERA_NotReqd", "Not required", SboFieldType.Numeric, 3, SboFieldSubType.None);
                sboUserFieldMDProvider.AddUpdateUserfield("OCRD", column);

                column = new SboColumnDefinitionAttribute("U_EVBERA_BO_Min", "BO minimum", SboFieldType.Numeric, 5, SboFieldSubType.None);
                sboUserFieldMDProvider.AddUpdateUserfield("OCRD", column);

                // U_completion goes on ORDR, the sales order header table, as 30-character alpha
                // text, unlike the OCRD fields above.
                column = new SboColumnDefinitionAttribute("U_completion", "Completion", SboFieldType.Alpha, 30, SboFieldSubType.None);
                sboUserFieldMDProvider.AddUpdateUserfield("ORDR", column);

                TordeniaDbVersionUpdaterProvider versionUpdater = new TordeniaDbVersionUpdaterProvider( conn );
                versionUpdater.AddUpdateProperty( "IPMXASN", "Interface for TORDENIA Advance Shipping Notice im-/exporter", 
                    "IPMXASN", "DEASINT" );

                transactionScope.Complete();
            }
            // Printed only when all three phases have completed, since any exception jumps
            // straight to Main's catch.
            Console.WriteLine( "Done ..." );
        }

        /// <summary>
        /// Upserts by code: when GetBO returns null a new extension is created with that code,
        /// otherwise the stored one is kept and only its name, type code and type text are
        /// overwritten. The finally block disposes the business object whether the add or update
        /// succeeds or throws.
        /// </summary>
        private static void AddUpdateExtension( string code,
                                                string name,
                                                Type type,
                                                string extensionTypeCode,
                                                TordeniaDbConnectionSql conn) {
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider (conn );
            Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaExtension tordeniaExtension = null;
            try {
                bool newTordeniaExtension = false;
                tordeniaExtension = extensionProvider.GetBO( code );
                if( tordeniaExtension == null ) {
                    newTordeniaExtension = true;
                    tordeniaExtension = extensionProvider.GetNewBO();
                    // The code is set only on new objects, since it is the lookup key for existing
                    // ones.
                    tordeniaExtension.Code = code;
                }
                tordeniaExtension.Name = name;
                tordeniaExtension.ExtensionTypeCode = extensionTypeCode;
                // Stored as text through ReflectionHelper.GetTypeAndAssemblyName, so the value
                // depends on the type's full name and its assembly.
                tordeniaExtension.Type = ReflectionHelper.GetTypeAndAssemblyName( type );
                if( newTordeniaExtension ) {
                    extensionProvider.AddBO( tordeniaExtension );
                } else {
                    extensionProvider.UpdateBO( tordeniaExtension, false, false );
                }
            } finally {
                // Still null when GetBO or GetNewBO threw before returning, in which case there is
                // nothing to dispose.
                if( tordeniaExtension != null ) {
                    tordeniaExtension.Dispose();
                }
            }
        }      

        /// <summary>
        /// Finds a workflow by name; if none exists, a new script with that name is added, and if
        /// one exists with ObjType "TORDENIA_WFSC", its script is loaded by the workflow's internal
        /// key. In both cases the execution type is set and the source is loaded from the file and
        /// compiled; a workflow with any other ObjType is left unchanged.
        /// </summary>
        private static void AddUpdateWorkflowScript( string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn ) {
            TordeniaWorkflowProvider workflowProvider = new TordeniaWorkflowProvider( sqlConn );
            Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaWorkflow wf = workflowProvider.GetWorkflowByName( name );
            TordeniaWorkflowScriptProvider workflowScriptProvider = new TordeniaWorkflowScriptProvider( sqlConn );
            TordeniaWorkflowScript workflowScript = null;
            if( wf == null ) {
                workflowScript = workflowScriptProvider.GetNewBO();
                workflowScript.Name = name;
                // The new script is stored with only its name; its execution type and source are
                // applied by the call below.
                workflowScriptProvider.AddBO( workflowScript );
            } else if( wf.ObjType == "TORDENIA_WFSC" ) {
                workflowScript = workflowScriptProvider.GetBO( wf.InternalKey );
            }

            if( workflowScript != null ) {
                workflowScript.ExecutionType = executionType;
                workflowScriptProvider.UpdateSourceFromFileAndCompile( workflowScript, sourceFilePath, sqlConn );
            }
        }

        /// <summary>
        /// Unlike the view paths, no ".sql" suffix is appended here, so tableScript must be the
        /// full resource file name under Scripts.Tables.
        /// </summary>
        private static void RunTableSqlScript( string tableScript, TordeniaDbConnection conn ) {
            string sqlScript = ResourceHelper.ReadResourceContentAsString( Assembly.GetAssembly( typeof(SboCommands) ), "Fensanix.Sbo.Logex.LanroNix.Scripts.Tables." + tableScript );
            SboRecordsetHelper.RunSqlScript( s_log, sqlScript, conn );
        }

        /// <summary>
        /// Hands the types to AddUpdateUserFields on a provider built over conn and opens no
        /// transaction scope of its own; the catch rethrows the same exception with its stack trace
        /// intact.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction( SboConnection conn, params Type[] types ) {
            SboUserFieldMDProvider sboUserFieldMDProvider = new SboUserFieldMDProvider( conn );
            try {
                sboUserFieldMDProvider.AddUpdateUserFields( types );
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Same pattern as RunTableSqlScript for the Scripts.StoredProcedures resources, again with
        /// the caller supplying the file extension.
        /// </summary>
        private static void RunStoredProcedureSqlScript( string spScript, TordeniaDbConnection conn ) {
            string sqlScript = ResourceHelper.ReadResourceContentAsString( Assembly.GetAssembly( typeof( SboCommands ) ), "Fensanix.Sbo.Logex.LanroNix.Scripts.StoredProcedures." + spScript );
            SboRecordsetHelper.RunSqlScript( s_log, sqlScript, conn );
        }

        /// <summary>
        /// Shortest overload: the parameter's own code is reused as its general parameter code.
        /// </summary>
        private static void AddUpdateExtensionParameter( string code, 
                                                         string name, 
                                                         string extensionCode, 
                                                         string convertorCode, 
                                                         string defaultValue, 
                                                         string grouping, 
                                                         TordeniaDbConnection conn ) {
            AddUpdateExtensionParameter( code, name, extensionCode, convertorCode, defaultValue, code, grouping, conn );
        }

        /// <summary>
        /// Fixes the sequence at 0 before delegating to the full overload.
        /// </summary>
        private static void AddUpdateExtensionParameter( string code,
                                                         string name,
                                                         string extensionCode,
                                                         string convertorCode,
                                                         string defaultValue,
                                                         string generalParameterCode,
                                                         string grouping,
                                                         TordeniaDbConnection conn ) {
            AddUpdateExtensionParameter( code,
                                         name,
                                         extensionCode,
                                         convertorCode,
                                         defaultValue,
                                         generalParameterCode,
                                         0,
                                         grouping,
                                         conn );
        }

        /// <summary>
        /// Upserts by code like AddUpdateExtension: a missing parameter is created with this code,
        /// then every other field is overwritten from the arguments, null ones included. The
        /// parameter object is disposed in the finally block on success or failure.
        /// </summary>
        private static void AddUpdateExtensionParameter( string code,
                                                         string name,
                                                         string extensionCode,
                                                         string convertorCode,
                                                         string defaultValue,
                                                         string generalParameterCode,
                                                         int sequence,
                                                         string grouping,
                                                         TordeniaDbConnection conn ) {
                TordeniaExtensionParameterProvider parameterProvider = new TordeniaExtensionParameterProvider( conn );
                Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaExtensionParameter parameter = null;
                try {
                    bool newParameter = false;
                    parameter = parameterProvider.GetBO( code );
                    if( parameter == null ) {
                        newParameter = true;
                        parameter = parameterProvider.GetNewBO();
                        parameter.Code = code;
                    }
                    parameter.Name = name;
                    parameter.ExtensionCode = extensionCode;
                    parameter.ConvertorCode = convertorCode;
                    parameter.GeneralParameterCode = generalParameterCode;
                    parameter.DefaultValue = defaultValue;
                    parameter.Sequence = sequence;
                    parameter.Grouping = grouping;
                    if (newParameter) {
                        parameterProvider.AddBO(parameter);
                    } else {
                        parameterProvider.UpdateBO(parameter, false, false);
                    }
                } finally {
                    if( parameter != null ) {
                        parameter.Dispose();
                    }
                }
        }

        /// <summary>
        /// Adapts a view script to the server type in three passes. On HANA the {DB-SCHEMA} and
        /// {EXTRA-DB-SCHEMA} placeholders become double-quoted schema names; on any other server
        /// they are left as written. Then conditional blocks are resolved, and on HANA only,
        /// ISNULL( calls and @-prefixed names are rewritten.
        /// </summary>
        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn) {
            string serverType;
            SboServerType serverConnType = conn.ConnectionStringObject.ServerType;
            if (serverConnType == SboServerType.HANA) {
                serverType = "HANA";
                query = query.Replace("{DB-SCHEMA}",
                    "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"")
                    .Replace("{EXTRA-DB-SCHEMA}", "\"" + conn.ConnectionStringObject.ExtraDBSchema.SchemaName + "\"");
            } else {
                serverType = "MSSQL";
            }

            // A block runs from "--<?DB:" to the next "--?>", and the tag right after the opening
            // marker is compared over serverType.Length characters. A matching block keeps its
            // body but loses its markers and tag; any other block is removed whole. For example,
            // "SELECT 1 --<?DB:HANA FROM DUMMY--?>" becomes "SELECT 1  FROM DUMMY" on HANA and
            // "SELECT 1 " on MSSQL.
            int i = query.IndexOf("--<?DB:");
            while (i >= 0) {
                int start = query.IndexOf("--?>", i);
                // An opening marker without a closing one ends this pass, leaving it and the rest
                // of the script as is.
                if (start < 0) {
                    break;
                }
                if (query.Substring(i + "--<?DB:".Length, serverType.Length) == serverType) {
                    query = query.Substring(0, i) +
                            query.Substring(
                                i + "--<?DB:".Length + serverType.Length,
                                start - i - "--<?DB:".Length - serverType.Length) +
                            query.Substring(start + "--?>".Length);
                    // start is shifted back by the removed marker and tag lengths, so the next
                    // search begins inside the shortened text instead of past the text that moved
                    // left.
                    start -= "--<?DB:".Length + serverType.Length + "--?>".Length;
                } else {
                    query = query.Substring(0, i) +
                            query.Substring(start + "--?>".Length);
                    // The whole block is gone, so the search resumes where it began.
                    start = i;
                }
                i = query.IndexOf("--<?DB:", start);
            }

            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA) {
                // ISNULL( is matched in any letter case and replaced by IFNULL(; both are seven
                // characters, so end stays valid as the next search position.
                int start = query.IndexOf("ISNULL(", StringComparison.OrdinalIgnoreCase);
                while (start >= 0) {
                    int end = start + "ISNULL(".Length;
                    query = query.Substring(0, start) + "IFNULL(" + query.Substring(end);
                    start = query.IndexOf("ISNULL(", end, StringComparison.OrdinalIgnoreCase);
                }
                // Each @ that does not follow a double quote and is followed by a letter becomes
                // p_, so @CardCode turns into p_CardCode, while an @ right after a quote character
                // is kept.
                start = query.IndexOf("@");
                while (start >= 0) {
                    if (query[start - 1] != '\"' && Char.IsLetter(query[start + 1])) {
                        query = query.Substring(0, start) + "p_" + query.Substring(start + 1);
                    }
                    // Searching from start + 2 steps over the inserted p_, or over the character
                    // after an unchanged @.
                    start = query.IndexOf("@", start + 2);
                }
            }
            return query;
        }

        /// <summary>
        /// Shared by all three phases for both connection classes; its ServerType entry is what
        /// PreprocessSqlScript reads through ConnectionStringObject to choose between the HANA and
        /// MSSQL rewriting.
        /// </summary>
        private static string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US;ExtraDb=TORDENIA_SBODemo_US;UseTrusted=False;DbUserName=sa;DbPassword=YOUR_DB_PASSWORD;UserName=manager;Password=YOUR_PASSWORD;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2014;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        /// <summary>
        /// Logger named after Program; Main logs through it, and the script runners pass it to
        /// SboRecordsetHelper.RunSqlScript.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
    }
}
