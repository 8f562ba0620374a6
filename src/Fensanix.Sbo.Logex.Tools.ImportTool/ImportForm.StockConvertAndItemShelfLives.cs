/*
 * Copies stock, batch data and packaging types from a source database into a destination company,
 * and imports per-item business-partner shelf lives and quality statuses from delimited text
 * files. The XML/CSV conversion handlers are also here: they pick file paths according to the mode
 * chosen in m_ComboBoxConvert and hand the work to m_xmlConverter. Each database job runs inside a
 * TransactionScope that is completed only after every row has succeeded, so a thrown exception
 * leaves nothing half written. The two combo boxes filled by GetQualityStatus and GetPriceList
 * must be filled before the stock copy, which reads their selections.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.IO;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Transactions;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class ImportForm : Fensanix.Foundation.WinGui.Sbo.Form 
    {
        #region Button event handlers

        /// <summary>
        /// Copies the source stock into one production receipt in the destination. Batch info is
        /// copied first, then the inventory query is read twice: once for distinct item codes and
        /// once to build the lines. Both connections share one transaction scope, so a failure
        /// anywhere, including inside AddBatchInfo, is reported and rolls back everything.
        /// </summary>
        private void m_btnCopyStock_Click(object sender, EventArgs e)
        {
            // Holds the item of the row being processed, so the catch block can name it in the
            // log; it is null outside the line loop.
            string currentItem = null;

            try
            {
                this.SetStatusLabel(StatusType.Info, "Copying stock ...");
                // Pumps the message queue so the status label repaints during the long, blocking
                // copy.
                Application.DoEvents();

                // The scope is completed only after the receipt is added, so any exception before
                // that disposes it uncompleted and rolls back both databases' work.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConnSource = this.GetOpenTordeniaDbConnection(m_sboConnectionStringSource))
                    using (SboConnection dbConnDest = this.GetOpenSboConnection(m_sboConnectionStringDestination))
                    {
                        // Runs before the receipt is built, inside the same scope as the receipt.
                        AddBatchInfo(dbConnSource, dbConnDest);

                        TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(dbConnDest);
                        TordeniaDictionary<string, TordeniaItemInfo> itemInfos = new TordeniaDictionary<string, TordeniaItemInfo>();
                        TordeniaProductionReceiptProvider prodReceiptProvider = new TordeniaProductionReceiptProvider(dbConnDest);
                        TordeniaLogisticUnitIDProvider logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(dbConnDest);

                        // The quality status text from m_cmbQualityStatus is passed into the
                        // query; the empty first entry added by GetQualityStatus is passed the
                        // same way.
                        string query = SboCommands.GetQueryGetInventoryForStockImport(m_cmbQualityStatus.Text, dbConnSource.DbCultureInfo);

                        int count = 0;

                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConnSource, null))
                        {
                            using (TordeniaProductionReceipt prodReceaptBo = prodReceiptProvider.GetNewBO())
                            {
                                // Requires a price list to be selected; with none, SelectedItem is
                                // null, dereferencing Key throws and the catch block reports it.
                                // The key is the ListNum loaded by GetPriceList.
                                prodReceaptBo.GroupNum = (m_cmbPriceList.SelectedItem as ComboBoxItemKeyName).Key;

                                // Distinct item codes. Contains is a linear search, so a code
                                // repeated over many rows is still added once, e.g. rows A, B, A
                                // give {A, B}.
                                Collection<string> itemCodes = new Collection<string>();
                                while (!rs.EoF)
                                {
                                    if (!itemCodes.Contains(rs.GetTypedValue<string>("ItemCode")))
                                        itemCodes.Add(rs.GetTypedValue<string>("ItemCode"));
                                    rs.MoveNext();
                                }

                                // Rewinds the recordset so the second pass sees the same rows
                                // after the codes were gathered.
                                rs.MoveFirst();

                                // Item data for every code is fetched in one call before the lines
                                // are built, and the dictionary is handed to each line conversion
                                // below.
                                itemInfos = itemProvider.GetItemInfosInDictionary(itemCodes);

                                while (!rs.EoF)
                                {
                                    count++;

                                    // Progress shows the row counter over the total row count,
                                    // e.g. "Stock copy: 3/120".
                                    this.SetStatusLabel(StatusType.Info, string.Format("Stock copy: {0}/{1}", count, rs.RecordCount));
                                    Application.DoEvents();

                                    DocumentLineInfo dli = new DocumentLineInfo();

                                    dli.ItemCode = rs.GetTypedValue<string>("ItemCode");
                                    currentItem = dli.ItemCode;

                                    dli.BatchNumber1 = rs.GetTypedValue<string>("BatchNumber");
                                    dli.BatchNumber2 = rs.GetTypedValue<string>("InternalBatchNumber");
                                    dli.BestBeforeDate = rs.GetTypedValue<DateTime?>("BestBeforeDate");
                                    dli.QualityStatusCode = rs.GetTypedValue<string>("QualityStatusCode");
                                    dli.Quantity = rs.GetTypedValue<double>("Quantity");
                                    dli.QuantityUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                                    // Fixed to 1 for every imported line; the quantity read above
                                    // is used as is.
                                    dli.QuantityPerUom = 1;
                                    dli.StorageLocationCode = rs.GetTypedValue<string>("StorLocCode");
                                    dli.Uom = rs.GetTypedValue<string>("Uom");
                                    dli.Uom2 = rs.GetTypedValue<string>("Uom2");
                                    dli.WarehouseCode = rs.GetTypedValue<string>("SboWhsCode");

                                    // A logistic unit ID is looked up or created only for rows
                                    // carrying an SSCC; rows with a null or empty SSCC get no
                                    // LogisticUnitIdentKey.
                                    string sscc = rs.GetTypedValue<string>("SSCC");
                                    if (!string.IsNullOrEmpty(sscc))
                                    {
                                        dli.LogisticUnitIdentKey = logisticUnitIDProvider.GetCreateLUID(sscc, rs.GetTypedValue<string>("SupplierLogisticUnitID"));
                                    }

                                    // Every row becomes one line of the same receipt object;
                                    // nothing is written to the database until AddBO below.
                                    DocumentInfoHelper.AddDocumentLineInfoToBO(dli, prodReceaptBo, prodReceiptProvider, itemInfos);

                                    rs.MoveNext();
                                }

                                // Cleared so that an error while adding the receipt is logged
                                // without blaming the last item.
                                currentItem = null;

                                this.SetStatusLabel(StatusType.Info, "Stock copy: Add receipt to SAP");
                                Application.DoEvents();

                                // An empty query result produces no receipt, but the scope is
                                // still completed so the batch info copied earlier is kept.
                                if (prodReceaptBo.Lines.Count > 0)
                                {
                                    prodReceiptProvider.AddBO(prodReceaptBo);
                                }
                            }
                        }
                    }

                    this.SetStatusLabel(StatusType.Info, "Stock copied");

                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error importing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (!string.IsNullOrEmpty(currentItem))
                {
                    s_log.Error(string.Format("Error on item {0}", currentItem), ex);
                }
                else
                {
                    s_log.Error("", ex);
                }
                this.SetStatusLabel(StatusType.Error, "copying stock.");
            }
        }

        /// <summary>
        /// Copies every batch record of the source into the destination and, for each batch whose
        /// destination copy has no packaging types, copies the source packaging types. Both
        /// providers are constructed on connections already enlisted in the caller's transaction
        /// scope.
        /// </summary>
        private void AddBatchInfo(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            this.SetStatusLabel(StatusType.Info, "Copying batch info ...");
            Application.DoEvents();

            TordeniaItemTransactionalInfoProviderBase providerSource = new TordeniaItemTransactionalInfoProviderBase(dbSourceConn);
            TordeniaItemTransactionalInfoProviderBase providerDest = new TordeniaItemTransactionalInfoProviderBase(dbDestConn);
            TordeniaItemTransactionalPackagingTypeProvider providerTransPackTypesSource = new TordeniaItemTransactionalPackagingTypeProvider(dbSourceConn);
            TordeniaItemTransactionalPackagingTypeProvider providerTransPackTypesDest = new TordeniaItemTransactionalPackagingTypeProvider(dbDestConn);

            // Walks the source batches in key order: GetFirstBO starts the walk and GetNextBO,
            // given the current InternalKey as a string, returns the following one or null at the
            // end.
            TordeniaItemTransactionalInfo batchInfo = providerSource.GetFirstBO();

            while (batchInfo != null)
            {
                // Gets or creates the destination batch identified by item code, both batch
                // numbers and best-before date, and then loads it by that key.
                TordeniaItemTransactionalInfo batchInfoDest = providerDest.GetBO(providerDest.GetCreateItemTransactionalInfoKey(batchInfo.ItemCode, batchInfo.BatchNumber1, batchInfo.BatchNumber2, batchInfo.BestBeforeDate, null));

                // Packaging types are copied only when the destination batch has none, so running
                // the copy again does not add duplicates. A batch that already has some types
                // keeps them unchanged even if the source differs.
                if (providerTransPackTypesDest.GetTransactionalPackagingTypes(batchInfoDest.InternalKey).Count == 0)
                {
                    Collection<TordeniaItemTransactionalPackagingType> packTypes = providerTransPackTypesSource.GetTransactionalPackagingTypes(batchInfo.InternalKey);

                    if (packTypes.Count > 0)
                    {
                        foreach (TordeniaItemTransactionalPackagingType pack in packTypes)
                        {
                            TordeniaItemTransactionalPackagingType newPack = providerTransPackTypesDest.GetNewBO();

                            // The new packaging type is attached to the destination batch's key,
                            // not the source key, since the internal keys of the two databases are
                            // independent.
                            newPack.ItemTransactionalInfoKey = batchInfoDest.InternalKey;
                            newPack.PackagingTypeCode = pack.PackagingTypeCode;
                            newPack.Quantity = pack.Quantity;


                            providerTransPackTypesDest.AddBO(newPack);
                        }
                    }
                }

                batchInfo = providerSource.GetNextBO(batchInfo.InternalKey.ToString());
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Fills both combo boxes that the stock copy reads; quality statuses come from the source
        /// and price lists from the destination.
        /// </summary>
        private void m_btnGetQualityStatus_Click(object sender, EventArgs e)
        {
            GetQualityStatus();
            GetPriceList();
        }

        /// <summary>
        /// Refills the quality status list from the source database. The list starts with an empty
        /// entry, which stays selectable even when loading fails.
        /// </summary>
        private void GetQualityStatus()
        {
            m_cmbQualityStatus.Items.Clear();

            m_cmbQualityStatus.Items.Add(string.Empty);

            try
            {
                // The read runs in its own scope on the source connection string, and the scope is
                // completed only after all codes have been added.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                using (TordeniaDbConnection dbConn = this.GetOpenTordeniaDbConnection(this.m_sboConnectionStringSource))
                {
                    TordeniaQualityStatusProvider provider = new TordeniaQualityStatusProvider(dbConn);
                    Collection<TordeniaQualityStatus> qualityStatuses = provider.GetAllQualityStatuses();

                    foreach (TordeniaQualityStatus qualityStatus in qualityStatuses)
                    {
                        m_cmbQualityStatus.Items.Add(qualityStatus.Code);
                    }

                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ex.ToString(), "Error getting qualtity status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.SetStatusLabel(StatusType.Error, "getting quality status.");
            }
        }

        /// <summary>
        /// Refills the price list combo from the destination database with key/name items, whose
        /// key m_btnCopyStock_Click later uses as the receipt GroupNum.
        /// </summary>
        private void GetPriceList()
        {
            // Cleared before loading, so after a failed load the list stays empty and the stock
            // copy cannot get a selected price list.
            m_cmbPriceList.Items.Clear();

            try
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                using (TordeniaDbConnection dbConn = this.GetOpenTordeniaDbConnection(this.m_sboConnectionStringDestination))
                {
                    string query = SboCommands.GetQueryGetPriceList();

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConn, null))
                    {
                        while (!rs.EoF)
                        {
                            // ListNum becomes the item key and ListName its display text.
                            ComboBoxItemKeyName cbi = new ComboBoxItemKeyName(rs.GetTypedValue<int>("ListNum"), rs.GetTypedValue<string>("ListName"));
                            m_cmbPriceList.Items.Add(cbi);

                            rs.MoveNext();
                        }
                    }

                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ex.ToString(), "Error getting price lists", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.SetStatusLabel(StatusType.Error, "getting price lists");
            }
        }
        #endregion

        /// <summary>
        /// Lets the user pick the XML path. In XML-to-CSV mode the XML file is the source and must
        /// be opened; in both CSV-to-XML modes it is the target and is chosen with a save dialog.
        /// </summary>
        private void m_btnXML_Click(object sender, EventArgs e)
        {
            string currentProcess = m_ComboBoxConvert.Text;

            if (currentProcess == CONVERT_XML_TO_CSV_TEXT)
            {
                m_openFileDialogToChooseXmlFile = new OpenFileDialog();
                m_openFileDialogToChooseXmlFile.Filter = "XML files (*.xml)|*.xml";
                // Sets the filter index and restores the working directory after the dialog
                // closes; the chosen path only goes into m_txtXML.
                m_openFileDialogToChooseXmlFile.FilterIndex = 2;
                m_openFileDialogToChooseXmlFile.RestoreDirectory = true;

                if (m_openFileDialogToChooseXmlFile.ShowDialog() == DialogResult.OK)
                {
                    string SelectedXmlFile = m_openFileDialogToChooseXmlFile.FileName;
                    m_txtXML.Text = SelectedXmlFile;
                }
            }

            if (currentProcess == CONVERT_CSV_TO_XML_TEXT || currentProcess == UPDATE_CSV_TO_XML_TEXT)
            {
                m_saveFileDialogToChooseXmlMap = new SaveFileDialog();
                m_saveFileDialogToChooseXmlMap.Filter = "XML files (*.xml)|*.xml";

                if (m_saveFileDialogToChooseXmlMap.ShowDialog() == DialogResult.OK)
                {
                    string SelectedXmlFile = m_saveFileDialogToChooseXmlMap.FileName;
                    m_txtXML.Text = SelectedXmlFile;
                }
            }

            // With no mode chosen, no dialog is shown and focus moves to the mode combo; any other
            // unmatched text does nothing.
            if (currentProcess == "")
            {
                MessageBox.Show("Please Select Conversion First");
                m_ComboBoxConvert.Focus();
            }
        }

        /// <summary>
        /// Mirrors m_btnXML_Click for the CSV path: the CSV file is a save target in XML-to-CSV
        /// mode and an opened source in both CSV-to-XML modes.
        /// </summary>
        private void m_btnCSV_Click(object sender, EventArgs e)
        {
            string currentProcess = m_ComboBoxConvert.Text;

            if (currentProcess == CONVERT_XML_TO_CSV_TEXT)
            {
                m_saveFileDialogToChooseCsvMap = new SaveFileDialog();
                m_saveFileDialogToChooseCsvMap.Filter = "CSV files (*.csv)|*.csv";

                if (m_saveFileDialogToChooseCsvMap.ShowDialog() == DialogResult.OK)
                {
                    string SelectedCsvFile = m_saveFileDialogToChooseCsvMap.FileName;
                    m_txtCSV.Text = SelectedCsvFile;
                }
            }

            if (currentProcess == CONVERT_CSV_TO_XML_TEXT|| currentProcess== UPDATE_CSV_TO_XML_TEXT)
            {
                m_openFileDialogToChooseCsvFile = new OpenFileDialog();
                m_openFileDialogToChooseCsvFile.Filter = "CSV files (*.csv)|*.csv";
                m_openFileDialogToChooseCsvFile.FilterIndex = 2;
                m_openFileDialogToChooseCsvFile.RestoreDirectory = true;

                if (m_openFileDialogToChooseCsvFile.ShowDialog() == DialogResult.OK)
                {
                    string SelectedCsvFile = m_openFileDialogToChooseCsvFile.FileName;
                    m_txtCSV.Text = SelectedCsvFile;
                }
            }

            if (currentProcess == "")
            {
                MessageBox.Show("Please Select Conversion First");
                m_ComboBoxConvert.Focus();
            }

        }

        /// <summary>
        /// Maps the selected mode to a source and target text box and runs Convert. Only the update
        /// mode passes the language code box; the others pass null, and Convert reads it only in
        /// that branch.
        /// </summary>
        private void m_btnConvert_Click(object sender, EventArgs e)
        {
            string currentProcess = m_ComboBoxConvert.Text;

            if (currentProcess == CONVERT_CSV_TO_XML_TEXT
                || currentProcess == CONVERT_XML_TO_CSV_TEXT
                || currentProcess == UPDATE_CSV_TO_XML_TEXT)
            {
                Fensanix.Foundation.WinGui.Sbo.TextBox txtFrom = null;
                Fensanix.Foundation.WinGui.Sbo.TextBox txtTo = null;
                Fensanix.Foundation.WinGui.Sbo.TextBox txtLanguageCode = null;

                if (currentProcess == CONVERT_CSV_TO_XML_TEXT)
                {
                    txtFrom = this.m_txtCSV;
                    txtTo = this.m_txtXML;

                }
                else if (currentProcess == CONVERT_XML_TO_CSV_TEXT)
                {
                    txtFrom = this.m_txtXML;
                    txtTo = this.m_txtCSV;

                }
                else if (currentProcess == UPDATE_CSV_TO_XML_TEXT)
                {

                    txtFrom = this.m_txtCSV;
                    txtTo = this.m_txtXML;

                    txtLanguageCode = this.m_txtLanguageCode;

                }
               
                Convert(currentProcess, txtFrom, txtTo, txtLanguageCode);

            }

            if (currentProcess == "")
            {
                MessageBox.Show("Please Select Conversion First");
                m_ComboBoxConvert.Focus();
            }
        }

        /// <summary>
        /// Runs one conversion between the paths in txtFrom and txtTo. exceptionOccured starts
        /// false and is set by invalid paths, by a thrown exception, or by a converter call that
        /// returns true. It decides whether "Done..." is shown at the end.
        /// </summary>
        private void Convert(string convertAction, Fensanix.Foundation.WinGui.Sbo.TextBox txtFrom, Fensanix.Foundation.WinGui.Sbo.TextBox txtTo, Fensanix.Foundation.WinGui.Sbo.TextBox txtLanguageCode)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The target's folder must exist, but the target file itself need not, e.g.
            // "C:\out\map.xml" yields "C:\out", which is checked with Directory.Exists.
            string dirName = System.IO.Path.GetDirectoryName(txtTo.Text.ToString());
            bool exceptionOccured = false;
            if (System.IO.File.Exists(txtFrom.Text.ToString()) && System.IO.Directory.Exists(dirName))
            {
                try
                {
                    if (convertAction == CONVERT_CSV_TO_XML_TEXT)
                    {
                        // A true return from the converter sets the flag. That shows the message
                        // asking the user to check the log file and suppresses "Done...".
                        if (m_xmlConverter.ConvertCsvToXml(txtFrom.Text, txtTo.Text))
                        {
                            exceptionOccured = true;
                        }
                    }
                    else if (convertAction == CONVERT_XML_TO_CSV_TEXT)
                    {
                        // This branch ignores any return value, so only a thrown exception marks
                        // it as failed.
                        m_xmlConverter.ConvertXMLToCsv(txtFrom.Text, txtTo.Text);

                    }
                    else if (convertAction == UPDATE_CSV_TO_XML_TEXT)
                    {
                        if (m_xmlConverter.UpdateCsvToXml(txtFrom.Text, txtTo.Text, txtLanguageCode.Text))
                        {
                            exceptionOccured = true;
                        }
                    }

                    if (exceptionOccured)
                    {
                        MessageBox.Show("Logs have occured while updating the CSV to the XML-file. Please check your logfile.");
                    }


                }
                catch (Exception ex)
                {
                    // The full exception text goes both to a message box and to the status label,
                    // and is also logged.
                    MessageBox.Show(ex.ToString());
                    this.SetStatusLabel(StatusType.Error, ex.ToString());
                    s_log.Error("", ex);
                    exceptionOccured = true;
                }
            }
            else
            {
                MessageBox.Show("Source file or destination folder are not valid!");
                exceptionOccured = true;
            }

            // The wait cursor is reset on every path, since exceptions from the converter are
            // caught above.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (!exceptionOccured)
            {
                MessageBox.Show("Done...");

            }

        }

        /// <summary>
        /// Changing the mode resets both path boxes to the same default text. Only the update mode
        /// enables the language code box.
        /// </summary>
        private void m_ComboBoxConvert_SelectedIndexChanged(object sender, EventArgs e)
        {
            string addressOnDrive = @"C:\ ";
            this.m_txtCSV.Text = addressOnDrive;
            this.m_txtXML.Text = addressOnDrive;

            this.m_txtLanguageCode.Enabled = (this.m_ComboBoxConvert.Text == UPDATE_CSV_TO_XML_TEXT);
        }

        /// <summary>
        /// Imports item/business-partner shelf lives from a delimited file. The first non-blank
        /// line is the header; every later non-blank line must have the same number of fields. All
        /// rows are written in one transaction, so one bad row stops the import and rolls back the
        /// earlier rows.
        /// </summary>
        private void ImportItemShelfLifeCardCode(string path, ImportTypes importType)
        {
            using (new Fensanix.Foundation.WinGui.CursorHelper(Cursors.WaitCursor))
            {
                try
                {
                    string[] titles = null;

                    // The whole file is read into memory at once; a missing file throws and is
                    // reported by the catch block.
                    string[] lines = System.IO.File.ReadAllLines(@path);

                    // The index is shared by both loops. After the header loop, i points at the
                    // header line, and the data loop's pre-increment starts on the line after it.
                    int i = -1;

                    while (++i < lines.Length)
                    {
                        if (!string.IsNullOrEmpty(lines[i].Trim()))
                        {
                            titles = lines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);

                            if (titles.Length < 1)
                            {
                                break;
                            }

                            // The header is split at each comma and semicolon; the quotes around
                            // names are stripped by the trim below, e.g. "ItemCode";"CardCode"
                            // gives ItemCode and CardCode.
                            titles = lines[i].Split(new char[] { ',', ';' });

                            break;
                        }
                    }

                    // Stays null only when every line is blank or the file has no lines.
                    if (titles == null)
                    {
                        throw new Exception("File is empty !");
                    }

                    for (int i1 = 0; i1 < titles.Length; i1++)
                    {
                        titles[i1] = titles[i1].Trim(' ', '\t', '"', '\'');
                    }

                    int itemCodeKey = -1;

                    // Case-sensitive match; without a break, the last column named ItemCode wins.
                    // The index only serves the check below, as rows are then read by position.
                    for (int i1 = 0; i1 < titles.Length; i1++)
                    {
                        if (string.Compare(titles[i1], "ItemCode") == 0)
                        {
                            itemCodeKey = i1;
                        }
                    }

                    if (itemCodeKey < 0)
                    {
                        throw new Exception("ItemCode column not found !");
                    }

                    #region AddItemsAndBP

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn = this.GetOpenTordeniaDbConnection())
                        {

                            while (++i < lines.Length)
                            {

                                if (!string.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    // Data rows go through StringHelper.SplitCSV rather than the
                                    // plain character split used for the header.
                                    string[] row = StringHelper.SplitCSV(lines[i]);

                                    if (row.Length != titles.Length)
                                    {
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", i + 1,
                                            row.Length, titles.Length));
                                    }

                                    for (int i1 = 0; i1 < titles.Length; i1++)
                                    {
                                        // Quotes, spaces and tabs are trimmed from each field so
                                        // they compare with stored values without their
                                        // delimiters.
                                        row[i1] = row[i1].Trim(' ', '\t', '"', '\'');
                                    }

                                    TordeniaShelfLifeItemBusinessPartnerProvider shelfLifeItemBusinessPartnerProvider = new TordeniaShelfLifeItemBusinessPartnerProvider(dbConn);

                                    // The lookup uses the first three fields by position, whatever
                                    // the header names. The header order must therefore match the
                                    // three key values expected by
                                    // GetBOShelfLifeOfItemBusinessPartnerAndCountryCode.
                                    using (TordeniaShelfLifeItemBusinessPartner shelfLifeItemBusinessPartner = shelfLifeItemBusinessPartnerProvider.GetBOShelfLifeOfItemBusinessPartnerAndCountryCode(row[0], row[1], row[2]))
                                    {
                                        // A new object is created only when the lookup found
                                        // nothing. In that case the using block disposes the found
                                        // (null) object, not the new one.
                                        TordeniaShelfLifeItemBusinessPartner actualShelfLifeItemBusinessPartner = shelfLifeItemBusinessPartner ?? shelfLifeItemBusinessPartnerProvider.GetNewBO();

                                        if (shelfLifeItemBusinessPartner == null)
                                        {
                                            SetValues(actualShelfLifeItemBusinessPartner, titles, row);

                                            shelfLifeItemBusinessPartnerProvider.AddBO(actualShelfLifeItemBusinessPartner);
                                        }
                                        else
                                        {
                                            // Existing records are updated only when the fourth
                                            // field differs from the stored shelf life as text,
                                            // e.g. stored 30 vs "30" skips the row, but "030" or "
                                            // 30" after trimming differ and trigger an update.
                                            // Changes in other columns alone are not written.
                                            if (shelfLifeItemBusinessPartner.ShelfLifeInDays.ToString() != row[3])
                                            {
                                                // SetValues receives the header titles and trimmed
                                                // row values to fill the object before it is saved.
                                                SetValues(actualShelfLifeItemBusinessPartner, titles, row);

                                                shelfLifeItemBusinessPartnerProvider.UpdateBO(actualShelfLifeItemBusinessPartner);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        scope.Complete();

                        // Reached only when every row was written and the scope was marked
                        // complete.
                        SetStatusLabel(StatusType.Finished);
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error);
                }
            }
        }

        /// <summary>
        /// Imports item/business-partner quality statuses from a delimited file, with the same
        /// header and row checks as the shelf life import. Unlike that import, rows are matched by
        /// the columns named ItemCode and CardCode rather than by position, and an existing record
        /// is always rewritten.
        /// </summary>
        private void ImportItemQualityCardCode(string path, ImportTypes importType)
        {
            using (new Fensanix.Foundation.WinGui.CursorHelper(Cursors.WaitCursor))
            {
                try
                {
                    string[] titles = null;

                    string[] lines = System.IO.File.ReadAllLines(@path);

                    int i = -1;

                    while (++i < lines.Length)
                    {
                        if (!string.IsNullOrEmpty(lines[i].Trim()))
                        {
                            titles = lines[i].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);

                            if (titles.Length < 1)
                            {
                                break;
                            }

                            titles = lines[i].Split(new char[] { ',', ';' });

                            break;
                        }
                    }

                    if (titles == null)
                    {
                        throw new Exception("File is empty !");
                    }

                    for (int i1 = 0; i1 < titles.Length; i1++)
                    {
                        titles[i1] = titles[i1].Trim(' ', '\t', '"', '\'');
                    }

                    int itemCodeKey = -1;

                    for (int i1 = 0; i1 < titles.Length; i1++)
                    {
                        if (string.Compare(titles[i1], "ItemCode") == 0)
                        {
                            itemCodeKey = i1;
                        }
                    }

                    if (itemCodeKey < 0)
                    {
                        throw new Exception("ItemCode column not found !");
                    }

                    #region AddItemsAndBP

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConn = this.GetOpenTordeniaDbConnection())
                        {

                            while (++i < lines.Length)
                            {

                                if (!string.IsNullOrEmpty(lines[i].Trim()))
                                {
                                    string[] row = StringHelper.SplitCSV(lines[i]);

                                    if (row.Length != titles.Length)
                                    {
                                        throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", i + 1,
                                            row.Length, titles.Length));
                                    }

                                    for (int i1 = 0; i1 < titles.Length; i1++)
                                    {
                                        row[i1] = row[i1].Trim(' ', '\t', '"', '\'');
                                    }

                                    // A provider is built per row on the same connection, so every
                                    // row's write joins the one transaction scope.
                                    TordeniaItemBusinessPartnerQualityStatusProvider itemBusinessPartnerQualityStatusProvider = new TordeniaItemBusinessPartnerQualityStatusProvider(dbConn);

                                    // Named lookups throw a FensanixException if the header lacks
                                    // the column. A header without CardCode fails on the first
                                    // data row, not before the loop.
                                    string itemCode = this.GetValueFromColumnValueArray(titles, row, "ItemCode");
                                    string cardCode = this.GetValueFromColumnValueArray(titles, row, "CardCode");

                                    using (TordeniaItemBusinessPartnerQualityStatus itemBpQualityStatus = itemBusinessPartnerQualityStatusProvider.GetBOQualityStatusOfItemBusinessPartner(itemCode, cardCode))
                                    {
                                        TordeniaItemBusinessPartnerQualityStatus actualItemBpQualityStatus = itemBpQualityStatus ?? itemBusinessPartnerQualityStatusProvider.GetNewBO();

                                        if (itemBpQualityStatus == null)
                                        {
                                            SetValues(actualItemBpQualityStatus, titles, row);

                                            itemBusinessPartnerQualityStatusProvider.AddBO(actualItemBpQualityStatus);
                                        }
                                        else
                                        {
                                            // Existing records are updated with every field of the
                                            // row, even when nothing changed.
                                            SetValues(actualItemBpQualityStatus, titles, row);

                                            itemBusinessPartnerQualityStatusProvider.UpdateBO(actualItemBpQualityStatus);
                                        }
                                    }
                                }
                            }
                        }

                        scope.Complete();

                        SetStatusLabel(StatusType.Finished);
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetStatusLabel(StatusType.Error);
                }
            }
        }

        /// <summary>
        /// Returns the value at the position of columnName in columnNames, e.g. names
        /// {"ItemCode","CardCode"} and values {"A1","C7"} give "C7" for "CardCode". A missing name
        /// makes IndexOf return -1. The resulting index failure, like any other exception from the
        /// lookup, is turned into the "not found" exception.
        /// </summary>
        private string GetValueFromColumnValueArray(string[] columnNames, string[] values, string columnName)
        {
            try
            {
                return values[Array.IndexOf(columnNames, columnName)];
            }
            catch
            {
                throw new FensanixException(string.Format("Column with name {0} not found!", columnName));
            }
        }
    }
}
