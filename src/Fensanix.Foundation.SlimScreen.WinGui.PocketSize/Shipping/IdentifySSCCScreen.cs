/*
 * Shows a scan screen that accepts a barcode only if it carries a GS1 SSCC, looks that SSCC up in
 * a shipping data set, and reports the outcome through the reply channel. The caller sets the data
 * set, button keys, reply channel and the unknown-SSCC flag before the screen loads. OnLoad then
 * binds the grid and lays out up to two action buttons. Enter and a barcode scan both go through
 * SendSSCCEntered. A match on the SSCC or master SSCC column is reported as SSCCEntered; a miss is
 * reported as UnknownSSCCEntered, or rejected with a message. Escape sends BackRequested, and each
 * action button sends its key together with the selected row's SSCC.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Shipping;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Button=Fensanix.Foundation.WinGui.PocketSize.Button;
using DataGrid=Fensanix.Foundation.WinGui.PocketSize.DataGrid;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping
{
    public class IdentifySSCCScreen : BarcodeBaseScreen, IIdentifySSCCScreen
    {
        /// <summary>
        /// When true, a scanned SSCC with no matching row is forwarded as UnknownSSCCEntered
        /// instead of being rejected with an error message.
        /// </summary>
        private bool m_allowUnknownSsccToEnter;
        private IIdentifySSCCScreenReply m_replyChannel;
        /// <summary>
        /// Starts as an empty DataSet so the lookup and OnLoad still work if SSCCDS is never set;
        /// with zero tables no row ever matches.
        /// </summary>
        private DataSet m_dsSSCC = new DataSet();
        /// <summary>
        /// If non-empty when OnLoad runs, this single key replaces whatever ButtonKeys supplied.
        /// </summary>
        private string m_buttonKey;
        private string[] m_buttonKeys;
        /// <summary>
        /// Two slots, filled by LoadListOfButtons; SetButtonVisibility writes one slot per
        /// non-empty key, so at most two non-empty keys fit.
        /// </summary>
        private Button[] m_listOfButtons;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DataGrid m_dgPossibleSSCC;
        [ControlCustomization("btn1", false)]
        private Button m_btn1;
        private TableLayoutPanel m_tlpSSCC;
        [ControlCustomization("btn2", false)]
        private Button m_btn2;

        /// <summary>
        /// The <seealso cref="ILog"/> for this class
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of this <see cref="IdentifySSCCScreen"/> class.
        /// </summary>
        public IdentifySSCCScreen()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because it copies the button references that
            // InitializeComponent creates.
            LoadListOfButtons();

            EnableToolBarButtons(ToolBarButtons.All);

            // Each grid row is drawn by an SSCCVisualizerShipping, with each data set column
            // mapped to the visualizer property named beside it.
            var renderer = new DataGridControlRowRenderer(typeof(SSCCVisualizerShipping));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSetForShipping.Columns.SSCC.Name, "SSCC"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSetForShipping.Columns.MASTER_SSCC.Name, "MasterSSCC"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSetForShipping.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSetForShipping.Columns.CARD_CODE.Name, "CardCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSetForShipping.Columns.CARD_NAME.Name, "CardName"));
            m_dgPossibleSSCC.ControlRowRenderer = renderer;
            m_dgPossibleSSCC.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
        }

        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Rows that have a master SSCC get 18 extra pixels for the additional line; with
            // RowHeight 62 such a row is 80 high.
            e.Height = m_dgPossibleSSCC.RowHeight;
            if (!string.IsNullOrEmpty(m_dgPossibleSSCC.DataGridView[KnownDataSets.SSCCDataSetForShipping.Columns.MASTER_SSCC.Name, e.RowIndex].Value as string))
            {
                e.Height += 18;
            }
        }

        /// <summary>
        /// Implements the OnLoaded method
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            ForceGS1_128 = true;

            // finish rendering
            base.OnLoad(e);

            // With no tables the grid stays unbound and shows nothing.
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgPossibleSSCC.DataSource = m_dsSSCC.Tables[0];
            }

            // Turns a single ButtonKey into a one-element key array, so both ways of setting keys
            // reach SetButtonVisibility in the same form.
            if (!string.IsNullOrEmpty(m_buttonKey))
            {
                m_buttonKeys = new string[1];
                m_buttonKeys[0] = m_buttonKey;
            }

            // Runs only after the key array is final, because it reads m_buttonKeys.
            SetButtonVisibility();
        }

        /// <summary>
        ///  Send forward event, when enter button clicked
        /// </summary>
        protected override void Forward()
        {
            // Pressing Enter and scanning follow the same validation and reply path.
            SendSSCCEntered();
        }

        /// <summary>
        ///  Send back event, when escape button clicked
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Send forward event, when barcode scanned and test it
        /// </summary>
        protected override void BarCodeScanned()
        {
            SendSSCCEntered();
        }

        /// <summary>
        /// Shows the barcode icon in the barcode text box
        /// </summary>
        public override void ShowTextBoxNotificationIconIfNeeded()
        {
            m_txtBarCode.SecondaryNotificationImage = Properties.Resources.barcode32;
            m_txtBarCode.ShowSecondaryNotification = true;
        }

        #region IIdentifySSCCScreen Members

        /// <summary>
        /// Implements the IIdentifySSCCScreen.ButtonKey interface
        /// </summary>
        public string ButtonKey { set { m_buttonKey = value; } }

        /// <summary>
        /// Implements the IIdentifySSCCScreen.ButtonKeys interface
        /// </summary>
        public string[] ButtonKeys
        {
            set { m_buttonKeys = value; }
        }

        /// <summary>
        /// Implements the IIdentifySSCCScreen.ReplyChannel interface
        /// </summary>
        public IIdentifySSCCScreenReply ReplyChannel { set { m_replyChannel = value; } }

        /// <summary>
        /// Implements the IIdentifySSCCScreen.SSCCDS interface
        /// </summary>
        public DataSet SSCCDS
        {
            set
            {
                // The data set is validated against the shipping SSCC layout before it is stored,
                // so the column names used in lookups exist.
                KnownDataSets.SSCCDataSetForShipping.ValidateMatchesDataSet(value);
                m_dsSSCC = value;
            }
        }

        public bool AllowUnknownSsccToEnter
        {
            set { m_allowUnknownSsccToEnter = value; }
        }

        #endregion

        private void SetButtonVisibility()
        {
            // Counts the buttons shown so far and is also the index of the next free slot.
            var buttonsWithEvents = 0;
            if (m_buttonKeys != null)
            {
                // Empty keys are skipped, so visible buttons fill from the left; for keys {"",
                // "X"}, m_btn1 shows X and m_btn2 is hidden.
                foreach (string buttonKey in m_buttonKeys) 
                {
                    if (!String.IsNullOrEmpty(buttonKey))
                    {
                        m_listOfButtons[buttonsWithEvents].Visible = true;
                        m_listOfButtons[buttonsWithEvents].Tag = buttonKey;
                        m_listOfButtons[buttonsWithEvents].SetHideKeyAndButtonText(this, buttonKey, null);
                        buttonsWithEvents++;
                    }
                }
                // Hides every slot that no key filled.
                for (int i = buttonsWithEvents; i < 2; i++)
                {
                    m_listOfButtons[i].Visible = false;
                }
            }
            //Hide the button holders if there are no actions
            if (m_buttonKeys != null && m_buttonKeys.Length > 0)
            {
                // Length also counts empty entries, so keys {"", ""} keep the button row at 25
                // while both buttons are hidden.
                m_tlpSSCC.RowStyles[1].Height = 25;
                switch (m_buttonKeys.Length)
                {
                    case 1:
                        // A single key lets the first button span both columns.
                        m_tlpSSCC.SetColumnSpan(m_listOfButtons[0], 2);
                        break;
                }
            }
            else
            {
                // A zero height collapses the button row, so the grid takes the space.
                m_tlpSSCC.RowStyles[1].Height = 0;
            }
        }
        private void LoadListOfButtons()
        {
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }

        #region Event senders

        private void SendBackRequested()
        {
            PrepareToSendReply();
            // Needs ReplyChannel to be set; PrepareToSendReply is called before every reply.
            m_replyChannel.BackRequested();
        }

        private void SendSSCCEntered()
        {
            // get the barcode
            BarcodeContainer bc = BarcodeContainerObject;
            // A barcode without an SSCC produces a message and selects the text for a rescan; no
            // reply is sent.
            if (bc == null || bc.GS1DataObject == null || bc.GS1DataObject.Sscc == null)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), true);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
                return; // no error, just inform the user
            }
            var gs1 = bc.GS1DataObject;
            // Doubles single quotes so the SSCC stays a literal inside the Select filter; ab'c
            // becomes ab''c.
            string escapedSscc = gs1.Sscc.Replace("'", "''");
            // Matches a scan against either column, so a pallet's master SSCC also counts as
            // known.
            DataRow[] rows = m_dsSSCC.Tables.Count == 0 ? new DataRow[0] : m_dsSSCC.Tables[0].Select(KnownDataSets.SSCCDataSetForShipping.Columns.SSCC.Name + " = '" + escapedSscc + "' OR " + 
                                                             KnownDataSets.SSCCDataSetForShipping.Columns.MASTER_SSCC.Name + " = '" + escapedSscc + "'");
            if (rows != null && rows.Length >= 1)
            {
                // ForwardValidation can stop the reply; the screen then stays as it is.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                m_replyChannel.SSCCEntered(gs1.Sscc);
            }
            else
            {
                if (m_allowUnknownSsccToEnter)
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }

                    PrepareToSendReply();
                    m_replyChannel.UnknownSSCCEntered(gs1.Sscc);
                }
                else
                {
                    // An unknown SSCC that is not allowed is rejected, and the text is selected so
                    // the next scan replaces it.
                    NotifyInvalidInput(GetMessage("MSG_ERROR_SSCC_NO_CORRECT_SHIPPING"), true);
                    m_txtBarCode.Focus();
                    m_txtBarCode.SelectAll();
                }
            }
        }
        /// <summary>
        /// Shared by both buttons; Tag holds the key that SetButtonVisibility assigned to the
        /// clicked button.
        /// </summary>
        private void m_btnShipLoadedSSCCs_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            if (m_dgPossibleSSCC.DataGridView.SelectedRows.Count > 0)
            {
                // MultiSelect is off, so the first selected row is the only one, and its SSCC cell
                // is sent with the key.
                m_replyChannel.ButtonClicked(((Button)sender).Tag.ToString(), m_dgPossibleSSCC.DataGridView.SelectedRows[0].Cells[KnownDataSets.SSCCDataSetForShipping.Columns.SSCC.Name].Value.ToString());
            }
            else
            {
                // Without a selection, the key is sent with a null SSCC.
                m_replyChannel.ButtonClicked(((Button)sender).Tag.ToString(), null);
            }
        }

        private void m_dgPossibleSSCC_Enter(object sender, EventArgs e)
        {
            // Sends focus straight back to the barcode box so scans keep going into it rather than
            // into the grid.
            m_txtBarCode.Focus();
        }       
        #endregion

        #region Designer stuff

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_dgPossibleSSCC = new DataGrid();
            m_btn1 = new Button();
            m_tlpSSCC = new TableLayoutPanel();
            m_btn2 = new Button();
            m_tlpSSCC.SuspendLayout();
            SuspendLayout();
            // 
            // m_txtBarCode
            // 
            m_txtBarCode.Location = new Point(3, 42);
            // 
            // m_dgPossibleSSCC
            // 
            m_dgPossibleSSCC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dgPossibleSSCC.BorderStyle = BorderStyle.FixedSingle;
            m_dgPossibleSSCC.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgPossibleSSCC.ColumnHeadersHeight = 23;
            m_dgPossibleSSCC.ColumnHeadersVisible = false;
            m_tlpSSCC.SetColumnSpan(m_dgPossibleSSCC, 2);
            m_dgPossibleSSCC.DataSource = null;
            m_dgPossibleSSCC.Location = new Point(0, 0);
            m_dgPossibleSSCC.Margin = new Padding(0);
            m_dgPossibleSSCC.MultiSelect = false;
            m_dgPossibleSSCC.Name = "m_dgPossibleSSCC";
            m_dgPossibleSSCC.RowHeight = 62;
            m_dgPossibleSSCC.Size = new Size(240, 155);
            m_dgPossibleSSCC.TabIndex = 25;
            m_dgPossibleSSCC.Enter += m_dgPossibleSSCC_Enter;
            // 
            // m_btn1
            // 
            m_btn1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_btn1.FlatStyle = FlatStyle.Flat;
            m_btn1.Font = new Font("Verdana", 11.25F);
            m_btn1.ForeColor = Color.Black;
            m_btn1.LocalizationKey = null;
            m_btn1.Location = new Point(3, 158);
            m_btn1.Name = "m_btn1";
            m_btn1.Size = new Size(114, 46);
            m_btn1.TabIndex = 26;
            m_btn1.Text = "Ship ssccship ship ship";
            m_btn1.UseVisualStyleBackColor = false;
            m_btn1.Click += m_btnShipLoadedSSCCs_Click;
            m_btn1.SupportsIcon = false;
            // 
            // m_tlpSSCC
            // 
            m_tlpSSCC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_tlpSSCC.ColumnCount = 2;
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_tlpSSCC.Controls.Add(m_btn1, 0, 1);
            m_tlpSSCC.Controls.Add(m_dgPossibleSSCC, 0, 0);
            m_tlpSSCC.Controls.Add(m_btn2, 1, 1);
            m_tlpSSCC.Location = new Point(0, 73);
            m_tlpSSCC.Name = "m_tlpSSCC";
            m_tlpSSCC.RowCount = 2;
            m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 75F));
            m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            m_tlpSSCC.Size = new Size(240, 207);
            m_tlpSSCC.TabIndex = 27;
            // 
            // m_btn2
            // 
            m_btn2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_btn2.FlatStyle = FlatStyle.Flat;
            m_btn2.Font = new Font("Verdana", 11.25F);
            m_btn2.ForeColor = Color.Black;
            m_btn2.LocalizationKey = null;
            m_btn2.Location = new Point(123, 158);
            m_btn2.Name = "m_btn2";
            m_btn2.Size = new Size(114, 46);
            m_btn2.TabIndex = 26;
            m_btn2.Text = "Ship ssccship ship ship";
            m_btn2.UseVisualStyleBackColor = false;
            m_btn2.Click += m_btnShipLoadedSSCCs_Click;
            m_btn2.SupportsIcon = false;
            // 
            // IdentifySSCCScreen
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_tlpSSCC);
            Name = "IdentifySSCCScreen";
            Controls.SetChildIndex(m_txtBarCode, 0);            
            Controls.SetChildIndex(m_tlpSSCC, 0);            
            m_tlpSSCC.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal; the base class is then always
            // disposed.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
