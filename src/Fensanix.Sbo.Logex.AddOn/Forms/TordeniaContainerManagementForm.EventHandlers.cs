/*
 * Handles the user events of the container management form: edits to matrix lines, lookups, header
 * field checks, buttons and the refresh, find and add menu commands. Documents picked through
 * choose-from-lists, the selection dialog or the route lookup are all passed to AddOrUpdateLines
 * as lists of document entries. Deleting lines and editing open quantities work on two tables:
 * m_currentContainerLines holds the container lines, and m_dataTable sits behind the matrix.
 * Matrix row n maps to data table row n - 1, and a line is matched by base entry, base line and
 * document type. Header checks parse numbers with the connection's database culture and then
 * recompute volume, weight, price or ETA dates. The OK and Close buttons save or close the
 * container through the provider and then reload the form.
 */
namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Transactions;
    using System.Windows.Forms;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Controls.ComboBox;
    using Fensanix.Foundation.SboGui.Controls.Matrix;
    using Fensanix.Foundation.SboGui.Data;
    using Fensanix.Foundation.SboGui.Forms;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Gui.Controls.LookUp;
    using SAPbouiCOM;
    
    
    public partial class TordeniaContainerManagementForm : SboForm
    {
        #region Events
        /// <summary>
        /// Before a base entry link opens, points the link at the line's document type, so a sales
        /// line opens its sales order and a purchase line its purchase order.
        /// </summary>
        private void m_itemsMatrix_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // Only the base entry column is redirected, and only before the link opens, so the
            // target type is set before the platform uses it.
            if (e.BeforeAction && e.ColumnID == m_itemsMatrixBaseEntryColumn.UniqueID)
            {
                // Matrix rows start at 1 and data table rows start at 0, so matrix row 1 reads
                // data table row 0.
                string docType = Convert.ToString(m_dataTable.GetValue("DocumentTypeHidden", e.Row - 1));
                // The stored type code is a numeric string. For example, "22" becomes 22 and is
                // cast to the business object type the link opens.
                m_itemsMatrixBaseEntryColumn.LinkedBusinessObject = (SboBusinessObjectType)Convert.ToInt32(docType);
            }
        }

        /// <summary>
        /// Before the change is accepted, checks an entered total open quantity against a limit and
        /// cancels the edit when the limit is exceeded. After the change, recalculates the line.
        /// Other columns only have their value parsed.
        /// </summary>
        private void m_itemsMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.BeforeAction)
            {
                // TORDENIA_C_001 holds the base entry and TORDENIA_C_007 the base line. Together
                // with the type, they identify the line in m_currentContainerLines.
                int baseEntry = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_001", e.Row).Value);
                int baseLine = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_007", e.Row).Value);
                // The line's document type is not shown in the matrix (a purchase container shows
                // its localized name), so it is read from the data table row behind the matrix
                // row; it then becomes part of the filter, because the same base entry and line
                // can come from documents of different types.
                string docType = Convert.ToString(m_dataTable.GetValue("DocumentTypeHidden", e.Row - 1));
                string filter = string.Format("{0} = {1} and {2} = {3} and {4} = {5}", "BaseLine", baseLine, "BaseEntry", baseEntry, "DocumentType", docType);

                // The edited cell is parsed with the database culture, so a decimal separator is
                // read the way the connection formats numbers. The parsed value is used only in
                // the open quantity branch below.
                var totalOpenQuantity = Convert.ToDouble(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo);

                if (e.ColumnID == m_itemsMatrixTotalOpenQuantityColumn.UniqueID)
                {
                    // A line number of -1 marks a line that is not yet saved. Such a line is
                    // checked only against its own total quantity in the data table, not against
                    // the database.
                    if (Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_000", e.Row).Value) == -1) //New line
                    {
                        double quantity;
                        // The first row that matches the filter supplies the quantity the open
                        // quantity may not exceed. For example, a total of 100 rejects an entry of
                        // 120.
                        quantity = Convert.ToDouble(m_currentContainerLines.Select(filter)[0]["TotalQuantity"]);                        
                        if (totalOpenQuantity > quantity)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaContainerManagementForm.Messages.OpenQuantityExceedsQuantity", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                        }
                        // The DataTable row is updated only when the edit was not cancelled above,
                        // so the stored open quantity does not hold a rejected value.
                        if (!e.Cancel)
                            m_currentContainerLines.Select(filter)[0]["TotalOpenQuantity"] = totalOpenQuantity;
                        // The return skips the database check below, which applies only to lines
                        // that already have a line number.
                        return;
                    }
                    
                    // The query builder takes a map from base entry to base lines. Here it holds
                    // one entry with the single edited line.
                    var docEntryList = new TordeniaDictionary<int, Collection<int>>();
                    docEntryList.Add(baseEntry, new Collection<int>() { baseLine });

                    // The tables default to the sales order pair. Type "22" switches to OPOR/POR1
                    // and type "18" to OPCH/PCH1. Any other type, including "17", keeps ORDR/RDR1.
                    string headerTable = "ORDR";
                    string lineTable = "RDR1";
                    switch (docType)
                    {
                        case "22":
                            headerTable = "OPOR";
                            lineTable = "POR1";
                            break;
                        case "18":
                            headerTable = "OPCH";
                            lineTable = "PCH1";
                            break;
                    }

                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        // The query is built from the current container's entry, the one base
                        // line, the chosen tables, the type and the connection's DbTool. It
                        // returns the open quantity as OpenQty.
                        var query = Data.SboCommands.GetOpenQuantityPurchaseSalesContainers(CurrentContainer.DocEntry, docEntryList, headerTable, lineTable, docType, dbConnection.DbTool);
                        using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                        {
                            // When the query returns no row, the edit is accepted without a limit.
                            if (!recordset.EoF)
                            {
                                var officeQty = recordset.GetTypedValue<double>("OpenQty");
                                // With OpenQty 40 and an entry of 50, the edit is cancelled and
                                // the message shows 40 as the allowed quantity.
                                if (officeQty < totalOpenQuantity)
                                {
                                    e.Cancel = true;
                                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaContainerManagementForm.Messages.OpenQuantityExceeded", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, officeQty);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (e.ColumnID == m_itemsMatrixTotalOpenQuantityColumn.UniqueID)
                {
                    // Freezer holds back redrawing while CalculateLineData recomputes the row.
                    // Redrawing resumes when the using block disposes it.
                    using (new Freezer(this))
                    {
                        CalculateLineData(e.Row);
                    }
                }
            }
        }
        /// <summary>
        /// After a partner is chosen, stores its code and name and limits the document
        /// choose-from-list to that partner.
        /// </summary>
        private void m_txtCardCode_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                m_customerUserDataSource.Value = e.SelectedCodeValue;
                m_txtCardName.Value = e.SelectedNameValue;

                // The filter is set only when a container is loaded and a type is selected. Type
                // 22 uses TORDENIA_CL_02, type 17 uses TORDENIA_CL_01, and other types leave both
                // lists as they are.
                if (CurrentContainer != null && m_typeComboBox.Selected != null)
                {
                    switch (m_typeComboBox.Selected.Value)
                    {
                        case "22": //purchase
                            SetChooseFromListForCard("TORDENIA_CL_02", e.SelectedCodeValue);
                            break;
                        case "17": //sales
                            SetChooseFromListForCard("TORDENIA_CL_01", e.SelectedCodeValue);
                            break;
                    }
                }
            }                        
        }
        /// <summary>
        /// Splits the dialog's selected rows into the two lists that AddOrUpdateLines takes.
        /// </summary>
        private void tordeniaSelectionListDialog_ItemsSelected(object sender, TordeniaSelectionListDialog.ItemsSelectedEventArgs e)
        {
            Collection<int> docEntryListPO = new Collection<int>();
            Collection<int> docEntryListTRK = new Collection<int>();
            for (int i = 0; i < e.Table.Rows.Count; i++)
            {
                 // The first else pairs with the inner if and the second with the outer one. For
                 // form type 22, rows whose ObjTHidden is "22" go to docEntryListPO and all others
                 // to docEntryListTRK. For any other form type, every row goes to docEntryListPO.
                 if (m_typeComboBox.Selected.Value == "22")
                    if (e.Table.Rows[i]["ObjTHidden"].ToString() == "22")
                        docEntryListPO.Add(Convert.ToInt32(e.Table.Rows[i]["DocEntry"]));
                    else
                        docEntryListTRK.Add(Convert.ToInt32(e.Table.Rows[i]["DocEntry"]));
                 else                   
                    docEntryListPO.Add(Convert.ToInt32(e.Table.Rows[i]["DocEntry"]));                                
            }
            // The third argument is always null from this handler.
            AddOrUpdateLines(docEntryListPO, docEntryListTRK, null);
        }
        private void m_volumeUnitComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            // Changing the volume unit redraws the form only after the selection, and not while
            // m_locked is set.
            if (!e.BeforeAction && !this.m_locked)
            {
                RefreshFormData();
            }
        }
        private void m_weightUnitComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            // Same rule as the volume unit: the refresh runs only after the selection and is
            // skipped while m_locked is set.
            if (!e.BeforeAction && !this.m_locked)
            {
                RefreshFormData();
            }
        }
        private void m_txtTordeniaDocument_KeyDown(object sender, KeyDownEventArgs e)
        {
            // The route lookup opens only on Tab, after the key has been handled, and only for the
            // "TORDENIA_RTHE" type; other keys and types do nothing here.
            if (e.Key == '\t')
            {
                if (!e.BeforeAction)
                {
                    if (m_typeComboBox.Selected.Value == "TORDENIA_RTHE")
                    {
                        //run ListView
                        LookUpSearchScreen lookUpSearchScreen = new LookUpSearchScreen();
                        // The lookup form is created first and then given its query data.
                        // ShowDialog blocks until the user closes it.
                        System.Windows.Forms.Form lookUpSearchScreenForm = Parent.FormHelper.CreateForm(lookUpSearchScreen);
                        // Searches TORDENIA_RTHE by DocEntry and Description with
                        // m_whereClauseRoute, and starts from the text already typed into
                        // m_txtTordeniaDocument.
                        lookUpSearchScreen.InitData(m_whereClauseRoute, "TORDENIA_RTHE", m_searchColumnDefinitions, "DocEntry", "Description", m_txtTordeniaDocument.Value, true, false, null, false);
                        lookUpSearchScreenForm.ShowDialog();

                        // Only an OK result adds anything. The selected key is converted to an int
                        // and passed as a one-item first list.
                        if (lookUpSearchScreenForm.DialogResult == DialogResult.OK)
                        {
                            AddOrUpdateLines(new Collection<int> { Convert.ToInt32(lookUpSearchScreen.SelectedKey) }, null, null);
                        }
                    }
                }
            }
        }
        private void m_typeComboBox_Select(object sender, SboComboBoxEventArgs e)
        {
            // The type is applied only after the selection is committed, so TypeSelected reads the
            // new value.
            if (!e.BeforeAction)
            {
                TypeSelected();
            }
        }
        private void m_cmbPortOfDestination_Select(object sender, SboComboBoxEventArgs e)
        {
            // ETA dates depend on the port of destination, so they are recomputed after it
            // changes.
            if (!e.BeforeAction)
            {
                SetETADates();
            }
        }
        private void m_cmbDeliveryType_Select(object sender, SboComboBoxEventArgs e)
        {
            // A change of delivery type also recomputes the ETA dates.
            if (!e.BeforeAction)
            {
                SetETADates();
            }
        }
        private void m_txtDocument_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            // Acts only after the choice and only when something was selected. The DocEntry of
            // each selected row is added to one list.
            if (!e.BeforeAction && e.SelectedObjects != null)
            {
                var docEntryList = new Collection<int>();
                for (int i = 0; i < e.SelectedObjects.Rows.Count; i++)
                {
                    docEntryList.Add(Convert.ToInt32(e.SelectedObjects.GetValue("DocEntry", i)));
                }
                AddOrUpdateLines(docEntryList, null, null);
            }
        }
        /// <summary>
        /// Removes every selected matrix row from the container lines and then redraws the matrix
        /// from the remaining lines.
        /// </summary>
        private void m_btnDeleteLine_Click(object sender, SboButtonEventArgs e)
        {
            // The search starts from row 0, and a negative result means no row is selected, so
            // nothing changes.
            int selectedRow = m_itemsMatrix.GetNextSelectedMatrixRow(0);
            if (selectedRow < 0)
            {
                return;
            }
            while (selectedRow >= 0)
            {
                int lineNum = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_000", selectedRow).Value);
                int baseEntry = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_001", selectedRow).Value);
                int baseLine = Convert.ToInt32(m_itemsMatrix.GetCell<SboMatrixEditTextCell>("TORDENIA_C_007", selectedRow).Value);                
                // m_dataTable is not changed inside this loop, so selectedRow - 1 still points at
                // the right row after earlier removals.
                string docType = Convert.ToString(m_dataTable.GetValue("DocumentTypeHidden", selectedRow - 1));
                        
                // Saved lines have a line number of 0 or more and are recorded in
                // m_listOfDeletedLines. New lines, marked -1, are only dropped from the table.
                if (lineNum > -1)
                {
                    m_listOfDeletedLines.Add(lineNum);

                }
                // The DataTable row is found by base entry, line and document type, because the
                // same base entry and line can come from documents of different types.
                DataRow drToDelete = m_currentContainerLines.Select(string.Format("{0} = {1} AND {2} = {3} AND {4} = '{5}'", "BaseEntry", baseEntry.ToString(), "BaseLine", baseLine.ToString(), "DocumentType", docType))[0];
                m_currentContainerLines.Rows.Remove(drToDelete);
                // The next selected row is searched after the current one. The loop ends when the
                // search returns a negative row.
                selectedRow = m_itemsMatrix.GetNextSelectedMatrixRow(selectedRow);
            }
            using (new SboForm.Freezer(this))
            {
                // A form in Add mode stays in Add mode. Any other mode becomes Update, so the
                // deletion counts as a pending change.
                if (FormMode != SboFormMode.Add)
                {
                    FormMode = SboFormMode.Update;
                }
                // The matrix is rebuilt from m_currentContainerLines, so the removed rows
                // disappear from view.
                RefreshFormData();
            }
        }
        private void m_btnAddLine_Click(object sender, SboButtonEventArgs e)
        {
        }
        private void m_volumeEditText_Validate(object sender, ItemEventArgs e)
        {
            // An empty field is accepted without a check. Only a non-empty value is parsed with
            // the database culture.
            if (e.BeforeAction && !string.IsNullOrEmpty(m_volumeEditText.Value))
            {
                double volume = 0;
                if (!double.TryParse(m_volumeEditText.Value, NumberStyles.Float, ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo, out volume))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    // ActionSucces set to false rejects the entry, and the return skips the volume
                    // calculation.
                    e.ActionSucces = false;
                    return;
                }

                //Calculate volume
                if (!m_locked)
                {
                    // The connection is opened inside the transaction scope and disposed before
                    // Complete commits the work of CalculateVolume.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                        {
                            var provider = new TordeniaContainerProvider(dbConnection);
                            CalculateVolume(provider);
                        }
                        scope.Complete();
                    }
                }
            }
        }
        private void m_txtNumberOfPackages_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && !string.IsNullOrEmpty(m_txtNumberOfPackages.Value))
            {
                int number = 0;
                // Only the format is checked here, so any whole number in the database culture is
                // accepted and nothing is recalculated.
                if (!Int32.TryParse(m_txtNumberOfPackages.Value, NumberStyles.Integer, ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo, out number))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                }
            }
        }
        private void m_dateOfDepartureEditText_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && !string.IsNullOrEmpty(this.m_dateOfDepartureEditText.Value))
            {
                DateTime? dateOfDepartureSbo;
                // The text is turned into a date and then into the platform's date form. A null
                // result fails the parse below and is reported as an incorrect date.
                dateOfDepartureSbo = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_dateOfDepartureEditText.Value));
                DateTime dateOfDepartureDateTime;
                if (!DateTime.TryParse(dateOfDepartureSbo.ToString(), out dateOfDepartureDateTime))
                {
                    Parent.SetStatusBarMessageLocalized("MSG_ERROR_ENTERED_DATE_INCORRECT", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                }

                // The ETA dates are recomputed from the departure date as soon as it is entered.
                SetETADates();
            }
        }
        private void m_txtVoyageDays_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && !string.IsNullOrEmpty(this.m_txtVoyageDays.Value))
            {
                int voyageDays = 0;
                // The voyage days must be a whole number in the database culture. The ETA dates
                // use this value afterwards.
                if (!Int32.TryParse(m_txtVoyageDays.Value, NumberStyles.Integer, ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo, out voyageDays))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                }
                SetETADates();
            }
        }
        private void m_txtETAPort_Validate(object sender, ItemEventArgs e)
        {
            // The ETA port date is applied after the value is accepted, and the other ETA dates
            // are recomputed from it.
            if (!e.BeforeAction)
            {
                SetETADates();
            }
        }
        private void m_txtWeight_Validate(object sender, ItemEventArgs e)
        {
            // Empty input is accepted. Non-numeric input is rejected before any weight is
            // calculated.
            if (e.BeforeAction && !string.IsNullOrEmpty(m_txtWeight.Value))
            {
                double weight = 0;
                if (!double.TryParse(m_txtWeight.Value, NumberStyles.Float, ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo, out weight))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                    return;
                }

                //Calculate weight
                if (!m_locked)
                {
                    // CalculateWeight runs with its own provider inside a transaction that is
                    // committed only when it returns.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                        {
                            var provider = new TordeniaContainerProvider(dbConnection);
                            CalculateWeight(provider);
                        }
                        scope.Complete();
                    }
                }
            }
        }
        private void m_txtPrice_Validate(object sender, ItemEventArgs e)
        {
            // Follows the same steps as volume and weight: parse with the database culture, reject
            // on failure, otherwise recalculate while unlocked.
            if (e.BeforeAction && !String.IsNullOrEmpty(this.m_txtPrice.Value))
            {
                double price = 0;
                if (!double.TryParse(m_txtPrice.Value, NumberStyles.Float, ((TordeniaDbConnection)Parent.SboConnection).DbCultureInfo, out price))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                    return;
                }

                //Calculate price
                if (!m_locked)
                {
                    // CalculatePrice runs inside a transaction scope, and its work is committed
                    // only if the scope reaches Complete.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                        {
                            var provider = new TordeniaContainerProvider(dbConnection);
                            CalculatePrice(provider);
                        }
                        scope.Complete();
                    }
                }
            }
        }
        /// <summary>
        /// Closes the loaded container after the user confirms, unless open lines still block it.
        /// </summary>
        private void m_btnClose_Click(object sender, SboButtonEventArgs e)
        {
            // The last button clicked is recorded before any check, so it is set even when nothing
            // is closed.
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            if (this.CurrentContainer != null && Parent.ShowMessageBoxLocalized("Logex.AddOn.ContainerManagementForm.CloseContainer", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        var provider = new TordeniaContainerProvider(dbConnection);
                        
                        DbQueryBuilder query = AddOn.SboCommands.GetOpenASNDLinesForContainer(CurrentContainer.DocEntry.Value, dbConnection.DbTool);
                        using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                        {
                            // For type 22, any open line returned by the query stops the close.
                            // Returning before Complete leaves the transaction uncommitted, and
                            // the form is not reloaded.
                            if (!recordset.EoF && m_typeComboBox.SelectedValue == "22")
                            {
                                Parent.SetStatusBarMessageLocalized("Logex.AddOn.ContainerManagementForm.TORDENIA_ASND.NotEmpty", (SboStatusBarMessageTime)20, SboStatusBarMessageType.Error);
                                return;
                            }
                        }
                        // The close and the line check share one connection and one transaction,
                        // which is committed only after CloseDocument returns.
                        provider.CloseDocument(this.CurrentContainer);
                    }
                    scope.Complete();
                }
                LoadFormData();
            }
        }
        /// <summary>
        /// Takes over the OK button. Before the action it validates and saves the data itself, or
        /// starts a search in Find mode, and it always cancels the default handling.
        /// </summary>
        private void m_btnOk_ItemPressed(object sender, SboButtonEventArgs e)
        {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            if (e.BeforeAction)
            {
                if (this.FormMode == SboFormMode.Update || this.FormMode == SboFormMode.Add)
                {
                    // A failed validation cancels the press, so the form stays as it is for
                    // corrections.
                    if (ValidateForm())
                    {
                        using (new Freezer(this))
                        {    
                            bool ifOk = true;

                            // Switching the status to Closed counts as closing and asks for
                            // confirmation, but only on Update and only when the container was not
                            // already in that status.
                            if (CurrentContainer != null && FormMode == SboFormMode.Update && (TordeniaContainerStatus)m_statusConvertor.ConvertColumnToBOProperty(m_statusComboBox.Selected.Value) == TordeniaContainerStatus.Closed && CurrentContainer.ContainerStatus != TordeniaContainerStatus.Closed)
                                if (Parent.ShowMessageBoxLocalized("Logex.AddOn.ContainerManagementForm.CloseContainer", MessageBoxButtons.YesNo) == DialogResult.No)
                                    ifOk = false;

                            // When the user declines the close, nothing is saved, but the press is
                            // still cancelled and the form keeps the entered data.
                            if (ifOk)
                            {
                                this.SaveData();
                                this.LoadFormData();
                            }
                            // The default OK handling is cancelled even after a save, because
                            // SaveData and LoadFormData have already done the work.
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                // FindContainer replaces the default find. Cancelling the press stops the platform
                // from running its own search.
                if (this.FormMode == SboFormMode.Find)
                {
                    e.Cancel = true;
                    FindContainer();
                }
            }
        }
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            // Only records the button. No data is changed.
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Asks before a reload would discard changes: in Update mode always, and in Add mode only
        /// when a code or description has been typed. Cancel leaves the form as it is.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);
            if (e.BeforeAction)
            {
                if (this.FormMode == SboFormMode.Update || (this.FormMode == SboFormMode.Add && (!String.IsNullOrEmpty(this.m_codeEditText.Value) || !String.IsNullOrEmpty(this.m_descriptionEditText.Value))))
                {
                    if (Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // OK is enabled again before LoadFormData reloads the current container.
                m_btnOk.Enabled = true;
                LoadFormData();
            }
        }
        /// <summary>
        /// Before find mode starts, confirms discarding changes and releases the loaded container.
        /// After it starts, reloads the form for searching and updates the refresh button.
        /// </summary>
        protected override void OnFindPressed(bool beforeAction)
        {
            base.OnFindPressed(beforeAction);
            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || (this.FormMode == SboFormMode.Add && (!String.IsNullOrEmpty(this.m_codeEditText.Value) || !String.IsNullOrEmpty(this.m_descriptionEditText.Value))))
                {
                    if (Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                if (CurrentContainer != null)
                {
                    // The container is disposed and cleared, so LoadFormData runs with no loaded
                    // container.
                    CurrentContainer.Dispose();
                    CurrentContainer = null;
                }

                if (m_containerEntry != null)
                {
                    // m_containerEntry is cleared together with the container, so a later load
                    // does not reuse the previous entry.
                    m_containerEntry = null;
                }
                
            }
            else
            {
                m_btnOk.Enabled = true;
                LoadFormData();
                SetRefreshButton();
            }
        }
        /// <summary>
        /// Uses the same rule as refresh and find to confirm discarding changes, then starts a new
        /// container with AddNewObject.
        /// </summary>
        protected override void OnAddPressed(bool beforeAction)
        {
            base.OnAddPressed(beforeAction);
            if (beforeAction)
            {
                if (this.FormMode == SboFormMode.Update || (this.FormMode == SboFormMode.Add && (!String.IsNullOrEmpty(this.m_codeEditText.Value) || !String.IsNullOrEmpty(this.m_descriptionEditText.Value))))
                {
                    if (Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                AddNewObject();
            }
        }
        #endregion Methods
    }
}
