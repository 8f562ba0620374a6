/*
 * Opens one connection inside a transaction scope and, through a single user-field metadata
 * provider, adds or updates a fixed list of user-defined fields on the OCRD, OITM, ORDR and RDR1
 * tables. Each field is built as a fresh SboColumnDefinitionAttribute and passed to
 * AddUpdateUserfield together with whichever table name is current at that point, so the calls
 * must stay in the written order. The scope is completed only after the connection block has
 * closed without an exception. Two helper methods follow the same look-up-then-add-or-update
 * pattern: one for extension records found by code, and one for workflow scripts found by workflow
 * name, whose source is then loaded from a file and compiled.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace AddUpdateScript
{
    /// <summary>
    /// Console entry class; all members are static, so the fields below are shared by Main and both
    /// helpers.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Resolved once at type initialisation; GetCurrentMethod runs inside Program's static
        /// initializer, so DeclaringType is Program and the logger is keyed to that class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Semicolon-separated key=value pairs handed unchanged to SboConnection; besides server,
        /// company and extra database, and user credentials, it carries pool bounds of 2 and 10 and
        /// the server type and database culture.
        /// </summary>
        private static string CONNECTION_STRING = "Server=sbo-server.example;CompanyDB=SBODemo_US_43;ExtraDb=TORDENIA_SBODemo_US_43;UseTrusted=False;DbUserName=sa;DbPassword=<DB_PASSWORD>;UserName=manager;Password=<SBO_PASSWORD>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2012;DBCultureInfo=en-US;LicenseServer=sbo-server.example:30000";
        /// <summary>
        /// Relative path with two parent-directory steps (each doubled backslash is one backslash
        /// in the string), so it resolves against the process working directory rather than the
        /// executable's location.
        /// </summary>
        private static string SCRIPT_ROOT = "..\\..\\WorkflowScripts";

        /// <summary>
        /// Runs every user-field definition below in one pass; nothing is read from the command
        /// line, and progress is reported only through the two console messages.
        /// </summary>
        private static void Main(string[] args)
        {
            // Wraps the whole connection block, so the field changes share one scope that is
            // completed only at the end of this block.
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The using disposes the connection when the block ends, including when an
                // AddUpdateUserfield call throws.
                using (var sboConn = new SboConnection(CONNECTION_STRING))
                {
                    // Opened before the provider is built, and every provider call below goes
                    // through this same connection.
                    sboConn.Open();
                    Console.WriteLine("Connection is open to database");

                    // One provider instance is reused for every field below; it receives only a
                    // table name and a column definition per call.
                    SboUserFieldMDProvider ufProvider = new SboUserFieldMDProvider(sboConn);


                    #region FENSANIX USERFIELDS

                    // -------------------------------------------------------------------------------------
                    // THIS SECTION CONTAINS THE ADD USERFIELD COMMANDS
                    // -------------------------------------------------------------------------------------
                    string tableName = string.Empty;
                    // Both tableName and col are reassigned throughout the region; each
                    // AddUpdateUserfield call uses whatever table name was set most recently above
                    // it, so moving a block changes which table its fields land on.
                    SboColumnDefinitionAttribute col = null;
                    // Fields from here down to the OITM switch go to OCRD, all Alpha with subtype
                    // None and sizes of 10 or 8.
                    tableName = "OCRD";
                    col = new SboColumnDefinitionAttribute("CustNum", "Klantennummer", SboFieldType.Alpha, 10, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("DelDay2", "2de leveringsdag", SboFieldType.Alpha, 10, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("PrefCom", "Communicatie via", SboFieldType.Alpha, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Acquaint", "Leren kennen via", SboFieldType.Alpha, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("PrefCom", "Communicatie via", SboFieldType.Alpha, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // All definitions from here down to the RDR1 switch go to OITM.
                    tableName = "OITM";
                    // Each definition lists, in order, the field name, its description, the field
                    // type, a size and a subtype; these title fields are Memo with a size of 8.
                    col = new SboColumnDefinitionAttribute("TitFaBL1", "Titel facturatiebijlage 1", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("TitFaBL2", "Titel facturatiebijlage 2", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("TitFaBL3", "Titel facturatiebijlage 3", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("TitFaBL4", "Titel facturatiebijlage 4", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("TitLeg1", "Titel legpatroon 1", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("TitLeg2", "Titel legpatroon 2", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("TitLeg3", "Titel legpatroon 3", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("TitLeg4", "Titel legpatroon 4", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("VastOpm", "Vaste opmerking per artikel", SboFieldType.Memo, 8, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("Hardheid", "Hardheid", SboFieldType.Alpha, 20, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // The attachment and pattern fields below are Memo with a size of 250 and the
                    // Link subtype, unlike the size-8 Memo titles above.
                    col = new SboColumnDefinitionAttribute("BLFact1", "Bijlage bij factuur 1", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("BLFact2", "Bijlage bij factuur 2", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("BLFact3", "Bijlage bij factuur 3", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("BLFact4", "Bijlage bij factuur 4", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("Legpat1", "Legpatroon 1", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Legpat2", "Legpatroon 2", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Legpat3", "Legpatroon 3", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Legpat4", "Legpatroon 4", SboFieldType.Memo, 250, SboFieldSubType.Link);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("OrgArt", "Oorspronkelijk artikelnummer", SboFieldType.Alpha, 20, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("OrgArtC", "Oorspronkelijk artikelnummer (controle)", SboFieldType.Alpha, 20, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // The price fields use the Float type with the Price subtype and a size of 4;
                    // Prijs1 to Prijs5 and LastPric share this shape.
                    col = new SboColumnDefinitionAttribute("Prijs1", "Prijs 1 - Aanb vkp ex btw", SboFieldType.Float, 4, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs2", "Prijs 2 - Geaff tnz ex btw ", SboFieldType.Float, 4, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs3", "Prijs 3 - Net ikp ex btw", SboFieldType.Float, 4, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs4", "Prijs 4 – Beursprijs", SboFieldType.Float, 4, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs5", "Prijs 5 - Soldenprijs", SboFieldType.Float, 4, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("LastPric", "Laatste aankoopprijs", SboFieldType.Float, 4, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("LocToon", "Locatie Toonzaal", SboFieldType.Alpha, 30, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("LocSample", "Locatie stalen", SboFieldType.Alpha, 30, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    col = new SboColumnDefinitionAttribute("OrgArtOk", "Origineel art", SboFieldType.Alpha, 1, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    // This OrgArtOk definition carries a different description and a default
                    // value, unlike the one passed just above it.
                    col = new SboColumnDefinitionAttribute("OrgArtOk", "Origineel Artikel Check", SboFieldType.Alpha, 1, SboFieldSubType.None);
                    // Set on the attribute before the call so the default of "1" is part of the
                    // definition handed to the provider; it fits the field size of 1.
                    col.DefaultValue = "1";
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // Date fields here are all declared with a size of 4 and subtype None.
                    col = new SboColumnDefinitionAttribute("LastDat", "Prijs 1 - Laatste aankoopdatum", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs1Date", "Prijs 1 - Laatste update", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs2Date", "Prijs 2 - Laatste update", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs3Date", "Prijs 3 - Laatste update", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs4Date", "Prijs 4 - Laatste update", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs5Date", "Prijs 5 - Laatste update", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs5DateF", "Prijs 5 - geldig vanaf", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("Prijs5DateT", "Prijs 5 - geldig tot", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // Switches to RDR1 for one field only; the next block moves on to ORDR.
                    tableName = "RDR1";
                    col = new SboColumnDefinitionAttribute("U_TORDENIA_AMBA", "Allow multiple batches", SboFieldType.Alpha, 1, SboFieldSubType.None);
                    // Attaches SboBooleanConvertor as the column's converter type; the field
                    // itself stays Alpha with a size of 1.
                    col.SboBOColumnConverterType = typeof(SboBooleanConvertor);
                    // The one-character default "N" fits within the declared size of 1.
                    col.DefaultValue = "N";
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // Order-level fields; these four go to ORDR until the table name is changed
                    // again below.
                    tableName = "ORDR";
                    col = new SboColumnDefinitionAttribute("plandate", "Vast afgespr lev-afh datum", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("estdate", "Geschatte leveringdatum", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("OpItms", "Document print", SboFieldType.Numeric, 1, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    // Declared as Float with the Price subtype but a size of 1, unlike the size-4
                    // price fields on OITM.
                    col = new SboColumnDefinitionAttribute("Payadva", "Betaald voorschot", SboFieldType.Float, 1, SboFieldSubType.Price);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    // Switches back to RDR1, so every remaining definition in this region goes to
                    // that table rather than ORDR.
                    tableName = "RDR1";
                    col = new SboColumnDefinitionAttribute("BvAantal", "Bevestigd aantal", SboFieldType.Float, 1, SboFieldSubType.Quantity);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("BvNum", "Bevestigingsnummer", SboFieldType.Numeric, 10, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("BvDat", "Bevestigingsdatum", SboFieldType.Date, 4, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    // Uses the Sum subtype, unlike the Price and Quantity subtypes on the other
                    // Float fields.
                    col = new SboColumnDefinitionAttribute("ppvkpe", "prijs per verkoopeenheid", SboFieldType.Float, 4, SboFieldSubType.Sum);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("SecOms", "Tweede omschrijving", SboFieldType.Alpha, 50, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("stocksu", "Stock in vkeh", SboFieldType.Float, 1, SboFieldSubType.Quantity);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("OrgArt", "Oud artikelnummer", SboFieldType.Alpha, 20, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);
                    col = new SboColumnDefinitionAttribute("GLLOCALNAME", "Grootboek Naam", SboFieldType.Alpha, 100, SboFieldSubType.None);
                    ufProvider.AddUpdateUserfield(tableName, col);

                    #endregion
                }

                // Reached only if every call above returned normally; by this point the inner
                // using has already disposed the connection.
                transaction.Complete();
            }

            // Printed after the transaction scope is disposed, whether or not its contents were
            // already committed.
            Console.WriteLine("Done ...");
        }

        /// <summary>
        /// Creates or updates the extension record with the given code, setting its name, type code
        /// and a type string built from the given Type, then disposes the record whether or not the
        /// save succeeded.
        /// </summary>
        private static void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode, TordeniaDbConnectionSql conn)
        {
            // A new provider is built per call on the supplied connection; no provider state is
            // kept between calls.
            TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(conn);
            TordeniaExtension exetension = null;
            try
            {
                Boolean isNewExtension = false;
                // A null result is taken to mean no record with this code exists yet, which
                // selects the add path below.
                exetension = extensionProvider.GetBO(code);
                if (exetension == null)
                {
                    isNewExtension = true;
                    exetension = extensionProvider.GetNewBO();
                    // Code is assigned only to new records; an existing record keeps the code it
                    // was found by.
                    exetension.Code = code;
                }
                // Name, type code and type string are overwritten on both paths, so repeated calls
                // with new values replace the stored ones.
                exetension.Name = name;
                exetension.ExtensionTypeCode = extensionTypeCode;
                // Stores the string returned by ReflectionHelper.GetTypeAndAssemblyName for the
                // given Type rather than the Type object itself.
                exetension.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
                // The flag set during lookup decides between inserting and updating, so a record
                // loaded by GetBO is never added a second time.
                if (isNewExtension == true)
                {
                    extensionProvider.AddBO(exetension);
                }
                else
                {
                    extensionProvider.UpdateBO(exetension, false, false);
                }
            }
            finally
            {
                // If GetBO or GetNewBO throws, exetension is still null and there is nothing to
                // dispose.
                if (exetension != null)
                {
                    exetension.Dispose();
                }
            }
        }

        /// <summary>
        /// Finds the workflow by name, creates a script if none exists, and then sets its execution
        /// type and compiles its source from the given file; nothing happens when a workflow with
        /// that name exists under another ObjType.
        /// </summary>
        private static void AddUpdateWorkflowScript(string executionType, string name, string sourceFilePath, TordeniaDbConnectionSql sqlConn)
        {
            // The lookup is by workflow name, and its result decides which of the three cases
            // below applies.
            TordeniaWorkflow workflow = new TordeniaWorkflowProvider(sqlConn).GetWorkflowByName(name);
            TordeniaWorkflowScriptProvider workflowScriptProvider = new TordeniaWorkflowScriptProvider(sqlConn);
            TordeniaWorkflowScript workflowScript = null;
            // A new script is added carrying only its name; its execution type and source are
            // applied afterwards through the same path used for an existing script.
            if (workflow == null)
            {
                workflowScript = workflowScriptProvider.GetNewBO();
                workflowScript.Name = name;
                workflowScriptProvider.AddBO(workflowScript);
            }
            else if (workflow.ObjType == "TORDENIA_WFSC")
            {
                // The stored workflow is loaded as a script only when its ObjType is TORDENIA_WFSC.
                workflowScript = workflowScriptProvider.GetBO(workflow.InternalKey);
            }
            // Still null only when a workflow exists but is not a script, in which case the
            // execution type and source file are ignored.
            if (workflowScript != null)
            {
                workflowScript.ExecutionType = executionType;
                // Receives the SQL connection again alongside the script, so loading the file and
                // compiling use the same connection as the lookup.
                workflowScriptProvider.UpdateSourceFromFileAndCompile(workflowScript, sourceFilePath, sqlConn);
            }
        }
    }
}
