/*
 * Imports route templates from a header CSV and a stops CSV, put-away zone links for storage bins
 * from a CSV, and OSE settings from XML, and also handles the connection pickers and the general
 * import dispatcher. For routes, the header rows are written first and collected in a dictionary
 * keyed by code, and ReadAndAddRouteTemplateLines then attaches each stop row to its template, all
 * under one TransactionScope. For put-away zones, the rows are sorted so each bin's rows are
 * grouped, and each bin's existing zones are deleted before its new rows are added. The connection
 * combo handlers share one routine that resolves a configured connection string and fills the
 * caller's name, string and database label.
 */
using System;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class m_frmImport : Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Reads the header file completely before reading the lines file, because every stop row
        /// must find its parent template in dicTordeniaRouteTemplate. Both files must exist or
        /// nothing is read.
        /// </summary>
        private void m_btnImportRoute_Click(object sender, EventArgs e)
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";

                FileInfo fileInfoRouteTemplateHeaders = new FileInfo(m_txtFileLocationImportRouteHeader.Text);
                FileInfo fileInfoRouteTemplateLines = new FileInfo(m_txtFileLocationImportRouteLine.Text);
                // Kept outside the try so the catch can report which header row was being
                // processed when a lookup failed.
                int iLine = -1;
                if (fileInfoRouteTemplateHeaders.Exists && fileInfoRouteTemplateLines.Exists)
                {
                    try
                    {
                        // first, identify the header line
                        String[] vRead = null;
                        String[] sLines = File.ReadAllLines(m_txtFileLocationImportRouteHeader.Text);
                        iLine = -1;
                        // The first non-blank line is taken as the header and the loop stops
                        // there, leaving iLine on it, so the data loop's ++iLine starts on the row
                        // after it. For example, "Code";"Name" splits on ';' and trims to Code and
                        // Name. vRead stays null only when every line is blank.
                        while (++iLine < sLines.Length)
                        {
                            if (String.IsNullOrEmpty(sLines[iLine].Trim())) { continue; }
                            vRead = sLines[iLine].Split(new String[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None); // we assume either commas or semicolons
                            if (vRead.Length < 1) { break; }
                            vRead = sLines[iLine].Split(new Char[] { ',', ';' });
                            break;
                        }
                        if (vRead == null)
                        {
                            throw new Exception("File is empty !");
                        }
                        // trim
                        for (int i = 0; i < vRead.Length; i++)
                            vRead[i] = vRead[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                        // identify the code column
                        int iCol = -1;
                        // The match is case-sensitive, and if Code appears twice the later column
                        // wins.
                        for (int i = 0; i < vRead.Length; i++)
                            if (String.Compare(vRead[i], "Code") == 0) { iCol = i; }
                        if (iCol < 0)
                        {
                            throw new Exception("Code column not found !");
                        }
                        // Maps each template code to the business object just written, so the
                        // lines file can add stops to it without loading it again.
                        TordeniaDictionary<String, TordeniaRouteTemplate> dicTordeniaRouteTemplate = new TordeniaDictionary<string, TordeniaRouteTemplate>();
                        // and only now, start a transaction
                        using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (TordeniaDbConnection connection = GetOpenTordeniaDbConnection())
                            {
                                // Continues from the header's index, so blank data rows are
                                // skipped and every other row must split into exactly as many
                                // fields as the header.
                                while (++iLine < sLines.Length)
                                {
                                    if (String.IsNullOrEmpty(sLines[iLine].Trim())) { continue; }
                                    String[] sReadItem = StringHelper.SplitCSV(sLines[iLine]); // we assume either commas or semicolons
                                    if (sReadItem.Length != vRead.Length)
                                    {
                                        // Any mismatched row aborts the whole import. The message
                                        // uses iLine + 1 so the reported number is one-based, as a
                                        // text editor counts lines.
                                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})",
                                                (iLine + 1), sReadItem.Length, vRead.Length));
                                    }
                                    // trim
                                    for (int i = 0; i < vRead.Length; i++)
                                        sReadItem[i] = sReadItem[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                                    // try to get the object
                                    TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(GetOpenSboConnection());
                                    // A null result means the code is new, and a fresh object from
                                    // GetNewBO is used instead.
                                    using (TordeniaRouteTemplate existingTemplate = provider.GetBO(sReadItem[iCol]))
                                    {
                                        TordeniaRouteTemplate rtTemplate = existingTemplate ?? provider.GetNewBO();
                                        // Existing stops are dropped so the lines file fully
                                        // replaces them. A template that has no rows in the lines
                                        // file is saved with no stops.
                                        rtTemplate.Stops.Clear();
                                        // If the header file repeats a code, the later row
                                        // replaces the earlier entry, and stops are added to that
                                        // object.
                                        dicTordeniaRouteTemplate[sReadItem[iCol]] = rtTemplate;
                                        // now set all the values
                                        this.SetValues(rtTemplate, vRead, sReadItem);
                                        // The choice between insert and update depends only on
                                        // whether GetBO found the code.
                                        if (existingTemplate == null)
                                        {
                                            provider.AddBO(rtTemplate);
                                        }
                                        else
                                        {
                                            provider.UpdateBO(rtTemplate, false, false);
                                        }
                                    }
                                }
                                // Runs inside the same scope and connection block, so a failure in
                                // the stops rolls back the header inserts and updates as well.
                                ReadAndAddRouteTemplateLines(dicTordeniaRouteTemplate);
                            }
                            // This runs only when no exception has reached this level. Errors
                            // inside ReadAndAddRouteTemplateLines are reported there and
                            // rethrown, so header changes roll back in that case.
                            scope.Complete();
                        }

                        m_statusLabel.Text = "Import finished";
                    }
                    catch (Exception exception)
                    {
                        // Compares against the standard .NET message for a missing dictionary key.
                        // A failure from the lines file arrives here wrapped in
                        // InvalidOperationException, so it takes the else branch and shows a
                        // second message box after the one shown by ReadAndAddRouteTemplateLines.
                        if (exception.Message == "The given key was not present in the dictionary.")
                        {
                            s_log.Error("", exception);
                            // iLine here is the zero-based index into the header file, not the
                            // one-based number used in the column-count message.
                            MessageBox.Show(this, "There is an error in line " + iLine + " in the route headers.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_statusLabel.Text = "Error";
                        }
                        else
                        {
                            s_log.Error("", exception);
                            MessageBox.Show(this, exception.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            m_statusLabel.Text = "Error";
                        }
                    }
                }
                else
                {
                    m_statusLabel.Text = "Either route template header file or route template line file does not exist";
                }
            }
        }

        /// <summary>
        /// Reads the stops CSV, finds its header the same way the header import does, and adds one
        /// stop per row to the template found in the dictionary. Errors from the header phase, such
        /// as an empty file or a missing ParentCode, are thrown before the try, so they reach the
        /// caller unwrapped.
        /// </summary>
        private void ReadAndAddRouteTemplateLines(TordeniaDictionary<String, TordeniaRouteTemplate> dicTordeniaRouteTemplate)
        {
            int iLine;
            String[] vRead = null;

            String[] sLines = File.ReadAllLines(m_txtFileLocationImportRouteLine.Text);
            iLine = -1;
            while (++iLine < sLines.Length)
            {
                if (String.IsNullOrEmpty(sLines[iLine].Trim())) { continue; }
                vRead = sLines[iLine].Split(new String[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None); // we assume either commas or semicolons
                if (vRead.Length < 1) { break; }
                vRead = sLines[iLine].Split(new Char[] { ',', ';' });
                break;
            }
            if (vRead == null)
            {
                throw new Exception("File is empty !");
            }

            // trim
            for (int i = 0; i < vRead.Length; i++)
                vRead[i] = vRead[i].Trim(new char[] { ' ', '\t', '"', '\'' });
            // identify the ParentCode column
            int iCol = -1;
            // The search only checks that a ParentCode header exists. Rows are matched to
            // templates through column 0 further down, not through iCol.
            for (int i = 0; i < vRead.Length; i++)
                if (String.Compare(vRead[i], "ParentCode") == 0) { iCol = i; }
            if (iCol < 0)
            {
                throw new Exception("ParentCode column not found !");
            }
            try
            {
                // Rows are handled in file order, so stops are appended to each template in the
                // order they appear.
                while (++iLine < sLines.Length)
                {
                    if (String.IsNullOrEmpty(sLines[iLine].Trim())) { continue; }
                    String[] sReadItem = StringHelper.SplitCSV(sLines[iLine]); // we assume either commas or semicolons
                    if (sReadItem.Length != vRead.Length)
                    {
                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})",
                                (iLine + 1), sReadItem.Length, vRead.Length));
                    }
                    // trim
                    for (int i = 0; i < vRead.Length; i++)
                        sReadItem[i] = sReadItem[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                    // create the new line
                    TordeniaRouteTemplateProvider provider = new TordeniaRouteTemplateProvider(GetOpenSboConnection());
                    // The parent code is taken from the row's first field. If no header row had
                    // that code, the dictionary lookup throws and the catch reports it with the
                    // row index.
                    TordeniaRouteTemplateLine stop = provider.GetNewStop(dicTordeniaRouteTemplate[sReadItem[0]]);
                    // now set all the values
                    this.SetValues(stop, vRead, sReadItem);
                    dicTordeniaRouteTemplate[sReadItem[0]].Stops.Add(stop);
                    // Saves the template after every stop, so a template with three stops is
                    // updated three times within the caller's transaction.
                    provider.UpdateBO(dicTordeniaRouteTemplate[sReadItem[0]], false, false);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are reported here and rethrown, so the caller does not complete
                // its transaction.
                if (exception.Message == "The given key was not present in the dictionary.")
                {
                    s_log.Error("", exception);
                    MessageBox.Show(this, "There is an error in line " + iLine + " in the route lines.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
                else
                {
                    s_log.Error("", exception);
                    MessageBox.Show(this, exception.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
                // Wrapping and rethrowing keeps the caller from reaching scope.Complete, so the
                // whole import rolls back.
                throw new InvalidOperationException("Route lines import failed.", exception);
            }
        }

        /// <summary>
        /// Runs the import only when CheckFileExist confirms a non-empty path to an existing file.
        /// Otherwise that method has already set a status message.
        /// </summary>
        private void m_btnImportPutAwayZones_Click(object sender, EventArgs e)
        {
            if (CheckFileExist(m_txtFileImportPutAwayZones.Text))
            {
                ImportLinkStorageLocationPutAwayZone(m_txtFileImportPutAwayZones.Text);
            }
        }

        private void m_btnBrowseImportPutAwayZones_Click(object sender, EventArgs e)
        {
            OpenFileDialogForCSV(m_txtFileImportPutAwayZones);
        }

        /// <summary>
        /// Replaces the put-away zone links of every bin named in the CSV, inside one transaction.
        /// The static flag on TordeniaStartUpProvider is raised for the duration, and the finally
        /// block always lowers it and rebuilds the disallowed-locations cache, even after a
        /// failure.
        /// </summary>
        private void ImportLinkStorageLocationPutAwayZone(string path)
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";

                try
                {
                    TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = true;

                    String[] vRead = null;

                    String[] sLines = File.ReadAllLines(path);
                    // sort all lines but the header, so that the lines of the same bin follow each other
                    Array.Sort(sLines, 1, sLines.Length - 1);
                    int iLine = -1;
                    while (++iLine < sLines.Length)
                    {
                        if (String.IsNullOrEmpty(sLines[iLine].Trim())) { continue; }
                        vRead = sLines[iLine].Split(new String[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None); // we assume either commas or semicolons
                        if (vRead.Length < 1) { break; }
                        vRead = sLines[iLine].Split(new Char[] { ',', ';' });
                        break;
                    }
                    if (vRead == null)
                    {
                        throw new Exception("File is empty !");
                    }

                    // trim
                    for (int i = 0; i < vRead.Length; i++)
                        vRead[i] = vRead[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                    // identify the ParentCode column
                    int iCol = -1;
                    // iCol is reused for the three column checks, so they only confirm that
                    // ParentCode, PutAwayZone and Sequence headers exist. The values themselves go
                    // through SetValues, and the bin code is always read from column 0.
                    for (int i = 0; i < vRead.Length; i++)
                        if (String.Compare(vRead[i], "ParentCode") == 0) { iCol = i; }
                    if (iCol < 0)
                    {
                        throw new Exception("ParentCode column not found !");
                    }

                    // identify the PutAwayZone column
                    iCol = -1;
                    for (int i = 0; i < vRead.Length; i++)
                        if (String.Compare(vRead[i], "PutAwayZone") == 0) { iCol = i; }
                    if (iCol < 0)
                    {
                        throw new Exception("PutAwayZone column not found !");
                    }

                    // identify the PutAwaySequence column
                    iCol = -1;
                    for (int i = 0; i < vRead.Length; i++)
                        if (String.Compare(vRead[i], "Sequence") == 0) { iCol = i; }
                    if (iCol < 0)
                    {
                        throw new Exception("Sequence column not found !");
                    }

                    // and only now, start a transaction
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection connection = GetOpenTordeniaDbConnection())
                        {
                            // Holds the bin code of the previous row. It starts empty, so the
                            // first data row always triggers a delete.
                            string bincodebackup = "";
                            while (++iLine < sLines.Length)
                            {
                                if (String.IsNullOrEmpty(sLines[iLine].Trim())) { continue; }
                                String[] sReadItem = StringHelper.SplitCSV(sLines[iLine]); // we assume either commas or semicolons
                                if (sReadItem.Length != vRead.Length)
                                {
                                    throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})",
                                            (iLine + 1), sReadItem.Length, vRead.Length));
                                }
                                // trim
                                for (int i = 0; i < vRead.Length; i++)
                                    sReadItem[i] = sReadItem[i].Trim(new char[] { ' ', '\t', '"', '\'' });

                                // try to get the object
                                TordeniaOseStorageLocationProvider storageLocationProvider = new TordeniaOseStorageLocationProvider(connection);
                                TordeniaOseBinProvider binProvider = new TordeniaOseBinProvider(connection);
                                // if the bin code is diffrent form the backup delete all the existing putAway list first then import the same bin codes until the next bin code difference found
                                if (sReadItem[0] != bincodebackup)
                                {
                                    string sqlQueryDelete = SboCommands.GetQueryDeletePutAwayZones(sReadItem[0], connection.DbCultureInfo);
                                    // The delete runs through the same connection as the inserts,
                                    // so it is undone together with them if the scope is not
                                    // completed.
                                    SboRecordsetHelper.RunQueryNoReturn(s_log, sqlQueryDelete, connection);
                                }
                                // Loaded again for every row, so each added zone is saved onto the
                                // bin's current state before the next row is handled.
                                TordeniaOseBin binObject = binProvider.GetBO(sReadItem[0]);
                                TordeniaLinkLocationPutAwayZone putAwayZone = storageLocationProvider.GetNewPutAwayZone(binObject);
                                this.SetValues(putAwayZone, vRead, sReadItem);
                                binObject.PutAwayZones.Add(putAwayZone);
                                // Saves the bin after each zone is added. A bin with three rows is
                                // therefore updated three times.
                                binProvider.UpdateBO(binObject, false, false);
                                bincodebackup = sReadItem[0];
                            }
                        }
                        // Reached only when every row succeeded. Any exception before this leaves
                        // the scope uncompleted, so the deletes and inserts roll back.
                        scope.Complete();

                        m_statusLabel.Text = "Import finished";
                    }
                }
                catch (Exception exception)
                {
                    s_log.Error("", exception);
                    MessageBox.Show(this, exception.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
                finally
                {
                    // Lowered before the cache rebuild, so the rebuild runs with the normal
                    // behaviour restored. It uses a newly opened connection because the import's
                    // connection has already been disposed.
                    TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = false;
                    using (TordeniaDbConnection connection = GetOpenTordeniaDbConnection())
                    {
                        new TordeniaStartUpProvider(connection).CacheDisallowedLocationsForPicking();
                    }
                }
            }
        }
        
        /// <summary>
        /// Records the chosen connection name even if everything after it fails. On success it
        /// fills the connection string, shows the CompanyDB parsed from it and stores the user name
        /// of an opened connection in the static SboHelper.SboUsername. Any failure sets
        /// connectionString to null and marks the database as unknown.
        /// </summary>
        private void SetConnectionValues(string sboConnectionName, ref String connectionName, ref String connectionString, Label databaseNameInfo)
        {
            connectionName = sboConnectionName;
            try
            {
                // A name missing from the configuration file yields null here and is turned into
                // an exception, so it goes through the same error path as a parse or connect
                // failure.
                ConnectionStringSettings settingsConnectionToSapB1 = ConfigurationManager.ConnectionStrings[sboConnectionName];
                if (settingsConnectionToSapB1 == null)
                {
                    throw new Exception(string.Format(@"{0} is not found in the ConnectionStrings section! Cannot connect to SAP Business One!",
                                                      sboConnectionName));
                }
                connectionString = settingsConnectionToSapB1.ConnectionString;
                SboConnectionString sboConnectionString = SboConnectionString.ParseStringToObject(connectionString, true);
                if (databaseNameInfo != null)
                {
                    databaseNameInfo.Text = @"Database: " + sboConnectionString.CompanyDB;
                }
                // Opening a connection here checks that the settings actually work, and the
                // connection is closed again once the user name has been read.
                using (SboConnection connection = GetOpenSboConnection(connectionString))
                {
                    SboHelper.SboUsername = connection.SboUserName;
                }
            }
            catch (Exception e)
            {
                connectionString = null;
                if (databaseNameInfo != null)
                {
                    databaseNameInfo.Text = @"Database: <unknown>";
                }
                ShowError(e.Message);
            }
        }


        /// <summary>
        /// Rebuilds the list from InstallerHelper.GetConnectionStrings. The previous selection is
        /// restored only if that name is still in the list; otherwise the combo is left with no
        /// selection.
        /// </summary>
        private void FillComboBoxValues(ComboBox comboBox, String selectedItem)
        {
            comboBox.Items.Clear();
            foreach (ConnectionStringSettings connectionStringSettings in InstallerHelper.GetConnectionStrings())
            {
                comboBox.Items.Add(connectionStringSettings.Name);
            }
            if (!String.IsNullOrEmpty(selectedItem) && comboBox.Items.Contains(selectedItem))
            {
                comboBox.SelectedItem = selectedItem;
            }
        }

        private void m_cmbConnection_SelectedValueChanged(object sender, EventArgs e)
        {
            // Each of the three pickers passes its own name field, string field and label, so the
            // shared handler can update whichever connection the user changed.
            this.m_cmbConn_SelectedValueChanged(sender, e, ref m_sboConnectionName, ref m_sboConnectionString, m_lblDatabaseName);
        }

        private void m_cmbConnectionSourceDb_SelectedValueChanged(object sender, EventArgs e)
        {
            this.m_cmbConn_SelectedValueChanged(sender, e, ref m_sboConnectionNameSource, ref m_sboConnectionStringSource, m_lblDatabaseNameSource);
        }

        private void m_cmbConnectionDestinationDb_SelectedValueChanged(object sender, EventArgs e)
        {
            this.m_cmbConn_SelectedValueChanged(sender, e, ref m_sboConnectionNameDestination, ref m_sboConnectionStringDestination, m_lblDatabaseNameDestination);
        }

        /// <summary>
        /// Finds the configured entry whose name equals the combo text. If none matches, the
        /// caller's fields keep their previous values.
        /// </summary>
        private void m_cmbConn_SelectedValueChanged(object sender, EventArgs e, ref String connectionName, ref String connectionString, Label databaseNameInfo)
        {
            foreach (ConnectionStringSettings connectionStringSettings in ConfigurationManager.ConnectionStrings)
            {
                if (((ComboBox)sender).Text == connectionStringSettings.Name)
                {
                    this.SetConnectionValues(connectionStringSettings.Name, ref connectionName, ref connectionString, databaseNameInfo);
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-empty path to an existing file. In each false case it writes
        /// the reason to the status bar.
        /// </summary>
        private bool CheckFileExist(string file)
        {
            if (!String.IsNullOrEmpty(file))
            {
                FileInfo fileInfo = new FileInfo(file);
                if (fileInfo.Exists)
                {
                    return true;
                }
                else
                {
                    m_statusLabel.Text = "The file does not exist";
                }
            }
            else
            {
                m_statusLabel.Text = "First browse a file";
            }
            return false;
        }

        private void m_btnGeneralImport_Click(object sender, EventArgs e)
        {
            if (CheckFileExist(m_txtPath.Text))
            {
                // Convert.ToString turns a null selection into an empty string, so having no
                // import type selected falls through to the default prompt. The existence check
                // runs first, so with no file chosen the user sees the file message instead.
                switch (Convert.ToString(m_cmbImportType.SelectedItem))
                {
                    case "Localization":
                        this.btnDeserializeLOKY_Click(sender, e);
                        break;
                    case "OSE objects (.xml)":
                        this.bntDeserializeOSE_Click(sender, e);
                        break;
                    case "OSE settings":
                        this.ImportOseSettings();
                        break;
                    // Both spellings of the shelf-life entry lead to the same import.
                    case "Item - CardCode/Shelf Life":
                    case "Item - CardCode / Shelf Life":
                        this.ImportItemShelfLifeCardCode(m_txtPath.Text);
                        break;
                    case "Item - CardCode/Quality status":
                        this.ImportItemQualityCardCode(m_txtPath.Text);
                        break;
                    case "Item - Zone Types":
                        this.ImportItemZoneTYpes(m_txtPath.Text);
                        break;
                    case "Item - Packaging Types":
                        this.ImportPackagingTypes(m_txtPath.Text);
                        break;
                    case "Item - Batch Attributes":
                        this.ImportItemBatchAttributes(m_txtPath.Text);
                        break;
                    case "Item - Warehouse - Location or Zone":
                        this.ImportItemWarehouseLocationOrZone(m_txtPath.Text);
                        break;
                    case "BoxType by Item for WAS":
                        this.ImportType<TordeniaBoxTypeByItem>(m_txtPath.Text);
                        break;
                    case "Box for WAS":
                        this.ImportType<TordeniaBoxesForWarehouseAutomation>(m_txtPath.Text);
                        break; 
                    case "Item - Allergens":
                        this.ImportAllergens(m_txtPath.Text);
                        break;
                    default:
                        m_statusLabel.Text = "Please select an import type";
                        break;
                }
            }
        }

        private void m_cmbImportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the path forces the user to pick a file again for the new import type.
            m_txtPath.Clear();
        }

        private void ImportOseSettings()
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                var file = new FileInfo(m_txtPath.Text);
                m_statusLabel.Text = @"Reading file ...";
                // Lets the status label repaint before the blocking XML parse starts.
                Application.DoEvents();
                XmlTextReader reader = new XmlTextReader(file.FullName);
                // With no resolver, the reader does not fetch external resources such as DTDs
                // named in the file.
                reader.XmlResolver = null;
                while (!reader.EOF)
                {
                    // MoveToContent skips whitespace, comments and processing instructions and
                    // returns the type of the node it stops on.
                    XmlNodeType nType = reader.MoveToContent();
                    if (nType == XmlNodeType.Element)
                    {
                        string nodeName = reader.LocalName;
                        // Only these four section elements are handed to UpdateImportedData. Any
                        // other element is stepped into with Read, so sections nested below it are
                        // still reached.
                        if (nodeName == "GeneralTab" ||
                            nodeName == "Properties" ||
                            nodeName == "ThreePLInvoicingTab" ||
                            nodeName == "ExtensionTab")
                        {
                            this.UpdateImportedData(reader);
                            reader.Read();
                            reader.MoveToContent();
                        }
                        else
                            reader.Read();
                    }

                    // Stops at the closing Root element. Without it, the loop would end only at
                    // the end of the file.
                    if (nType == XmlNodeType.EndElement)
                    {
                        if (reader.LocalName == "Root")
                            break; // we're finished
                    }
                    // Advances past end tags and other non-element nodes, so the loop never stays
                    // on the same node.
                    if (nType != XmlNodeType.Element)
                        reader.Read();
                }
                reader.Close();
                m_statusLabel.Text = @"Import finished!";
                // s_missingControllers and s_missingExtensions are static collections. They are
                // reported here and then cleared so the next import starts with empty counts.
                if (s_missingControllers.Count > 0)
                {
                    m_statusLabel.Text += @" Missing controllers: " + s_missingControllers.Count;
                    foreach (var cont in s_missingControllers)
                        s_log.Warn(@"Missing controller: " + cont);
                }
                if (s_missingExtensions.Count > 0)
                {
                    m_statusLabel.Text += @", Missing extensions: " + s_missingExtensions.Count;
                    foreach (var cont in s_missingExtensions)
                        s_log.Warn(@"Missing extension: " + cont);
                }
                // clear
                s_missingControllers.Clear();
                s_missingExtensions.Clear();
            }
        }
    }
}
