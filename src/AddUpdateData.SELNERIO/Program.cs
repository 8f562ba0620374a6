/*
 * Sets up a company database for the SELNERIO module from a single console run, in two transaction
 * scopes taken in a fixed order. The first scope opens an SboConnection and then does five things:
 * runs an embedded table script, registers one extension, writes three config codes, adds user
 * fields to several tables and runs an embedded view script. The second scope opens a separate SQL
 * connection, loads two workflow scripts from source files and compiles them. The extension,
 * config and workflow helpers look up their record by code or name, then either create it or
 * overwrite its fields, so repeated runs update those records rather than add new ones. The
 * helpers share only the static log, which is handed to the SQL script runner, and whatever
 * connection Main passes them.
 */
using System;
using System.Reflection;
using System.Transactions;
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
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SELNERIO;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.SELNERIO.Extensions.Interfacing;

namespace AddUpdateData
{
    class Program
    {
        /// <summary>
        /// Log for the current class
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Connection string for the Fensanix connection
        /// </summary>
        private const string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US_315;ExtraDb=TORDENIA_SBODemo_US_315;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        /// <summary>
        /// This folder is relative. Each workflow path in Main adds a subfolder and a .cs file that
        /// both carry the script's name, for example
        /// WorkflowScript_PrintSalesDeliveryDocumentsScript\WorkflowScript_PrintSalesDeliveryDocumentsScript.cs.
        /// </summary>
        private const string SCRIPT_ROOT = @"..\WorkflowScripts";

        /// <summary>
        /// Main method which starts the execution of the console application.
        /// </summary>
        /// <param name="args">Arguments of the console application.</param>
        private static void Main(string[] args)
        {
            // Everything up to and including the views runs in this first scope on one
            // SboConnection, and the scope is completed only if every step inside returned without
            // throwing.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();
                    Console.WriteLine("Connection is open to database");

                    #region Add tables
                    Console.WriteLine("Add tables");

                    // The script file is named after TordeniaPurchasePricesSELNERIOTable.NAME, the
                    // table that the purchase price business object is mapped to.
                    RunTableSqlScript("TORDENIA_SELNERIO_PUPR.sql", conn);

                    #endregion

                    #region Add extensions
                    Console.WriteLine("Add Extensions");
                    // The extension is stored by type and assembly name, so renaming or moving
                    // SboSalesDeliveryInterfaceSELNERIO requires running this tool again.
                    AddUpdateExtension("SELNERIO_IDLN", "SBO sales delivery im-/exporter for SELNERIO", typeof(SboSalesDeliveryInterfaceSELNERIO), "ISBOSDLN", conn);
                    #endregion

                    #region Add update config data
                    Console.WriteLine("Add update Config data");
                    // Each code is created on the first run and overwritten on later runs. All
                    // three are system configs with the CONVINT convertor code, and their values
                    // are passed as the strings "1", "2" and "3".
                    AddUpdateTordeniaConfig("SELNERIO_GPPL", @"Bruto aankoop prijslijst",
                        "CONVINT", true, "1", conn);
                    AddUpdateTordeniaConfig("SELNERIO_NPPL", @"Netto aankoop prijslijst",
                        "CONVINT", true, "2", conn);
                    AddUpdateTordeniaConfig("SELNERIO_LPPL", @"Landed costs aankoop prijslijst",
                        "CONVINT", true, "3", conn);
                    #endregion

                    #region Add UDF
                    Console.WriteLine("Add UDF");

                    #region Predefined

                    var catMd = new SboUserFieldMDProvider(conn);
                    catMd.AddUpdateUserfield("OCRG", new SboColumnDefinitionAttribute("U_TORDENIA_SELNERIO_NAME", @"Klant-/leveranciersgroepnaam", SboFieldType.Alpha, 50, SboFieldSubType.None));
                    // The name, length 3 and description are literals equal to the
                    // NumericCountryCode constants in TordeniaCountryTableSELNERIO, so a change to
                    // one must be repeated in the other.
                    catMd.AddUpdateUserfield("OCRY", new SboColumnDefinitionAttribute("U_TORDENIA_SELNERIO_LAND", @"Numerieke landcode", SboFieldType.Alpha, 3, SboFieldSubType.None));
                    // Only the name comes from the catalogue number definition; the length 30 and
                    // the description are literals equal to its LENGTH and DESCRIPTION constants.
                    catMd.AddUpdateUserfield("OSCN", new SboColumnDefinitionAttribute(TordeniaAlternateCatNumTableSELNERIO.Columns.CatNum.NAME, @"Business Partner CatNum", SboFieldType.Alpha, 30, SboFieldSubType.None));

                    // The three ODLN count fields take their names from
                    // TordeniaDocumentColumnsSELNERIO. Their type Numeric, size 11 and
                    // descriptions are repeated here as literals matching that class's TYPE, SIZE
                    // and DESCR constants.
                    catMd.AddUpdateUserfield("ODLN", new SboColumnDefinitionAttribute(TordeniaDocumentColumnsSELNERIO.NumberOfColli.NAME, @"Aantal collie", SboFieldType.Numeric, 11, SboFieldSubType.None));

                    catMd.AddUpdateUserfield("ODLN", new SboColumnDefinitionAttribute(TordeniaDocumentColumnsSELNERIO.NumberOfHalfPallets.NAME, @"Aantal halve palletten", SboFieldType.Numeric, 11, SboFieldSubType.None));

                    catMd.AddUpdateUserfield("ODLN", new SboColumnDefinitionAttribute(TordeniaDocumentColumnsSELNERIO.NumberOfPallets.NAME, @"Aantal palletten", SboFieldType.Numeric, 11, SboFieldSubType.None));

                    catMd.AddUpdateUserfield("POR1", new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_DISC", @"Discount", SboFieldType.Float, 11, SboFieldSubType.Percentage));
                    catMd.AddUpdateUserfield("POR1", new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_SURC", @"Surcharge", SboFieldType.Float, 11, SboFieldSubType.Percentage));
                    catMd.AddUpdateUserfield("POR1", new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_ADDDISC", @"Meerprijs %", SboFieldType.Float, 11, SboFieldSubType.Percentage));
                    // This POR1 field uses the Price subtype, while the other POR1 fields added
                    // here use Percentage.
                    catMd.AddUpdateUserfield("POR1", new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_PRTH", @"Prijs per 1000", SboFieldType.Float, 11, SboFieldSubType.Price));
                    catMd.AddUpdateUserfield("POR1", new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_TRCO", @"Transport cost %", SboFieldType.Float, 11, SboFieldSubType.Percentage));
                    catMd.AddUpdateUserfield("POR1", new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_EXCO", @"Extra cost %", SboFieldType.Float, 11, SboFieldSubType.Percentage));

                    // Size 10 holds both strings the converter writes, "Stuk" and "1000". The
                    // default "Stuk" reads back through the converter as
                    // TordeniaPriceSettingSELNERIO.Stuk.
                    SboColumnDefinitionAttribute attr = new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_PRIC", @"Prijssetting", SboFieldType.Alpha, 10, SboFieldSubType.None);
                    attr.SboBOColumnConverterType = typeof(TordeniaPriceSettingConvertorSELNERIO);
                    attr.DefaultValue = "Stuk";
                    attr.IsMandatory = true;
                    catMd.AddUpdateUserfield("OITM", attr);

                    // The name, description, size 1 and default "N" repeat the HidePurchasePopUp
                    // constants of TordeniaDocumentColumnsSELNERIO as literals. The field uses the
                    // same boolean converter as IsDefault on the purchase price object.
                    SboColumnDefinitionAttribute hidePurhcAttr = new SboColumnDefinitionAttribute(@"U_TORDENIA_SELNERIO_HPPU", @"Verberg aankoop voorstellen", SboFieldType.Alpha, 1, SboFieldSubType.None);
                    hidePurhcAttr.DefaultValue = "N";
                    hidePurhcAttr.SboBOColumnConverterType = typeof(SboBooleanConvertor);
                    hidePurhcAttr.IsMandatory = true;
                    catMd.AddUpdateUserfield("OPOR", hidePurhcAttr);
                    #endregion
                    #endregion

                    #region add views
                    Console.WriteLine("Add views");
                    RunViewSqlScript("TORDENIA_SELNERIO_TRANS_O_FLEX.sql", conn);
                    #endregion
                }

                // This call is reached after the using block has disposed the connection, and an
                // exception anywhere above skips it.
                scope.Complete();
            }
            // A new scope and a separate SQL connection are used to load the workflows. The first
            // scope has already been completed, so Main does not undo its work if anything from
            // here on fails.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var sqlConn = new TordeniaDbConnectionSql(CONNECTION_STRING))
                {
                    sqlConn.Open();
                    Console.WriteLine("Connection is open to database");

                    #region add workflow scripts
                    Console.WriteLine("Add workflows");
                    // The hook script gets execution type HOOK_FLOW and the print script gets
                    // SUB_FLOW; each name is the lookup key on later runs.
                    AddUpdateWorkflowScript("HOOK_FLOW", @"SalesDeliveryCreatedHookScript", SCRIPT_ROOT + @"\WorkflowScript_SalesDeliveryCreatedHookScript\WorkflowScript_SalesDeliveryCreatedHookScript.cs", sqlConn);
                    AddUpdateWorkflowScript("SUB_FLOW", @"PrintSalesDeliveryDocumentsScript", SCRIPT_ROOT + @"\WorkflowScript_PrintSalesDeliveryDocumentsScript\WorkflowScript_PrintSalesDeliveryDocumentsScript.cs", sqlConn);
                    #endregion
                }

                scope.Complete();
                Console.WriteLine("Done ...");
            }
        }

        /// <summary>
        /// Creates or updates a workflow with a workflow script.
        /// </summary>
        /// <param name="executionType">Execution type of the workflow.</param>
        /// <param name="name">Name of the workflow.</param>
        /// <param name="sourceFilePath">Source file path.</param>
        /// <param name="sqlConn">The SQLConn.</param>
        private static void AddUpdateWorkflowScript(string executionType, string name,
            string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            //Find the original workflow
            var originalWorkflowParameterProvider = new TordeniaWorkflowProvider(sqlConn);
            // The workflow is found by name only, so renaming it in Main adds a new script rather
            // than updating the old one.
            var workflow = originalWorkflowParameterProvider.GetWorkflowByName(name);

            //Create the workflow script provider
            var spProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript sp = null;

            // There are three cases. If no workflow has this name, a new script is created and
            // added. If the workflow's ObjType is "TORDENIA_WFSC", its script is loaded by
            // InternalKey. For any other ObjType, sp stays null and the method returns without
            // changing anything.
            if (workflow == null)
            {
                sp = spProvider.GetNewBO();
                sp.Name = name;
                spProvider.AddBO(sp);
            }
            else if (workflow.ObjType == "TORDENIA_WFSC")
            {
                //Get the original workflow script
                sp = spProvider.GetBO(workflow.InternalKey);
            }

            if (sp != null)
            {
                sp.ExecutionType = executionType;
                // This runs for new and existing scripts alike, so every run of the tool sets the
                // execution type, reloads the source from the file and recompiles it.
                spProvider.UpdateSourceFromFileAndCompile(sp, sourceFilePath, sqlConn);
            }
        }

        /// <summary>
        /// Adds or updates a TORDENIA Config code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="name">The name.</param>
        /// <param name="convertorCode">The convertor code.</param>
        /// <param name="isSystemConfig">if set to <c>true</c> [is system config].</param>
        /// <param name="configValue">The config value.</param>
        /// <param name="conn">The conn.</param>
        private static void AddUpdateTordeniaConfig(string code, string name, string convertorCode, bool isSystemConfig, string configValue, TordeniaDbConnection conn)
        {
            // Existing config is updated by setting properties and saved with UpdateBO, as in
            // AddUpdateExtension.
            var configProvider = new TordeniaConfigProvider(conn);
            TordeniaConfig config = null;
            try
            {
                bool create = false;
                // The code is the key, and a null result is the only case in which a new config is
                // created with that code.
                config = configProvider.GetBO(code);
                if (config == null)
                {
                    create = true;
                    config = configProvider.GetNewBO();
                    config.Code = code;
                }

                // These four fields are written on every run, so a config value changed in the
                // database after setup is reset to the one Main passes; for example, SELNERIO_NPPL
                // goes back to "2".
                config.Name = name;
                config.ConvertorCode = convertorCode;
                config.IsSystemConfig = isSystemConfig;
                config.ConfigValue = configValue;

                if (create)
                {
                    configProvider.AddBO(config);
                }
                else
                {
                    configProvider.UpdateBO(config);
                }
            }
            finally
            {
                // config stays null if GetBO or GetNewBO threw, so only an object that was
                // actually obtained is disposed, whether the add or update succeeded or failed.
                if (config != null)
                {
                    config.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs sql script for tables
        /// </summary>
        /// <param name="tableScript">Script name</param>
        private static void RunTableSqlScript(String tableScript, TordeniaDbConnection conn)
        {
            // The resource is read from the assembly that defines SboCommands, using a fixed
            // Tables prefix plus the file name; for example, TORDENIA_SELNERIO_PUPR.sql gives a
            // name ending in Scripts.Tables.TORDENIA_SELNERIO_PUPR.sql. The helper gets s_log for
            // its logging.
            String script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), "Fensanix.Sbo.Logex.SELNERIO.Scripts.Tables." + tableScript);
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }

        /// <summary>
        /// Runs sql script for views
        /// </summary>
        /// <param name="viewScript">Script name</param>
        private static void RunViewSqlScript(string viewScript, TordeniaDbConnection conn)
        {
            // This works the same way as the table runner except for the Views prefix, so a view
            // script must be embedded under that prefix in the same assembly.
            string script = ResourceHelper.ReadResourceContentAsString(Assembly.GetAssembly(typeof(SboCommands)), "Fensanix.Sbo.Logex.SELNERIO.Scripts.Views." + viewScript);
            SboRecordsetHelper.RunSqlScript(s_log, script, conn);
        }

        /// <summary>
        /// Adds or updates a TORDENIA extension.
        /// </summary>
        /// <param name="code">The code of the extension.</param>
        /// <param name="name">The name of the extension.</param>
        /// <param name="type">The type of the extension.</param>
        /// <param name="extensionTypeCode">The extension type code of the extension.</param>
        /// <param name="conn">The connection.</param>
        private static void AddUpdateExtension(String code, String name, Type type, String extensionTypeCode, SboConnection conn)
        {
            var extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                bool create = false;
                // The extension is looked up by code. A null result creates a new extension with
                // that code, and any other result is updated in place with the same fields.
                extension = extensionProvider.GetBO(code);
                if (extension == null)
                {
                    create = true;
                    extension = extensionProvider.GetNewBO();
                    extension.Code = code;
                }

                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (create)
                {
                    extensionProvider.AddBO(extension);
                }
                else
                {
                    extensionProvider.UpdateBO(extension);
                }
            }
            finally
            {
                if (extension != null)
                {
                    extension.Dispose();
                }
            }
        }
    }
}
