/*
 * Event handlers for a settings designer that copy each checkbox or text edit into the shared
 * TordeniaOseCompany object and then call ParentContainer.DataChanged to report the edit. Most
 * handlers first check m_locked and return early, so values set from code are not written back.
 * The SSCC OK button works differently: it parses the range text boxes into m_sscc and saves it at
 * once inside a database transaction. The usability program checkbox can be changed only by one
 * user; for anyone else it flips itself back under m_locked. Dispose releases the designer's
 * components.
 */
namespace Fensanix.Sbo.Logex.Gui.Designers
{
    using System;
    using System.Transactions;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    public partial class OseCompanyDesigner : OseBaseDesigner
    {
        /// <summary>
        /// Adjusts the Backcolor of ConfigValuesControl when the color of the parent tabPage is changed.
        /// </summary>
        private void m_tabPageConfig_BackColorChanged(object sender, EventArgs e)
        {
            // Keeps the embedded config control's background matching its tab page whenever the
            // page colour changes.
            m_configValuesControl.BackColor = m_tabPageConfig.BackColor;
        }

        private void m_txtCoresuiteReportPath_TextChanged(object sender, EventArgs e)
        {
            // m_locked is set while a checkbox is changed from code, so such changes are neither
            // written to TordeniaOseCompany nor reported as user edits.
            if (m_locked)
            {
                return;
            }

            // Runs on every keystroke, so each typed character updates the stored path and raises
            // DataChanged again.
            TordeniaOseCompany.CoresuiteReportPath = this.m_txtCoresuiteReportPath.Text;
            ParentContainer.DataChanged();
        }

        private void m_chbStoreLogisticCarriersOnOneLocation_CheckedChanged(object sender, EventArgs e)
        {
            // This handler has no m_locked guard, so the dependent checkbox is enabled or disabled
            // even when values are loaded from code. Its Checked value is left as it is, so a
            // stored true stays while the box is disabled.
            this.m_chbMoveAllLogisticCarriersOnReception.Enabled = m_chbStoreLogisticCarriersOnOneLocation.Checked;
        }

        private void m_chbMoveAllLogisticCarriersOnReception_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            // CheckBox.Checked is true for both the Checked and Indeterminate states, so either
            // one stores true here and in the handlers below.
            TordeniaOseCompany.MoveAllLogisticCarriersToStorLocOnReception = this.m_chbMoveAllLogisticCarriersOnReception.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbDoNotLockStockOnPicking_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.DoNotLockStockOnPicking = this.m_chbDoNotLockStockOnPicking.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbSelectTrailerNumber_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.SelectTrailerNumberOnLoading = this.m_chbSelectTrailerNumber.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbUseInventoryReturnableItems_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.UseInventoryReturnableItems = this.m_chbUseInventoryReturnableItems.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbSetVatGroupReturnableItems_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.SetVatGroupReturnableItems = this.m_chbSetVatGroupReturnableItems.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbDisableItemSelectionInFlows_CheckedChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.DisableItemSelectionInFlows = this.m_chbDisableItemSelectionInFlows.Checked;
            ParentContainer.DataChanged();
        }

        private void m_btnOKSSCC_Click(object sender, EventArgs e)
        {
            // With no SSCC record loaded there is nothing to save, and the button does nothing.
            if (this.m_sscc == null)
            {
                return;
            }

            // Complete is reached only after UpdateBO returns; a parse error or a failed update
            // leaves the scope incomplete, so disposing it rolls the transaction back.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaSSCCProvider ssccProv = new TordeniaSSCCProvider(dbConnection);

                    // An empty start field keeps the StartRange already on m_sscc.
                    if (!string.IsNullOrEmpty(this.m_neStartRangeSSCC.Text) && this.m_sscc != null)
                    {
                        long startRange;
                        if (long.TryParse(this.m_neStartRangeSSCC.Text, out startRange))
                        {
                            this.m_sscc.StartRange = startRange;
                        }
                        else
                        {
                            // Text that long.TryParse rejects, whether non-numeric or too large,
                            // raises an error carrying the entered text and the field's label. By
                            // this point m_sscc may already hold nothing new, but a failure on the
                            // end field below leaves the new StartRange set in memory.
                            throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.SSCCValueIsNotValid(null, this.m_neStartRangeSSCC.Text, this.m_lblStartRangeSSCC.Text));
                        }
                    }

                    if (!string.IsNullOrEmpty(this.m_neEndRangeSSCC.Text) && this.m_sscc != null)
                    {
                        long endRange;
                        if (long.TryParse(this.m_neEndRangeSSCC.Text, out endRange))
                        {
                            this.m_sscc.EndRange = endRange;
                        }
                        else
                        {
                            throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.SSCCValueIsNotValid(null, this.m_neEndRangeSSCC.Text, this.m_lblEndRangeSSCC.Text));
                        }
                    }

                    // A counter outside the new range restarts at its start: for a range 1000 to
                    // 1999, a CurrentSSCC of 2500 becomes 1000, while 1500 is kept.
                    if (this.m_sscc.CurrentSSCC < this.m_sscc.StartRange || this.m_sscc.CurrentSSCC > this.m_sscc.EndRange)
                    {
                        this.m_sscc.CurrentSSCC = this.m_sscc.StartRange;
                    }

                    ssccProv.UpdateBO(this.m_sscc, false, false);
                }

                transactionScope.Complete();
            }

            // Reached only after a successful save; if an exception is thrown, the button stays
            // enabled so the user can correct the values and try again.
            this.m_btnOKSSCC.Enabled = false;
        }

        /// <summary>
        /// setter for m_chbEmbedNETFormsInSBOForms checkbox
        /// </summary>
        private void m_chbEmbedNETFormsInSBOForms_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            // Writes the checkbox to the company setting and marks the designer as changed,
            // following the same pattern as the other checkboxes.
            TordeniaOseCompany.EmbedNETFormsInSBOForms = this.m_chbEmbedNETFormsInSBOForms.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbCheckToAddReturnableItems_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.CheckToAddReturnableItems = this.m_chbCheckToAddReturnableItems.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbAllowOverPickingCustomerCollect_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseCompany.AllowOverPickingCustomerCollect = this.m_chbAllowOverPickingCustomerCollect.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbUsabilityImprovementProgram_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            // An SBO connection is opened just to read the logged-in user's internal key and is
            // disposed when the handler ends.
            using (SboConnection sboCompany = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                // Only the SBO user whose internal key is 1 may change this setting; it is applied
                // through SetUseFeedbackSystem, not through a TordeniaOseCompany property.
                if (sboCompany.InternalKeySboUser == 1)
                {
                    SetUseFeedbackSystem(m_chbUsabilityImprovementProgram.Checked);
                    ParentContainer.DataChanged();
                }
                else
                {
                    try
                    {
                        // Setting the box back from code raises CheckStateChanged again; with
                        // m_locked set, that second call returns at the guard instead of checking
                        // the user again. The finally block clears the flag even if the assignment
                        // throws.
                        this.m_locked = true;
                        m_chbUsabilityImprovementProgram.Checked = !m_chbUsabilityImprovementProgram.Checked;
                    }
                    finally
                    {
                        this.m_locked = false;
                    }
                    
                }
            }
        }

        /// <summary>
        /// No value is copied here; a change in the feedback control only marks the designer as
        /// changed.
        /// </summary>
        private void m_feedbackControl_UserControlChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            ParentContainer.DataChanged();
        }

        private void m_chbAutoExpandCompany_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            // Stored like the other flags; the guard keeps values set from code from being marked
            // as user edits.
            TordeniaOseCompany.AutoExpandCompany = this.m_chbAutoExpandCompany.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbAutoSelectCompany_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            // Stored in the same way as AutoExpandCompany above.
            TordeniaOseCompany.AutoSelectCompany = this.m_chbAutoSelectCompany.Checked;
            ParentContainer.DataChanged();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, when
            // disposing is true; the base class is always called, so its own cleanup runs in both
            // cases.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
