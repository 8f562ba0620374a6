/*
 * Adds document lines to the current container's line table, either from chosen documents or from
 * a CSV file, and recalculates line and arrival values on the form. Import runs on its own STA
 * thread: the file is parsed into lines to import, their DocNums are turned into DocEntries by
 * object type and container type, and AddOrUpdateLines queries candidate lines, adds new rows
 * through FillAndAddNewLine or overwrites the quantity of rows already present, then refreshes the
 * form. CalculateLineData recomputes one line's open volume, weight and price from its per-unit
 * values, reloads the matrix and reruns the container totals through a provider. SetETADates
 * derives the port ETA and arrival date from departure date, voyage days and port lead times,
 * guarded by a flag against re-entry. Database work runs inside transaction scopes on connections
 * taken from the shared connection manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.ImportExport.Files;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaContainerManagementForm : SboForm
    {
        /// <summary>
        /// One logger for the class, named after its declaring type and shared by every partial
        /// file and the static helper below.
        /// </summary>
        private readonly static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Works in two modes. With no import list (manual mode) every returned line not yet in the
        /// container is added with its open quantity from the database. With an import list, only
        /// lines that match a file entry are added or updated, using the file quantity. Matched
        /// file entries are removed from the caller's list, so after the call it holds only the
        /// entries that found no line.
        /// </summary>
        private void AddOrUpdateLines(Collection<int> listOfdocEntries, Collection<int> listOfReserveInvoiceDocEntries, List<ContainerLines.ContainerLineToImport> containerLinesToImport = null)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // The query leaves out lines already linked to another open container, using
                    // the current container's DocEntry and the selected type; this is why
                    // unmatched file lines are reported below as possibly belonging to another
                    // container.
                    string selectCmd = SboCommands.GetAllLinesNotLinkedToOpenContainer(listOfdocEntries, listOfReserveInvoiceDocEntries, CurrentContainer.DocEntry, this.m_typeComboBox.Selected.Value, dbConnection.DbTool);

                    using (var rs = SboRecordsetHelper.RunQuery(s_log, selectCmd, dbConnection))
                    {
                        // An empty result is reported, but the code still goes on to the form
                        // refresh after the scope.
                        if (rs.EoF)
                        {
                            this.Parent.SetStatusBarMessageLocalized("Garratec.AddOn.Errors.TordeniaContainerManagementForm.NoLinesAdded", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                        }

                        while (!rs.EoF)
                        {
                            var docType = rs.GetTypedValue<string>("DocumentType");
                            int newDocEntry = rs.GetTypedValue<int>("BaseEntry");

                            // TORDENIA_RTHE rows get DocNum -1 and never read BaseDocNum, so they are
                            // told apart from real documents by type, not by number.
                            var docNum = docType == "TORDENIA_RTHE" ? -1 : rs.GetTypedValue<int>("BaseDocNum");

                            var lineNum = rs.GetTypedValue<int>("BaseLine");

                            ContainerLines.ContainerLineToImport containerLineFromFile = null;
                            if (containerLinesToImport != null)
                            {
                                // DocumentType is parsed as a number here, so for matching it must
                                // hold the numeric object type that the file entries carry.
                                containerLineFromFile = containerLinesToImport.FirstOrDefault(x => x.DocNum == docNum && x.LineNum == lineNum && x.ObjectType == Int32.Parse(rs.GetTypedValue<string>("DocumentType")));
                                // Removing null, when nothing matched, leaves the list unchanged.
                                containerLinesToImport.Remove(containerLineFromFile);
                            }

                            // Finds rows already in the container for the same base document, base
                            // line and type; DocumentType is quoted in the filter because it is a
                            // string column.
                            DataRow[] rows = m_currentContainerLines.Select(string.Format("{0} = {1} AND {2} = {3} AND {4} = '{5}'",
                                                                                 "BaseEntry", newDocEntry.ToString(),
                                                                                 "BaseLine", lineNum.ToString(),
                                                                                 "DocumentType", docType));

                            // A line already in the container and absent from the file is only
                            // reported in manual mode; during import it is silently skipped.
                            if (containerLineFromFile == null && rows.Length > 0)
                            {
                                // add lines from SBO trasfers (not importLines)
                                if (containerLinesToImport == null)
                                {
                                    this.Parent.SetStatusBarMessageLocalized("Garratec.AddOn.Errors.TordeniaContainerManagementForm.DocumentAlreadyAdded", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                                }
                            }
                            else
                            {
                                // In manual mode this branch is reached only when no row exists,
                                // so it always adds. In import mode a new row is added only when
                                // the file names the line. A line the query returns but the file
                                // doesn't name is neither added nor updated.
                                if (containerLinesToImport == null || (containerLineFromFile != null && rows.Length == 0))
                                {
                                    // the first condition exists because add/update of a new line should be performed for SBO transfers
                                    // and for imports also (we should keep TotalOpenQuantity from csv file)
                                    double quantity = containerLineFromFile != null ? containerLineFromFile.Quantity : (double)rs.GetTypedValue<double>("TotalOpenQuantity");
                                    s_log.Info(string.Format("Add line to the container - DocEntry: {0} DocNum: {1} LineNum: {2} ObjType: {3} Quantity: {4}",
                                        newDocEntry,
                                        docNum,
                                        lineNum,
                                        docType,
                                        quantity));
                                    FillAndAddNewLine(rs, newDocEntry, quantity);
                                }

                                // The file quantity overwrites TotalOpenQuantity on every matching
                                // row; no other column of those rows is recomputed here.
                                if (containerLineFromFile != null && rows.Length > 0) // we use only this row
                                {
                                    s_log.Info(string.Format("Update line in the container - DocEntry: {0} DocNum: {1} LineNum: {2} ObjType: {3} Quantity: {4}",
                                        newDocEntry,
                                        docNum,
                                        lineNum,
                                        docType,
                                        containerLineFromFile.Quantity));

                                    foreach (DataRow row in rows)
                                    {
                                        row["TotalOpenQuantity"] = containerLineFromFile.Quantity;
                                    }
                                }
                            }

                            rs.MoveNext();
                        }

                        // Each file entry that matched no queried line gets its own status bar
                        // message. This covers DocNums that failed to resolve, closed lines and
                        // lines held by another open container.
                        if (containerLinesToImport != null && containerLinesToImport.Count > 0)
                        {
                            foreach (var containerLine in containerLinesToImport)
                            {
                                this.Parent.SetStatusBarMessage($"DocNum: '{containerLine.DocNum}' LineNum: '{containerLine.LineNum}' - already exists in another open Container OR the referred document line is already closed OR it doesn't exist.",
                                    SboStatusBarMessageTime.Medium,
                                    SboStatusBarMessageType.Error);
                            }
                        }
                    }
                }

                // Completed only after the whole loop, so an exception while reading rows leaves
                // the scope uncommitted.
                scope.Complete();
            }

            // The form is frozen while its mode, data and fields change, and unfrozen when the
            // using block ends.
            using (new Freezer(this))
            {
                // Ok mode is kept as it is. Any other mode becomes Update, so the new rows
                // count as unsaved.
                if (FormMode != SboFormMode.OK)
                {
                    FormMode = SboFormMode.Update;
                }

                RefreshFormData();

                // Clearing the document inputs can raise InvalidComObjectException; it is logged
                // and not rethrown, so the lines already added stay in place.
                try
                {
                    m_txtDocument.Value = "";
                    m_txtTordeniaDocument.Value = "";
                }
                catch (InvalidComObjectException exception)
                {
                    s_log.Error(exception);
                }
            }
        }

        /// <summary>
        /// Builds one container row from the current recordset position without moving it; the
        /// caller calls MoveNext. The quantity argument sets TotalOpenQuantity, while TotalQuantity
        /// and the open volume, weight and price columns are copied from the query as they are.
        /// </summary>
        private void FillAndAddNewLine(ISboRecordset rs, int docEntry, double quantity)
        {
            var linesRow = m_currentContainerLines.NewRow();
            linesRow["BaseEntry"] = docEntry;
            // LineNum -1 marks the row as new to the container, unlike BaseLine, which points at
            // the source document line.
            linesRow["LineNum"] = -1;
            linesRow["TotalVolumeInMM"] = rs.GetTypedValue<double>("TotalVolumeInMM");
            linesRow["TotalQuantity"] = rs.GetTypedValue<double>("TotalQuantity");
            linesRow["TotalOpenQuantity"] = quantity;
            linesRow["Uom"] = rs.GetTypedValue<string>("Uom");
            linesRow["QuantityPerUom"] = rs.GetTypedValue<double>("QuantityPerUom");
            linesRow["BaseLine"] = rs.GetTypedValue<int>("BaseLine");
            linesRow["ItemCode"] = rs.GetTypedValue<string>("ItemCode");
            linesRow["ItemName"] = rs.GetTypedValue<string>("ItemName");
            linesRow["CardCode"] = rs.GetTypedValue<string>("CardCode");
            linesRow["CardName"] = rs.GetTypedValue<string>("CardName");
            // These columns are read through the indexer and Convert.ToString instead of typed
            // getters, so they are stored as strings.
            linesRow["BaseDocNum"] = Convert.ToString(rs["BaseDocNum"]);

            linesRow["DueDate"] = rs.GetTypedValue<DateTime>("DueDate");

            linesRow["TotalWeightInMG"] = rs.GetTypedValue<double>("TotalWeightInMG");

            linesRow["TotalPrice"] = rs.GetTypedValue<double>("TotalPrice");

            linesRow["OpenPrice"] = rs.GetTypedValue<double>("OpenPrice");

            linesRow["OpenVolume"] = rs.GetTypedValue<double>("OpenVolume");

            linesRow["OpenVolumeInMM"] = rs.GetTypedValue<double>("OpenVolumeInMM");

            linesRow["OpenWeight"] = rs.GetTypedValue<double>("OpenWeight");

            linesRow["OpenWeightInMG"] = rs.GetTypedValue<double>("OpenWeightInMG");
            linesRow["DocumentType"] = Convert.ToString(rs["DocumentType"]);
            linesRow["DocumentTypeHidden"] = Convert.ToString(rs["DocumentTypeHidden"]);
            linesRow["SapWhs"] = Convert.ToString(rs["SapWhs"]);

            m_currentContainerLines.Rows.Add(linesRow);
        }

        /// <summary>
        /// Returns at once when voyage days can't be edited or a calculation is already running.
        /// The flag is set for the whole body and cleared in finally, so a nested call made while
        /// the fields below are being written does nothing.
        /// </summary>
        private void SetETADates()
        {
            if (!this.m_txtVoyageDays.Enabled || m_blockETA)
            {
                return;
            }

            try
            {
                m_blockETA = true;

                int voyageDays;
                bool parseSuccess = Int32.TryParse(this.m_txtVoyageDays.Value, out voyageDays);

                // With no usable voyage days, the arrival date is left editable (the voyage field
                // is enabled at this point), so the user can type it in.
                if (!parseSuccess || voyageDays <= 0)
                {
                    this.m_dateOfArrivalEditText.Enabled = this.m_txtVoyageDays.Enabled;
                    return;
                }

                string portCode = this.m_cmbPortOfDestination.GetSelectedValue();

                int leadDays = 0;
                // Any delivery type other than Normal reads the express lead-time table. An empty
                // port, or one missing from the table, gives zero lead days.
                TordeniaContainerDeliveryType deliveryType = (TordeniaContainerDeliveryType)this.m_deliveryTypeConvertor.ConvertColumnToBOProperty(this.m_cmbDeliveryType.Selected.Value);

                if (!string.IsNullOrEmpty(portCode))
                {
                    if (deliveryType == TordeniaContainerDeliveryType.Normal)
                    {
                        if (this.m_listOfLeadTimeByPortNormal.ContainsKey(portCode))
                        {
                            leadDays = this.m_listOfLeadTimeByPortNormal[portCode];
                        }
                    }
                    else
                    {
                        if (this.m_listOfLeadTimeByPortExpress.ContainsKey(portCode))
                        {
                            leadDays = this.m_listOfLeadTimeByPortExpress[portCode];
                        }
                    }
                }

                // With no departure date the count starts from the current time. Example:
                // departure 1 March, lead 3 days, voyage 20 days gives a port ETA of 24 March;
                // with 5 stored lead days the arrival date becomes 29 March.
                DateTime actualDate = DateTime.Now;
                if (!string.IsNullOrEmpty(this.m_dateOfDepartureEditText.Value))
                {
                    actualDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(this.m_dateOfDepartureEditText.Value));
                }
                actualDate = actualDate.AddDays(leadDays + voyageDays);

                this.m_txtETAPort.Value = SboHelper.ConvertDateToBoundEditTextValue(actualDate);
                actualDate = actualDate.AddDays(this.m_leadDaysStore);

                // The arrival date is computed, so its field is disabled until voyage days become
                // invalid again.
                this.m_dateOfArrivalEditText.Enabled = false;
                this.m_dateOfArrivalEditText.Value = SboHelper.ConvertDateToBoundEditTextValue(actualDate);
            }
            finally
            {
                m_blockETA = false;
            }
        }

        /// <summary>
        /// lineNumber is the 1-based matrix row; the data table and container rows are read at
        /// lineNumber - 1. Nothing changes when the quantity cell can't be parsed with the database
        /// culture.
        /// </summary>
        private void CalculateLineData(int lineNumber)
        {
            IFormatProvider dbCultureInfo = this.Parent.SboConnection.DbCultureInfo;
            // Flushing first writes the user's edits into the data source before the cell is read
            // and the matrix is reloaded below.
            this.m_itemsMatrix.FlushToDataSource();

            double totalOpenQuantity;

            if (Double.TryParse(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(this.m_itemsMatrixTotalOpenQuantityColumn.UniqueID, lineNumber).Value, NumberStyles.Float, dbCultureInfo, out totalOpenQuantity))
            {
                this.m_dataTable.SetValue("TotalOpenQuantity", (lineNumber - 1), this.m_itemsMatrix.GetCell<SboMatrixEditTextCell>(this.m_itemsMatrixTotalOpenQuantityColumn.UniqueID, lineNumber).Value);

                // The container rows keep volume in mm³ and weight in mg, while the displayed
                // values are converted by the selected unit. The volume factor is a length factor,
                // so it is cubed: with factor 10, 2 units × 500000 mm³ = 1000000 mm³ shows as
                // 1000.
                double coefMM = m_listOfMeasuresInMM[Convert.ToInt32(this.m_volumeUnitComboBox.Selected.Value)];

                if (this.m_currentContainerLines.Rows[lineNumber - 1]["VolumePerUnit"] != DBNull.Value)
                {
                    double vol = Convert.ToDouble(this.m_currentContainerLines.Rows[lineNumber - 1]["VolumePerUnit"]);
                    this.m_currentContainerLines.Rows[lineNumber - 1]["OpenVolumeInMM"] = totalOpenQuantity * vol;
                    this.m_dataTable.SetValue("OpenVolume", (lineNumber - 1), (totalOpenQuantity * vol) / (coefMM * coefMM * coefMM));
                }

                // Weight uses its factor once, with no power. Each per-unit value that is null is
                // skipped, and the old open value stays.
                double coefMG = m_listOfMeasuresInMG[Convert.ToInt32(this.m_weightUnitComboBox.Selected.Value)];

                if (this.m_currentContainerLines.Rows[lineNumber - 1]["WeightPerUnit"] != DBNull.Value)
                {
                    double weight = Convert.ToDouble(this.m_currentContainerLines.Rows[lineNumber - 1]["WeightPerUnit"]);
                    this.m_currentContainerLines.Rows[lineNumber - 1]["OpenWeightInMG"] = totalOpenQuantity * weight;
                    this.m_dataTable.SetValue("OpenWeight", (lineNumber - 1), (totalOpenQuantity * weight) / coefMG);
                }

                // Price is not unit-converted: the same product goes to both tables.
                if (this.m_currentContainerLines.Rows[lineNumber - 1]["PricePerUnit"] != DBNull.Value)
                {
                    double price = Convert.ToDouble(this.m_currentContainerLines.Rows[lineNumber - 1]["PricePerUnit"]);
                    this.m_currentContainerLines.Rows[lineNumber - 1]["OpenPrice"] = totalOpenQuantity * price;
                    this.m_dataTable.SetValue("OpenPrice", (lineNumber - 1), totalOpenQuantity * price);
                }

                // Reloading after the data table changes shows the new open values before the
                // totals are recalculated.
                this.m_itemsMatrix.Clear();
                this.m_itemsMatrix.LoadFromDataSource();

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        var containerProvider = new TordeniaContainerProvider(dbConnection);

                        // The three totals share one provider and one connection inside a single
                        // transaction scope.
                        CalculateVolume(containerProvider);
                        CalculateWeight(containerProvider);
                        CalculatePrice(containerProvider);
                    }

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// The click handler returns at once. The import runs on a new thread set to a
        /// single-threaded apartment, which the Windows Forms file dialog needs.
        /// </summary>
        private void m_btnImportLines_Click(object sender, SboButtonEventArgs e)
        {
            Thread thread = new Thread(ImportThread);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private void ImportThread()
        {
            try
            {
                TordeniaFileBrowserForm frmFileBrowser = new TordeniaFileBrowserForm("CSV (*.csv)|*.csv");
                frmFileBrowser.ShowDialog();

                s_log.Info("File selected: " + frmFileBrowser.FileName);

                // A cancelled or empty choice gives a name that File.Exists rejects, so nothing is
                // imported and nothing is reported.
                if (File.Exists(frmFileBrowser.FileName))
                {
                    s_log.Info("File exists: " + frmFileBrowser.FileName);

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            var workedFile = new ContainerLines();

                            s_log.Info("Start importing from file: " + frmFileBrowser.FileName);

                            // The file is read against the current container type, and the
                            // resulting list is passed on so AddOrUpdateLines can match and remove
                            // its entries.
                            var fileLines = workedFile.GetContainerLinesToImportBasedOnFile(frmFileBrowser.FileName, dbConnection, this.CurrentContainer.ContainerType);

                            Collection<int> docEntries;
                            Collection<int> reserveInvoiceDocEntries;

                            GetDocEntriesBasedOnContainerLinesToImport(fileLines, out docEntries, out reserveInvoiceDocEntries);

                            this.AddOrUpdateLines(docEntries, reserveInvoiceDocEntries, fileLines);
                        }
                        scope.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                // Other exceptions end as a log entry and a status bar message, since nothing
                // above this thread would catch them; a thread abort is rethrown.
                if (ex is ThreadAbortException == false)
                {
                    s_log.Error(ex.Message, ex);
                    this.Parent.SetStatusBarMessage(ExceptionHelper.Format(ex, CultureInfo.InvariantCulture), SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Both outputs are set to empty collections first, so callers get non-null results even
        /// when the file has no lines of that kind. File lines whose object type is neither an
        /// order nor a sales invoice are ignored.
        /// </summary>
        private void GetDocEntriesBasedOnContainerLinesToImport(List<ContainerLines.ContainerLineToImport> containerLinesToImport,
            out Collection<int> purchaseOrderSalesOrderDocEntries,
            out Collection<int> reserveInvoiceDocEntries)
        {
            purchaseOrderSalesOrderDocEntries = new Collection<int>();
            reserveInvoiceDocEntries = new Collection<int>();
            List<int> purchaseOrderSalesOrderDocNums = new List<int>();
            List<int> reserveInvoiceDocNums = new List<int>();

            foreach (var line in containerLinesToImport)
            {
                // Purchase and sales order DocNums are gathered together, but they are turned into
                // entries by container type: Purchase uses purchase orders and Sales uses sales
                // orders. File lines of the other order type will not resolve.
                if (line.ObjectType == (int)SboLinkDocumentType.PurchaseOrder || line.ObjectType == (int)SboLinkDocumentType.SalesOrder)
                {
                    purchaseOrderSalesOrderDocNums.Add(line.DocNum);
                }

                else if (line.ObjectType == (int)SboLinkDocumentType.SalesInvoice)
                {
                    reserveInvoiceDocNums.Add(line.DocNum);
                }
            }

            // A container type other than Purchase or Sales throws NotImplementedException, which
            // ImportThread shows on the status bar.
            if (CurrentContainer.ContainerType == TordeniaContainerType.Purchase)
            {
                purchaseOrderSalesOrderDocEntries = GetDocEntriesBasedOnDocNums(purchaseOrderSalesOrderDocNums, SboLinkDocumentType.PurchaseOrder);
            }
            else if (CurrentContainer.ContainerType == TordeniaContainerType.Sales)
            {
                purchaseOrderSalesOrderDocEntries = GetDocEntriesBasedOnDocNums(purchaseOrderSalesOrderDocNums, SboLinkDocumentType.SalesOrder);
            }
            else
            {
                throw new NotImplementedException();
            }

            // Reserve invoices are resolved only when the file names at least one; otherwise the
            // empty collection from above is kept.
            if (reserveInvoiceDocNums.Count > 0)
            {
                reserveInvoiceDocEntries = GetDocEntriesBasedOnDocNums(reserveInvoiceDocNums, SboLinkDocumentType.SalesInvoice);
            }
        }

        /// <summary>
        /// Returns an empty collection without touching the database when no DocNums are given.
        /// Otherwise it returns the DocEntries in recordset order, so DocNums that don't exist for
        /// this document type add no entry and the counts can differ.
        /// </summary>
        private static Collection<int> GetDocEntriesBasedOnDocNums(List<int> docNums, SboLinkDocumentType documentType)
        {
            Collection<int> docEntries = new Collection<int>();

            if (docNums.Count > 0)
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        string qry = Data.SboCommands.GetDocEntriesByDocNums(documentType, docNums, dbConnection.DbTool);

                        using (var rs = SboRecordsetHelper.RunQuery(s_log, qry, dbConnection))
                        {
                            while (!rs.EoF)
                            {
                                var docEntry = rs.GetTypedValue<int>("DocEntry");
                                docEntries.Add(docEntry);
                                rs.MoveNext();
                            }
                        }
                    }

                    scope.Complete();
                }
            }

            return docEntries;
        }
    }
}
