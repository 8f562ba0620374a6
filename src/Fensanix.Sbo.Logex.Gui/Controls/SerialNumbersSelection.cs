/*
 * Lets the user pick serial numbers for one item by moving rows from an available grid to a
 * selected grid, against a target quantity. The constructor copies the inputs, and
 * SetFormParameters must be called before the control loads: it supplies the FormHelper and places
 * the control inside its wrapper form. OnLoad then hooks the form's FormClosed event and runs
 * InitData, which fills the header boxes and both grids, querying the database for candidates when
 * no allowed list was passed in. The add, remove, search and auto-select actions keep
 * m_serialNumbers in step with the selected grid. When the form closes after an accepted OK, that
 * dictionary and the quantity without serial are handed back to the caller form.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public partial class SerialNumbersSelection : BaseUserControl, IFormControl
    {
        /// <summary>
        /// Passed to SboRecordsetHelper.RunQuery when the candidate serial numbers are loaded.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays null until SetFormParameters runs; OnLoad skips all data loading while it is null,
        /// and the OK check uses its localizer for the error message.
        /// </summary>
        private FormHelper m_formHelper;

        private readonly string m_itemCode;
        private readonly int? m_itriKey;
        private readonly int? m_luid;
        private readonly string m_sscc;
        private readonly int m_quantity;
        private readonly double m_quantityWithoutSerial;
        private readonly bool m_canChangeQuantity;
        /// <summary>
        /// The pool of candidates keyed by serial number; AddSelectedSerialNumber looks up the
        /// details here when a row moves to the selected side, and FillAvailableSerialNumbers adds
        /// database rows to it when it starts empty.
        /// </summary>
        private readonly TordeniaDictionary<string, SerialNumberDetails> m_allowedSerialNumbersList;

        /// <summary>
        /// Filled entry by entry from the caller's dictionary, so moving rows never adds or removes
        /// keys in the dictionary the caller passed in; it mirrors the selected grid.
        /// </summary>
        private readonly TordeniaDictionary<string, SerialNumberDetails> m_serialNumbers;
        private readonly ISerialNumbersSelectionCaller m_callerForm;
        /// <summary>
        /// Written only by the OK and Cancel handlers; any other close leaves the enum default, so
        /// OnFormClosed reports nothing.
        /// </summary>
        private DialogResult m_dialogResult;
        private TordeniaItemInfo m_itemInfo;

        public SerialNumbersSelection(SboAddOn sboAddOn, string itemCode, int? itriKey, int? luid, string sscc, int quantity, bool canChangeQuantity, TordeniaDictionary<string, SerialNumberDetails> allowedSerialNumbersList, TordeniaDictionary<string, SerialNumberDetails> serialNumbers, ISerialNumbersSelectionCaller callerForm)
        {
            m_sboAddOn = sboAddOn;
            m_itemCode = itemCode;
            m_itriKey = itriKey;
            m_luid = luid;
            m_quantity = quantity;
            m_canChangeQuantity = canChangeQuantity;
            m_allowedSerialNumbersList = allowedSerialNumbersList ?? new TordeniaDictionary<string, SerialNumberDetails>();
            m_sscc = sscc;
            m_callerForm = callerForm;
            m_serialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
            if (serialNumbers != null)
            {
                foreach (KeyValuePair<string, SerialNumberDetails> s in serialNumbers)
                {
                    m_serialNumbers.Add(s.Key, s.Value);
                }
            }

            m_quantityWithoutSerial = 0;
            // Uses the allowed list as passed in, so rows loaded later from the database do not
            // change it. Example: quantity 5 with 3 allowed entries gives 2; a null list gives 5;
            // 3 with 5 entries stays 0.
            if (allowedSerialNumbersList == null || quantity > allowedSerialNumbersList.Count)
            {
                m_quantityWithoutSerial = quantity - (allowedSerialNumbersList?.Count ?? 0);
            }

            InitializeComponent();
        }

        /// <summary>
        /// Runs after the wrapper form has closed; the caller is notified only for an accepted OK.
        /// </summary>
        protected void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_callerForm != null && m_dialogResult == DialogResult.OK)
            {
                m_callerForm.OnSerialNumbersSelected(m_serialNumbers, m_quantityWithoutSerial);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Without a FormHelper the control is not hosted yet, so it neither subscribes to
            // FormClosed nor loads data.
            if (m_formHelper != null)
            {
                ParentFormAsFensanixWinGuiForm.FormClosed += OnFormClosed;
                InitData();
            }

            base.OnLoad(e);
        }

        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            m_formHelper = formHelper;
            // A Fensanix form sizes its client area to the control; any other form gets a fixed
            // dialog border and the control's size as its outer size.
            if (wrapperForm is Fensanix.Foundation.WinGui.Sbo.Form prodForm)
            {
                prodForm.SetClientSize(Size);
            }
            else
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                wrapperForm.Size = Size;
            }

            wrapperForm.Text = m_formHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.SerialNumbersSelection.FormText");
            // Removing the caption buttons leaves OK and Cancel as the visible way to close the
            // dialog.
            wrapperForm.ControlBox = false;
            wrapperForm.MaximizeBox = false;
            wrapperForm.MinimizeBox = false;

            Dock = DockStyle.Fill;
            Parent = wrapperForm;

            BringToFront();
        }

        public void InitData()
        {
            m_txtItemCode.Text = m_itemCode;
            // Shows the luid and SSCC joined by " - "; a null luid turns into an empty string, so
            // the text then starts with " - ".
            m_txtLuid.Text = m_luid + " - " + m_sscc;
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(dbConnection);
                // The description comes from the cached item info and is appended after the item
                // code.
                m_itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(m_itemCode);
                m_txtItemCode.Text += " - " + m_itemInfo.Description;
            }

            foreach (KeyValuePair<string, SerialNumberDetails> kvp in m_serialNumbers)
            {
                string serialNumber = kvp.Key;
                int serialNumberKey = kvp.Value.TordeniaInternalKey;

                // The key is stored as text; AddSelectedSerialNumber and
                // RemoveSelectedSerialNumber convert it back with Convert.ToInt32.
                m_grdSelectedSerialNumbers.Rows.Add(new object[] { serialNumberKey.ToString(), serialNumber });
            }

            RefreshQuantity();
            FillAvailableSerialNumbers();
        }

        private void RefreshQuantity()
        {
            int selectedQuantity = m_serialNumbers.Count;
            m_txtQuantity.Text = selectedQuantity + " / " + Convert.ToString(m_quantity);
        }

        private void FillAvailableSerialNumbers()
        {
            //check whether it was already set by stock transfer
            if (m_allowedSerialNumbersList == null || m_allowedSerialNumbersList.Count == 0)
            {
                // The database is queried only when the caller supplied no candidates or an empty
                // list.
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    string serialNumberQuery = SboCommands.GetQueryGetSerialNumbersToConsume(m_itemCode, m_itriKey, m_luid, dbConnection.DbCultureInfo, dbConnection.DbTool);
                    using (ISboRecordset salesLogexSerialNumbers = SboRecordsetHelper.RunQuery(s_log, serialNumberQuery, dbConnection, null))
                    {
                        while (!salesLogexSerialNumbers.EoF)
                        {
                            int internalKey = salesLogexSerialNumbers.GetTypedValue<int>("InternalKey");
                            string serialNumber = salesLogexSerialNumbers.GetTypedValue<string>("SerialNumber");
                            int? systemSerialNumber = salesLogexSerialNumbers.GetTypedValue<int?>("SysNumber");
                            // Serial numbers that are already selected stay out of the pool.
                            if (!m_serialNumbers.ContainsKey(serialNumber))
                            {
                                m_allowedSerialNumbersList.Add(serialNumber, new SerialNumberDetails { TordeniaInternalKey = internalKey, SystemSerialNumber = systemSerialNumber });
                            }

                            salesLogexSerialNumbers.MoveNext();
                        }
                    }
                }
            }

            // The available grid shows every candidate that is not already selected, so the two
            // grids never list the same serial number.
            foreach (KeyValuePair<string, SerialNumberDetails> kvp in m_allowedSerialNumbersList)
            {
                string serialNumber = kvp.Key;
                int serialNumberKey = kvp.Value.TordeniaInternalKey;

                if (!m_serialNumbers.ContainsKey(serialNumber))
                {
                    m_grdAvailableSerialNumbers.Rows.Add(new object[] { serialNumberKey.ToString(), serialNumber });
                }
            }
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Closing the form raises FormClosed, but OnFormClosed ignores it because the result
            // is Cancel.
            var parentForm = Parent as Form;
            m_dialogResult = DialogResult.Cancel;
            parentForm.Close();
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            int currentQuantity = m_serialNumbers.Count;
            // A fixed quantity needs an exact count; for example, 3 selected of 5 shows the error
            // and keeps the dialog open. When the quantity may change, any count is accepted,
            // including zero.
            if (!m_canChangeQuantity && currentQuantity != m_quantity)
            {
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(m_formHelper.Localizer, "Logex.AddOn.SerialNumbersSelection.SelectCorrectQuantity", "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Hand, currentQuantity, m_quantity);
                return;
            }

            var parentForm = Parent as Form;
            m_dialogResult = DialogResult.OK;
            parentForm.Close();
        }

        private void m_txtSerialNumber_Leave(object sender, EventArgs e)
        {
            OnSerialNumberEntered();
        }

        private void m_txtSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as a carriage return. Leaving the box also triggers the search, so a
            // value typed and then tabbed away from is processed too.
            if (e.KeyChar == '\r')
            {
                OnSerialNumberEntered();
            }
        }

        private void OnSerialNumberEntered()
        {
            string searchedSerialNumber = m_txtSerialNumber.Text.Trim();

            if (searchedSerialNumber != string.Empty)
            {
                // Clearing first means that when no row matches, nothing is selected and
                // AddSelectedSerialNumber moves nothing.
                m_grdAvailableSerialNumbers.ClearSelection();

                foreach (DataGridViewRow row in m_grdAvailableSerialNumbers.Rows)
                {
                    // Compares against the serial number column, ignoring case; only the first
                    // matching row is selected.
                    if (string.Compare(row.Cells[1].Value as string, searchedSerialNumber, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        row.Selected = true;
                        break;
                    }
                }

                AddSelectedSerialNumber();

                // The box is emptied whether or not a match was found.
                m_txtSerialNumber.Text = "";
            }
        }

        private void m_btnRight_Click(object sender, EventArgs e)
        {
            AddSelectedSerialNumber();
        }

        private void m_btnLeft_Click(object sender, EventArgs e)
        {
            RemoveSelectedSerialNumber();
        }

        private void AddSelectedSerialNumber()
        {
            // The grid uses single, full-row selection, so this loop handles at most one row.
            foreach (DataGridViewRow rowSelected in m_grdAvailableSerialNumbers.SelectedRows)
            {
                int serialNumberKey = Convert.ToInt32(rowSelected.Cells[0].Value as string);
                string serialNumber = rowSelected.Cells[1].Value as string;

                m_grdAvailableSerialNumbers.Rows.RemoveAt(rowSelected.Index);
                m_grdSelectedSerialNumbers.Rows.Add(new object[] { serialNumberKey.ToString(), serialNumber });
                if (!m_serialNumbers.ContainsKey(serialNumber))
                {
                    // Reuses the SerialNumberDetails object from the candidate pool, so the key
                    // must exist in m_allowedSerialNumbersList.
                    m_serialNumbers.Add(serialNumber, m_allowedSerialNumbersList[serialNumber]);
                }
            }

            RefreshQuantity();
        }

        private void RemoveSelectedSerialNumber()
        {
            foreach (DataGridViewRow rowSelected in m_grdSelectedSerialNumbers.SelectedRows)
            {
                int serialNumberKey = Convert.ToInt32(rowSelected.Cells[0].Value as string);
                string serialNumber = rowSelected.Cells[1].Value as string;

                m_grdSelectedSerialNumbers.Rows.RemoveAt(rowSelected.Index);
                // The returned row is appended at the end of the available grid, not put back in
                // its old position.
                m_grdAvailableSerialNumbers.Rows.Add(new object[] { serialNumberKey.ToString(), serialNumber });
                if (m_serialNumbers.ContainsKey(serialNumber))
                {
                    m_serialNumbers.Remove(serialNumber);
                }
            }

            RefreshQuantity();
        }

        private void m_btnAutoSelect_Click(object sender, EventArgs e)
        {
            int selectedQuantity = m_serialNumbers.Count;
            int diffQuantity = m_quantity - selectedQuantity;
            // Tops the selection up to the target by repeatedly moving the first available row.
            // For example, quantity 5 with 2 selected runs three times. It stops early if the
            // available grid empties and does nothing when the target is already reached or
            // exceeded.
            for (int i = diffQuantity; i > 0; i--)
            {
                if (m_grdAvailableSerialNumbers.RowCount == 0)
                {
                    break;
                }

                m_grdAvailableSerialNumbers.ClearSelection();
                m_grdAvailableSerialNumbers.Rows[0].Selected = true;

                AddSelectedSerialNumber();
            }
        }
    }
}
