/*
 * Backs an import tool dialog that does four jobs against two database connections: it copies
 * batch packaging-type data from a source to a destination database, fills the quality-status and
 * price-list pickers, runs CSV/XML conversions, and imports CSV files into four kinds of item
 * records. For conversions, the text chosen in m_ComboBoxConvert decides which path box is the
 * source and which is the target, which file dialogs open, and which m_xmlConverter method Convert
 * calls. The four CSV imports share one shape. The whole file is read, the first non-blank line is
 * the header and must contain ItemCode, and each later non-blank line is split, trimmed and looked
 * up. Every line then runs inside one TransactionScope that is completed only after all lines
 * succeed, so one bad line leaves the transaction uncompleted and shows "Error".
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration.Install;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Transactions;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.ImportTool {
    /// <summary>
    /// Main dialog window.
    /// </summary>
    public partial class m_frmImport : Fensanix.Foundation.WinGui.Sbo.Form {
        
        /// <summary>
        /// Walks every transactional info record in the source database and copies its
        /// packaging-type rows to the matching destination record. It copies only when that
        /// destination record has no packaging-type rows yet, so running the copy twice does not
        /// add the same rows again.
        /// </summary>
        private void AddBatchInfo(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying batch info ...";
            // Lets the form repaint the status label before the loop keeps the UI thread busy.
            System.Windows.Forms.Application.DoEvents();

            TordeniaItemTransactionalInfoProvider infoProviderSource = new TordeniaItemTransactionalInfoProvider(dbSourceConn);
            TordeniaItemTransactionalInfoProvider infoProviderDest = new TordeniaItemTransactionalInfoProvider(dbDestConn);
            TordeniaItemTransactionalPackagingTypeProvider typeProviderSource = new TordeniaItemTransactionalPackagingTypeProvider(dbSourceConn);
            TordeniaItemTransactionalPackagingTypeProvider typeProviderDest = new TordeniaItemTransactionalPackagingTypeProvider(dbDestConn);
        

            // Iterates source records with GetFirstBO, then GetNextBO keyed by the current
            // InternalKey string, until null is returned; an empty source gives null at once and
            // nothing is copied.
            TordeniaItemTransactionalInfo info = infoProviderSource.GetFirstBO();
            while (info != null)
            {
                // The destination record is found through item code, both batch numbers and
                // best-before date rather than by the source InternalKey, and the rows copied
                // below point at this destination key.
                TordeniaItemTransactionalInfo infoForFind = infoProviderDest.GetBO(infoProviderDest.GetCreateItemTransactionalInfoKey(info.ItemCode, info.BatchNumber1, info.BatchNumber2, info.BestBeforeDate).Value);
                // The skip check looks at the destination's rows, not the source's, so a
                // destination record that already has any packaging types keeps exactly what it
                // has.
                if (typeProviderDest.GetTransactionalPackagingTypes(infoForFind.InternalKey, false).Count == 0)
                {
                    Collection<TordeniaItemTransactionalPackagingType> transTypes = typeProviderSource.GetTransactionalPackagingTypes(info.InternalKey, false);
                    if (transTypes.Count > 0)
                    {
                        foreach (TordeniaItemTransactionalPackagingType transType in transTypes)
                        {
                            TordeniaItemTransactionalPackagingType transTypeNew = typeProviderDest.GetNewBO();
                            // Only packaging type code and quantity come from the source row; the
                            // owning key is always the destination record's InternalKey.
                            transTypeNew.ItemTransactionalInfoKey = infoForFind.InternalKey;
                            transTypeNew.PackagingTypeCode = transType.PackagingTypeCode;
                            transTypeNew.Quantity = transType.Quantity;
                            typeProviderDest.AddBO(transTypeNew);
                        }
                    }
                }


                info = infoProviderSource.GetNextBO(info.InternalKey.ToString());
            }
        }

        /// <summary>
        /// Each loader catches and reports its own errors, so a failure reading quality statuses
        /// still lets the price lists load afterwards.
        /// </summary>
        private void m_btnGetQualityStatus_Click(object sender, EventArgs e)
        {
            GetQualityStatus();
            GetPriceList();
        }

        private void GetQualityStatus()
        {
            // The list is rebuilt on every call, so repeated clicks do not pile up entries; the
            // blank first entry lets the user pick no status.
            m_cmbQualityStatus.Items.Clear();
            m_cmbQualityStatus.Items.Add("");
            try
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Quality statuses come from the source connection string, while GetPriceList
                    // reads from the destination one.
                    using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection(m_sboConnectionStringSource))
                    {
                        TordeniaQualityStatusProvider provider = new TordeniaQualityStatusProvider(conn);

                        foreach (TordeniaQualityStatus tmp in provider.GetAllQualityStatuses())
                        {
                            m_cmbQualityStatus.Items.Add(tmp.Code);
                        }
                    }

                    // Completing the scope after the connection is disposed ends this read-only
                    // work without an exception reaching the catch.
                    scope.Complete();
                } 
            }
            catch (Exception ex)
            {
                // On failure, the combo box keeps the blank entry and any codes added before the
                // error; the full exception text is shown and the status label is set.
                s_log.Error("", ex);
                MessageBox.Show(ex.ToString(),
                                          "Error getting qualtity status",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                m_statusLabel.Text = "Error getting quality status."; 
                return;
            }
        }

        /// <summary>
        /// Fills the price-list picker with a raw query on the destination database. Each entry
        /// pairs the ListNum key with the ListName text, and unlike the quality-status list no
        /// blank entry is added.
        /// </summary>
        private void GetPriceList()
        {
            m_cmbPriceList.Items.Clear();
            try
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
                    {
                        string query = SboCommands.GetQueryGetPriceList();

                        using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, conn))
                        {
                            // Reads the current row and then calls MoveNext until EoF; without
                            // MoveNext the loop would keep adding the same row.
                            while (!recordset.EoF)
                            {
                                ComboBoxItemKeyName item = new ComboBoxItemKeyName(recordset.GetTypedValue<int>("ListNum"), recordset.GetTypedValue<string>("ListName"));
                                m_cmbPriceList.Items.Add(item);
                                recordset.MoveNext();
                            }
                        }
                    }

                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Entries read before the failure stay in the combo box; the error is logged and
                // shown in full.
                s_log.Error("", ex);
                MessageBox.Show(ex.ToString(),
                                          "Error getting price lists",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                m_statusLabel.Text = "Error getting price lists";
                return;
            }
        }

        /// <summary>
        /// The chosen conversion decides the role of the XML path. For XML to CSV it is the source,
        /// so an open dialog picks an existing file; for both CSV-to-XML actions it is the target,
        /// so a save dialog names the output. Cancelling either dialog leaves the text box
        /// unchanged.
        /// </summary>
        private  void m_btnXML_Click(object sender, EventArgs e)
        {
            var comboBox = m_ComboBoxConvert.Text;

            if (comboBox == CONVERT_XML_TO_CSV_TEXT)
            {
                // A new dialog is created on each click and kept in the field, so settings from a
                // previous click do not carry over.
                m_openFileDialogToChooseXmlFile = new OpenFileDialog();
                m_openFileDialogToChooseXmlFile.Filter = "XML files (*.xml)|*.xml";
                m_openFileDialogToChooseXmlFile.FilterIndex = 2;
                m_openFileDialogToChooseXmlFile.RestoreDirectory = true;
    
                if (m_openFileDialogToChooseXmlFile.ShowDialog() == DialogResult.OK)
                {
                    var filePath = m_openFileDialogToChooseXmlFile.FileName;
                    m_txtXML.Text = filePath;
                }
            }
            if (comboBox == CONVERT_CSV_TO_XML_TEXT || comboBox == UPDATE_CSV_TO_XML_TEXT)
            {
                m_saveFileDialogToChooseXmlMap = new SaveFileDialog();
                m_saveFileDialogToChooseXmlMap.Filter = "XML files (*.xml)|*.xml";
                if (m_saveFileDialogToChooseXmlMap.ShowDialog() == DialogResult.OK)
                {
                    var filePath = m_saveFileDialogToChooseXmlMap.FileName;
                    m_txtXML.Text = filePath;
                }
            }
            // An empty selection only prompts and focuses the combo box; any other text that
            // matches none of the three actions does nothing.
            if (comboBox == "")
            {
                MessageBox.Show("Please Select Conversion First");
                m_ComboBoxConvert.Focus();
            }
        }

        /// <summary>
        /// Mirror of the XML browse button: for XML to CSV the CSV path is the output (save
        /// dialog), and for both CSV-to-XML actions it is the input (open dialog).
        /// </summary>
        private void m_btnCSV_Click(object sender, EventArgs e)
        {
            var comboBox = m_ComboBoxConvert.Text;

            if (comboBox == CONVERT_XML_TO_CSV_TEXT)
            {
                m_saveFileDialogToChooseCsvMap = new SaveFileDialog();
                m_saveFileDialogToChooseCsvMap.Filter = "CSV files (*.csv)|*.csv";
   
                if(m_saveFileDialogToChooseCsvMap.ShowDialog() == DialogResult.OK)
                {
                    var filePath = m_saveFileDialogToChooseCsvMap.FileName;
                    m_txtCSV.Text = filePath;
                }
            }
            if (comboBox == CONVERT_CSV_TO_XML_TEXT || comboBox == UPDATE_CSV_TO_XML_TEXT)
            {
                m_openFileDialogToChooseCsvFile = new OpenFileDialog();
                m_openFileDialogToChooseCsvFile.Filter = "CSV files (*.csv)|*.csv";
                m_openFileDialogToChooseCsvFile.FilterIndex = 2;
                m_openFileDialogToChooseCsvFile.RestoreDirectory = true;
                
                if (m_openFileDialogToChooseCsvFile.ShowDialog() == DialogResult.OK)
                {
                    var filePath = m_openFileDialogToChooseCsvFile.FileName;
                    m_txtCSV.Text = filePath;
                    
                }

            }
            // Same handling of an empty conversion choice as the XML browse button.
            if (comboBox == "")
            {
                MessageBox.Show("Please Select Conversion First");
                m_ComboBoxConvert.Focus();
            }

        }


        /// <summary>
        /// Maps the action to its from/to boxes: CSV to XML and the update action both read the CSV
        /// box and write the XML box, while XML to CSV reverses them. Only the update action passes
        /// the language-code box; the others pass null, which Convert reads only in the update
        /// branch.
        /// </summary>
        private void m_btnConvert_Click(object sender, EventArgs e)
        {
            var comboBox = m_ComboBoxConvert.Text;

            if (comboBox == CONVERT_CSV_TO_XML_TEXT || comboBox == CONVERT_XML_TO_CSV_TEXT || comboBox == UPDATE_CSV_TO_XML_TEXT)
            {
                Fensanix.Foundation.WinGui.Sbo.TextBox txtFrom = null, txtTo = null, txtLanguageCode = null;

                if (comboBox == CONVERT_CSV_TO_XML_TEXT)
                {
                    txtFrom = m_txtCSV;
                    txtTo = m_txtXML;
                }
                else if (comboBox == CONVERT_XML_TO_CSV_TEXT)
                {
                    txtFrom = m_txtXML;
                    txtTo = m_txtCSV;
                }
                else if (comboBox == UPDATE_CSV_TO_XML_TEXT)
                {
                    txtFrom = m_txtCSV;
                    txtTo = m_txtXML;
                    txtLanguageCode = m_txtLanguageCode;
                }

                Convert(comboBox, txtFrom, txtTo, txtLanguageCode);
                return;
            }
            // Reached only when the text matches none of the three actions; only an empty choice
            // gets a prompt.
            if (comboBox == "")
            {
                MessageBox.Show("Please Select Conversion First");
                m_ComboBoxConvert.Focus();
            }
     
        }

        /// <summary>
        /// Checks that the source file exists and that the target's folder exists, then dispatches
        /// to m_xmlConverter. hasLogs becomes true when the converter reports logged messages, when
        /// an exception is caught, or when the paths are invalid, and "Done..." is shown only if it
        /// stays false.
        /// </summary>
        private void  Convert(string convertAction, Fensanix.Foundation.WinGui.Sbo.TextBox txtFrom, Fensanix.Foundation.WinGui.Sbo.TextBox txtTo, Fensanix.Foundation.WinGui.Sbo.TextBox txtLanguageCode)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Only the target's folder must exist, not the file itself; for a target of
            // C:\out\items.xml, dirPath is C:\out.
            var dirPath = Path.GetDirectoryName(txtTo.Text.ToString());
            bool hasLogs = false;

            if(File.Exists(txtFrom.Text.ToString()) && Directory.Exists(dirPath))
            {
                try
                {
                    if (convertAction == CONVERT_CSV_TO_XML_TEXT)
                    {
                        // ConvertCsvToXml and UpdateCsvToXml return true when they wrote log
                        // entries; the XML-to-CSV branch never sets hasLogs.
                        if (m_xmlConverter.ConvertCsvToXml(txtFrom.Text, txtTo.Text))
                        {
                            hasLogs = true;
                        }
                    }
                    else if (convertAction == CONVERT_XML_TO_CSV_TEXT)
                    {
                        m_xmlConverter.ConvertXMLToCsv(txtFrom.Text, txtTo.Text);
                    }
                    else if (convertAction == UPDATE_CSV_TO_XML_TEXT)
                    {
                        if (m_xmlConverter.UpdateCsvToXml(txtFrom.Text, txtTo.Text,txtLanguageCode.Text))
                        {
                            hasLogs = true;
                        }
                    }
             
                    if(hasLogs)
                    {
                        // Shown after a run that finished but logged messages; "Done..." is then
                        // suppressed.
                        System.Windows.Forms.MessageBox.Show("Logs have occured while updating the CSV to the XML-file. Please check your logfile.");
                    }
                }

                catch (Exception ex)
                {

                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                    m_statusLabel.Text = String.Format("Error : {0}", ex.ToString());
                    s_log.Error("", ex);
                    // Setting hasLogs here keeps "Done..." from appearing after an error has
                    // already been shown.
                    hasLogs = true;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Source file or destination folder are not valid!");
                hasLogs = true;
            }

            // Reached on every path because exceptions inside the try are caught, so the wait
            // cursor is always reset.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if(!hasLogs)
            {
               System.Windows.Forms.MessageBox.Show("Done...");
            }
        }

        /// <summary>
        /// Changing the conversion flips the direction of both paths, so both boxes are reset to
        /// the same starting text. The language code is editable only for the update action, the
        /// one branch that reads it.
        /// </summary>
        private void m_ComboBoxConvert_SelectedIndexChanged(object sender, EventArgs e)
        {
           string folder = @"C:\ ";
           m_txtCSV.Text = folder;
           m_txtXML.Text = folder;
           m_txtLanguageCode.Enabled = m_ComboBoxConvert.Text == UPDATE_CSV_TO_XML_TEXT;
        }

        /// <summary>
        /// Starts browsing in whatever the text box holds when it is non-empty. The filter is set
        /// on every call because openFileDialog1 is a shared dialog.
        /// </summary>
        private void m_btnBrowseCSV_Click(object sender, System.EventArgs e, Fensanix.Foundation.WinGui.Sbo.TextBox txtBox)
        {
            if (!string.IsNullOrEmpty(txtBox.Text))
            {
                this.openFileDialog1.InitialDirectory = txtBox.Text;
            }

            this.openFileDialog1.Filter = "CSV Files|*.csv";

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtBox.Text = this.openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Imports item/business-partner shelf-life rows, looking each one up by the first three
        /// columns by position, whatever the header calls them. A missing record is added with all
        /// columns set by name through SetValues. An existing one is updated only when its
        /// ShelfLifeInDays text differs from the fourth column: with a stored 30, "30" is skipped
        /// and "45" is updated, and "030" is also updated because the comparison is on text.
        /// </summary>
        private void ImportItemShelfLifeCardCode(string path)
        {
            // The wait cursor helper is disposed at the end of the block whether the import
            // succeeds or fails.
            using (CursorHelper cur = new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";

                try
                {
                    string[] columnNames = null;

                    string[] lines = System.IO.File.ReadAllLines(path);
                    int indexLine = -1;
                    // indexLine starts at -1 and is pre-incremented, so the first non-blank line
                    // becomes the header. indexLine is left pointing at that header so the data
                    // loop resumes on the next line. If the file has no lines or only blank lines,
                    // columnNames stays null and "File is empty !" is raised.
                    while (++indexLine < lines.Length)
                    {
                        if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                        {
                            columnNames = lines[indexLine].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (columnNames.Length < 1)
                                break;

                            // The header is split on every comma and semicolon, while data lines
                            // below go through StringHelper.SplitCSV; both must give the same
                            // number of fields.
                            columnNames = lines[indexLine].Split(new char[] { ',', ';' });
                            break;
                        }
                    }

                    if (columnNames == null) throw new Exception("File is empty !");

                    // Strips tabs, spaces and both quote kinds from each end, so a header of
                    // "ItemCode";"CardCode" gives ItemCode and CardCode.
                    for (int i = 0; i < columnNames.Length; i++) columnNames[i] = columnNames[i].Trim('\t', ' ', '"', '\'');

                    // The header must hold a column named exactly ItemCode (case-sensitive); its
                    // index is only checked for presence, because lookups below use fixed
                    // positions.
                    int codePosition = -1;
                    for (int i = 0; i < columnNames.Length; i++)
                    {
                        if (string.Compare(columnNames[i], "ItemCode") == 0) codePosition = i;
                    }

                    if (codePosition < 0) throw new Exception("ItemCode column not found !");

                    // One scope covers every data line. An exception on any line skips Complete,
                    // so the transaction is not committed, and the catch shows the error; a
                    // header-only file completes with no changes.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection())
                        {
                            // Continues from the header; blank lines are skipped but still counted
                            // in reported line numbers.
                            while (++indexLine < lines.Length)
                            {
                                if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[indexLine]);
                                    if (values.Length != columnNames.Length)
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", indexLine + 1, values.Length, columnNames.Length));

                                    for (int i = 0; i < columnNames.Length; i++) values[i] = values[i].Trim('\t', ' ', '"', '\'');

                                    TordeniaShelfLifeItemBusinessPartnerProvider provider = new TordeniaShelfLifeItemBusinessPartnerProvider(conn);
                                    using (TordeniaShelfLifeItemBusinessPartner existingBoShelfLife = provider.GetBOShelfLifeOfItemBusinessPartnerAndCountryCode(values[0], values[1], values[2]))
                                    {
                                        // The existing record is reused for the update so its
                                        // identity is kept; a new one is only created when the
                                        // lookup returns null.
                                        TordeniaShelfLifeItemBusinessPartner bo = existingBoShelfLife != null ? existingBoShelfLife : provider.GetNewBO();
                                        if (existingBoShelfLife == null)
                                        {
                                            SetValues(bo, columnNames, values);
                                            provider.AddBO(bo);
                                        }
                                        else if (existingBoShelfLife.ShelfLifeInDays.ToString() != values[3])
                                        {
                                            SetValues(bo, columnNames, values);
                                            provider.UpdateBO(bo, false, false);
                                        }
                                    }
                                }
                            }
                        }

                        scope.Complete();

                        m_statusLabel.Text = "Import finished";
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
  
                    MessageBox.Show(this, ex.ToString(), this.Text,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
            }
        }

        /// <summary>
        /// Imports item/business-partner quality statuses. Unlike the shelf-life import, ItemCode
        /// and CardCode are taken by column name, so the column order is free. An existing record
        /// is always overwritten from the line, even when nothing changed.
        /// </summary>
        private void ImportItemQualityCardCode(string path)
        {
            using (CursorHelper cur = new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";

                try
                {
                    string[] columnNames = null;

                    string[] lines = System.IO.File.ReadAllLines(path);
                    int indexLine = -1;
                    // Same header detection as the shelf-life import: the first non-blank line,
                    // with "File is empty !" when there is none.
                    while (++indexLine < lines.Length)
                    {
                        if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                        {
                            columnNames = lines[indexLine].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (columnNames.Length < 1)
                                break;

                            columnNames = lines[indexLine].Split(new char[] { ',', ';' });
                            break;
                        }
                    }

                    if (columnNames == null) throw new Exception("File is empty !");

                    for (int i = 0; i < columnNames.Length; i++) columnNames[i] = columnNames[i].Trim('\t', ' ', '"', '\'');

                    int codePosition = -1;
                    for (int i = 0; i < columnNames.Length; i++)
                    {
                        if (string.Compare(columnNames[i], "ItemCode") == 0) codePosition = i;
                    }

                    // ItemCode must be present in the header; a missing CardCode is only found
                    // below, on the first data line, and aborts the whole import.
                    if (codePosition < 0) throw new Exception("ItemCode column not found !");

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection())
                        {
                            while (++indexLine < lines.Length)
                            {
                                if(!string.IsNullOrEmpty(lines[indexLine].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[indexLine]);
                                    if (values.Length != columnNames.Length)
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", indexLine + 1, values.Length, columnNames.Length));

                                    for (int i = 0; i < columnNames.Length; i++) values[i] = values[i].Trim('\t', ' ', '"', '\'');

                                    TordeniaItemBusinessPartnerQualityStatusProvider provider = new TordeniaItemBusinessPartnerQualityStatusProvider(conn);
                                    string itemCode = GetValueFromColumnValueArray(columnNames, values, "ItemCode");
                                    // GetValueFromColumnValueArray throws FensanixException when
                                    // CardCode is not a header column, which the catch below
                                    // reports.
                                    string cardCode = GetValueFromColumnValueArray(columnNames, values, "CardCode");
                                    using (TordeniaItemBusinessPartnerQualityStatus existingBoShelfLife  = provider.GetBOQualityStatusOfItemBusinessPartner(itemCode, cardCode))  
                                    {
                                        TordeniaItemBusinessPartnerQualityStatus bo = existingBoShelfLife != null ? existingBoShelfLife : provider.GetNewBO();
                                        if (existingBoShelfLife == null)
                                        {
                                            SetValues(bo, columnNames, values);
                                            provider.AddBO(bo);
                                        }
                                        else
                                        {
                                            // Unlike the shelf-life import, no comparison is made
                                            // here, so every matching line causes an update.
                                            SetValues(bo, columnNames, values);
                                            provider.UpdateBO(bo, false, false);
                                        }
                                    }
                                }
                            }
                        }

                        // Reached only when every line has been added or updated without an
                        // exception.
                        scope.Complete();

                        m_statusLabel.Text = "Import finished";
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);

                    MessageBox.Show(this, ex.ToString(), this.Text,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
            }
        }

        
        /// <summary>
        /// Gets the value from the specified column of the array of column values.
        /// </summary>
        /// <param name="columnNames"></param>
        /// <param name="values"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private string GetValueFromColumnValueArray(string[] columnNames, string[] values, string columnName)
        {
            try
            {
                // Array.IndexOf returns -1 for a missing name, and values[-1] throws, which is
                // turned into a FensanixException naming the column. With duplicate names the
                // first one wins. Example: columns {ItemCode, CardCode}, values {A1, C9}, asking
                // for CardCode gives index 1 and returns C9.
                return values[Array.IndexOf<string>(columnNames, columnName)];
            }
            catch
            {
                throw new FensanixException(string.Format("Column with name {0} not found!", columnName));
            }
        }


        /// <summary>
        /// Imports item zone types looked up by the first two columns by position. Lines without a
        /// matching record are added; existing records are left untouched even when other columns
        /// differ, so rerunning the same file changes nothing.
        /// </summary>
        private void ImportItemZoneTYpes(string path)
        {
            using (CursorHelper cur = new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";

                try
                {
                    string[] columnNames = null;

                    // Same header parsing and ItemCode requirement as the other imports.
                    string[] lines = System.IO.File.ReadAllLines(path);
                    int indexLine = -1;
                    while (++indexLine < lines.Length)
                    {
                        if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                        {
                            columnNames = lines[indexLine].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (columnNames.Length < 1)
                                break;

                            columnNames = lines[indexLine].Split(new char[] { ',', ';' });
                            break;
                        }
                    }

                    if (columnNames == null) throw new Exception("File is empty !");

                    for (int i = 0; i < columnNames.Length; i++) columnNames[i] = columnNames[i].Trim('\t', ' ', '"', '\'');

                    int codePosition = -1;
                    for (int i = 0; i < columnNames.Length; i++)
                    {
                        if (string.Compare(columnNames[i], "ItemCode") == 0) codePosition = i;
                    }

                    if (codePosition < 0) throw new Exception("ItemCode column not found !");

                    // All inserts share one scope and are committed only if every line passes the
                    // column-count check and the insert.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection())
                        {
                            while (++indexLine < lines.Length)
                            {
                                if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[indexLine]);
                                    if (values.Length != columnNames.Length)
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", indexLine + 1, values.Length, columnNames.Length));

                                    for (int i = 0; i < columnNames.Length; i++) values[i] = values[i].Trim('\t', ' ', '"', '\'');

                                    TordeniaItemZoneTypeProvider provider = new TordeniaItemZoneTypeProvider(conn);
                                    // The lookup result is disposed at the end of each line
                                    // whether it was found or not.
                                    using (TordeniaItemZoneType existingBoItemZoneType = provider.GetItemZoneType(values[0], values[1]))  
                                    {
                                        TordeniaItemZoneType bo = existingBoItemZoneType != null ? existingBoItemZoneType : provider.GetNewBO();
                                        if (existingBoItemZoneType == null)
                                        {
                                            SetValues(bo, columnNames, values);
                                            provider.AddBO(bo);
                                        }
                                    }
                                }
                            }
                        }

                        scope.Complete();

                        m_statusLabel.Text = "Import finished";
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);

                    MessageBox.Show(this, ex.ToString(), this.Text,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
            }
        }

        /// <summary>
        /// Imports default warehouse locations or zones per item, looked up by the first three
        /// columns by position. Only missing records are inserted; existing ones are never updated.
        /// </summary>
        private void ImportItemWarehouseLocationOrZone(string path)
        {
            using (CursorHelper cur = new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";

                try
                {
                    string[] columnNames = null;

                    // Same header parsing and ItemCode requirement as the other imports.
                    string[] lines = System.IO.File.ReadAllLines(path);
                    int indexLine = -1;
                    while (++indexLine < lines.Length)
                    {
                        if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                        {
                            columnNames = lines[indexLine].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                            if (columnNames.Length < 1)
                                break;

                            columnNames = lines[indexLine].Split(new char[] { ',', ';' });
                            break;
                        }
                    }

                    if (columnNames == null) throw new Exception("File is empty !");

                    for (int i = 0; i < columnNames.Length; i++) columnNames[i] = columnNames[i].Trim('\t', ' ', '"', '\'');

                    int codePosition = -1;
                    for (int i = 0; i < columnNames.Length; i++)
                    {
                        if (string.Compare(columnNames[i], "ItemCode") == 0) codePosition = i;
                    }

                    if (codePosition < 0) throw new Exception("ItemCode column not found !");

                    // As in the other imports, one scope spans all lines and is completed only
                    // after the last line.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection conn = GetOpenTordeniaDbConnection())
                        {
                            while (++indexLine < lines.Length)
                            {
                                if (!string.IsNullOrEmpty(lines[indexLine].Trim()))
                                {
                                    string[] values = StringHelper.SplitCSV(lines[indexLine]);
                                    if (values.Length != columnNames.Length)
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", indexLine + 1, values.Length, columnNames.Length));

                                    for (int i = 0; i < columnNames.Length; i++) values[i] = values[i].Trim('\t', ' ', '"', '\'');

                                    TordeniaItemWarehouseDefaultLocationProvider provider = new TordeniaItemWarehouseDefaultLocationProvider(conn);
                                    using (TordeniaItemWarehouseDefaultLocation existingBoItemWarehouseLocation  = provider.GetItemWarehouseDefaultLocation(values[0], values[1], values[2]))
                                    {
                                        // Here a record counts as missing when the returned
                                        // object's ItemCode is null, rather than when the lookup
                                        // result itself is null as in the other imports.
                                        TordeniaItemWarehouseDefaultLocation bo = existingBoItemWarehouseLocation.ItemCode != null ? existingBoItemWarehouseLocation : provider.GetNewBO();
                                        if (existingBoItemWarehouseLocation.ItemCode == null)
                                        {
                                            SetValues(bo, columnNames, values);
                                            provider.AddBO(bo);
                                        }
                                    }
                                }
                            }
                        }

                        scope.Complete();

                        // Set only after Complete, so "Import finished" means every line was
                        // processed.
                        m_statusLabel.Text = "Import finished";
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);

                    MessageBox.Show(this, ex.ToString(), this.Text,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
            }
        }
    }
}
