/*
 * A console setup run that prepares a company database for the Selbenix delivery controller. It
 * first opens an SboConnection only to record the signed-in user. Then, in a second transaction
 * scope on a TordeniaDbConnectionHana, it creates or updates the open-shipping view from an
 * embedded SQL script and adds or updates the controller's extension record and its view-name
 * parameter. SQL scripts pass through PreprocessSqlScript, which fills in the schema, keeps only
 * the blocks marked for the current database type and, on HANA, rewrites ISNULL and @-parameters.
 * Each add-or-update helper looks a record up by code, creates it when missing, overwrites its
 * fields and disposes it afterwards.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Transactions;

using Fensanix.Foundation.Resources;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Selbenix.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Selbenix.ViewObjects.Definitions.Views;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Used for both connections opened in Execute.
        /// </summary>
        static String CONNECTION_STRING = "Server=dbhost.example:30015;ServerType=HANA;CompanyDB=SBOTEST;ExtraDb=TORDENIA_SBOTEST;UseTrusted=False;DbUserName=SYSTEM;DbPassword=<db-password>;UserName=manager;Password=<user-password>;LicenseServer=dbhost.example:40000;DBCultureInfo=en-US;Pooling=True;MinPoolSize=2;MaxPoolSize=10";
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly Assembly s_selbenixAssembly = typeof(Fensanix.Sbo.Logex.Selbenix.SboCommands).Assembly; // assembly used to store resources
        /// <summary>
        /// Resource-name prefix inside the Selbenix assembly; Execute appends a relative name such
        /// as Views.TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING.sql to it.
        /// </summary>
        private static string LOCATION_SCRIPTS = "Fensanix.Sbo.Logex.Selbenix.Scripts.";

        static void Main(string[] args)
        {
                           
            try
            {
                // The console appender is set before Execute runs, with threshold WARN, so that
                // the error logged by the catch below appears on the console.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (System.Exception e)
            {
                // Any failure ends up here and is only logged, so the process still finishes
                // normally afterwards.
                s_log.Error("", e);
            }
            // Keeps the console window open only when a debugger is attached.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }

        }

        /// <summary>
        /// Runs two transaction scopes in sequence, and the first exists only to set
        /// SboHelper.SboUsername, so it has to come first. In the second scope every write happens
        /// before ta.Complete, so an exception in the view, extension or parameter step leaves that
        /// scope uncompleted.
        /// </summary>
        static void Execute()
        {
            using (var ta = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var connPreliminary = new SboConnection(CONNECTION_STRING))
                {
                    connPreliminary.Open();
                    // the signed-in user, which the direct connection below looks up for its writes
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = connPreliminary.SboUserName;
                    Console.WriteLine("SBO connection is open to database");
                }
                ta.Complete(); // complete the transaction scope opened for the SBO connection
            }
            using (var ta = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var sboConn = new TordeniaDbConnectionHana(CONNECTION_STRING))
                {
                    sboConn.Open();
                    Console.WriteLine("TORDENIA connection is open to database");

                    Console.WriteLine(@"Tables");

                    // The view SQL is read from the embedded resource and preprocessed for this
                    // connection's server type. It is then created or updated under
                    // TordeniaSelbenixOpenTordeniaSalesShippingView.NAME, the same name the
                    // controller falls back to when its parameter has no value.
                    Console.WriteLine(@"Views");
                    // views 
                    sboConn.DbTool.CreateUpdateView(
                        TordeniaSelbenixOpenTordeniaSalesShippingView.NAME,
                        PreprocessSqlScript(
                            Fensanix.Foundation.Resources.ResourceHelper.ReadResourceContentAsString(
                                s_selbenixAssembly,
                                LOCATION_SCRIPTS + "Views.TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING.sql"
                            ),
                            sboConn
                        )
                    );
                 
                    // The extension G-CDCTRL is registered, with type code ICDCTRL and the
                    // controller class, before its parameter, which refers to it by that extension
                    // code.
                    Console.WriteLine(@"Extensions");
                    // extensions
                    AddUpdateExtension(TordeniaExtensionCodesSelbenix.CREATE_DELIVERY_CONTROLLER, "Selbenix custom controller to create SAP delivery", typeof(Fensanix.Sbo.Logex.Selbenix.Generators.CreateSAPDeliveryFromTORDENIADeliveryController.SelbenixCreateSAPDeliveryFromTORDENIADeliveryController), "ICDCTRL", sboConn);
                    // Eight arguments select the overload that takes generalParameterCode, so
                    // Sequence becomes 0 and Grouping null. The code G-CDCTRL.CD-PSDLV equals the
                    // controller's IDs.ExtParamViewName, and its default value is the view created
                    // above.
                    AddUpdateExtensionParameter(
                        "G-CDCTRL" + "." + TordeniaExtensionParameterCodesSelbenix.CREATE_SAP_DELIVERY_FROM_TORDENIA_DELIVERY_VIEW_NAME,
                        "View Name",
                        "G-CDCTRL",
                        "CONVSTR",
                        TordeniaSelbenixOpenTordeniaSalesShippingView.NAME,
                        TordeniaExtensionParameterCodesSelbenix.CREATE_SAP_DELIVERY_FROM_TORDENIA_DELIVERY_VIEW_NAME,
                        null,
                        sboConn
                    );
                    // Reached only when every step above succeeded; it marks the view and both
                    // records to be kept together.
                    ta.Complete();
                }
            }

            Console.WriteLine(@"Done ...");
        }
        /// <summary>
        /// Adds or updates by code. When GetBO returns null no record exists, so a new one is
        /// created with the code; otherwise the stored record's name, type code and class are
        /// overwritten. The class is stored as the type-and-assembly-name string from
        /// ReflectionHelper, and the finally block disposes the object whether the add or update
        /// succeeded or threw.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionHana conn)
        {
            var prov = new TordeniaExtensionProvider(conn);
            TordeniaExtension ext = null;
            try
            {
                var isAdd = false;
                ext = prov.GetBO(code);
                if (ext == null)
                {
                    isAdd = true;
                    ext = prov.GetNewBO();
                    ext.Code = code;
                }
                ext.Name = name;
                ext.ExtensionTypeCode = extensionTypeCode;
                ext.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
                if (isAdd)
                    prov.AddBO(ext);
                else
                    prov.UpdateBO(ext, false, false);
            }
            finally
            {
                if (ext != null)
                    ext.Dispose();
            }
        }
        /// <summary>
        /// When no workflow has this name, a new script with that name is added first and then
        /// given its source. When one exists as a TORDENIA_WFSC object, its script is loaded by
        /// InternalKey. A workflow of any other object type leaves bo null and nothing is changed.
        /// The execution type is set just before the source file is loaded and compiled.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionHana sqlConn)
        {
            TordeniaWorkflow wfObject = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            TordeniaWorkflowScriptProvider prov = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript bo = null;
            if (wfObject == null)
            {
                bo = prov.GetNewBO();
                bo.Name = name;
                prov.AddBO(bo);
            }
            else if (wfObject.ObjType == "TORDENIA_WFSC")
            {
                bo = prov.GetBO(wfObject.InternalKey);
            }

            if (bo != null)
            {
                bo.ExecutionType = executionType;
                prov.UpdateSourceFromFileAndCompile(bo, sourceFilePath, sqlConn);
            }
        }
        private static void RunTableSqlScript(string tableScript, TordeniaDbConnection conn)
        {
        }

        /// <summary>
        /// Errors from AddUpdateUserFields reach the caller unchanged.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            var prov = new SboUserFieldMDProvider(conn);
            try
            {
                prov.AddUpdateUserFields(types); // if something goes wrong in the transaction it is solved with exception and transaction rollback
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        private static void RunStoredProcedureSqlScript(string spScript, TordeniaDbConnection conn)
        {
            
        }

        /// <summary>
        /// Shortest overload: reuses code as the general parameter code.
        /// </summary>
        private static void AddUpdateExtensionParameter(
            string code, string name,
            string extensionCode, string convertorCode,
            string defaultValue, string grouping, TordeniaDbConnection conn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, code, grouping, conn);
        }
        /// <summary>
        /// Passes sequence 0 to the full overload.
        /// </summary>
        private static void AddUpdateExtensionParameter(
           string code, string name,
           string extensionCode, string convertorCode,
           string defaultValue,
           string generalParameterCode, string grouping, TordeniaDbConnection conn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, grouping, conn);
        }
        /// <summary>
        /// Same add-or-update pattern as AddUpdateExtension, keyed on the parameter code. Every
        /// field, including Sequence and Grouping, is set from the arguments even when an existing
        /// record is updated.
        /// </summary>
        private static void AddUpdateExtensionParameter(
            string code, string name,
            string extensionCode, string convertorCode,
            string defaultValue,
            string generalParameterCode, int sequence, string grouping, TordeniaDbConnection conn)
        {
            var prov = new TordeniaExtensionParameterProvider(conn);
            TordeniaExtensionParameter ext = null;
            try
            {
                var isAdd = false;
                ext = prov.GetBO(code);
                if (ext == null)
                {
                    isAdd = true;
                    ext = prov.GetNewBO();
                    ext.Code = code;
                }
                ext.Name = name;
                ext.ExtensionCode = extensionCode;
                ext.ConvertorCode = convertorCode;
                ext.GeneralParameterCode = generalParameterCode;
                ext.DefaultValue = defaultValue;
                ext.Sequence = sequence;
                ext.Grouping = grouping;
                if (isAdd)
                    prov.AddBO(ext);
                else
                    prov.UpdateBO(ext, false, false);
            }
            finally
            {
                if (ext != null)
                    ext.Dispose();
            }
        }
        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            string dbType;
          
            // Any server type other than HANA is handled as MSSQL, both for the block markers and
            // for skipping the HANA rewrites.
            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                dbType = "HANA";
                query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            }
            else dbType = "MSSQL";

            // Example: SELECT a --<?DB:HANA ,b--?> FROM t gives SELECT a  ,b FROM t on HANA and
            // SELECT a  FROM t otherwise.
            var startToken = "--<?DB:";
            var endToken = "--?>";
            var p = query.IndexOf(startToken);
            while (p >= 0)
            {
                var p2 = query.IndexOf(endToken, p);
                // A start marker with no end marker after it stops the scan, and the remaining
                // text is left as it is.
                if (p2 < 0) break;
                // The type name is compared case-sensitively, directly after the colon of the
                // start marker.
                if (query.Substring(p + startToken.Length, dbType.Length) == dbType)
                {
                    query =
                        query.Substring(0, p) +
                        query.Substring(p + startToken.Length + dbType.Length, p2 - p - startToken.Length - dbType.Length) +
                        query.Substring(p2 + endToken.Length);
                    // Moves the end position back by the length of the removed markers, so that
                    // the next search starts in the shortened text.
                    p2 -= (startToken.Length + dbType.Length + endToken.Length);
                }
                else
                {
                    query =
                        query.Substring(0, p) +
                        query.Substring(p2 + endToken.Length);
                    // After removing a whole block, the text that followed it now begins at p, so
                    // the next search starts there.
                    p2 = p;
                }
                p = query.IndexOf(startToken, p2);
            }
            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                // replace ISNULL with IFNULL
                var q = query.IndexOf("ISNULL(", StringComparison.OrdinalIgnoreCase);
                // The replacement has the same length, so x still points just past the new
                // IFNULL(; the match ignores case, so isnull( is rewritten too.
                while (q >= 0)
                {
                    var x = q + "ISNULL(".Length;
                    query = query.Substring(0, q) + "IFNULL(" + query.Substring(x);
                    q = query.IndexOf("ISNULL(", x, StringComparison.OrdinalIgnoreCase);
                }

                // replace @y with p_y when not preceded by a double quote and y being a letter (allow @1 .. @9 as parameters)
                q = query.IndexOf("@");
                // Example: WHERE k = @DocEntry becomes WHERE k = p_DocEntry, while an @ directly
                // after a double quote, or one followed by a digit such as @1, stays as it is.
                while (q >= 0)
                {
                    if (query[q - 1] != '"' && Char.IsLetter(query[q + 1]))
                        query = query.Substring(0, q) + "p_" + query.Substring(q + 1);
                    // Searching from q + 2 skips the inserted p_, or the @ and the character after
                    // it when nothing was replaced.
                    q = query.IndexOf("@", q + 2);
                }
            }
            return query;
        }
    }
}
