/*
 * Registers three extensions and their parameters in the company database, inside one transaction,
 * for later lookup by code. Main opens a transaction scope and then a SQL connection that also
 * signs in through the DI API. It publishes that sign-in name and then runs the upsert helpers in
 * order. Each helper looks a row up by code, creates it when absent, overwrites its fields in both
 * cases and then adds or updates it, so a rerun refreshes existing rows. The parameter overloads
 * chain down to one method, filling the general code and the sequence with defaults.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Dralefen.Generators.BarcodeController;
using Fensanix.Sbo.Logex.Dralefen.Generators.BestBeforeDateGenerators;

namespace AddUpdateScript
{
    class Program
    {
        private static string CONNECTION_STRING =
            "Server=localhost;CompanyDB=SBODemo_US_317;ExtraDb=TORDENIA_SBODemo_US_317;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2005;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        private const string SCRIPT_ROOT = @"..\WorkflowScripts";

        static void Main(string[] args)
        {
            // Complete is reached only when every call inside the connection block returned
            // without throwing, so an exception anywhere above skips it.
            using (var txScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The true flag also opens the DI API connection, which is the SecondaryConnection
                // cast to SboConnection just below.
                using (var sqlConn = new TordeniaDbConnectionSql(CONNECTION_STRING, true/*connectDIAPI*/))
                {
                    // Must run before SecondaryConnection is read and before any provider uses the
                    // connection.
                    sqlConn.Open();
                    // the user its DI API connection signed in with, which the direct connection looks up for its adds
                    Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = ((SboConnection)sqlConn.SecondaryConnection).SboUserName;

                    Console.WriteLine("Connection is open to database");

                    Console.WriteLine("Workflows");

                    Console.WriteLine("Extensions");

                    // Each extension is written before its parameters, which point back to it
                    // through ExtensionCode.
                    AddUpdateExtension(DralefenBarcodeController.IDs.ExtCode, "IBarcodeController - Dralefen", typeof(DralefenBarcodeController), "IBC", sqlConn);
                    AddUpdateExtension(DralefenDefaultBestBeforeDateGenerator.IDs.ExtCode, "IDefaultBestBeforeDateGenerator - Dralefen", typeof(DralefenDefaultBestBeforeDateGenerator), "BBD_G", sqlConn);
                    // This parameter is attached to extension code DEBBDGEN, not to TEODBBDG. Its
                    // general code is BBDP-CU, the key that DralefenDefaultBestBeforeDateGenerator
                    // reads.
                    AddUpdateExtensionParameter("BBDP-CU", "Can user change the date (Y,N)", "DEBBDGEN", "CONVBOOL", "False", sqlConn);
                    // The code is the qualified "TEODBBDG.BBD-CUPG" constant, while the general
                    // code "BBD-CUPG" is the key GetGeneratorParameters reads for
                    // isUserAllowedToChangeDuringProduction.
                    AddUpdateExtensionParameter(DralefenDefaultBestBeforeDateGenerator.IDs.ExtParamChangeByUserDuringProduction, "Can the user change the bbd number during production? (Y/N)", DralefenDefaultBestBeforeDateGenerator.IDs.ExtCode, "CONVBOOL", "False", "BBD-CUPG", sqlConn);
                    // The general code "BBD-SCOP" is the key GetGeneratorParameters reads for
                    // saveOnProductionOrder.
                    AddUpdateExtensionParameter(DralefenDefaultBestBeforeDateGenerator.IDs.ExtParamOnChangeSaveOnProductionOrder, "Save changed bbd on production order? (Y/N)", DralefenDefaultBestBeforeDateGenerator.IDs.ExtCode, "CONVBOOL", "False", "BBD-SCOP", sqlConn);

                    AddUpdateExtension(DralefenBestBeforeDateReceptionGenerator.IDs.ExtCode, "IBestBeforeDateReceptionGenerator - Dralefen", typeof(DralefenBestBeforeDateReceptionGenerator), "IBBDRPG", sqlConn);
                    // Default "True" agrees with the fallback of true the reception generator uses
                    // when "BBDR-CU" is absent.
                    AddUpdateExtensionParameter(DralefenBestBeforeDateReceptionGenerator.IDs.ExtParamChangeByUserDuringReception, "Can the user change the generated best before date? (Y/N)", DralefenBestBeforeDateReceptionGenerator.IDs.ExtCode, "CONVBOOL", "True", "BBDR-CU", 0, sqlConn);
                }
                txScope.Complete();
            }
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Upserts one extension row keyed by code and stores the type as the string
        /// ReflectionHelper.GetTypeAndAssemblyName builds from it.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            var extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension extension = null;
            try
            {
                bool isNew = false;
                extension = extensionProvider.GetBO(code);
                // No row for this code: a new BO is created and only then given its code, since
                // the code is the key and is never changed on an existing row.
                if (extension == null)
                {
                    isNew = true;

                    extension = extensionProvider.GetNewBO();
                    extension.Code = code;
                }

                // These run for new and existing rows alike, so a rerun replaces the name, type
                // code and type string of an existing extension.
                extension.Name = name;
                extension.ExtensionTypeCode = extensionTypeCode;
                extension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);

                if (isNew)
                {
                    extensionProvider.AddBO(extension);
                }
                else
                {
                    extensionProvider.UpdateBO(extension, false, false);
                }
            }
            finally
            {
                // extension stays null when GetBO or GetNewBO threw; otherwise the BO is disposed
                // whether the add or update succeeded or failed.
                if (extension != null)
                {
                    extension.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates the script when no workflow has this name. It updates an existing workflow only
        /// when it is a script of type TORDENIA_WFSC, and skips any other kind.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            var workflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);

            var provider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript workflowScript = null;

            if (workflow == null)
            {
                // The new script is added holding only its name; the execution type and compiled
                // source are applied afterwards, through the same object, by the block below.
                workflowScript = provider.GetNewBO();
                workflowScript.Name = name;
                provider.AddBO(workflowScript);
            }
            else if (workflow.ObjType == "TORDENIA_WFSC")
            {
                // The workflow's InternalKey is the key of the script row.
                workflowScript = provider.GetBO(workflow.InternalKey);
            }

            if (workflowScript != null)
            {
                workflowScript.ExecutionType = executionType;
                // Runs for both new and existing scripts, so the stored source is always replaced
                // by the file's content.
                provider.UpdateSourceFromFileAndCompile(workflowScript, sourceFilePath, sqlConn);
            }
        }

        /// <summary>
        /// The general parameter code defaults to the code itself, so "BBDP-CU" above gets the
        /// general code "BBDP-CU".
        /// </summary>
        private static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, TordeniaDbConnectionSql sqlConn)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, code, sqlConn);
        }

        private static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, TordeniaDbConnectionSql sqlConn)
        {
            // Sequence defaults to 0.
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, sqlConn);
        }

        /// <summary>
        /// Upserts one extension parameter keyed by code, in the same way AddUpdateExtension
        /// upserts an extension.
        /// </summary>
        private static void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, int sequence, TordeniaDbConnectionSql sqlConn)
        {
            var extParamProvider = new TordeniaExtensionParameterProvider(sqlConn);
            TordeniaExtensionParameter extPam = null;
            try
            {
                bool isNew = false;
                extPam = extParamProvider.GetBO(code);
                if (extPam == null)
                {
                    isNew = true;

                    extPam = extParamProvider.GetNewBO();
                    extPam.Code = code;
                }

                // All six fields are overwritten on existing rows too, so a rerun resets
                // DefaultValue to the value passed here.
                extPam.Name = name;
                extPam.ExtensionCode = extensionCode;
                extPam.ConvertorCode = convertorCode;
                extPam.GeneralParameterCode = generalParameterCode;
                extPam.DefaultValue = defaultValue;
                extPam.Sequence = sequence;

                if (isNew)
                {
                    extParamProvider.AddBO(extPam);
                }
                else
                {
                    extParamProvider.UpdateBO(extPam, false, false);
                }
            }
            finally
            {
                // Disposes whichever BO was obtained, even when AddBO or UpdateBO threw.
                if (extPam != null)
                {
                    extPam.Dispose();
                }
            }
        }
    }
}
