/*
 * Hosts a dialog in which the user builds the list of serial numbers for one item, shown next to
 * an expected quantity. The constructor copies the given serial numbers into a dictionary of its
 * own. SetFormParameters must run before the control loads, because OnLoad only hooks the wrapper
 * form's FormClosed event and fills the screen when a FormHelper is set. The Enter key and the Add
 * button add a trimmed serial number, and Remove deletes the selected row; each change updates the
 * grid and the dictionary together. OK checks the count against the expected quantity, and only a
 * close through OK hands the dictionary back to the caller.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// User control for compledting serial numbers on various screens.
    /// </summary>
    public class SerialNumbersCompletion : BaseUserControl, IFormControl
    {
        /// <summary>
        /// Set by SetFormParameters; while it is null, OnLoad neither hooks FormClosed nor loads
        /// data.
        /// </summary>
        private FormHelper m_formHelper = null;

        private String m_itemCode = null;
        private int? m_itriKey = null;
        private int? m_luid = null;
        private String m_sscc = null;
        /// <summary>
        /// Expected number of serial numbers, shown after the slash in the quantity box and
        /// enforced by OK unless m_canChangeQuantity is true.
        /// </summary>
        private int m_quantity = 0;
        private Boolean m_canChangeQuantity = false;

        /// <summary>
        /// Keyed by serial number text, so each serial number appears at most once. Rows in
        /// m_grdCreatedSerialNumbers mirror these entries one for one.
        /// </summary>
        TordeniaDictionary<String, SerialNumberDetails> m_serialNumbers;

        /// <summary>
        /// Receives the final dictionary through OnSerialNumbersCompleted, but only when the form
        /// closes with OK.
        /// </summary>
        private ISerialNumbersCompletionCaller m_callerForm = null;

        /// <summary>
        /// Starts as DialogResult.None and is set only by the OK and Cancel handlers, so any other
        /// way of closing the form does not notify the caller.
        /// </summary>
        private DialogResult m_dialogResult;

        private TordeniaItemInfo m_itemInfo = null;

        private System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblItemCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblQuantity;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtItemCode;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtQuantity;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnOk;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbCreatedSerialNumbers;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdCreatedSerialNumbers;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblAdd;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtSerialNumber;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblSSCC;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdSelectedSerialNumbers_Key;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdSelectedSerialNumbers_SerialNumber;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRemove;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnAdd;

        /// <summary>
        /// The computer readable logger instance for this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor for SerialNumbersCompletion.
        /// </summary>
        /// <param name="sboAddOn">SboAddOn instance.</param>
        /// <param name="itemCode">Item code.</param>
        /// <param name="itriKey">MPSItri key. If null, new MPSItri will be created.</param>
        /// <param name="quantity">Quantity of items.</param>
        /// <param name="serialNumbers">Serial numbers that are already opened.</param>
        /// <param name="callerForm">Form which launch the dialog</param>
        public SerialNumbersCompletion(SboAddOn sboAddOn, String itemCode, int? itriKey, int? luid, String sscc, int quantity, Boolean canChangeQuantity, TordeniaDictionary<String, SerialNumberDetails> serialNumbers, ISerialNumbersCompletionCaller callerForm)
        {
            // The field is declared outside this file and is not read elsewhere in this class.
            m_sboAddOn = sboAddOn;

            m_itemCode = itemCode;
            m_itriKey = itriKey;
            m_luid = luid;
            m_quantity = quantity;
            m_canChangeQuantity = canChangeQuantity;
            m_sscc = sscc;
            m_callerForm = callerForm;

            // A new dictionary is filled so that adding and removing serial numbers here never
            // changes the collection the caller passed in. A null input leaves the list empty.
            m_serialNumbers = new TordeniaDictionary<String, SerialNumberDetails>();
            if (serialNumbers != null)
            {
                foreach (KeyValuePair<String, SerialNumberDetails> kvp in serialNumbers)
                {
                    m_serialNumbers.Add(kvp.Key, kvp.Value);
                }
            }

            // Runs after the fields are set, but the screen is filled later by InitData, on load.
            InitializeComponent();
        }

        /// <summary>
        /// Handles the FormClosed event of the Form control.
        /// We will call OnSerialNumberCompleted in the caller form.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguements.</param>
        protected void OnFormClosed(Object sender, FormClosedEventArgs e)
        {
            // A Cancel, or any close without OK, leaves the caller untouched.
            if (m_callerForm != null && m_dialogResult == DialogResult.OK)
            {
                m_callerForm.OnSerialNumbersCompleted(m_serialNumbers);
            }
        }

        /// <summary>
        /// The user control loaded event handler.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            // SetFormParameters has to be called before the control loads, otherwise the caller is
            // never notified and the screen stays empty.
            if (m_formHelper != null)
            {
                // Hooked here and not in the constructor because the parent form only exists once
                // SetFormParameters has set Parent.
                ParentFormAsFensanixWinGuiForm.FormClosed += OnFormClosed;
                InitData();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Sets the parameters for IFormControl implementing user control.
        /// </summary>
        /// <param name="formHelper">Initialized FormHelper.</param>
        /// <param name="wrapperForm">Initialized Form.</param>
        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            m_formHelper = formHelper;

            // A Fensanix form sizes its client area to the control. Any other form gets a fixed
            // dialog border and an outer size equal to the control.
            Fensanix.Foundation.WinGui.Sbo.Form f = wrapperForm as Fensanix.Foundation.WinGui.Sbo.Form;
            if (f != null)
            {
                f.SetClientSize(this.Size);
            }
            else
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                wrapperForm.Size = this.Size;
            }

            wrapperForm.Text = m_formHelper.Localizer.ResourceStore.GetValue<String>("Logex.AddOn.SerialNumbersCompletion.FormText");
            // With no control box there is no close button, so the dialog is normally closed only
            // through OK or Cancel.
            wrapperForm.ControlBox = false;
            wrapperForm.MaximizeBox = false;
            wrapperForm.MinimizeBox = false;

            // Setting Parent makes wrapperForm the Form that the OK and Cancel handlers close.
            this.Dock = DockStyle.Fill;
            Parent = wrapperForm;
            BringToFront();
        }

        /// <summary>
        /// Initializes the data from provided serial numbers and/or specific inital values.
        /// </summary>
        public void InitData()
        {
            m_txtItemCode.Text = m_itemCode;
            // A null Nullable gives an empty string from ToString, so a missing luid shows as " -
            // " followed by the SSCC. For example, luid 42 with SSCC "X" shows as "42 - X".
            m_txtLuid.Text = m_luid.ToString() + " - " + m_sscc;

            // The connection is opened only to read the cached item info, and the using block
            // disposes it right after.
            using (TordeniaDbConnection dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                TordeniaItemAllConnectionsProvider iP = new TordeniaItemAllConnectionsProvider(dbCon);
                m_itemInfo = iP.GetCachedItemInfo(m_itemCode);
                // Appends the description, so item "A1" with description "Bolt" reads "A1 - Bolt".
                m_txtItemCode.Text += " - " + m_itemInfo.Description;
            }

            foreach (KeyValuePair<String, SerialNumberDetails> kvp in m_serialNumbers)
            {
                String sn = kvp.Key;
                int internalKey = kvp.Value.TordeniaInternalKey;
                // Entries without a positive internal key, such as those added on this screen with
                // -1, show a blank Key cell.
                String internalKeyString = internalKey > 0 ? internalKey.ToString() : "";

                // The value order must match the column order: Key first, then SerialNumber, which
                // RemoveSelectedSerialNumber reads from cell 1.
                m_grdCreatedSerialNumbers.Rows.Add(internalKeyString, sn);
            }

            RefreshQuantity();
        }

        /// <summary>
        /// Refreshes the quantity textbox.
        /// </summary>
        private void RefreshQuantity()
        {
            int currentQuantity = m_serialNumbers.Count;
            // Shows the current count against the expected one; 3 entries with an expected
            // quantity of 5 read "3 / 5".
            m_txtQuantity.Text = currentQuantity.ToString() + " / " + Convert.ToString(m_quantity);
        }

        /// <summary>
        /// Handles the Click event of the m_btnCancel control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguements.</param>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            Form parent = Parent as Form;
            // Setting Cancel before Close makes OnFormClosed skip the caller callback.
            m_dialogResult = DialogResult.Cancel;
            parent.Close();
        }

        /// <summary>
        /// Handles the Click event of the m_btnOk control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguements.</param>
        private void m_btnOk_Click(object sender, EventArgs e)
        {
            int currentQuantity = m_serialNumbers.Count;
            // When the quantity may change, any count is accepted, including zero. Otherwise 4
            // entries against an expected 5 fail and the dialog stays open.
            if (!m_canChangeQuantity && currentQuantity != m_quantity)
            {
                MessageBox.Show(
                    m_formHelper.Localizer,
                    "Logex.AddOn.SerialNumbersCompletion.EnterCorrectQuantity",
                    "Logex.AddOn.ErrorPopup.Title",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    currentQuantity,
                    m_quantity
                    );
                return;
            }

            Form parent = Parent as Form;
            // Must be set before Close, because OnFormClosed reads it to decide whether to notify
            // the caller.
            m_dialogResult = DialogResult.OK;
            parent.Close();
        }
        
        /// <summary>
        /// Handles the KeyDown event of the SerialNumbersCompletion control.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter adds the serial number typed in the text box instead of reaching the base
            // handler.
            if (e.KeyCode == Keys.Enter)
            {
                OnSerialNumberEntered();
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Raises the EnterPressed event.
        /// </summary>
        /// <param name="e">Event args</param>
        protected void OnEnterPressed(EventArgs e)
        {
            EventHandler tmp = EnterPressed;
            if (tmp != null)
            {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Called when one of the keys in SerialNumbersCompletion control is pressed.
        /// </summary>
        /// <param name="msg">Raw windows message.</param>
        /// <param name="keyData">Key that has been pressed.</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter is handled here as well, before normal key routing, and is then still passed
            // on to the base.
            if (keyData == Keys.Enter)
            {
                OnSerialNumberEntered();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Called when the user pressed 'Enter' key in SN completion window
        /// or when he clicks the 'Add' button.
        /// </summary>
        private void OnSerialNumberEntered()
        {
            // Trimming makes input made only of spaces count as empty, so nothing is added.
            String newSN = m_txtSerialNumber.Text.Trim();

            // if there is SN entered, add it to the collection
            if (newSN != null && newSN != String.Empty)
            {
                // can not add the SN if it is already in the list
                if (m_serialNumbers.ContainsKey(newSN))
                {
                    // The duplicate check covers serial numbers passed in by the caller as well as
                    // those typed here. The text box is still cleared afterwards.
                    MessageBox.Show(
                        m_formHelper.Localizer,
                        "Logex.AddOn.SerialNumbersCompletion.SerialNumberAlreadyInTheList",
                        "Logex.AddOn.ErrorPopup.Title",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        newSN);
                }
                else
                {
                    m_grdCreatedSerialNumbers.Rows.Add("", newSN);
                    // -1 marks a serial number added on this screen with no internal key yet,
                    // which is why its grid row gets an empty Key cell.
                    m_serialNumbers.Add(newSN, new SerialNumberDetails() { TordeniaInternalKey = -1});
                }

                RefreshQuantity();

                // Clearing the box after each attempt lets the user scan or type the next serial
                // number straight away.
                m_txtSerialNumber.Text = "";
            }
        }
        
        /// <summary>
        /// Removes the serial number from collection of created serial numbers.
        /// </summary>
        private void RemoveSelectedSerialNumber()
        {
            // The grid uses full-row selection with MultiSelect off, so at most one row is
            // selected here.
            if (m_grdCreatedSerialNumbers.SelectedRows != null)
            {
                foreach (DataGridViewRow row in m_grdCreatedSerialNumbers.SelectedRows)
                {
                    // Cell 1 is the SerialNumber column, which holds the dictionary key for the
                    // row.
                    String sn = row.Cells[1].Value as String;
                    m_grdCreatedSerialNumbers.Rows.RemoveAt(row.Index);

                    // The guard makes removal skip a value that is not in the dictionary instead
                    // of relying on Remove for it.
                    if (m_serialNumbers.ContainsKey(sn))
                    {
                        m_serialNumbers.Remove(sn);
                    }
                }
                RefreshQuantity();
            }
        }

        /// <summary>
        /// Handles the Click event of the m_btnRemove control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguements.</param>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            // Removes the selected serial number from both the grid and the dictionary.
            RemoveSelectedSerialNumber();
        }

        /// <summary>
        /// Handles the Click event of the m_btnAdd control.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguements.</param>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // Goes through the same path as the Enter key, so the trimming and duplicate rules are
            // the same.
            OnSerialNumberEntered();
        }

        
        /// <summary>
        /// Raised when the enter key is pressed.
        /// </summary>
        public event EventHandler EnterPressed;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-held components only on an explicit Dispose call. The base class
            // then releases the controls themselves.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_lblItemCode = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtItemCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_txtQuantity = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnOk = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_gbCreatedSerialNumbers = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
            this.m_grdCreatedSerialNumbers = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_grdSelectedSerialNumbers_Key = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdSelectedSerialNumbers_SerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_lblAdd = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtSerialNumber = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtLuid = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnRemove = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnAdd = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_gbCreatedSerialNumbers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdCreatedSerialNumbers)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblItemCode
            // 
            this.m_lblItemCode.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.LblItemCode";
            this.m_lblItemCode.Location = new System.Drawing.Point(8, 8);
            this.m_lblItemCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemCode.Name = "m_lblItemCode";
            this.m_lblItemCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemCode.Size = new System.Drawing.Size(103, 20);
            this.m_lblItemCode.TabIndex = 0;
            this.m_lblItemCode.Text = "Item code";
            this.m_lblItemCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.LblQuantity";
            this.m_lblQuantity.Location = new System.Drawing.Point(8, 29);
            this.m_lblQuantity.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblQuantity.Size = new System.Drawing.Size(103, 20);
            this.m_lblQuantity.TabIndex = 2;
            this.m_lblQuantity.Text = "Quantity";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtItemCode
            // 
            this.m_txtItemCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtItemCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtItemCode.Enabled = false;
            this.m_txtItemCode.Location = new System.Drawing.Point(111, 8);
            this.m_txtItemCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtItemCode.Multiline = true;
            this.m_txtItemCode.Name = "m_txtItemCode";
            this.m_txtItemCode.ReadOnly = true;
            this.m_txtItemCode.Size = new System.Drawing.Size(604, 20);
            this.m_txtItemCode.TabIndex = 1;
            // 
            // m_txtQuantity
            // 
            this.m_txtQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantity.Enabled = false;
            this.m_txtQuantity.Location = new System.Drawing.Point(111, 29);
            this.m_txtQuantity.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtQuantity.Multiline = true;
            this.m_txtQuantity.Name = "m_txtQuantity";
            this.m_txtQuantity.ReadOnly = true;
            this.m_txtQuantity.Size = new System.Drawing.Size(219, 20);
            this.m_txtQuantity.TabIndex = 3;
            // 
            // m_btnOk
            // 
            this.m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnOk.Image = null;
            this.m_btnOk.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.BtnOk";
            this.m_btnOk.Location = new System.Drawing.Point(7, 383);
            this.m_btnOk.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 6;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point(91, 383);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 7;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_gbCreatedSerialNumbers
            // 
            this.m_gbCreatedSerialNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gbCreatedSerialNumbers.Controls.Add(this.m_grdCreatedSerialNumbers);
            this.m_gbCreatedSerialNumbers.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.GbCreatedSerialNumbers";
            this.m_gbCreatedSerialNumbers.Location = new System.Drawing.Point(8, 82);
            this.m_gbCreatedSerialNumbers.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.m_gbCreatedSerialNumbers.Name = "m_gbCreatedSerialNumbers";
            this.m_gbCreatedSerialNumbers.Padding = new System.Windows.Forms.Padding(8);
            this.m_gbCreatedSerialNumbers.Size = new System.Drawing.Size(715, 293);
            this.m_gbCreatedSerialNumbers.TabIndex = 11;
            this.m_gbCreatedSerialNumbers.TabStop = false;
            this.m_gbCreatedSerialNumbers.Text = "Created Serial Numbers";
            // 
            // m_grdCreatedSerialNumbers
            // 
            this.m_grdCreatedSerialNumbers.AllowUserToAddRows = false;
            this.m_grdCreatedSerialNumbers.AllowUserToDeleteRows = false;
            this.m_grdCreatedSerialNumbers.AllowUserToResizeRows = false;
            this.m_grdCreatedSerialNumbers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdCreatedSerialNumbers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdCreatedSerialNumbers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdCreatedSerialNumbers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdSelectedSerialNumbers_Key,
            this.m_grdSelectedSerialNumbers_SerialNumber});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdCreatedSerialNumbers.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdCreatedSerialNumbers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grdCreatedSerialNumbers.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdCreatedSerialNumbers.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.GrdCreatedSerialNumbers";
            this.m_grdCreatedSerialNumbers.Location = new System.Drawing.Point(8, 21);
            this.m_grdCreatedSerialNumbers.MultiSelect = false;
            this.m_grdCreatedSerialNumbers.Name = "m_grdCreatedSerialNumbers";
            this.m_grdCreatedSerialNumbers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdCreatedSerialNumbers.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdCreatedSerialNumbers.RowHeadersVisible = false;
            this.m_grdCreatedSerialNumbers.RowHeadersWidth = 20;
            this.m_grdCreatedSerialNumbers.RowTemplate.Height = 20;
            this.m_grdCreatedSerialNumbers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdCreatedSerialNumbers.Size = new System.Drawing.Size(699, 264);
            this.m_grdCreatedSerialNumbers.TabIndex = 0;
            this.m_grdCreatedSerialNumbers.UseBackColorOfColumn = false;
            // 
            // m_grdSelectedSerialNumbers_Key
            // 
            this.m_grdSelectedSerialNumbers_Key.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdSelectedSerialNumbers_Key.FillWeight = 20F;
            this.m_grdSelectedSerialNumbers_Key.HeaderText = "Key";
            this.m_grdSelectedSerialNumbers_Key.Name = "m_grdSelectedSerialNumbers_Key";
            this.m_grdSelectedSerialNumbers_Key.ReadOnly = true;
            // 
            // m_grdSelectedSerialNumbers_SerialNumber
            // 
            this.m_grdSelectedSerialNumbers_SerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdSelectedSerialNumbers_SerialNumber.HeaderText = "SerialNumber";
            this.m_grdSelectedSerialNumbers_SerialNumber.MaxInputLength = 36;
            this.m_grdSelectedSerialNumbers_SerialNumber.Name = "m_grdSelectedSerialNumbers_SerialNumber";
            this.m_grdSelectedSerialNumbers_SerialNumber.ReadOnly = true;
            // 
            // m_lblAdd
            // 
            this.m_lblAdd.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.LblAdd";
            this.m_lblAdd.Location = new System.Drawing.Point(8, 50);
            this.m_lblAdd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAdd.Name = "m_lblAdd";
            this.m_lblAdd.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAdd.Size = new System.Drawing.Size(103, 20);
            this.m_lblAdd.TabIndex = 12;
            this.m_lblAdd.Text = "Add";
            this.m_lblAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtSerialNumber
            // 
            this.m_txtSerialNumber.BackColor = System.Drawing.Color.White;
            this.m_txtSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSerialNumber.Location = new System.Drawing.Point(111, 50);
            this.m_txtSerialNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtSerialNumber.Multiline = true;
            this.m_txtSerialNumber.Name = "m_txtSerialNumber";
            this.m_txtSerialNumber.Size = new System.Drawing.Size(219, 20);
            this.m_txtSerialNumber.TabIndex = 13;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.LblSSCC";
            this.m_lblSSCC.Location = new System.Drawing.Point(398, 29);
            this.m_lblSSCC.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSSCC.Size = new System.Drawing.Size(103, 20);
            this.m_lblSSCC.TabIndex = 17;
            this.m_lblSSCC.Text = "SSCC";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtLuid
            // 
            this.m_txtLuid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtLuid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLuid.Enabled = false;
            this.m_txtLuid.Location = new System.Drawing.Point(501, 29);
            this.m_txtLuid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLuid.Multiline = true;
            this.m_txtLuid.Name = "m_txtLuid";
            this.m_txtLuid.ReadOnly = true;
            this.m_txtLuid.Size = new System.Drawing.Size(214, 20);
            this.m_txtLuid.TabIndex = 18;
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnRemove.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnRemove.Image = null;
            this.m_btnRemove.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.BtnRemove";
            this.m_btnRemove.Location = new System.Drawing.Point(640, 383);
            this.m_btnRemove.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(75, 23);
            this.m_btnRemove.TabIndex = 19;
            this.m_btnRemove.Text = "Remove";
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnAdd.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnAdd.Image = null;
            this.m_btnAdd.LocalizationKey = "Logex.AddOn.SerialNumbersCompletion.BtnAdd";
            this.m_btnAdd.Location = new System.Drawing.Point(341, 50);
            this.m_btnAdd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(69, 20);
            this.m_btnAdd.TabIndex = 20;
            this.m_btnAdd.Text = "Add";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // SerialNumbersCompletion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnAdd);
            this.Controls.Add(this.m_btnRemove);
            this.Controls.Add(this.m_txtLuid);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_txtSerialNumber);
            this.Controls.Add(this.m_lblAdd);
            this.Controls.Add(this.m_gbCreatedSerialNumbers);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_txtQuantity);
            this.Controls.Add(this.m_txtItemCode);
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblItemCode);
            this.Name = "SerialNumbersCompletion";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Size = new System.Drawing.Size(731, 415);
            this.m_gbCreatedSerialNumbers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdCreatedSerialNumbers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
