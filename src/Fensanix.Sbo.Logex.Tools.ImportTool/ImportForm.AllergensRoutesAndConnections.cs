/*
 * Imports CSV data into the business database from a Windows form: item allergen links, route
 * templates with their stops, and bin put-away zones, plus helpers that pick files, resolve
 * configured connections and run the chosen import. The allergen, route and put-away imports each
 * take the first non-blank line as a header and require one or more named columns. They split
 * every later line with StringHelper.SplitCSV, reject a line whose field count differs from the
 * header, and copy fields onto business objects with SetValues. Their writes happen inside a
 * transaction scope that is completed only after every row succeeds, and their failures are
 * logged, shown in a message box and marked on the status label. The connection combo boxes each
 * fill their own name, connection-string and database-label slot through ref parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Label = System.Windows.Forms.Label;
using ComboBox = System.Windows.Forms.ComboBox;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class ImportForm : Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Imports item-allergen links from a CSV file so that the stored links match the file for
        /// every item code it mentions. New pairs are added, existing pairs are updated only when
        /// the can-contain flag differs, and pairs stored for those items but absent from the file
        /// are deleted. Example: item A1 has allergens X and Y stored; a file listing only A1 with
        /// X adds nothing, keeps X and deletes Y.
        /// </summary>
        private void ImportAllergens(string path, ImportTypes importType)
        {
            using (new Foundation.WinGui.CursorHelper(Cursors.WaitCursor))
            {
                // Converts the third field to a bool so it can be compared with the stored
                // CanContainAllergen flag.
                var boolConvertor = new SboBooleanConvertor();
                try
                {
                    string[] values = null;
                    var lines = File.ReadAllLines(path);
                    // i stays at the header's index after this loop, so the data loop below
                    // resumes at the next line.
                    var i = -1;
                    // The header is the first non-blank line, and its column names end up taken
                    // from a split on every comma or semicolon, while data lines go through
                    // StringHelper.SplitCSV.
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            values = lines[i].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (values.Length < 1)
                                break;
                            values = lines[i].Split(new[] { ',', ';' });
                            break;
                        }
                    }
                    // Reached when the file has no lines or only blank ones, since values is set
                    // from the first non-blank line.
                    if (values == null)
                        throw new Exception("File is empty !");
                    // Quotes, spaces and tabs are stripped from each header name before the column
                    // search.
                    for (int n = 0; n < values.Length; n++)
                        values[n] = values[n].Trim(' ', '\t', '"', '\'');
                    var itemCodeColumnIndex = -1;
                    // The comparison is exact and case-sensitive, and if the name appears twice
                    // the last index wins. A header without ItemCode stops the import before
                    // anything is written.
                    for (int n = 0; n < values.Length; n++)
                    {
                        if (String.Compare(values[n], "ItemCode") == 0)
                            itemCodeColumnIndex = n;
                    }
                    if (itemCodeColumnIndex < 0)
                        throw new Exception("ItemCode column not found !");
                    // Caches the stored allergens per item code, loaded the first time that code
                    // appears, so later rows for the same item and the final delete pass work on
                    // the same collection.
                    var allergensByItemCode = new TordeniaDictionary<string, Collection<TordeniaItemAllergen>>();
                    // Per item code, the allergen codes present in the file; anything stored for
                    // that item but not listed here is deleted at the end.
                    var allergensTypesNotToDelete = new TordeniaDictionary<string, List<string>>();
                    // Everything written below happens inside this scope; an exception skips
                    // scope.Complete and goes to the catch.
                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var conn = GetOpenTordeniaDbConnection())
                        {
                            var allergenProvider = new TordeniaItemAllergenProvider(conn);
                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    var csvValues = StringHelper.SplitCSV(lines[i]);
                                    // The message uses i + 1, so it shows the 1-based line number
                                    // of the file.
                                    if (csvValues.Length != values.Length)
                                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", i + 1, csvValues.Length, values.Length));
                                    for (int n = 0; n < values.Length; n++)
                                        csvValues[n] = csvValues[n].Trim(' ', '\t', '"', '\'');
                                    // The first field is used as the item code and the second as
                                    // the allergen code, whatever position the ItemCode column had
                                    // in the header.
                                    if (!allergensByItemCode.ContainsKey(csvValues[0]))
                                        allergensByItemCode.Add(csvValues[0], allergenProvider.GetAllergensOfItem(csvValues[0]));
                                    TordeniaItemAllergen tordeniaItemAllergen = allergensByItemCode[csvValues[0]].Where(x => x.ItemCode == csvValues[0] && x.AllergenCode == csvValues[1]).FirstOrDefault();
                                    // An existing link is reused; otherwise a new business object
                                    // is prepared, which is saved only in the branch below.
                                    TordeniaItemAllergen itemAllergen = tordeniaItemAllergen ?? allergenProvider.GetNewBO();
                                    // A new link is added only when the line has at least one
                                    // non-empty field. The provider checks it before AddBO, and
                                    // its allergen code is recorded so the delete pass keeps it.
                                    if (tordeniaItemAllergen == null && !string.IsNullOrEmpty(string.Concat(csvValues.Where(cv => !string.IsNullOrEmpty(cv)))))
                                    {
                                        SetValues(itemAllergen, values, csvValues);
                                        allergenProvider.CheckItemAllergen(itemAllergen);
                                        allergenProvider.AddBO(itemAllergen);
                                        if (!allergensTypesNotToDelete.ContainsKey(itemAllergen.ItemCode))
                                            allergensTypesNotToDelete.Add(itemAllergen.ItemCode, new List<string>());
                                        allergensTypesNotToDelete[itemAllergen.ItemCode].Add(itemAllergen.AllergenCode);
                                    }
                                    else if (!string.IsNullOrEmpty(string.Concat(csvValues.Where(cv => !string.IsNullOrEmpty(cv)).FirstOrDefault())))
                                    {
                                        // For an existing link only a change of the can-contain
                                        // flag leads to SetValues and UpdateBO; other differing
                                        // fields are left as stored. The code is recorded either
                                        // way so the link survives the delete pass.
                                        bool isModified = false;
                                        if ((bool)boolConvertor.ConvertColumnToBOProperty(csvValues[2]) != tordeniaItemAllergen.CanContainAllergen)
                                        {
                                            isModified = true;
                                        }
                                        if(isModified)
                                        {
                                            SetValues(itemAllergen, values, csvValues);
                                            allergenProvider.UpdateBO(itemAllergen, false, false);
                                        }
                                        if (!allergensTypesNotToDelete.ContainsKey(itemAllergen.ItemCode))
                                            allergensTypesNotToDelete.Add(itemAllergen.ItemCode, new List<string>());
                                        allergensTypesNotToDelete[itemAllergen.ItemCode].Add(itemAllergen.AllergenCode);
                                    }
                                }
                            }
                            // Runs after every line is read; ToList takes a snapshot of the links
                            // to delete before DeleteBO is called for each.
                            foreach (var itemCode in allergensByItemCode.Keys)
                                foreach (var tordeniaItemAllergen in allergensByItemCode[itemCode].Where(ipa => !allergensTypesNotToDelete[itemCode].Contains(ipa.AllergenCode)).ToList())
                                    allergenProvider.DeleteBO(tordeniaItemAllergen);
                        }
                        // Reached only when reading, adding, updating and deleting all finished
                        // without an exception.
                        scope.Complete();
                        SetStatusLabel(StatusType.Finished, null);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including the header checks, is logged with its exception,
                    // shown in full and marked on the status label.
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error, null);
                }
            }
        }

        /// <summary>
        /// Reads a UTF-8 CSV file and passes each row, parsed as T by
        /// SboBusinessObjectHelper.ReadFromCSV, to SboUserObjectMDProvider.AddUpdateData on the
        /// given connection. Blank lines are removed by the split on CR and LF, so a CRLF pair
        /// yields no empty row.
        /// </summary>
        private void ImportUserDefinedObjectData<T>(string csvFilePath, SboConnection conn) where T : new()
        {
            // xsd holds the whole file text, which is split into lines below.
            var xsd = File.ReadAllText(csvFilePath, System.Text.Encoding.UTF8);
            var provider = new SboUserObjectMDProvider(conn);
            foreach (var row in SboBusinessObjectHelper.ReadFromCSV<T>(xsd.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries), true))
            {
                provider.AddUpdateData(row, null, null);
            }
        }

        /// <summary>
        /// Lets the user pick a .csv file and writes the chosen path into the given text box; a
        /// cancelled dialog leaves the box unchanged. Whatever the box already holds is used as the
        /// dialog's initial directory.
        /// </summary>
        private void OpenFileDialogForCSV(Foundation.WinGui.Sbo.TextBox csvFilePathTextBox)
        {
            if (!string.IsNullOrEmpty(csvFilePathTextBox.Text))
            {
                openFileDialog1.InitialDirectory = csvFilePathTextBox.Text;
            }
            openFileDialog1.Filter = "CSV Files|*.csv";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                csvFilePathTextBox.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Both route browse buttons share OpenFileDialogForCSV, each passing the text box whose
        /// path the route import reads.
        /// </summary>
        private void m_btnBrowseImportRouteHeader_Click(object sender, EventArgs e)
        {
            this.OpenFileDialogForCSV(this.m_txtFileLocationImportRouteHeader);
        }

        private void m_btnBrowseImportRouteLine_Click(object sender, EventArgs e)
        {
            this.OpenFileDialogForCSV(this.m_txtFileLocationImportRouteLine);
        }

        /// <summary>
        /// Imports route templates from a header file and their stops from a line file within one
        /// transaction scope. Each header row creates or updates a template keyed by its Code
        /// column and clears its stop list, then ReadAndAddRouteTemplateLines adds the stops.
        /// Example: a header file with R1 and a line file with two R1 rows clears R1's stops and
        /// then gives it those two.
        /// </summary>
        private void m_btnImportRoute_Click(object sender, EventArgs e)
        {
            using (new Foundation.WinGui.CursorHelper(Cursors.WaitCursor))
            {
                // reading headers
                SetStatusLabel(StatusType.Info, "Importing Route Templates CSV files...");
                var fileInfoHeader = new FileInfo(m_txtFileLocationImportRouteHeader.Text);
                var fileInfoLine = new FileInfo(m_txtFileLocationImportRouteLine.Text);
                // Declared outside the try so the catch can report the index of the line being
                // read when a lookup fails.
                int i = -1;
                //check if files exists
                if (!fileInfoHeader.Exists || !fileInfoLine.Exists)
                {
                    // Both files are checked before any reading; a missing one ends the click with
                    // only a status message.
                    SetStatusLabel(StatusType.Error, "Either route template header file or route template line file does not exist");
                    return;
                }
                try
                {
                    string[] values = null;
                    // Header parsing works as in the allergen import: first non-blank line, split
                    // on commas or semicolons, quotes and whitespace trimmed.
                    var lines = File.ReadAllLines(m_txtFileLocationImportRouteHeader.Text);
                    i = -1;
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            values = lines[i].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (values.Length < 1)
                                break;
                            values = lines[i].Split(new[] { ',', ';' });
                            break;
                        }
                    }
                    if (values == null)
                        throw new Exception("File is empty !");
                    for (int n = 0; n < values.Length; n++)
                        values[n] = values[n].Trim(' ', '\t', '"', '\'');
                    var codeColumnIndex = -1;
                    // The Code column is found by an exact, case-sensitive match, and its index
                    // gives the template key below.
                    for (int n = 0; n < values.Length; n++)
                    {
                        if (String.Compare(values[n], "Code") == 0)
                            codeColumnIndex = n;
                    }
                    if (codeColumnIndex < 0)
                        throw new Exception("Code column not found !");
                    // Maps each template code to the object built from the header file so the stop
                    // lines can find their parent by code; a repeated code replaces the earlier
                    // entry.
                    var dicTordeniaRouteTemplate = new TordeniaDictionary<string, TordeniaRouteTemplate>();

                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // The same SBO connection serves the header rows and is passed on to the
                        // stop import.
                        using (var routeConnection = this.GetOpenSboConnection())
                        {
                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    var csvValues = StringHelper.SplitCSV(lines[i]);
                                    if (csvValues.Length != values.Length)
                                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", i + 1, csvValues.Length, values.Length));
                                    for (int n = 0; n < values.Length; n++)
                                        csvValues[n] = csvValues[n].Trim(' ', '\t', '"', '\'');
                                    // The provider is built on the import's open connection.
                                    var tordeniaMaterialSerialNoProvider = new TordeniaRouteTemplateProvider(routeConnection);
                                    // A null result is treated as an unknown code: a new template
                                    // is created and saved with AddBO instead of UpdateBO.
                                    using (var tordeniaRouteTemplate = tordeniaMaterialSerialNoProvider.GetBO(csvValues[codeColumnIndex]))
                                    {
                                        TordeniaRouteTemplate route = tordeniaRouteTemplate ?? tordeniaMaterialSerialNoProvider.GetNewBO();
                                        // Clearing the stops means the stops from the line file
                                        // replace, rather than extend, the template's list.
                                        route.Stops.Clear();
                                        dicTordeniaRouteTemplate[csvValues[codeColumnIndex]] = route;
                                        this.SetValues(route, values, csvValues);
                                        if (tordeniaRouteTemplate == null)
                                        {
                                            tordeniaMaterialSerialNoProvider.AddBO(route);
                                        }
                                        else
                                        {
                                            tordeniaMaterialSerialNoProvider.UpdateBO(route, false, false);
                                        } 
                                    }
                                }
                            }
                            // Runs after all header rows inside the same scope, so a failure in
                            // the stops prevents scope.Complete for the headers too.
                            ReadAndAddRouteTemplateLines(dicTordeniaRouteTemplate, routeConnection);
                        }
                        scope.Complete();
                    }
                    SetStatusLabel(StatusType.Finished, null);
                }
                catch(Exception ex)
                {
                    if (ex.Message == "The given key was not present in the dictionary.")
                    {
                        s_log.Error("", ex);
                        MessageBox.Show(this, "There is an error in line " + i.ToString() +" in the route headers." , Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetStatusLabel(StatusType.Error, null);
                    }
                    else
                    {
                    // Other errors show the full exception text; for a stop-line failure this
                    // follows the message already shown by ReadAndAddRouteTemplateLines.
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error, null);
                    }
                }
            }
        }

      /// <summary>
      /// Reads the stop file and appends one new stop per line to the parent template in the
      /// dictionary, saving the whole template after each stop. Example: two lines for R1 give two
      /// UpdateBO calls on R1, the second with both stops. Header errors are thrown before the try
      /// block and reach the caller unwrapped.
      /// </summary>
      private  void ReadAndAddRouteTemplateLines(TordeniaDictionary<string, TordeniaRouteTemplate> dicTordeniaRouteTemplate, SboConnection routeConnection)
        {
            string[] values = null;
            var lines = File.ReadAllLines(m_txtFileLocationImportRouteLine.Text);
            var i = -1;
            while (++i < lines.Length)
            {
                if (!String.IsNullOrEmpty(lines[i].Trim()))
                {
                    values = lines[i].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                    if (values.Length < 1)
                        break;
                    values = lines[i].Split(new[] { ',', ';' });
                    break;
                }
            }
            if (values == null)
                throw new Exception("File is empty !");
            for (int n = 0; n < values.Length; n++)
                values[n] = values[n].Trim(' ', '\t', '"', '\'');
            var parentCodeColumnIndex = -1;
            // The header must contain ParentCode; the parent code itself is read from the first
            // field of each line.
            for (int n = 0; n < values.Length; n++)
            {
                if (String.Compare(values[n], "ParentCode") == 0)
                    parentCodeColumnIndex = n;
            }
            if (parentCodeColumnIndex < 0)
                throw new Exception("ParentCode column not found !");

            try
            {
                while (++i < lines.Length)
                {
                    if (!String.IsNullOrEmpty(lines[i].Trim()))
                    {
                        var csvValues = StringHelper.SplitCSV(lines[i]);
                        if (csvValues.Length != values.Length)
                            throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", i + 1, csvValues.Length, values.Length));
                        for (int n = 0; n < values.Length; n++)
                            csvValues[n] = csvValues[n].Trim(' ', '\t', '"', '\'');
                        var tordeniaMaterialSerialNoProvider = new TordeniaRouteTemplateProvider(routeConnection);

                        // A code missing from the dictionary throws KeyNotFoundException, which
                        // the catch reports with the line index.
                        var routeStop = tordeniaMaterialSerialNoProvider.GetNewStop(dicTordeniaRouteTemplate[csvValues[0]]);
                        this.SetValues(routeStop, values, csvValues);
                        dicTordeniaRouteTemplate[csvValues[0]].Stops.Add(routeStop);
                        // Saves the parent after every added stop, not once at the end.
                        tordeniaMaterialSerialNoProvider.UpdateBO(dicTordeniaRouteTemplate[csvValues[0]], false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "The given key was not present in the dictionary.")
                {
                    s_log.Error("", ex);
                    MessageBox.Show(this, "There is an error in line " + i.ToString() + " in the route lines.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error, null);
                }
                else
                {
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error, null);
                }
                // Rethrown after reporting so that m_btnImportRoute_Click skips scope.Complete;
                // its catch then shows this wrapped exception as well.
                throw new InvalidOperationException("Route lines import failed.", ex);
            }
            
        }

        /// <summary>
        /// Replaces the put-away zones of bins from a CSV file. The first time a bin code appears,
        /// its stored zones are deleted with a query; then each row's zone is added and the bin
        /// saved. Example: sorted rows B1, B1, B2 delete B1's zones once, add two zones to B1, then
        /// delete and refill B2. The static BlockUpdateOfDisallowedLocations flag is set while it
        /// runs, and the finally block clears it and rebuilds the disallowed-location cache whether
        /// or not the import succeeded.
        /// </summary>
        private void ImportLinkStorageLocationPutAwayZone(string path, ImportTypes importType)
        {
            using (new Foundation.WinGui.CursorHelper(Cursors.WaitCursor))
            {
                try
                {
                    TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = true;
                    string[] values = null;
                    var lines = File.ReadAllLines(path);
                    // Sorts every line after the first, which is taken as the header, so rows with
                    // the same leading bin code become adjacent; the delete-once logic below
                    // depends on that order. A file with no lines gives a count of -1, and this
                    // call throws before the empty-file check.
                    Array.Sort(lines, 1, lines.Length - 1);

                    var i = -1;
                    while (++i < lines.Length)
                    {
                        if (!String.IsNullOrEmpty(lines[i].Trim()))
                        {
                            values = lines[i].Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (values.Length < 1)
                                break;
                            values = lines[i].Split(new[] { ',', ';' });
                            break;
                        }
                    }
                    if (values == null)
                        throw new Exception("File is empty !");
                    for (int n = 0; n < values.Length; n++)
                        values[n] = values[n].Trim(' ', '\t', '"', '\'');
                    var parentCodeColumnIndex = -1;
                    // ParentCode, PutAwayZone and Sequence must all be present by exact name; a
                    // missing one ends the import before the transaction starts.
                    for (int n = 0; n < values.Length; n++)
                    {
                        if (String.Compare(values[n], "ParentCode") == 0)
                            parentCodeColumnIndex = n;

                    }
                    if (parentCodeColumnIndex < 0)
                        throw new Exception("ParentCode column not found !");
                    var putAwayZoneColumnIndex = -1;
                    for (int n = 0; n < values.Length; n++)
                    {
                        if (String.Compare(values[n], "PutAwayZone") == 0)
                            putAwayZoneColumnIndex = n;
                    }
                    if (putAwayZoneColumnIndex < 0)
                        throw new Exception("PutAwayZone column not found !");
                    var sequenceColumnIndex = -1;
                    for (int n = 0; n < values.Length; n++)
                    {
                        if (String.Compare(values[n], "Sequence") == 0)
                            sequenceColumnIndex = n;
                    }
                    if (sequenceColumnIndex < 0)
                        throw new Exception("Sequence column not found !");
                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var conn = this.GetOpenTordeniaDbConnection())
                        {
                            // Holds the previous row's bin code; because it starts empty, a first
                            // row with an empty code triggers no delete.
                            var old = "";
                            while (++i < lines.Length)
                            {
                                if (!String.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    var csvValues = StringHelper.SplitCSV(lines[i]);
                                    if (csvValues.Length != values.Length)
                                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", i + 1, csvValues.Length, values.Length));

                                    for (int n = 0; n < values.Length; n++)
                                        csvValues[n] = csvValues[n].Trim(' ', '\t', '"', '\'');
                                    // Both providers are recreated for each row on the same
                                    // connection.
                                    var osesl = new TordeniaOseStorageLocationProvider(conn);
                                    var oseslB = new TordeniaOseBinProvider(conn);

                                    // The delete query runs only when the bin code changes, which
                                    // after sorting is once per bin.
                                    if (csvValues[0] != old)
                                    {
                                        var query = SboCommands.GetQueryDeletePutAwayZones(csvValues[0], conn.DbCultureInfo);
                                        SboRecordsetHelper.RunQueryNoReturn(s_log, query, conn);
                                    }

                                    // The bin is loaded by the first field, and the new zone built
                                    // from it takes the row's values before being added and saved
                                    // with the bin.
                                    var bin = oseslB.GetBO(csvValues[0]);
                                    var sl = osesl.GetNewPutAwayZone(bin);
                                     SetValues(sl, values, csvValues);
                                    bin.PutAwayZones.Add(sl);
                                    oseslB.UpdateBO(bin, false, false);


                                    old = csvValues[0];
                                }
                            }
                        }
                        // Reached only if every row was saved; the status is set before the scope
                        // is disposed.
                        scope.Complete();
                        SetStatusLabel(StatusType.Finished, null);
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error, null);
                }
                finally
                {
                    // Runs after success or failure. It clears the flag and opens a fresh
                    // connection to recache disallowed picking locations, because the import
                    // connection is already disposed here.
                    TordeniaStartUpProviderBase.BlockUpdateOfDisallowedLocations = false;
                    using (var sboConnection = this.GetOpenTordeniaDbConnection())
                    {
                        var provider = new TordeniaStartUpProvider(sboConnection);
                        provider.CacheDisallowedLocationsForPicking();
                    }
                }
            }
        }
        /// <summary>
        /// Resolves a configured connection name into its connection string, shows the company
        /// database in the label when one is given, and opens a connection once to copy its SBO
        /// user name into SboHelper.SboUsername. On any failure the connection string is set to
        /// null and the label shows &lt;unknown&gt;, while connectionName keeps the new name; the
        /// error goes to ShowError.
        /// </summary>
        private void SetConnectionValues(string sboConnectionName, ref string connectionName, ref string connectionString, Label databaseNameInfo)
        {
            connectionName = sboConnectionName;
            try
            {
                var connectionStringSettings = ConfigurationManager.ConnectionStrings[sboConnectionName];
                // A missing entry is turned into an exception so it takes the same failure path as
                // a parse or connection error.
                if (connectionStringSettings == null)
                {
                    throw new Exception(string.Format("{0} is not found in the ConnectionStrings section! Cannot connect to SAP Business One!", sboConnectionName));
                }
                connectionString = connectionStringSettings.ConnectionString;
                var config = SboConnectionString.ParseStringToObject(connectionString, true);
                if (databaseNameInfo != null)
                {
                    databaseNameInfo.Text = "Database: " + config.CompanyDB;
                }

                //override sapusername with production user
                using (var sboConnection = GetOpenSboConnection(connectionString))
                {
                    // Set on every successful resolution, so whichever combo box was changed last
                    // decides this value.
                    SboHelper.SboUsername = sboConnection.SboUserName;
                }
            }
            catch (Exception ex)
            {
                connectionString = null;
                if (databaseNameInfo != null)
                {
                    databaseNameInfo.Text = "Database: <unknown>";
                }
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Refills the combo box with the names from InstallerHelper.GetConnectionStrings and
        /// reselects selectedItem only when it is among them; otherwise no item is selected after
        /// the clear.
        /// </summary>
        private void FillComboBoxValues(ComboBox comboBox, string selectedItem)
        {
            comboBox.Items.Clear();
            foreach (ConnectionStringSettings item in InstallerHelper.GetConnectionStrings())
            {
                comboBox.Items.Add(item.Name);
            }
            if (!string.IsNullOrEmpty(selectedItem) && comboBox.Items.Contains(selectedItem))
            {
                comboBox.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// The three combo handlers share one routine, each passing its own name field,
        /// connection-string field and database label so one method can fill any of the three
        /// connection slots.
        /// </summary>
        private void m_cmbConnection_SelectedValueChanged(object sender, EventArgs e)
        {
            m_cmbConn_SelectedValueChanged(sender, e, ref m_sboConnectionName, ref m_sboConnectionString, m_lblDatabaseName);
        }

        private void m_cmbConnectionSourceDb_SelectedValueChanged(object sender, EventArgs e)
        {
            m_cmbConn_SelectedValueChanged(sender, e, ref m_sboConnectionNameSource, ref m_sboConnectionStringSource, m_lblDatabaseNameSource);
        }

        private void m_cmbConnectionDestinationDb_SelectedValueChanged(object sender, EventArgs e)
        {
            m_cmbConn_SelectedValueChanged(sender, e, ref m_sboConnectionNameDestination, ref m_sboConnectionStringDestination, m_lblDatabaseNameDestination);
        }

        /// <summary>
        /// Matches the combo text against the names in the configuration's ConnectionStrings
        /// section; with no match the ref fields and label are left as they were. This reads
        /// ConfigurationManager directly, whereas FillComboBoxValues takes its list from
        /// InstallerHelper.
        /// </summary>
        private void m_cmbConn_SelectedValueChanged(object sender, EventArgs e, ref string connectionName, ref string connectionString, Label databaseNameInfo)
        {
            foreach (ConnectionStringSettings css in ConfigurationManager.ConnectionStrings)
            {
                if ((sender as ComboBox).Text == css.Name)
                {
                    SetConnectionValues(css.Name, ref connectionName, ref connectionString, databaseNameInfo);
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-empty path to an existing file. Otherwise it sets an info
        /// status for an empty path or an error status for a missing file and returns false.
        /// </summary>
        private bool CheckFileExist(string file)
        {
            if (!String.IsNullOrEmpty(file))
            {
                var fi = new FileInfo(file);
                if (fi.Exists)
                {
                    return true;
                }
                else
                {
                    SetStatusLabel(StatusType.Error, "The file does not exist");
                }
            }
            else
            {
                SetStatusLabel(StatusType.Info, "First browse a file");
            }
            return false;
        }

        /// <summary>
        /// Runs the import chosen in m_cmbImportType on the browsed file. The selected
        /// ImportTypeElement supplies a description for the status and an ImportAction delegate,
        /// which is called with the path and its ImportType; ImportAllergens and
        /// ImportLinkStorageLocationPutAwayZone have that (path, ImportTypes) shape. Nothing runs
        /// if the file check fails or no type is selected.
        /// </summary>
        private void m_btnGeneralImport_Click(object sender, EventArgs e)
        {
            if (CheckFileExist(m_txtPath.Text))
            {
                if(m_cmbImportType.SelectedIndex>-1)
                {
                    SetStatusLabel(StatusType.Info, string.Concat("Import: ", ((ImportTypeElement)m_cmbImportType.SelectedItem).Description));
                    ((ImportTypeElement)m_cmbImportType.SelectedItem).ImportAction(m_txtPath.Text, ((ImportTypeElement)m_cmbImportType.SelectedItem).ImportType);
                }
                else
                {
                    SetStatusLabel(StatusType.Info, "Please select an import type");
                }
            }
        }

        /// <summary>
        /// Clearing the path means a file must be browsed again after the type changes, since
        /// CheckFileExist rejects an empty path.
        /// </summary>
        private void m_cmbImportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_txtPath.Clear();
        }
    }
}
