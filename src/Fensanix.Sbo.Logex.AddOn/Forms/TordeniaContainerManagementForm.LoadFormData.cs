/*
 * Fills the container management form from a stored container record and decides which fields the
 * user can edit. LoadFormData finds the container by its DocEntry and copies header values, dates,
 * combo selections and the business partner name into the controls. It then loads the container's
 * lines into a DataTable and enables or disables controls from the document and container status.
 * When no container is found, it clears the form for a new entry in Add mode or locks the inputs
 * otherwise. The whole pass runs with m_locked set, under a freezer on the form, inside a
 * transaction scope and on one open connection that every lookup shares.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.AddOn.Helpers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Transactions;
using Fensanix.Foundation.Common;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
    public partial class TordeniaContainerManagementForm : SboForm {
        /// <summary>
        /// Reloads the form from the database. The record to show comes from CurrentContainer's
        /// DocEntry, or else from m_containerEntry kept by an earlier load. The type combo must
        /// hold the container's type before TypeSelected runs and before the line query is built,
        /// because both read that selection.
        /// </summary>
        private bool LoadFormData() {
            // The freezer object is disposed when the method leaves, whether it returns normally
            // or an exception escapes.
            using (new SboForm.Freezer(this)) {
                var retVal = false;
                try {
                    // Writes the current date as a long date string into m_dummy first. Any
                    // exception here is only logged at debug level, and loading carries on in the
                    // finally block either way.
                    m_dummy.Value = DateTime.Now.ToLongDateString();
                } catch (Exception exception) {
                    s_log.DebugFormat("Exception: {0}", exception.ToString());
                } finally {
                    try {
                        // m_locked stays true for the whole load and is reset in the inner finally
                        // even when loading throws, so code that reads the flag sees it set only
                        // during this pass.
                        this.m_locked = true;
                        // The list of deleted line numbers starts empty on every load, so
                        // deletions recorded against a container shown before do not carry over to
                        // this one.
                        this.m_listOfDeletedLines = new Collection<int>();
                        // The scope is created before the connection is opened, and every database
                        // read below happens inside it.
                        using (
                            var tran = TordeniaDbConnection.GetNewTransactionScope()) {
                            // One open Sbo connection serves the container lookup, the business
                            // partner lookup and the line query. It is disposed before the scope
                            // is marked complete.
                            using (
                                var connection = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(
                                    TordeniaDbConnectionType.Sbo)) {
                                    // A container that already has a DocEntry overwrites the
                                    // remembered entry. Otherwise m_containerEntry keeps its
                                    // earlier value: if CurrentContainer was cleared but entry 42
                                    // is still remembered, container 42 is read again.
                                    if (this.CurrentContainer != null && this.CurrentContainer.DocEntry != null) {
                                        this.m_containerEntry = this.CurrentContainer.DocEntry;
                                    }

                                    // m_containerEntry alone decides which record is read. When it
                                    // and CurrentContainer are both null, nothing is fetched and
                                    // the else branch further down runs.
                                    if (this.m_containerEntry != null) {
                                        // The container is read again from the database and
                                        // replaces CurrentContainer. If the provider returns null,
                                        // CurrentContainer keeps its previous object, which may
                                        // itself be null.
                                        var container =
                                            new TordeniaContainerProvider(connection).GetBO(this.m_containerEntry.Value);
                                        if (container != null) {
                                            this.CurrentContainer = container;
                                        }
                                    }

                                    // A non-null container fills the fields and unlocks them by
                                    // status. A null one leads to the branch that clears or locks
                                    // the form.
                                    if (this.CurrentContainer != null) {
                                        try {
                                            // Departure and arrival fall back to today's date when
                                            // the container has none. The port and actual dates
                                            // below fall back to an empty text instead. Every
                                            // stored date goes through SboHelper's conversion to
                                            // the bound edit text format.
                                            m_dateOfDepartureEditText.Value = this.CurrentContainer.EstimatedDateOfDeparture.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.EstimatedDateOfDeparture.Value)
                                                : SboHelper.ConvertDateToBoundEditTextValue(DateTime.Now);
                                            m_dateOfArrivalEditText.Value = this.CurrentContainer.EstimatedDateOfArrival.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.EstimatedDateOfArrival.Value)
                                                : SboHelper.ConvertDateToBoundEditTextValue(DateTime.Now);
                                            this.m_txtETAPort.Value = this.CurrentContainer.ETAPort.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.ETAPort.Value)
                                                : "";
                                            this.m_txtReportEmptyDate.Value = this.CurrentContainer.ReportEmptyDate.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.ReportEmptyDate.Value)
                                                : "";
                                            this.m_txtActualDehireDate.Value = this.CurrentContainer.ActualDehireDate.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.ActualDehireDate.Value)
                                                : "";
                                            this.m_txtActualArrivalToPortDate.Value = this.CurrentContainer.ActualArrivalDateToPort.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.ActualArrivalDateToPort.Value)
                                                : "";
                                            this.m_txtActualDeliveryDate.Value = this.CurrentContainer.ActualDeliveryDate.HasValue
                                                ? SboHelper.ConvertDateToBoundEditTextValue(this.CurrentContainer.ActualDeliveryDate.Value)
                                                : "";
                                            this.m_docEntryEditText.Value = this.CurrentContainer.DocEntry.ToString();
                                            this.m_codeEditText.Value = this.CurrentContainer.ContainerCode;
                                            this.m_descriptionEditText.Value = this.CurrentContainer.ContainerDescription;
                                            this.m_txtExpeditionNumber.Value = this.CurrentContainer.ExpeditionNumber;
                                            // Counts and measures are formatted with the
                                            // connection's database culture, so decimal and group
                                            // separators follow that culture rather than the
                                            // current thread's.
                                            this.m_txtNumberOfPackages.Value = this.CurrentContainer.NumberOfPackages.ToString(this.Parent.SboConnection.DbCultureInfo);
                                            this.m_txtVoyageDays.Value = this.CurrentContainer.VoyageDays.ToString(this.Parent.SboConnection.DbCultureInfo);
                                            this.m_txtBillOfLadingNumber.Value = this.CurrentContainer.BillOfLadingNumber;
                                            this.m_txtPODRef.Value = this.CurrentContainer.PODReference;
                                            // The status combo is disabled before its selection is
                                            // set. It is enabled again further down only for a
                                            // waiting container.
                                            this.m_statusComboBox.Enabled = false;
                                            // Status, delivery type and container type go through
                                            // their convertors to get the column value the combo
                                            // holds, and the result is cast to string before
                                            // selecting.
                                            this.m_statusComboBox.SetSelection((string)this.m_statusConvertor.ConvertBOPropertyToColumn(this.CurrentContainer.ContainerStatus));
                                            // For shipping status, both ports and incident type, a
                                            // null or empty value selects the entry at index 0 and
                                            // any other value selects the entry with that value.
                                            // For example, PortOfOrigin "" selects index 0.
                                            if (string.IsNullOrEmpty(this.CurrentContainer.ShippingStatus))
                                            {
                                                m_cmbShippingStatus.SetSelection(0);
                                            }
                                            else
                                            {
                                                m_cmbShippingStatus.SetSelection(this.CurrentContainer.ShippingStatus);
                                            }
                                            if (string.IsNullOrEmpty(this.CurrentContainer.PortOfOrigin))
                                            {
                                                m_cmbPortOfOrigin.SetSelection(0);
                                            }
                                            else
                                            {
                                                m_cmbPortOfOrigin.SetSelection(this.CurrentContainer.PortOfOrigin);
                                            }
                                            if (string.IsNullOrEmpty(this.CurrentContainer.PortOfDestination))
                                            {
                                                m_cmbPortOfDestination.SetSelection(0);
                                            }
                                            else
                                            {
                                                m_cmbPortOfDestination.SetSelection(this.CurrentContainer.PortOfDestination);
                                            }
                                            this.m_cmbDeliveryType.SetSelection((string)this.m_deliveryTypeConvertor.ConvertBOPropertyToColumn(this.CurrentContainer.DeliveryType));
                                            // Like the status combo, the type combo is locked
                                            // while its selection is set and is unlocked later by
                                            // the status rules.
                                            this.m_typeComboBox.Enabled = false;
                                            this.m_typeComboBox.SetSelection((string)this.m_typeConvertor.ConvertBOPropertyToColumn(this.CurrentContainer.ContainerType));
                                            // ShippingType is nullable. A stored value is selected
                                            // by its text, and a missing value selects index 0.
                                            if (this.CurrentContainer.ShippingType != null) {
                                                this.m_cmbShippingType.SetSelection(this.CurrentContainer.ShippingType.Value.ToString());
                                            } else {
                                                this.m_cmbShippingType.SetSelection(0);
                                            }
                                            if (string.IsNullOrEmpty(this.CurrentContainer.IncidentType))
                                            {
                                                m_cmbIncidentType.SetSelection(0);
                                            }
                                            else
                                            {
                                                m_cmbIncidentType.SetSelection(this.CurrentContainer.IncidentType);
                                            }
                                            // TypeSelected runs only after the type combo holds
                                            // this container's type, so it works with that type
                                            // and not with the previous selection.
                                            this.TypeSelected();
                                            this.m_volumeEditText.Value = this.CurrentContainer.MaxVolume.ToString(this.Parent.SboConnection.DbCultureInfo);
                                            this.m_txtWeight.Value = this.CurrentContainer.MaxWeight.ToString(this.Parent.SboConnection.DbCultureInfo);
                                            this.m_txtPrice.Value = this.CurrentContainer.MaxPrice.ToString(this.Parent.SboConnection.DbCultureInfo);
                                            // The card name is cleared before any lookup, so a
                                            // name from an earlier container does not remain when
                                            // this container has no card code.
                                            this.m_txtCardName.Value = "";
                                            this.m_txtCardCode.Value = this.CurrentContainer.CardCode;
                                            if (!string.IsNullOrEmpty(this.CurrentContainer.CardCode)) {
                                                // Only a non-empty card code triggers the business
                                                // partner lookup, and the lookup reuses the open
                                                // connection.
                                                var bpInfo = new TordeniaBusinessPartnerProvider().GetBusinessPartnerInfo(this.CurrentContainer.CardCode, connection);
                                                this.m_txtCardName.Value = bpInfo.CardName;
                                            }
                                            // A unit code of zero or less selects the form's
                                            // default unit. UnitCode 3 selects "3", while UnitCode
                                            // 0 selects m_defaultUOM. The weight unit follows the
                                            // same rule with m_defaultWeightUOM.
                                            if (this.CurrentContainer.UnitCode > 0) {
                                                this.m_volumeUnitComboBox.SetSelection(this.CurrentContainer.UnitCode.ToString());
                                            } else {
                                                this.m_volumeUnitComboBox.SetSelection(this.m_defaultUOM.ToString());
                                            }
                                            if (this.CurrentContainer.WeightUnitCode > 0) {
                                                this.m_weightUnitComboBox.SetSelection(this.CurrentContainer.WeightUnitCode.ToString());
                                            } else {
                                                this.m_weightUnitComboBox.SetSelection(this.m_defaultWeightUOM.ToString());
                                            }

                                            // The line query takes the type value from the combo
                                            // set above, so that selection must come before this
                                            // call.
                                            var query = SboCommands.GetAllContainerLines(this.CurrentContainer.DocEntry, this.m_typeComboBox.Selected.Value, connection.DbTool);
                                            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, connection)) {
                                                // The first table of the converted recordset becomes
                                                // the line cache. Each column is then set to allow
                                                // DBNull, so rows with missing values can be stored
                                                // or edited without the DataTable rejecting them.
                                                this.m_currentContainerLines = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];
                                                foreach (var column in this.m_currentContainerLines.Columns) {
                                                    ((System.Data.DataColumn) column).AllowDBNull = true;
                                                }
                                            }
                                            // m_dummy is written again with the long date string
                                            // after the lines are loaded.
                                            this.m_dummy.Value = DateTime.Now.ToLongDateString();
                                            // Three states control editing. Waiting means open
                                            // with status Open. Closed means DocStatus
                                            // is Closed. Leasing means open with status InTransit.
                                            // Most header fields and the line buttons can be
                                            // edited only while waiting, and the free-text and
                                            // actual-date fields stay editable unless the record
                                            // is closed.
                                            var isWaitingContainer = this.CurrentContainer.DocStatus == TordeniaDocumentStatus.Open && this.CurrentContainer.ContainerStatus == TordeniaContainerStatus.Open;
                                            var isClosedContainer = this.CurrentContainer.DocStatus == TordeniaDocumentStatus.Closed;
                                            var isLeasingContainer = this.CurrentContainer.DocStatus == TordeniaDocumentStatus.Open && this.CurrentContainer.ContainerStatus == TordeniaContainerStatus.InTransit; 
                                            // The DocEntry field is locked for a loaded container
                                            // whatever its status.
                                            m_docEntryEditText.Enabled = false;
                                            m_dateOfDepartureEditText.Enabled = isWaitingContainer;
                                            m_codeEditText.Enabled = isWaitingContainer; 
                                            m_descriptionEditText.Enabled = !isClosedContainer;
                                            m_statusComboBox.Enabled = isWaitingContainer;
                                            m_cmbShippingStatus.Enabled = !isClosedContainer;
                                            m_cmbPortOfOrigin.Enabled = isWaitingContainer;
                                            m_cmbPortOfDestination.Enabled = isWaitingContainer;
                                            m_cmbDeliveryType.Enabled = isWaitingContainer;
                                            m_txtExpeditionNumber.Enabled = !isClosedContainer;
                                            m_txtPODRef.Enabled = !isClosedContainer;
                                            m_txtBillOfLadingNumber.Enabled = !isClosedContainer;
                                            m_cmbIncidentType.Enabled = !isClosedContainer;
                                            m_cmbShippingType.Enabled = isWaitingContainer;
                                            m_txtNumberOfPackages.Enabled = isWaitingContainer;
                                            m_txtCardCode.Enabled = isWaitingContainer;
                                            m_volumeUnitComboBox.Enabled = isWaitingContainer; 
                                            m_volumeEditText.Enabled = isWaitingContainer;
                                            m_txtWeight.Enabled = isWaitingContainer;
                                            m_weightUnitComboBox.Enabled = isWaitingContainer;
                                            m_txtPrice.Enabled = isWaitingContainer;
                                            m_btnDeleteLine.Enabled = isWaitingContainer;
                                            m_btnAddLine.Enabled = isWaitingContainer;
                                            m_txtDocument.Enabled = isWaitingContainer;
                                            m_txtTordeniaDocument.Enabled = isWaitingContainer;
                                            // The type combo unlocks only while the container is
                                            // waiting and no lines were loaded. A waiting
                                            // container with 3 lines keeps its type locked.
                                            this.m_typeComboBox.Enabled = isWaitingContainer && this.m_currentContainerLines.Rows.Count == 0;
                                            // Voyage days are locked when the document is closed,
                                            // or when it is open with status InTransit. In every
                                            // other case they stay editable.
                                            m_txtVoyageDays.Enabled = !isClosedContainer && !isLeasingContainer;
                                            m_txtReportEmptyDate.Enabled = !isClosedContainer; 
                                            m_txtActualDeliveryDate.Enabled = !isClosedContainer;
                                            m_txtActualDehireDate.Enabled = !isClosedContainer;
                                            m_txtActualArrivalToPortDate.Enabled = !isClosedContainer;
                                            
                                            // The close button checks only DocStatus and the
                                            // presence of a DocEntry. An open container in transit
                                            // can therefore still be closed.
                                            m_btnClose.Enabled = this.CurrentContainer.DocStatus == TordeniaDocumentStatus.Open 
                                                                 && this.CurrentContainer.DocEntry != null;


                                            // For the TORDENIA_RTHE type the open-quantity column
                                            // is never editable. For any other type it follows the
                                            // code field, so it is editable only while the
                                            // container is waiting.
                                            if (this.m_typeComboBox.Selected != null) {
                                                if (this.m_typeComboBox.Selected.Value == "TORDENIA_RTHE") {
                                                    m_itemsMatrixTotalOpenQuantityColumn.Editable = false;
                                                } else {
                                                    // This reads m_codeEditText.Enabled, which was set
                                                    // from isWaitingContainer above, so this assignment
                                                    // has to stay after that one.
                                                    m_itemsMatrixTotalOpenQuantityColumn.Editable = m_codeEditText.Enabled;
                                                }
                                            }

                                            // The ETA dates and the form refresh run only after
                                            // the enabled states and the line cache are in place.
                                            this.SetETADates();

                                            RefreshFormData();
                                            // Focus goes to the code field here. When no container
                                            // is loaded, focus goes to m_dummy instead.
                                            this.ActiveControl = m_codeEditText;


                                            // A SupportedModes value of exactly 15 puts the form
                                            // in OK mode, and any other value puts it in Update
                                            // mode.
                                            if (this.SupportedModes == 15) {
                                                this.FormMode = SboFormMode.OK;
                                            } else {
                                                this.FormMode = SboFormMode.Update;
                                            }
                                            // SetRefreshButton runs last, after the form mode has
                                            // been chosen.
                                            this.SetRefreshButton();
                                        } catch (Exception ex) {
                                            // Any exception while filling the form is logged and
                                            // shown in the status bar, and the load ends there.
                                            // Controls filled so far keep their new values, and
                                            // the rest keep what they held before.
                                            s_log.Error(ex.Message, ex);
                                            this.Parent.SetStatusBarMessage(ex.Message);
                                        }
                                    } else {
                                        // With no container, focus moves to m_dummy and the open
                                        // quantity column in the matrix is not editable.
                                        this.ActiveControl = this.m_dummy;
                                        m_itemsMatrixTotalOpenQuantityColumn.Editable = false;
                                        
                                        // Add mode unlocks the identity fields (code, description,
                                        // DocEntry, status, type, departure) and clears every
                                        // value. The follow-up fields stay locked until a
                                        // container exists.
                                        if (this.FormMode == SboFormMode.Add) {
                                            this.m_codeEditText.Enabled = true;
                                            this.m_descriptionEditText.Enabled = true;
                                            // Unlike a loaded container, the DocEntry field can be
                                            // edited in Add mode.
                                            this.m_docEntryEditText.Enabled = true;
                                            this.m_statusComboBox.Enabled = true;
                                            this.m_typeComboBox.Enabled = true;
                                            this.m_dateOfDepartureEditText.Enabled = true;
                                            m_txtReportEmptyDate.Enabled = false; 
                                            m_txtActualDeliveryDate.Enabled = false;
                                            m_txtActualDehireDate.Enabled = false;
                                            m_txtActualArrivalToPortDate.Enabled = false;
                                            m_txtExpeditionNumber.Enabled = false;
                                            m_txtPODRef.Enabled = false;
                                            m_txtBillOfLadingNumber.Enabled = false;
                                            m_cmbShippingStatus.Enabled = false;
                                            m_cmbPortOfOrigin.Enabled = false;
                                            m_cmbPortOfDestination.Enabled = false;
                                            m_cmbDeliveryType.Enabled = false;
                                            m_cmbIncidentType.Enabled = false;
                                            m_cmbShippingType.Enabled = false;
                                            m_txtNumberOfPackages.Enabled = false;
                                            m_txtVoyageDays.Enabled = false;
                                            m_txtCardCode.Enabled = false;
                                            this.m_txtVoyageDays.Value = "";
                                            this.m_dateOfArrivalEditText.Value = "";
                                            this.m_dateOfArrivalEditText.DisplayText = "";
                                            this.m_dateOfDepartureEditText.Value = "";
                                            this.m_dateOfDepartureEditText.DisplayText = "";
                                            m_txtReportEmptyDate.Value = "";
                                            m_txtActualDeliveryDate.Value = "";
                                            m_txtActualDehireDate.Value = "";
                                            m_txtActualArrivalToPortDate.Value = "";
                                            m_txtETAPort.Value = "";
                                            this.m_codeEditText.Value = "";
                                            this.m_descriptionEditText.Value = "";
                                            this.m_docEntryEditText.Value = "";
                                            this.m_txtPrice.Value = "";
                                            this.m_txtWeight.Value = "";
                                            this.m_volumeEditText.Value = "";
                                            // The totals and open totals are blanked, so figures
                                            // from a container shown before do not remain.
                                            this.m_txtTotalPrice.Value = "";
                                            this.m_txtTotalVolume.Value = "";
                                            this.m_txtTotalWeight.Value = "";
                                            this.m_txtTotalOpenPrice.Value = "";
                                            this.m_txtTotalOpenVolume.Value = "";
                                            this.m_txtTotalOpenWeight.Value = "";
                                            this.m_typeComboBox.Enabled = true;
                                        } else {
                                            // Outside Add mode with no container, every header
                                            // field is locked, so nothing can be entered.
                                            this.m_codeEditText.Enabled = false;
                                            this.m_descriptionEditText.Enabled = false;
                                            this.m_docEntryEditText.Enabled = false;
                                            this.m_typeComboBox.Enabled = false;
                                            this.m_statusComboBox.Enabled = false;
                                            this.m_cmbShippingStatus.Enabled = false;
                                            this.m_cmbPortOfOrigin.Enabled = false;
                                            this.m_cmbPortOfDestination.Enabled = false;
                                            this.m_cmbDeliveryType.Enabled = false;
                                            this.m_txtExpeditionNumber.Enabled = false;
                                            this.m_txtPODRef.Enabled = false;
                                            this.m_txtBillOfLadingNumber.Enabled = false;
                                            this.m_cmbIncidentType.Enabled = false;
                                            this.m_cmbShippingType.Enabled = false;
                                            this.m_txtNumberOfPackages.Enabled = false;
                                            this.m_txtVoyageDays.Enabled = false;
                                            this.m_txtCardCode.Enabled = false;
                                            this.m_txtReportEmptyDate.Enabled = false;
                                            this.m_txtActualDeliveryDate.Enabled = false;
                                            this.m_txtActualDehireDate.Enabled = false;
                                            this.m_txtActualArrivalToPortDate.Enabled = false;
                                        }

                                        // The measures, document fields and close button are
                                        // locked in both modes when no container is loaded.
                                        this.ActiveControl = this.m_dummy;
                                        this.m_volumeUnitComboBox.Enabled = false;
                                        this.m_volumeEditText.Enabled = false;
                                        this.m_txtDocument.Enabled = false;
                                        this.m_txtTordeniaDocument.Enabled = false;
                                        this.m_txtWeight.Enabled = false;
                                        this.m_weightUnitComboBox.Enabled = false;
                                        this.m_txtPrice.Enabled = false;
                                        this.m_btnClose.Enabled = false;
                                    }
                                }
                            // The scope is completed only when the body finishes without an
                            // escaping exception. Exceptions while filling a loaded container are
                            // caught above, so they do not prevent completion. An exception from
                            // the lookup or the else branch skips this call, and the scope is
                            // disposed uncompleted.
                            tran.Complete();
                        }
                    } finally {
                        this.m_locked = false;
                    }
                }
                return retVal;
            }
        }
    }
}
