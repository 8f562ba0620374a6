/*
 * A console setup program that registers the SYROTO extensions, extension parameters, user-defined
 * fields and SQL views in the company database and its extra database. Main works through four
 * blocks in order. Three of them run inside their own TransactionScope, which is completed only
 * after that block's writes succeed. The user-field block opens a plain SboConnection with no
 * scope. Extensions and parameters go through upsert helpers that look a record up by code, create
 * it when it is missing and otherwise overwrite its fields, so running the program again updates
 * records rather than duplicating them.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SYROTO.Extensions.Interfacing;
using Fensanix.Sbo.Logex.SYROTO.Generators;
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Transactions;
using Fensanix.Sbo.Logex.SYROTO.Generators.PickListRobot;
using Fensanix.Sbo.Logex.SYROTO.Generators.CreateNGKSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.SYROTO;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Parsed by both SboConnection and TordeniaDbConnectionSql, so this one string carries the
        /// settings for the company database, the extra database and the sign-ins used by every
        /// block below.
        /// </summary>
        private static string CONNECTION_STRING = "Server=sqlserver.example;CompanyDB=SBODemo_US;ExtraDb=TORDENIA_SBODemo_US;UseTrusted=False;DbUserName=sa;DbPassword=<DB_PASSWORD>;UserName=manager;Password=<PASSWORD>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2012;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        private static string SCRIPT_ROOT = "..\\..\\WorkflowScripts";
        /// <summary>
        /// Logger for this type; only RunTableSqlScript hands it on, to the SQL script runner.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            /* Inbound processes */
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionSql connection = new TordeniaDbConnectionSql(CONNECTION_STRING, true))
                {
                    connection.Open();
                    // the user its DI API connection signed in with, which the direct connection looks up for its adds
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = ((SboConnection)connection.SecondaryConnection).SboUserName;
                    Console.WriteLine("Connection is open to database");

                    // Extensions
                    Console.WriteLine("Extensions");
                    // Registers the advance shipping notice interface under code SYROTO_ASI with
                    // extension type code IPMXASN, through the upsert helper below.
                    AddUpdateExtension("SYROTO_ASI", "ITordeniaAdvanceShippingNoticeInterface - SYROTO", typeof(TordeniaAdvanceShippingNoticeInterfaceSYROTO), "IPMXASN", connection);
                }
                // Without Complete, disposing the scope rolls back the extension write. Complete
                // runs after the connection's using block has already disposed the connection.
                transaction.Complete();
            }

            // This block runs with no TransactionScope around it, so the two user fields are
            // written outside the scopes used for the extension writes.
            using (SboConnection sboConnection = new SboConnection(CONNECTION_STRING))
            {
                sboConnection.Open();
                Console.WriteLine("Add update UDF: ShippingTypeSYROTO");
                SboUserFieldMDProvider sboProvider = new SboUserFieldMDProvider(sboConnection);
                // Adds or updates a one-character Alpha field on table OSHP. The same provider
                // instance is reused for the ORDR field below.
                sboProvider.AddUpdateUserfield("OSHP", new SboColumnDefinitionAttribute("U_TORDENIA_SYROTO_DEL", "Create SAP delivery from TORDENIA delivery automatically", SboFieldType.Alpha, 1));

                Console.WriteLine("Add update UDF: block creation picklist");
                sboProvider.AddUpdateUserfield("ORDR", new SboColumnDefinitionAttribute("U_TORDENIA_SYROTO_BCPL", "Block creation of Pick list?", SboFieldType.Alpha, 1));

            }


            // A fresh scope and a fresh TordeniaDbConnectionSql are opened here, because the first
            // block's scope and connection were already completed and disposed.
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnectionSql connection = new TordeniaDbConnectionSql(CONNECTION_STRING, true))
                {
                    connection.Open();
                    // The SYROTO_CDC extension is written in the same scope as its parameter
                    // below, so the parameter's ExtensionCode always has a matching extension row
                    // when both commit.
                    AddUpdateExtension("SYROTO_CDC", "Create SYROTO SAP delivery", typeof(CreateNGKSAPDeliveryFromTORDENIADeliveryController), "ICDCTRL", connection);
                    // The parameter code is prefixed with the extension code, while the general
                    // parameter code is the bare "CD-CSDFP". The CONVBOOL convertor is paired with
                    // the default text "True".
                    AddUpdateExtensionParameter("SYROTO_CDC.CD-CSDFP", "Create automatically SAP deliveries from TORDENIA deliveries? (Y/N)", "SYROTO_CDC", "CONVBOOL", "True", "CD-CSDFP", connection);
                }
                transaction.Complete();
            }
            /* Inbound processes - END */

            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Here an SboConnection is opened inside the scope. It serves the extension
                // registration, the parameter writes and the view creation below.
                using (var connection = new SboConnection(CONNECTION_STRING))
                {
                    connection.Open();
                    Console.WriteLine("Connection is open to database");
                    TordeniaDbVersionUpdaterProvider tordeniaDbVersionUpdaterProvider = new TordeniaDbVersionUpdaterProvider(connection);

                    // The assembly that holds SboCommands; both view scripts are read from its
                    // embedded resources by their full resource name.
                    var assembly = typeof(SboCommands).Assembly;

                    // This registration goes through the version updater provider on the
                    // SboConnection rather than through the helper below, which takes a
                    // TordeniaDbConnectionSql.
                    tordeniaDbVersionUpdaterProvider.AddUpdateExtension("SYROTO_PLRB", "SYROTO Pick List robot", typeof(PickListRobot), "PLRBT");

                    // The SboConnection is passed where the helper expects a TordeniaDbConnection.
                    // Both parameters point at SYROTO_PLRB, which is registered just above in the
                    // same scope. The report key defaults to "0" for the CONVINT convertor.
                    AddUpdateExtensionParameter("SYROTO_PLRB.SYROTO_PRRK", "Report key for pick list robot?", "SYROTO_PLRB", "CONVINT", "0", "SYROTO_PRRK", connection);
                    AddUpdateExtensionParameter("SYROTO_PLRB.SYROTO_PRLC", "Location code for pick list robot?", "SYROTO_PLRB", "CONVSTR", "", "SYROTO_PRLC", connection);

                    //VIEW: TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS
                    TordeniaDbVersionUpdaterProvider tordeniaDbVersionProvider = new TordeniaDbVersionUpdaterProvider(connection);
                    // This string must match the embedded resource name exactly: the namespace and
                    // folder path joined with dots, followed by the file name.
                    string filePath = "Fensanix.Sbo.Logex.SYROTO.Scripts.Views.TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS.sql";
                    string viewScript = ResourceHelper.ReadResourceContentAsString(assembly, filePath);
                    // The script goes through PreprocessSqlScript before CreateUpdateView receives
                    // it under the view name given as the first argument.
                    connection.DbTool.CreateUpdateView("TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", tordeniaDbVersionProvider.PreprocessSqlScript(viewScript));

                    //VIEW: TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST
                    filePath = "Fensanix.Sbo.Logex.SYROTO.Scripts.Views.TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST.sql";
                    viewScript = ResourceHelper.ReadResourceContentAsString(assembly, filePath);
                    // The second view reuses the filePath and viewScript variables and the same
                    // provider instance as the first.
                    connection.DbTool.CreateUpdateView("TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST", tordeniaDbVersionProvider.PreprocessSqlScript(viewScript));

                }
                // Commits the extension, its parameters and both views together; if any step above
                // throws, Complete is skipped and the scope rolls them back.
                transaction.Complete();
            }

            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Reads a script from the Scripts.Tables resource folder of the SboCommands assembly and
        /// runs it with s_log. For example, tableScript "X.sql" resolves to
        /// Fensanix.Sbo.Logex.SYROTO.Scripts.Tables.X.sql.
        /// </summary>
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
            string sql = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), $"Fensanix.Sbo.Logex.SYROTO.Scripts.Tables.{tableScript}");
            SboRecordsetHelper.RunSqlScript(s_log, sql, conn);
        }

        /// <summary>
        /// Upserts an extension by code. When GetBO returns null, a new business object is created
        /// with the code set. Name, type code and Type are written in both cases, so a rerun
        /// overwrites earlier values. Type stores the class by type and assembly name, and isNew
        /// decides between AddBO and UpdateBO.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            TordeniaExtensionProvider tordeniaExtensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                bool isNew = false;
                extension = tordeniaExtensionProvider.GetBO(code);
                if (extension == null)
                {
                    isNew = true;
                    extension = tordeniaExtensionProvider.GetNewBO();
                    extension.Code = code;
                }

                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNew)
                    tordeniaExtensionProvider.AddBO(extension);
                else
                    tordeniaExtensionProvider.UpdateBO(extension, false, false);
            }
            finally
            {
                // The finally block disposes the business object whether Add or Update succeeded
                // or threw. If GetBO itself throws, extension is still null and nothing is
                // disposed.
                if (extension != null)
                    extension.Dispose();
            }
        }



        /// <summary>
        /// Creates the workflow when the name is unknown. When the name exists but ObjType is not
        /// "TORDENIA_WFSC", wf stays null and nothing is changed, so a workflow of another kind is never
        /// overwritten.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            // Looks the name up across workflows of every kind; the ObjType of the result decides
            // below whether the script provider may load it by InternalKey.
            TordeniaWorkflow existingWorkflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);

            TordeniaWorkflowScriptProvider provider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript wf = null;
            if (existingWorkflow == null)
            {
                wf = provider.GetNewBO();
                wf.Name = name;
                // A new script is added with only its name set. It then gets its execution type
                // and source through the shared branch below, just like an existing script.
                provider.AddBO(wf);
            }
            else if (existingWorkflow.ObjType == "TORDENIA_WFSC")
            {
                wf = provider.GetBO(existingWorkflow.InternalKey);
            }

            if (wf != null)
            {
                wf.ExecutionType = executionType;
                provider.UpdateSourceFromFileAndCompile(wf, sourceFilePath, sqlConn);
            }
        }

        /// <summary>
        /// Shortest overload: the general parameter code defaults to the parameter code itself, and
        /// the next overload sets sequence to 0.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, TordeniaDbConnection conn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, code, conn);
        }

        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, TordeniaDbConnection conn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, conn);
        }

        /// <summary>
        /// Same upsert pattern as AddUpdateExtension, applied to extension parameters. Every field,
        /// including DefaultValue and Sequence, is overwritten on an existing row, so a rerun sets
        /// the default back to the value passed here.
        /// </summary>
        public static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, int sequence, TordeniaDbConnection conn)
        {
            TordeniaExtensionParameterProvider parameterProvider = new TordeniaExtensionParameterProvider(conn);
            TordeniaExtensionParameter parameter = null;

            try
            {
                bool isNew = false;
                parameter = parameterProvider.GetBO(code);
                if (parameter == null)
                {
                    isNew = true;
                    parameter = parameterProvider.GetNewBO();
                    parameter.Code = code;
                }

                parameter.Name = name;
                parameter.ExtensionCode = extensionCode;
                parameter.ConvertorCode = convertorCode;
                parameter.GeneralParameterCode = generalParameterCode;
                parameter.DefaultValue = defaultValue;
                parameter.Sequence = sequence;

                if (isNew)
                    parameterProvider.AddBO(parameter);
                else
                    parameterProvider.UpdateBO(parameter, false, false);
            }
            finally
            {
                // Disposed in finally for the same reason as in AddUpdateExtension, including when
                // Add or Update throws.
                if (parameter != null)
                    parameter.Dispose();
            }
        }
    }
}
