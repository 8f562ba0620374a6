/*
 * Two Windows Forms button handlers move warehouse structure data into a Logex database. The CSV
 * import reads a header line and finds a key column for the chosen element type. It then either
 * upserts bins or zones row by row, or gathers bin and automation items per parent and saves those
 * parents in one final transaction. The structure copy checks that both databases carry the same
 * Logex version, copies lookup tables first, fills static report and production-line state, and
 * then walks the source element tree recursively with addOseElements. Both handlers set the static
 * BlockUpdateOfDisallowedLocations flag while they run and rebuild the disallowed-locations cache
 * afterward.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class m_frmImport : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Import the data into the OSE elements.
        /// </summary>
        /// <param name="sender"> The import button. </param>
        /// <param name="e"> The event arguments. </param>
        private void m_btnImportOseFromCsv_Click(object sender, EventArgs e)
        {
            // An empty selection leaves SelectedIndex at -1, so the handler stops before touching
            // the file or the database.
            if (m_cmbSelectOseType.SelectedIndex < 0)
            {
                MessageBox.Show(this, "Please select an OSE type first !", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The wait cursor is restored when the using block disposes the helper, including on
            // each early return below.
            using (new CursorHelper(Cursors.WaitCursor))
            {
                m_statusLabel.Text = "Importing CSV file...";
                FileInfo inputFileInfo = new FileInfo(m_txtCSVFileOSE.Text);
                // A missing path only sets the status text and returns. No message box is shown,
                // and because this happens before the try, the disallowed-locations flag is never
                // set.
                if (!inputFileInfo.Exists)
                {
                    m_statusLabel.Text = "The file does not exist";

                    return;
                }

                try
                {
                    // The static flag stays true for the whole import. The finally block resets it
                    // whatever happens and then rebuilds the disallowed-locations cache once.
                    TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = true;

                    string[] columns = null;
                    // The whole file is read into memory. lineIndex is shared by the header scan
                    // and the data loop, so data rows begin right after the header.
                    string[] lines = File.ReadAllLines(m_txtCSVFileOSE.Text);
                    int lineIndex = -1;
                    while (++lineIndex < lines.Length)
                    {
                        // The first nonblank line is taken as the header, and blank lines before
                        // it are skipped.
                        if (!string.IsNullOrEmpty(lines[lineIndex].Trim()))
                        {
                            columns = lines[lineIndex].Split(new string[] { "\",\"", "','", "\";\"", "';'" },
                                                             StringSplitOptions.None);
                            if (columns.Length < 1)
                            {
                                // Probably we hit another entry table
                                break;
                            }

                            // The header is split on every comma and semicolon, so a quoted header
                            // name containing either character becomes two columns. For example,
                            // "Code";"Name" gives the pieces "Code" and "Name" with their quotes,
                            // which the trim below removes.
                            columns = lines[lineIndex].Split(new char[] { ',', ';' });
                            break;
                        }
                    }

                    // columns stays null only when the file has no lines or every line is blank.
                    if (columns == null)
                    {
                        throw new Exception("File is empty !");
                    }

                    for (int i = 0; i < columns.Length; i++)
                    {
                        // Spaces, tabs and both quote kinds are stripped from each end of every
                        // header name, so the key lookups below match bare names.
                        columns[i] = columns[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                    }

                    Type oseType = null; 
                    int keyIndex = -1;

                    // The combo box text picks the element type and the header column used as the
                    // lookup key. The comparisons are exact and case-sensitive, so a header Code
                    // matches but code does not. Any other text leaves oseType null and keyIndex
                    // at -1.
                    switch (m_cmbSelectOseType.Text)
                    {
                        case "Bin":
                            oseType = typeof(TordeniaOseBin);

                            for (int i = 0; i < columns.Length; i++)
                            {
                                if (string.Compare(columns[i], "Code") == 0)
                                {
                                    keyIndex = i;
                                    break;
                                }
                            }

                            break;

                        // Both item variants look up their parent by ParentCode. BinItem later
                        // loads that parent as a bin, and BinItemWAS loads it as a warehouse
                        // automation element.
                        case "BinItem":
                        case "BinItemWAS":
                            oseType = typeof(TordeniaOseStorageItem);

                            for (int i = 0; i < columns.Length; i++)
                            {
                                if (string.Compare(columns[i], "ParentCode") == 0)
                                {
                                    keyIndex = i;
                                    break;
                                }
                            }

                            break;

                        case "Zone":
                            oseType = typeof(TordeniaOseZone);

                            for (int i = 0; i < columns.Length; i++)
                            {
                                if (string.Compare(columns[i], "Code") == 0)
                                {
                                    keyIndex = i;
                                    break;
                                }
                            }

                            break;
                    }

                    // Reached when the combo text is unknown or the header lacks the expected key
                    // column. The catch block reports it to the user.
                    if (keyIndex < 0)
                    {
                        throw new Exception("Key column not found !");
                    }

                    // These hold parents whose item lists are rebuilt, keyed by the ParentCode
                    // value. Each parent is fetched and cleared once, collects every item row for
                    // it, and is saved in the final transaction after all lines are read.
                    var modifiedOseBins = new TordeniaSortedDictionary<string, TordeniaOseBin>();
                    var modifiedOseWas = new TordeniaSortedDictionary<string, TordeniaOseWarehouseAutomation>();

                    using (TordeniaDbConnection tordeniaDbConnection = GetOpenTordeniaDbConnection())
                    {
                        // Continues from the line after the header, skipping blank lines.
                        while (++lineIndex < lines.Length)
                        {
                            if (!string.IsNullOrEmpty(lines[lineIndex].Trim()))
                            {
                                // Each data line gets its own transaction, completed at the end of
                                // the block. An exception leaves that scope uncompleted, so its
                                // work is rolled back while lines already processed stay
                                // committed, and the remaining lines are not read.
                                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    // The open connection is enlisted in the ambient transaction
                                    // created by the scope, so the provider calls below run inside
                                    // it.
                                    tordeniaDbConnection.EnlistTransaction(Transaction.Current);

                                    // Data rows are split with StringHelper.SplitCSV rather than
                                    // the plain split used for the header. Each row must yield
                                    // exactly as many fields as there are header columns.
                                    string[] values = StringHelper.SplitCSV(lines[lineIndex]);
                                    if (values.Length != columns.Length)
                                    {
                                        throw new Exception(String.Format("Line {0}: number of columns ({1}) doesn't match header ({2})",
                                                                          lineIndex + 1, values.Length, columns.Length));
                                    }

                                    for (int i = 0; i < columns.Length; i++)
                                    {
                                        // The same end trim as the header is applied to every
                                        // value.
                                        values[i] = values[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                                    }

                                    if (oseType == typeof(TordeniaOseBin))
                                    {
                                        var tordeniaOseBinProvider = new TordeniaOseBinProvider(tordeniaDbConnection);
                                        
                                        // Bin rows are upserts keyed by Code. An existing bin is
                                        // updated with the row's values; otherwise a new one is
                                        // filled and added. SetValues receives the header names
                                        // alongside the values.
                                        using (TordeniaOseBin tordeniaOseBin = tordeniaOseBinProvider.GetBO(values[keyIndex]))
                                        {
                                            TordeniaOseBin tordeniaOseBinNew = (tordeniaOseBin != null) ? tordeniaOseBin : tordeniaOseBinProvider.GetNewBO();
                                            SetValues(tordeniaOseBinNew, columns, values);

                                            if (tordeniaOseBin == null)
                                            {
                                                tordeniaOseBinProvider.AddBO(tordeniaOseBinNew);
                                            }
                                            else
                                            {
                                                tordeniaOseBinProvider.UpdateBO(tordeniaOseBinNew, false, false);
                                            }
                                        }
                                    }
                                    else if (m_cmbSelectOseType.Text == "BinItem")
                                    {
                                        // BinItem rows append items to an existing bin. A bin that
                                        // is not in the database aborts the import with an error.
                                        var tordeniaOseBinProvider = new TordeniaOseBinProvider(tordeniaDbConnection);
                                        TordeniaOseBin tordeniaOseBin;

                                        // On the first row for a bin, the bin is loaded and its
                                        // existing items are cleared and disposed, so after the
                                        // import it holds only the items listed in the file. Later
                                        // rows for the same ParentCode reuse the cached instance.
                                        if (!modifiedOseBins.TryGetValue(values[keyIndex], out tordeniaOseBin))
                                        {
                                            tordeniaOseBin = tordeniaOseBinProvider.GetBO(values[keyIndex]);
                                            if (tordeniaOseBin == null)
                                            {
                                                throw new Exception(String.Format("Bin '{0}' not found, cannot add item(s)",
                                                                                  values[keyIndex]));
                                            }
                                            tordeniaOseBin.Items.ClearItemsWithDispose();
                                            modifiedOseBins[values[keyIndex]] = tordeniaOseBin;
                                        }

                                        if (tordeniaOseBin != null)
                                        {
                                            // The new item is created for this bin, filled from
                                            // the row and added to the cached bin's Items. Nothing
                                            // is written until the final transaction.
                                            TordeniaOseStorageItem tordeniaOseItem = tordeniaOseBinProvider.GetNewBinItem(tordeniaOseBin);

                                            SetValues(tordeniaOseItem, columns, values);
                                            tordeniaOseBin.Items.Add(tordeniaOseItem);
                                        }
                                    }
                                    else if (m_cmbSelectOseType.Text == "BinItemWAS")
                                    {
                                        // BinItemWAS follows the same pattern as BinItem, with
                                        // warehouse automation elements as parents and
                                        // GetNewWAItem creating the items.
                                        var provider = new TordeniaOseWarehouseAutomationProvider(tordeniaDbConnection);
                                        TordeniaOseWarehouseAutomation was;

                                        if (!modifiedOseWas.TryGetValue(values[keyIndex], out was))
                                        {
                                            was = provider.GetBO(values[keyIndex]);
                                            if (was == null)
                                            {
                                                throw new Exception(String.Format("WA '{0}' not found, cannot add item(s)",
                                                                                  values[keyIndex]));
                                            }
                                            was.Items.ClearItemsWithDispose();
                                            modifiedOseWas[values[keyIndex]] = was;
                                        }

                                        if (was != null)
                                        {
                                            TordeniaOseStorageItem item = provider.GetNewWAItem(was);

                                            SetValues(item, columns, values);

                                            was.Items.Add(item);
                                        }
                                    }
                                    else if (oseType == typeof(TordeniaOseZone))
                                    {
                                        // Zone rows are upserts keyed by Code, handled the same
                                        // way as bins.
                                        var tordeniaOseZoneProvider = new TordeniaOseZoneProvider(tordeniaDbConnection);
                                        
                                        using (TordeniaOseZone tordeniaOseZone = tordeniaOseZoneProvider.GetBO(values[keyIndex]))
                                        {
                                            TordeniaOseZone tordeniaOseBinNew = (tordeniaOseZone != null) ? tordeniaOseZone : tordeniaOseZoneProvider.GetNewBO();
                                            SetValues(tordeniaOseBinNew, columns, values);

                                            if (tordeniaOseZone == null)
                                            {
                                                tordeniaOseZoneProvider.AddBO(tordeniaOseBinNew);
                                            }
                                            else
                                            {
                                                tordeniaOseZoneProvider.UpdateBO(tordeniaOseBinNew, false, false);
                                            }
                                        }
                                    }
                            
                                    // Completing here lets this line's changes commit when the
                                    // scope is disposed.
                                    scope.Complete();
                                }
                            }
                        }

                        // A separate transaction saves every cached bin and warehouse automation
                        // element with its rebuilt item list. It runs only after all lines have
                        // succeeded, because an exception above skips it.
                        using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            tordeniaDbConnection.EnlistTransaction(Transaction.Current);

                            if (modifiedOseBins.Count > 0)
                            {
                                var provider = new TordeniaOseBinProvider(tordeniaDbConnection);
                                foreach (TordeniaOseBin tordeniaOseBin in modifiedOseBins.Values)
                                {
                                    provider.UpdateBO(tordeniaOseBin, false, false);
                                }
                            }

                            if (modifiedOseWas.Count > 0)
                            {
                                var provider = new TordeniaOseWarehouseAutomationProvider(tordeniaDbConnection);
                                foreach (TordeniaOseWarehouseAutomation tordeniaOseWa in modifiedOseWas.Values)
                                {
                                    provider.UpdateBO(tordeniaOseWa, false, false);
                                }
                            }

                            scope.Complete();
                        }
                    }

                    // Set only when both the line loop and the final save finished without an
                    // exception.
                    m_statusLabel.Text = "Import finished";
                }
                catch (Exception ex)
                {
                    // Any failure is logged, shown in full to the user and flagged in the status
                    // bar. Bin and zone rows already processed stay committed, while cached item
                    // changes are not saved.
                    s_log.Error("", ex);
                    MessageBox.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_statusLabel.Text = "Error";
                }
                finally
                {
                    TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = false;

                    // A new connection is opened because the import connection has already been
                    // disposed. The cache is refreshed even when the import failed.
                    using (var tordeniaDbConnection = GetOpenTordeniaDbConnection())
                    {
                        new TordeniaStartUpProvider(tordeniaDbConnection).CacheDisallowedLocationsForPicking();
                    }
                }
            }
        }

        /// <summary>
        /// Copies, depth first, every organizational structure element below parentCode from the
        /// source to the destination; a null parentCode starts at the top level. Each element is
        /// loaded from the source by code and inserted through the provider for its runtime type,
        /// with that provider switched to the destination connection. Its children are copied
        /// before the loop moves on. Production lines are not inserted here but queued in the
        /// static lists for the caller.
        /// </summary>
        private void addOseElements(string parentCode, TordeniaOseProvider sourceProvider, TordeniaOseProvider destProvider)
        {
            using (TordeniaGetOseWithTypeInfoAndCount organizationalStructureLevel = sourceProvider.GetOrganizationalStructureView(parentCode))
            {
                while (!organizationalStructureLevel.EoF)
                {
                    m_statusLabel.Text = string.Format("Copying company structure element {0} ...", organizationalStructureLevel.Name);
                    // DoEvents lets the form repaint the status text during this long synchronous
                    // walk.
                    Application.DoEvents();

                    bool addBo = true;
                    TordeniaOseBase bo = sourceProvider.GetOseItemByCode(organizationalStructureLevel.Code);
                    // The provider matches the element's concrete type, so each element kind goes
                    // through its own provider; only its connection is switched to the
                    // destination.
                    ISboBOProvider provider = SboBusinessObjectHelper.GetProvider(bo.GetType());
                    provider.Connection = destProvider.Connection;

                    string storageLocationCodeLogisticCarriers = null;
                    string storageLocationCodeLostAndFound = null;
                    string storageLocationCodeReturnableItem = null;

                    if (bo is TordeniaOseCompany)
                    {
                        TordeniaOseCompany company = bo as TordeniaOseCompany;
                        // Company label codes are source report keys. s_reportMapping, filled by
                        // AddReports before the walk, turns them into destination keys: a source
                        // label 7 whose report got key 12 in the destination is stored as 12.
                        if (company.GoodsReceiptLabelCode != null)
                        { company.GoodsReceiptLabelCode = s_reportMapping[(int)company.GoodsReceiptLabelCode]; }

                        if (company.ItemLabelCode != null)
                        { company.ItemLabelCode = s_reportMapping[(int)company.ItemLabelCode]; }

                        if (company.ShippingLabelCode != null)
                        { company.ShippingLabelCode = s_reportMapping[(int)company.ShippingLabelCode]; }
                    }
                    else if (bo is TordeniaOseWarehouse)
                    {
                        TordeniaOseWarehouse warehouse = bo as TordeniaOseWarehouse;

                        // The warehouse's three storage location references are saved and blanked
                        // before the insert. They are written back and updated only after the
                        // warehouse's subtree has been copied into the destination.
                        storageLocationCodeLogisticCarriers = warehouse.StorageLocationCodeLogisticCarriers;
                        storageLocationCodeLostAndFound = warehouse.StorageLocationCodeLostAndFound;
                        storageLocationCodeReturnableItem = warehouse.StorageLocationCodeReturnableItem;

                        warehouse.StorageLocationCodeLogisticCarriers = null;
                        warehouse.StorageLocationCodeLostAndFound = null;
                        warehouse.StorageLocationCodeReturnableItem = null;
                    }
                    else if (bo is TordeniaOseThinClient)
                    {
                        TordeniaOseThinClient tordeniaOseThinClient = bo as TordeniaOseThinClient;
                        // Thin client workflow codes are translated through s_workflowMapping.
                        // AddWorkflows runs before the walk in the copy handler.
                        tordeniaOseThinClient.WorkflowCode = s_workflowMapping[tordeniaOseThinClient.WorkflowCode];
                    }
                    else if (bo is TordeniaOseProductionLine)
                    {
                        // Production lines without a parent line go to the first list and the
                        // others to the second, so the caller can add parent lines before lines
                        // that reference them. Setting addBo to false also skips the recursion
                        // into the line's children, which the caller performs after adding the
                        // line.
                        if (String.IsNullOrEmpty(((TordeniaOseProductionLine)bo).ParentProductionLineCode))
                        {
                            s_productionLinesToAdd.Add(bo as TordeniaOseProductionLine);
                        }
                        else
                        {
                            s_productionLinesToAddWithParentProductionLine.Add(bo as TordeniaOseProductionLine);
                        }

                        addBo = false;
                    }

                    if (addBo)
                    {
                        provider.AddBaseBO(bo);

                        // Only elements reported with leaves are descended into, using the
                        // inserted element's Code as the new parent code.
                        if (organizationalStructureLevel.NumberOfLeaves > 0)
                        {
                            addOseElements(((TordeniaUserTableMasterData)bo).Code, sourceProvider, destProvider);
                        }

                        if (bo is TordeniaOseWarehouse)
                        {
                            (bo as TordeniaOseWarehouse).StorageLocationCodeLogisticCarriers = storageLocationCodeLogisticCarriers;
                            (bo as TordeniaOseWarehouse).StorageLocationCodeLostAndFound = storageLocationCodeLostAndFound;
                            (bo as TordeniaOseWarehouse).StorageLocationCodeReturnableItem = storageLocationCodeReturnableItem;

                            provider.UpdateBaseBO(bo, false, false);
                        }
                    }

                    // Advances the view row; the loop ends once EoF is reached.
                    organizationalStructureLevel.MoveNext();
                }
            }
        }

        /// <summary>
        /// Copies lookup tables, the whole organizational structure, properties and thin client
        /// warehouses from the source company database into the destination, all inside one
        /// transaction scope.
        /// </summary>
        private void m_btnCopyCompanyStructure_Click(object sender, EventArgs e)
        {
            bool errorsOnImportOfPropertyParameterValues = false;

            try
            {
                m_statusLabel.Text = "Copying company structure ...";
                Application.DoEvents();

                // The source is read through a direct connection built from the parsed source
                // connection string. The destination connection is opened inside the transaction
                // scope.
                using (TordeniaDbConnectionDirect sourceTordeniaDbConnectionDirect = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(m_sboConnectionStringSource, true)))
                {
                    sourceTordeniaDbConnectionDirect.Open();

                    // Everything written to the destination shares this scope. An exception skips
                    // scope.Complete, so disposal rolls the whole copy back.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection destTordeniaDbConnection = GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
                        {
                            TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = true;

                            var sourceDbVersionProvider = new TordeniaDbVersionProvider(sourceTordeniaDbConnectionDirect);
                            var destDbVersionProvider = new TordeniaDbVersionProvider(destTordeniaDbConnection);

                            // Both databases are checked for their Logex version row. If either
                            // row is missing, nothing is copied and no message is shown. A
                            // differing version is copied only after the user answers Yes.
                            TordeniaDbVersion sourceLogexDbVersion = sourceDbVersionProvider.GetBO("Logex");
                            TordeniaDbVersion destLogexDbVersion = destDbVersionProvider.GetBO("Logex");

                            if (sourceLogexDbVersion != null && destLogexDbVersion != null)
                            {
                                // Short-circuit evaluation shows the warning only when the
                                // versions differ.
                                if (
                                    sourceLogexDbVersion.DbVersion == destLogexDbVersion.DbVersion ||
                                    MessageBox.Show(String.Format("The source's DB version (v.{0}) is different from the destination's DB version (v.{1}).\r\nDo you still want to perform the copy and overwrite the destination DB?",
                                                                    sourceLogexDbVersion.DbVersion, destLogexDbVersion.DbVersion)
                                                                    , "DB version incompatible", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    // The order matters: AddReports fills s_reportMapping, and
                                    // AddWorkflows runs before the structure walk that reads the
                                    // report and workflow mappings.
                                    AddQualityStatuses(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddPageSizes(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddReports(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddPrintReportEvents(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddReasons(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddWorkflows(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddSSCC(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);
                                    AddZoneTypes(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);

                                    var sourceOseProvider = new TordeniaOseProvider(sourceTordeniaDbConnectionDirect);
                                    var destOseProvider = new TordeniaOseProvider(destTordeniaDbConnection);

                                    // The production-line lists are static and filled by
                                    // addOseElements, so they are cleared before the walk to drop
                                    // entries from an earlier run.
                                    s_productionLinesToAdd.Clear();
                                    s_productionLinesToAddWithParentProductionLine.Clear();
 
                                    addOseElements(null, sourceOseProvider, destOseProvider);
 
                                    // Top-level production lines are added first, then the
                                    // elements below each one are copied.
                                    foreach (TordeniaOseProductionLine tordeniaOseProductionLine in s_productionLinesToAdd)
                                    {
                                        var provider = new TordeniaOseProductionLineProvider(destTordeniaDbConnection);
                                        provider.AddBO(tordeniaOseProductionLine);
                                        addOseElements(tordeniaOseProductionLine.Code, sourceOseProvider, destOseProvider);
                                    }
 
                                    // Count is read again on each pass, so lines with a parent
                                    // that the nested addOseElements calls queue during this loop
                                    // are processed too.
                                    for (int i = 0; i < s_productionLinesToAddWithParentProductionLine.Count; i++)
                                    {
                                        TordeniaOseProductionLine tordeniaOseProductionLine = s_productionLinesToAddWithParentProductionLine[i];
                                        var provider = new TordeniaOseProductionLineProvider(destTordeniaDbConnection);
                                        provider.AddBO(tordeniaOseProductionLine);
                                        addOseElements(tordeniaOseProductionLine.Code, sourceOseProvider, destOseProvider);
                                    }
 
                                    // Properties and their parameter values are copied after the
                                    // structure exists. A true result from
                                    // AddPropertyParameterValues only triggers a warning once the
                                    // transaction has ended.
                                    AddProperties(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);

                                    errorsOnImportOfPropertyParameterValues = AddPropertyParameterValues(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);

                                    AddThinClientWarehouses(sourceTordeniaDbConnectionDirect, destTordeniaDbConnection);

                                    m_statusLabel.Text = "Company structure copied";
                                }
                                else
                                {
                                    m_statusLabel.Text = "Copying company structure aborted";
                                }
                            }
                        }
                        // Also reached when the copy was declined or a version row was missing, in
                        // which case nothing was written.
                        scope.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                MessageBox.Show(ex.ToString(), "Error importing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_statusLabel.Text = "Error copying company structure.";
            }
            finally
            {
                // The flag is reset and the destination cache rebuilt after success or failure. A
                // failure here is only logged, so it does not replace the outcome already
                // reported.
                TordeniaStartUpProvider.BlockUpdateOfDisallowedLocations = false;

                try
                {
                    using (var tordeniaDbConnection = GetOpenTordeniaDbConnection(m_sboConnectionStringDestination))
                    {
                        new TordeniaStartUpProvider(tordeniaDbConnection).CacheDisallowedLocationsForPicking();
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                }
            }

            // Shown after the cleanup whenever AddPropertyParameterValues reported errors,
            // regardless of how the rest of the copy ended.
            if (errorsOnImportOfPropertyParameterValues)
            {
                MessageBox.Show("Errors occured during the copy of OSE settings. Please review the log file",
                                "Error copy settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copies every TORDENIA_TCWH row as literal INSERT statements. Rows are read ordered by
        /// ParentCode and TordeniaWarehouseCode, so they are inserted in that order.
        /// </summary>
        void AddThinClientWarehouses(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            // The source rows are loaded into a DataTable before any insert, so the reader is
            // closed and only the table is used for the destination writes.
            DbQueryBuilder queryBuilder = dbSourceConn.DbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT *",
                                "\r\n FROM ", queryBuilder.AsIdentifier("TORDENIA_TCWH"),
                                "\r\n ORDER BY ", queryBuilder.AsIdentifier("TORDENIA_TCWH", "ParentCode"),
                                    ", ", queryBuilder.AsIdentifier("TORDENIA_TCWH", "TordeniaWarehouseCode"));
            DataTable inDataTable = new DataTable();
            using (DbDataReader reader = dbSourceConn.CreateCommand(queryBuilder).ExecuteReader())
            {
                inDataTable.Load(reader);
            }

            queryBuilder = dbDestConn.DbTool.GetQueryBuilder();
            DbCommand outDbCommand = dbDestConn.CreateCommand();
            int? internalKey = null;
            string insertQuery;

            // On SQL Server, InternalKey is written explicitly, starting after the current maximum,
            // or from 1 on an empty table. On other servers the column is left out and the
            // database assigns it.
            if (dbDestConn.DbTool.DbServerType == DbServerType.SqlServer)
            {
                queryBuilder.AppendFormat(" SELECT MAX({0}) ", SqlCommandHelper.EscapeColumnName("InternalKey"));
                queryBuilder.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_TCWH"));
                outDbCommand.CommandText = queryBuilder;
                // When the conversion gives null, the lifted int? addition leaves it null and the
                // check below turns it into 1. A table whose largest key is 41 gets new rows
                // numbered 42, 43 and so on.
                internalKey = Convertor.ConvertToInt32Nullable(outDbCommand.ExecuteScalar()) + 1;
                if (internalKey == null)
                {
                    internalKey = 1;
                }

                // A fresh builder and command are taken for the INSERT so the MAX query text is
                // not carried over.
                queryBuilder = dbDestConn.DbTool.GetQueryBuilder();
                outDbCommand = dbDestConn.CreateCommand();
            }

            // The column list follows the source table's column order. InternalKey, matched
            // case-insensitively, is included only on SQL Server.
            queryBuilder.Append("INSERT INTO ", queryBuilder.AsIdentifier("TORDENIA_TCWH"), " ( ");
            bool firstField = true;
            foreach (DataColumn inColumn in inDataTable.Columns)
            {
                if (string.Compare(inColumn.ColumnName, "InternalKey", true) != 0 ||
                    dbDestConn.DbTool.DbServerType == DbServerType.SqlServer)
                {
                    if (!firstField)
                    {
                        queryBuilder.Append(", ");
                    }
                    else
                    {
                        firstField = false;
                    }

                    queryBuilder.Append(queryBuilder.AsIdentifier(inColumn.ColumnName));
                }
            }
            queryBuilder.Append(" ) VALUES ( ");

            // The column part is kept as a string and replayed at the start of every row's
            // statement.
            insertQuery = queryBuilder;

            foreach (DataRow inDataRow in inDataTable.Rows)
            {
                // Each row gets a complete statement: the builder is cleared and the cached prefix
                // re-appended.
                queryBuilder.Clear();
                queryBuilder.Append(insertQuery);

                firstField = true;
                // Values are emitted in the same column order and with the same InternalKey rule
                // as the column list, so each value lines up with its column name.
                foreach (DataColumn inColumn in inDataTable.Columns)
                {
                    if (string.Compare(inColumn.ColumnName, "InternalKey", true) != 0)
                    {
                        if (!firstField)
                        {
                            queryBuilder.Append(", ");
                        }
                        else
                        {
                            firstField = false;
                        }

                        // AsOwnType renders the cell as a literal of its own type inside the
                        // statement text rather than as a parameter.
                        queryBuilder.Append(queryBuilder.AsOwnType(inDataRow[inColumn]));
                    }
                    else if (dbDestConn.DbTool.DbServerType == DbServerType.SqlServer)
                    {
                        if (!firstField)
                        {
                            queryBuilder.Append(", ");
                        }
                        else
                        {
                            firstField = false;
                        }

                        // The counter is used and advanced once per row, so rows receive
                        // consecutive keys in the order they were read.
                        queryBuilder.Append(queryBuilder.AsOwnType(internalKey));
                        internalKey = internalKey + 1;
                    }
                }

                queryBuilder.Append(" )");

                outDbCommand.CommandText = queryBuilder;
                // One INSERT is executed per source row; an empty source table produces no
                // statements.
                outDbCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads every reason from the source and adds each one unchanged through the destination
        /// provider. Nothing here checks for existing reasons in the destination.
        /// </summary>
        void AddReasons(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            //reasons
            m_statusLabel.Text = "Copying reasons ...";
            Application.DoEvents();

            TordeniaReasonProvider reasonProviderSource = new TordeniaReasonProvider(dbSourceConn);
            TordeniaReasonProvider reasonProviderDest = new TordeniaReasonProvider(dbDestConn);
            Collection<TordeniaReason> reasons = reasonProviderSource.GetAllReasons();
            foreach (TordeniaReason reason in reasons)
            {
                reasonProviderDest.AddBO(reason);
            }
        }

        /// <summary>
        /// Copies every report and records how source InternalKey values map to the keys the
        /// destination assigns. addOseElements later uses that mapping to rewrite company label
        /// codes.
        /// </summary>
        void AddReports(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            //reports
            m_statusLabel.Text = "Copying reports ...";
            Application.DoEvents();

            TordeniaReportProvider reportProviderSource = new TordeniaReportProvider(dbSourceConn);
            TordeniaReportProvider reportProviderDest = new TordeniaReportProvider(dbDestConn);
            Collection<TordeniaReport> reports = reportProviderSource.GetAllReports();
            // The static mapping is cleared so it holds only this run's reports.
            s_reportMapping.Clear();
            foreach (TordeniaReport report in reports)
            {
                // The source key is read before AddBO, whose return value is taken as the
                // destination key.
                int oldReportKey = report.InternalKey;
                int newReportKey = Convert.ToInt32(reportProviderDest.AddBO(report));
                s_reportMapping.Add(oldReportKey, newReportKey);
            }
        }
    }
}
