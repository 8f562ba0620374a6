/*
 * Shows the non-closed production orders of one chosen production line and lets the user release a
 * planned order, start a released one, open the line detail, or open an order's system form. When
 * the control becomes visible it loads the active lines for the visible warehouses into the combo
 * box, selects the first one and calls RefreshAll. RefreshAll fills the grid through the binding
 * source and enables the detail button when any order is started. The grid selection decides which
 * of the release and start buttons is enabled, and the release, start and detail handlers each end
 * with RefreshAll. SetFormParameters must run before the control loads, so that OnLoad can hook
 * the parent form's FormClosed, which passes a refresh made by a child form up to m_callerForm.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
	public partial class ProdOrdersControl : Foundation.SboGui.Controls.BaseUserControl, IProductionLineDetailCaller, IFormControl
	{
         /// <summary>
         /// One logger per declaring type, shared by every instance; each catch block below logs
         /// the exception with an empty message before it shows the error dialog.
         /// </summary>
         private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

         /// <summary>
         /// Stays null until SetFormParameters runs; the error dialogs in VisibleChanged and
         /// RefreshAll's catch check it for null before passing its Localizer.
         /// </summary>
         private FormHelper m_formHelper = null;
	 /// <summary>
	 /// Overview whose RefreshAll_ThreadSafe is called when this form closes, if a child form
	 /// refreshed this one while it was open.
	 /// </summary>
	 private readonly ProductionOverviewGridControl m_callerForm;

         /// <summary>
         /// Codes of the production lines whose OnlyOneStartedProductionOrderAllowed flag is "N";
         /// rebuilt each time the control becomes visible, and read by the start handler to skip
         /// the single-active-order check.
         /// </summary>
         private Collection<string> m_listOfProductionLinesWithMultipleStartedOrders = null;
         /// <summary>
         /// Set by RefreshAll_ThreadSafe; OnFormClosed reads it so that the caller refreshes only
         /// when something below this form changed.
         /// </summary>
         private bool m_hasBeenRefreshedFromChildForm = false;

         public ProdOrdersControl(Foundation.SboGui.SboAddOn sboAddOn, ProductionOverviewGridControl callerForm)
         {
             // Stored before InitializeComponent so the add-on is available to every event handler
             // wired up there.
             m_sboAddOn = sboAddOn;
	     this.m_callerForm = callerForm;
             InitializeComponent();
         }

        protected void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // A null caller or no child refresh means the caller's data is not touched.
            if (m_callerForm != null && m_hasBeenRefreshedFromChildForm)
            {
                m_callerForm.RefreshAll_ThreadSafe();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_formHelper != null)
            {
                // This handler is attached only when SetFormParameters has already supplied the
                // helper, so the order of calls matters for propagating refreshes upward.
                ParentFormAsFensanixWinGuiForm.FormClosed += new FormClosedEventHandler(OnFormClosed);
            }

            base.OnLoad(e);
        }

        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            // Kept for the localizer and for CreateForm, which the start and detail handlers use
            // to open child forms.
            m_formHelper = formHelper;

            if (!(wrapperForm is Foundation.WinGui.Sbo.Form))
            {
                // Other wrapper types get a resizable border so the anchored grid can grow; the
                // framework's own form type keeps its border as it is.
                wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
            }

            // Set the forms text and other properties
            wrapperForm.Text = m_formHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.ProdOrdersControl.FormText");
            // With the control box hidden, the window is closed through m_btnClose, which closes
            // the Parent set below.
            wrapperForm.ControlBox = false;
            wrapperForm.MinimizeBox = true;

            // The designer lays the control out at 720x432; docking it with Fill stretches the
            // anchored grid and buttons to the 960x720 starting size, and the form can shrink no
            // smaller than 600x400.
            wrapperForm.MinimumSize = new System.Drawing.Size(600, 400);
            wrapperForm.Size = new System.Drawing.Size(960, 720);

            this.Dock = DockStyle.Fill;
            // Making the wrapper form the Parent is what lets m_btnClose_Click find and close it.
            this.Parent = wrapperForm;
            this.BringToFront();
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // If the control is hosted anywhere other than directly on a Form, the button does
            // nothing.
            if (this.Parent is Form)
            {
                ((Form)this.Parent).Close();
            }
        }

        private void ProdOrdersControl_VisibleChanged(object sender, EventArgs e)
        {
            // Only the transition to visible reloads data; hiding the control leaves the combo box
            // and grid as they are.
            if (Visible)
            {
                try
                {
                    // A fresh collection, so a line whose flag has changed since the last showing
                    // is not kept.
                    m_listOfProductionLinesWithMultipleStartedOrders = new Collection<string>();
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        TordeniaOseProductionLineProvider provider = new TordeniaOseProductionLineProvider(dbConnection);
                        using (ISboRecordset resultRecordset = provider.GetActiveProductionLines(LogexGuiData.GI.VisibleSboWarehouses.Keys))
                        {
                            //refresh lines
                            m_cmbProductionLine.DataSource = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, resultRecordset).Tables[0];
                            m_cmbProductionLine.ValueMember = "Code";
                            m_cmbProductionLine.DisplayMember = "Name";
                            // Index 0 when at least one line exists, otherwise -1, which leaves no
                            // line selected.
                            m_cmbProductionLine.SelectedIndex = ((DataTable)m_cmbProductionLine.DataSource).Rows.Count > 0 ? 0 : -1;
                            // Setting SelectedIndex in code does not raise
                            // SelectionChangeCommitted, so the handler is called directly to load
                            // the grid for the first line.
                            m_cmbProductionLine_SelectionChangeCommitted(this, null);
                            while (!resultRecordset.EoF)
                            {
                                // Contains keeps each line code only once, even when the recordset
                                // holds several rows for the same code.
                                if (resultRecordset.GetTypedValue<string>("OnlyOneStartedProductionOrderAllowed") == "N" && !m_listOfProductionLinesWithMultipleStartedOrders.Contains(resultRecordset.GetTypedValue<string>("Code")))
                                {
                                    m_listOfProductionLinesWithMultipleStartedOrders.Add(resultRecordset.GetTypedValue<string>("Code"));
                                }
                                resultRecordset.MoveNext();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The whole load runs in one try, so a failure in any step shows a single
                    // error dialog and leaves the combo box with whatever it already held.
                    s_log.Error("", ex);
                    Foundation.WinGui.Sbo.MessageBox.Show(m_formHelper == null ? null : m_formHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void m_cmbProductionLine_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Fires only on a user's choice in the list; the VisibleChanged load reaches the same
            // refresh through its direct call.
            RefreshAll();
        }

        /// <summary>
        /// This method is invoked if any child form (or child forms of child forms etc.) has made some changes, and it will refresh the form
        /// </summary>
        public void RefreshAll_ThreadSafe()
        {
            // The flag is set before the refresh so that OnFormClosed later forwards the change
            // even if the refresh itself fails.
            this.m_hasBeenRefreshedFromChildForm = true;
            // Child forms may call this from another thread; Invoke runs RefreshAll synchronously
            // on the UI thread that owns the parent form.
            if (this.ParentForm.InvokeRequired)
            {
                this.ParentForm.Invoke(new MethodInvoker(RefreshAll));
            }
            else
            {
                RefreshAll();
            }
        }

        private void RefreshAll()
        {
            // Stays false if the query fails, so the detail button ends up disabled after an
            // error.
            bool hasStartedOrders = false;

            string prodLineCode = Convert.ToString(m_cmbProductionLine.SelectedValue);
            try
            {
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // Orders of the selected line, limited to the item groups visible to this
                    // user.
                    string sql = SboCommands.GetQueryGetNonClosedProdOrders(prodLineCode, null, LogexGuiData.GI.VisibleItemGroups.Keys, dbConnection.DbCultureInfo, dbConnection.DbTool);
                    using (ISboRecordset resultRecordset = SboRecordsetHelper.RunQuery(s_log, sql, dbConnection))
                    {
                        DataTable prodOrders = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, resultRecordset).Tables[0];
                        // Extra string columns added to the query result: a quantity formatted
                        // with the item's unit of measure, and the status text for display.
                        DataColumn qtyPlannedStr = prodOrders.Columns.Add("QtyPlannedStr", typeof(string));
                        DataColumn localizedState = prodOrders.Columns.Add(m_grdProdOrders_LocalizedState.DataPropertyName, typeof(string));
                        foreach (DataRow row in prodOrders.Rows)
                        {
                            string prodOrderState = Convert.ToString(row[m_grdProdOrders_ProdOrderState.DataPropertyName]);
                            string prodOrderItemUom = Convert.ToString(row["Uom"]);

                            // ProdOrderState holds key strings such as "TordeniaProductionStatus.S" or
                            // "SboProductionOrderStatus.P". The same value is the resource key for
                            // the localized status text below.
                            if (prodOrderState == "TordeniaProductionStatus.S")
                            {
                                hasStartedOrders = true;
                            }
                            // For example, QtyPlanned 12 and Uom "kg" are passed to FormatQuantity
                            // with 0 as the second argument; the exact text depends on that
                            // helper.
                            row[qtyPlannedStr] = FormattingHelper.FormatQuantity(row["QtyPlanned"], 0, prodOrderItemUom);
                            row[localizedState] = m_formHelper.Localizer.ResourceStore.GetValue(prodOrderState);
                        }

                        // The grid has AutoGenerateColumns off, so the visible quantity column is
                        // rebound from its designer name to the formatted string column.
                        m_grdProdOrders_QtyToDo.DataPropertyName = qtyPlannedStr.ColumnName;
                        // Replacing the binding source's DataSource rebinds the grid and raises
                        // SelectionChanged, which resets the release and start buttons.
                        m_tordeniaProductionOrdersBindingSource.DataSource = prodOrders;
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Foundation.WinGui.Sbo.MessageBox.Show(m_formHelper == null ? null : m_formHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after the try, so the button state always matches the outcome of this refresh.
            m_btnProdLineDetails.Enabled = hasStartedOrders;
        }

        private void m_grdProdOrders_SelectionChanged(object sender, EventArgs e)
        {
            if (m_grdProdOrders.CurrentRow != null)
            {
                // The state column is hidden in the grid but is still read by its index; its raw
                // key decides which action applies.
                string prodOrderState = Convert.ToString(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderState.Index].Value);
                // A planned order can only be released and a released order can only be started;
                // any other state disables both buttons.
                m_btnReleaseProdOrder.Enabled = prodOrderState == "SboProductionOrderStatus.P";
                m_btnStartProdOrder.Enabled = prodOrderState == "SboProductionOrderStatus.R";
            }
            else
            {
                m_btnReleaseProdOrder.Enabled = false;
                m_btnStartProdOrder.Enabled = false;
            }
        }

        private void m_btnReleaseProdOrder_Click(object sender, EventArgs e)
        {
            if (m_grdProdOrders.CurrentRow == null) { return; }
            // The hidden DocEntry column supplies the key used to reload the order.
            int prodOrderDocEntry = Convert.ToInt32(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);
            try
            {
                // Completing the scope only after UpdateBO succeeds means a thrown check or a
                // failed update leaves nothing committed.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (SboConnection sboCon = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        TordeniaProductionOrderProvider prodOrderprovider = new TordeniaProductionOrderProvider(sboCon);
                        TordeniaProductionOrder prodOrder = prodOrderprovider.GetBO(prodOrderDocEntry);
                        // The row may be stale. Re-reading inside the transaction and requiring
                        // Planned plus production status Planned turns a concurrent change into an error
                        // instead of a double release.
                        if (prodOrder.Status != SboProductionOrderStatus.Planned || prodOrder.ProductionStatus != TordeniaProductionStatusCodes.Planned)
                        {
                            // Reported as a change by another user, naming the production-order
                            // object type and the DocEntry.
                            throw new FensanixException(Foundation.Data.Sbo.FensanixErrors.BusinessObjectChangedByOtherUser(s_log, Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.ProductionOrders.ToString(), prodOrderDocEntry.ToString()));
                        }
                        // Only the document status moves to Released; the production status stays
                        // Planned.
                        prodOrder.Status = SboProductionOrderStatus.Released;
                        prodOrderprovider.UpdateBO(prodOrder);
                    }

                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Foundation.WinGui.Sbo.MessageBox.Show(m_formHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Refreshes whether the release succeeded or failed, so the grid and buttons show the
            // stored state.
            RefreshAll();
        }

        private void m_btnStartProdOrder_Click(object sender, EventArgs e)
        {
            if (m_grdProdOrders.CurrentRow == null) { return; }
            // Read before the try so that the lambda below captures the same entry that passed the
            // checks.
            int prodOrderDocEntry = Convert.ToInt32(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);
            try
            {
                // The scope covers only the checks; this handler does not change the order, and
                // the status change is left to ProductionLineStart.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (SboConnection sboCon = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        TordeniaProductionOrderProvider prodOrderprovider = new TordeniaProductionOrderProvider(sboCon);
                        using (TordeniaProductionOrder prodOrder = prodOrderprovider.GetBO(prodOrderDocEntry))
                        {
                            // Starting is allowed only for a released order whose production
                            // status is Planned or Closed.
                            if (prodOrder.Status != SboProductionOrderStatus.Released ||
                                (prodOrder.ProductionStatus != TordeniaProductionStatusCodes.Planned && prodOrder.ProductionStatus != TordeniaProductionStatusCodes.Closed))
                            {
                                throw new FensanixException(Foundation.Data.Sbo.FensanixErrors.BusinessObjectChangedByOtherUser(s_log, Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.ProductionOrders.ToString(), prodOrderDocEntry.ToString()));
                            }
                            // Lines marked as allowing several started orders skip this lookup;
                            // for the others, any row returned by the overview query counts as an
                            // active order.
                            if (!m_listOfProductionLinesWithMultipleStartedOrders.Contains(m_cmbProductionLine.SelectedValue.ToString()))
                            {
                                string sql = SboCommands.GetQueryGetProdLineOverview(m_cmbProductionLine.SelectedValue.ToString(), true, null, null, null, sboCon.DbCultureInfo, sboCon.DbTool);
                                using (ISboRecordset activeOrders = SboRecordsetHelper.RunQuery(s_log, sql, sboCon))
                                {
                                    if (activeOrders.RecordCount > 0)
                                    {
                                        // The message names the line and document number of the
                                        // first active order found.
                                        throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.AnotherProductionOrderActiveOnProductionLine(s_log, activeOrders.GetTypedValue<string>("ProdLineCode"), activeOrders.GetTypedValue<int>("ProdOrderDocNum")));
                                    }
                                }
                            }
                        }
                    }

                    // If any check threw, the scope is not completed and the start form below is
                    // never opened.
                    scope.Complete();
                }

                string prodLineCode = m_cmbProductionLine.SelectedValue.ToString();

                // Both a lambda that builds ProductionLineStart and shows it modally, owned by
                // this control, and the same constructor values as trailing arguments are handed
                // to ShowDotNetFormOrSboContainer; passing this lets the child call
                // RefreshAll_ThreadSafe.
                this.m_sboAddOn.ShowDotNetFormOrSboContainer(typeof(Foundation.SboGui.Forms.TordeniaStandardDotNETControlSboForm),
                        typeof(Fensanix.Sbo.Logex.Gui.Controls.ProductionClient.ProductionLineStart), null,
                        () =>
                        {
                            Controls.ProductionClient.ProductionLineStart frm = new Fensanix.Sbo.Logex.Gui.Controls.ProductionClient.ProductionLineStart(m_sboAddOn, prodLineCode, prodOrderDocEntry, this);
                            m_formHelper.CreateForm(frm).ShowDialog(this);
                        },
                        m_sboAddOn.GetEmbeddedDotNETFormSboParent(ParentFormAsFensanixWinGuiForm),
                        ParentFormAsFensanixWinGuiForm,
                        m_sboAddOn, prodLineCode, prodOrderDocEntry, this);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Foundation.WinGui.Sbo.MessageBox.Show(m_formHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Also runs after the start form returns, so any change it made shows in the grid.
            RefreshAll();
        }

        private void m_btnProdLineDetails_Click(object sender, EventArgs e)
        {
            // The detail button is enabled by started orders on the line, yet it still needs a
            // selected row to supply the order entry.
            if (m_grdProdOrders.CurrentRow == null) { return; }

            try
            {
                int prodOrderDocEntry = Convert.ToInt32(m_grdProdOrders.CurrentRow.Cells[m_grdProdOrders_ProdOrderDocEntry.Index].Value);
                string prodLineCode = m_cmbProductionLine.SelectedValue.ToString();
                string prodManagerType = null;
                // Finds the manager type of the selected line in the combo box's table; if no row
                // matches, prodManagerType stays null and is passed on as null.
                foreach (DataRow row in (m_cmbProductionLine.DataSource as DataTable).Rows)
                {
                    if (Convert.ToString(row["Code"]) == prodLineCode)
                    {
                        prodManagerType = Convert.ToString(row["ProductionManagerType"]);
                        break;
                    }
                }

                // Works like the start handler: the lambda shows ProductionLineDetail modally, and
                // the trailing arguments carry the same values, this control included.
                this.m_sboAddOn.ShowDotNetFormOrSboContainer(typeof(Foundation.SboGui.Forms.TordeniaStandardDotNETControlSboForm),
                            typeof(Fensanix.Sbo.Logex.Gui.Controls.ProductionClient.ProductionLineDetail), null,
                            () =>
                            {
                                Controls.ProductionClient.ProductionLineDetail frm = new Fensanix.Sbo.Logex.Gui.Controls.ProductionClient.ProductionLineDetail(this.m_sboAddOn, prodLineCode, prodManagerType, prodOrderDocEntry, this);
                                m_formHelper.CreateForm(frm).ShowDialog();
                            },
                            this.m_sboAddOn.GetEmbeddedDotNETFormSboParent(this.ParentFormAsFensanixWinGuiForm), this.ParentFormAsFensanixWinGuiForm,
                            this.m_sboAddOn, prodLineCode, prodManagerType, prodOrderDocEntry, this);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Foundation.WinGui.Sbo.MessageBox.Show(m_formHelper.Localizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            RefreshAll();
        }

	 private void m_grdProdOrders_CellContentClick(object sender, DataGridViewCellEventArgs e) {
	     // Only clicks on the arrow image column open the order; clicks in other cells are
	     // ignored.
	     if (e.ColumnIndex == m_dgLinkArrow.Index) {
		 if (m_sboAddOn != null) {
		     // The lookup uses the visible DocNum column, not the hidden DocEntry used by the
		     // release and start handlers.
		     int prodOrderDocNum = Convert.ToInt32(m_grdProdOrders[m_grdProdOrders_ProdOrderDocNum.Index, e.RowIndex].Value);
		     m_sboAddOn.ShowSystemForm(Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.ProductionOrders, default(Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType), prodOrderDocNum, false);
		     // Called right after asking the add-on to show the system form for the order.
		     this.DoMinimizeIfNeeded();
		 }
	     }
	}
    }
}
