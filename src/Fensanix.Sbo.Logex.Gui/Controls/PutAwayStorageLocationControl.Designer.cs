using System;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class PutAwayStorageLocationControl : BaseUserControl
    {
        #region Data
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private TordeniaOseStorageLocationBase m_oseBaseLocationObject;
        private System.ComponentModel.IBindingList m_bindingListPutAwayZones;
        private bool m_locked;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor
        public PutAwayStorageLocationControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Setters
        public TordeniaOseStorageLocationBase OseBaseLocationObject
        {
            get { return m_oseBaseLocationObject; }
            set
            {
                m_oseBaseLocationObject = value;
                ShowDesigner();
            }
        }
        /// <summary>
        /// sets the current values on control
        /// </summary>    
        private void ShowDesigner()
        {
            m_locked = true;
            if (m_oseBaseLocationObject != null)
            {
                FillComboBoxes();
                for (int i = 0; i < m_cmbItemLocationType.Items.Count; i++)
                    if (((ComboBoxItemCodeName)m_cmbItemLocationType.Items[i]).Code == m_oseBaseLocationObject.ItemStorageLocationType)
                    {
                        m_cmbItemLocationType.SelectedIndex = i;
                        break;
                    }
                m_bindingListPutAwayZones = new System.ComponentModel.BindingList<TordeniaLinkLocationPutAwayZone>(m_oseBaseLocationObject.PutAwayZones);
                m_bindingSourcePutAwayZones.DataSource = m_bindingListPutAwayZones;
            }
            m_locked = false;
        }
        #endregion

        #region Load
        private void FillComboBoxes()
        {
            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetItemStorageLocationTypes(), dbConnection))
                {
                    m_cmbItemLocationType.Items.Clear();
                    m_cmbItemLocationType.Items.Add(new ComboBoxItemCodeName("", ""));
                    while (!recordset.EoF)
                    {
                        string name = recordset.GetTypedValue<string>("Name");
                        string code = recordset.GetTypedValue<string>("Code");
                        m_cmbItemLocationType.Items.Add(new ComboBoxItemCodeName(code, name));
                        recordset.MoveNext();
                    }
                }

                using (ISboRecordset recordsetPutAwayZones = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetPutAwayZones(), dbConnection))
                {
                    m_cmbAssignedPutAwayZone.Items.Clear();
                    while (!recordsetPutAwayZones.EoF)
                    {
                        string name = recordsetPutAwayZones.GetTypedValue<string>("Name");
                        string code = recordsetPutAwayZones.GetTypedValue<string>("Code");
                        m_cmbAssignedPutAwayZone.Items.Add(new ComboBoxItemCodeName(code, name));
                        recordsetPutAwayZones.MoveNext();
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sends a control changed event to higher levels
        /// the higher level will check the properties and perform necessary actions
        /// </summary>
        private void SendControlChanged()
        {
            EventArgs e = new EventArgs();
            this.OnUserControlChanged(e);
        }

        /// <summary>
        /// Shows the values of the selected put away zone in the edit controls
        /// </summary>
        private void SetValues()
        {
            bool wasLocked = m_locked;
            if (wasLocked)
                return;

            TordeniaLinkLocationPutAwayZone putAwayZone = GetSelectedAssignedPutAwayZone();
            if (putAwayZone == null)
                return;

            try
            {
                m_locked = true;
                for (int i = 0; i < m_cmbAssignedPutAwayZone.Items.Count; i++)
                    if (((ComboBoxItemCodeName)m_cmbAssignedPutAwayZone.Items[i]).Code == putAwayZone.PutAwayZone)
                    {
                        m_cmbAssignedPutAwayZone.SelectedIndex = i;
                        break;
                    }
                m_numSequence.Text = putAwayZone.Sequence.ToString();
                m_chbSortPickSequenceDescending.Checked = putAwayZone.SortPickSequenceDescending;
                m_chbBelongsTo.Checked = putAwayZone.BelongsTo;
            }
            finally
            {
                m_locked = wasLocked;
            }
        }

        private TordeniaLinkLocationPutAwayZone GetSelectedAssignedPutAwayZone()
        {
            return m_bindingSourcePutAwayZones.Current as TordeniaLinkLocationPutAwayZone;
        }
        #endregion

        #region Events
        private void m_cmbItemLocationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_locked || m_cmbItemLocationType.SelectedItem == null)
                return;

            m_oseBaseLocationObject.ItemStorageLocationType = ((ComboBoxItemCodeName)m_cmbItemLocationType.SelectedItem).Code;
            if (string.IsNullOrEmpty(m_oseBaseLocationObject.ItemStorageLocationType))
                m_oseBaseLocationObject.ItemStorageLocationType = null;
            SendControlChanged();
        }

        private void m_grdPutAwayZones_SelectionChanged(object sender, EventArgs e)
        {
            SetValues();
        }

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            if (m_cmbAssignedPutAwayZone.SelectedItem == null)
                return;

            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                TordeniaLinkLocationPutAwayZone putAwayZone = new TordeniaOseStorageLocationProvider(dbConnection).GetNewPutAwayZone(m_oseBaseLocationObject);
                putAwayZone.PutAwayZone = ((ComboBoxItemCodeName)m_cmbAssignedPutAwayZone.SelectedItem).Code;
                putAwayZone.Sequence = Convert.ToInt32(m_numSequence.GetValue());
                putAwayZone.SortPickSequenceDescending = m_chbSortPickSequenceDescending.Checked;
                putAwayZone.BelongsTo = m_chbBelongsTo.Checked;
                m_bindingListPutAwayZones.Add(putAwayZone);
                m_bindingSourcePutAwayZones.MoveLast();
                m_grdPutAwayZones.Refresh();
            }
            SendControlChanged();
        }

        private void m_btnUpdate_Click(object sender, EventArgs e)
        {
            TordeniaLinkLocationPutAwayZone putAwayZone = GetSelectedAssignedPutAwayZone();
            if (putAwayZone == null || m_cmbAssignedPutAwayZone.SelectedItem == null)
                return;

            putAwayZone.PutAwayZone = ((ComboBoxItemCodeName)m_cmbAssignedPutAwayZone.SelectedItem).Code;
            putAwayZone.Sequence = Convert.ToInt32(m_numSequence.GetValue());
            putAwayZone.SortPickSequenceDescending = m_chbSortPickSequenceDescending.Checked;
            putAwayZone.BelongsTo = m_chbBelongsTo.Checked;
            m_grdPutAwayZones.Refresh();
            SendControlChanged();
            m_btnUpdate.Enabled = false;
        }

        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            if (m_bindingSourcePutAwayZones.Current == null)
                return;

            m_bindingSourcePutAwayZones.RemoveCurrent();
            SendControlChanged();
        }

        private void m_cmbAssignedPutAwayZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_locked)
                m_btnUpdate.Enabled = true;
        }

        private void m_numSequence_TextChanged(object sender, EventArgs e)
        {
            if (!m_locked)
                m_btnUpdate.Enabled = true;
        }

        private void m_chbSortPickSequenceDescending_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_locked)
                m_btnUpdate.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbItemLocationType;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblItemLocationType;
        private Foundation.WinGui.Sbo.GroupBox m_gbPutAwayZones;
        private Foundation.WinGui.Sbo.DataGridView m_grdPutAwayZones;
        private System.Windows.Forms.DataGridViewTextBoxColumn putAwayZoneDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn sortPickSequenceDescendingDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn BelongsTo;
        private System.Windows.Forms.DataGridViewTextBoxColumn sequenceDataGridViewTextBoxColumn;
        private Foundation.WinGui.Sbo.Button m_btnDelete;
        private Foundation.WinGui.Sbo.Button m_btnAdd;
        private Foundation.WinGui.Sbo.Button m_btnUpdate;
        private System.Windows.Forms.TableLayoutPanel m_tlpPutAway;
        private Foundation.WinGui.Sbo.ComboBox m_cmbAssignedPutAwayZone;
        private Foundation.WinGui.Sbo.Label m_lblAssignedPutAwayZone;
        private Foundation.WinGui.Sbo.Label m_lblSequence;
        private Foundation.WinGui.Sbo.NumericEdit m_numSequence;
        private Foundation.WinGui.Sbo.CheckBox m_chbSortPickSequenceDescending;
        private Foundation.WinGui.Sbo.CheckBox m_chbBelongsTo;
        private System.Windows.Forms.BindingSource m_bindingSourcePutAwayZones;
        private System.Windows.Forms.TableLayoutPanel m_layBinItems;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_tlpPutAway = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblItemLocationType = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbItemLocationType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_gbPutAwayZones = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
            this.m_layBinItems = new System.Windows.Forms.TableLayoutPanel();
            this.m_numSequence = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblAssignedPutAwayZone = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblSequence = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnUpdate = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnDelete = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnAdd = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_grdPutAwayZones = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_bindingSourcePutAwayZones = new System.Windows.Forms.BindingSource(this.components);
            this.m_cmbAssignedPutAwayZone = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_chbSortPickSequenceDescending = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbBelongsTo = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.putAwayZoneDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sortPickSequenceDescendingDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.BelongsTo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.sequenceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tlpPutAway.SuspendLayout();
            this.m_gbPutAwayZones.SuspendLayout();
            this.m_layBinItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdPutAwayZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourcePutAwayZones)).BeginInit();
            this.SuspendLayout();
            //
            // m_tlpPutAway
            //
            this.m_tlpPutAway.ColumnCount = 2;
            this.m_tlpPutAway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.42553F));
            this.m_tlpPutAway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.57447F));
            this.m_tlpPutAway.Controls.Add(this.m_lblItemLocationType, 0, 0);
            this.m_tlpPutAway.Controls.Add(this.m_cmbItemLocationType, 1, 0);
            this.m_tlpPutAway.Controls.Add(this.m_gbPutAwayZones, 0, 1);
            this.m_tlpPutAway.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpPutAway.Location = new System.Drawing.Point(0, 0);
            this.m_tlpPutAway.Name = "m_tlpPutAway";
            this.m_tlpPutAway.RowCount = 2;
            this.m_tlpPutAway.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpPutAway.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpPutAway.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpPutAway.Size = new System.Drawing.Size(520, 325);
            this.m_tlpPutAway.TabIndex = 0;
            //
            // m_lblItemLocationType
            //
            this.m_lblItemLocationType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItemLocationType.AutoSize = true;
            this.m_lblItemLocationType.LocalizationKey = "Logex.AddOn.PutAwayControl.LblItemLocationType";
            this.m_lblItemLocationType.Location = new System.Drawing.Point(0, 0);
            this.m_lblItemLocationType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemLocationType.MinimumSize = new System.Drawing.Size(0, 21);
            this.m_lblItemLocationType.Name = "m_lblItemLocationType";
            this.m_lblItemLocationType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemLocationType.Size = new System.Drawing.Size(210, 21);
            this.m_lblItemLocationType.TabIndex = 21;
            this.m_lblItemLocationType.Text = "Item Location Type";
            this.m_lblItemLocationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // m_cmbItemLocationType
            //
            this.m_cmbItemLocationType.BackColor = System.Drawing.Color.White;
            this.m_cmbItemLocationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbItemLocationType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbItemLocationType.FormattingEnabled = true;
            this.m_cmbItemLocationType.LinkedLabelID = null;
            this.m_cmbItemLocationType.Location = new System.Drawing.Point(210, 0);
            this.m_cmbItemLocationType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbItemLocationType.Name = "m_cmbItemLocationType";
            this.m_cmbItemLocationType.Size = new System.Drawing.Size(165, 21);
            this.m_cmbItemLocationType.TabIndex = 22;
            this.m_cmbItemLocationType.SelectedIndexChanged += new System.EventHandler(this.m_cmbItemLocationType_SelectedIndexChanged);
            //
            // m_gbPutAwayZones
            //
            this.m_tlpPutAway.SetColumnSpan(this.m_gbPutAwayZones, 2);
            this.m_gbPutAwayZones.Controls.Add(this.m_layBinItems);
            this.m_gbPutAwayZones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gbPutAwayZones.LocalizationKey = "Logex.AddOn.PutAwayControl.GbPutAwayZones";
            this.m_gbPutAwayZones.Location = new System.Drawing.Point(0, 22);
            this.m_gbPutAwayZones.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_gbPutAwayZones.Name = "m_gbPutAwayZones";
            this.m_gbPutAwayZones.Size = new System.Drawing.Size(520, 302);
            this.m_gbPutAwayZones.TabIndex = 24;
            this.m_gbPutAwayZones.TabStop = false;
            this.m_gbPutAwayZones.Text = "Assigned put away zones";
            //
            // m_layBinItems
            //
            this.m_layBinItems.ColumnCount = 3;
            this.m_layBinItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.m_layBinItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_layBinItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_layBinItems.Controls.Add(this.m_numSequence, 1, 2);
            this.m_layBinItems.Controls.Add(this.m_lblAssignedPutAwayZone, 0, 1);
            this.m_layBinItems.Controls.Add(this.m_lblSequence, 0, 2);
            this.m_layBinItems.Controls.Add(this.m_btnUpdate, 2, 2);
            this.m_layBinItems.Controls.Add(this.m_btnDelete, 2, 3);
            this.m_layBinItems.Controls.Add(this.m_btnAdd, 2, 1);
            this.m_layBinItems.Controls.Add(this.m_grdPutAwayZones, 0, 0);
            this.m_layBinItems.Controls.Add(this.m_cmbAssignedPutAwayZone, 1, 1);
            this.m_layBinItems.Controls.Add(this.m_chbSortPickSequenceDescending, 1, 3);
            this.m_layBinItems.Controls.Add(this.m_chbBelongsTo, 1, 4);
            this.m_layBinItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layBinItems.Location = new System.Drawing.Point(3, 16);
            this.m_layBinItems.Name = "m_layBinItems";
            this.m_layBinItems.RowCount = 5;
            this.m_layBinItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_layBinItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_layBinItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_layBinItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_layBinItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_layBinItems.Size = new System.Drawing.Size(514, 283);
            this.m_layBinItems.TabIndex = 26;
            //
            // m_numSequence
            //
            this.m_numSequence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_numSequence.BackColor = System.Drawing.Color.White;
            this.m_numSequence.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numSequence.InputType = Fensanix.Foundation.WinGui.Sbo.NumEditType.TordeniaNumEditTypeNonNegInt;
            this.m_numSequence.Location = new System.Drawing.Point(150, 223);
            this.m_numSequence.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numSequence.Multiline = true;
            this.m_numSequence.Name = "m_numSequence";
            this.m_numSequence.Size = new System.Drawing.Size(77, 20);
            this.m_numSequence.TabIndex = 11;
            this.m_numSequence.Text = "0";
            this.m_numSequence.TextChanged += new System.EventHandler(this.m_numSequence_TextChanged);
            //
            // m_lblAssignedPutAwayZone
            //
            this.m_lblAssignedPutAwayZone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAssignedPutAwayZone.LocalizationKey = "Logex.AddOn.PutAwayControl.LblAssignedPutAwayZone";
            this.m_lblAssignedPutAwayZone.Location = new System.Drawing.Point(0, 202);
            this.m_lblAssignedPutAwayZone.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAssignedPutAwayZone.Name = "m_lblAssignedPutAwayZone";
            this.m_lblAssignedPutAwayZone.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAssignedPutAwayZone.Size = new System.Drawing.Size(150, 20);
            this.m_lblAssignedPutAwayZone.TabIndex = 8;
            this.m_lblAssignedPutAwayZone.Text = "Put away zone";
            this.m_lblAssignedPutAwayZone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // m_lblSequence
            //
            this.m_lblSequence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSequence.LocalizationKey = "Logex.AddOn.PutAwayControl.LblSequence";
            this.m_lblSequence.Location = new System.Drawing.Point(0, 223);
            this.m_lblSequence.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSequence.Name = "m_lblSequence";
            this.m_lblSequence.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSequence.Size = new System.Drawing.Size(150, 20);
            this.m_lblSequence.TabIndex = 10;
            this.m_lblSequence.Text = "Sequence";
            this.m_lblSequence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // m_btnUpdate
            //
            this.m_btnUpdate.Enabled = false;
            this.m_btnUpdate.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnUpdate.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnUpdate.Image = null;
            this.m_btnUpdate.LocalizationKey = "Logex.AddOn.OseBinDesigner.BtnUpdate";
            this.m_btnUpdate.Location = new System.Drawing.Point(439, 223);
            this.m_btnUpdate.Margin = new System.Windows.Forms.Padding(5, 0, 0, 1);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Size = new System.Drawing.Size(75, 20);
            this.m_btnUpdate.TabIndex = 17;
            this.m_btnUpdate.Text = "Update";
            this.m_btnUpdate.UseVisualStyleBackColor = true;
            this.m_btnUpdate.Click += new System.EventHandler(this.m_btnUpdate_Click);
            //
            // m_btnDelete
            //
            this.m_btnDelete.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnDelete.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnDelete.Image = null;
            this.m_btnDelete.LocalizationKey = "Logex.AddOn.OseBinDesigner.BtnDelete";
            this.m_btnDelete.Location = new System.Drawing.Point(439, 244);
            this.m_btnDelete.Margin = new System.Windows.Forms.Padding(5, 0, 0, 1);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(75, 20);
            this.m_btnDelete.TabIndex = 18;
            this.m_btnDelete.Text = "Delete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            //
            // m_btnAdd
            //
            this.m_btnAdd.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnAdd.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnAdd.Image = null;
            this.m_btnAdd.LocalizationKey = "Logex.AddOn.OseBinDesigner.BtnAdd";
            this.m_btnAdd.Location = new System.Drawing.Point(439, 201);
            this.m_btnAdd.Margin = new System.Windows.Forms.Padding(5, 0, 0, 1);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(75, 20);
            this.m_btnAdd.TabIndex = 16;
            this.m_btnAdd.Text = "Add";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            //
            // m_grdPutAwayZones
            //
            this.m_grdPutAwayZones.AllowUserToAddRows = false;
            this.m_grdPutAwayZones.AllowUserToOrderColumns = true;
            this.m_grdPutAwayZones.AllowUserToResizeColumns = false;
            this.m_grdPutAwayZones.AllowUserToResizeRows = false;
            this.m_grdPutAwayZones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdPutAwayZones.AutoGenerateColumns = false;
            this.m_grdPutAwayZones.BackgroundColor = System.Drawing.Color.White;
            this.m_grdPutAwayZones.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdPutAwayZones.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdPutAwayZones.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdPutAwayZones.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdPutAwayZones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdPutAwayZones.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.putAwayZoneDataGridViewTextBoxColumn,
            this.sortPickSequenceDescendingDataGridViewCheckBoxColumn,
            this.BelongsTo,
            this.sequenceDataGridViewTextBoxColumn});
            this.m_layBinItems.SetColumnSpan(this.m_grdPutAwayZones, 2);
            this.m_grdPutAwayZones.DataSource = this.m_bindingSourcePutAwayZones;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdPutAwayZones.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdPutAwayZones.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdPutAwayZones.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdPutAwayZones.LocalizationKey = "Logex.AddOn.PutAwayControl.GridPutAwayZones";
            this.m_grdPutAwayZones.Location = new System.Drawing.Point(0, 3);
            this.m_grdPutAwayZones.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.m_grdPutAwayZones.MultiSelect = false;
            this.m_grdPutAwayZones.Name = "m_grdPutAwayZones";
            this.m_grdPutAwayZones.ReadOnly = true;
            this.m_grdPutAwayZones.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdPutAwayZones.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdPutAwayZones.RowHeadersWidth = 20;
            this.m_grdPutAwayZones.RowTemplate.Height = 20;
            this.m_grdPutAwayZones.RowTemplate.ReadOnly = true;
            this.m_grdPutAwayZones.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdPutAwayZones.Size = new System.Drawing.Size(434, 195);
            this.m_grdPutAwayZones.TabIndex = 7;
            this.m_grdPutAwayZones.SelectionChanged += new System.EventHandler(this.m_grdPutAwayZones_SelectionChanged);
            //
            // m_bindingSourcePutAwayZones
            //
            this.m_bindingSourcePutAwayZones.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaLinkLocationPutAwayZone);
            this.m_bindingSourcePutAwayZones.Sort = "Sequence";
            //
            // m_cmbAssignedPutAwayZone
            //
            this.m_cmbAssignedPutAwayZone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbAssignedPutAwayZone.BackColor = System.Drawing.Color.White;
            this.m_cmbAssignedPutAwayZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbAssignedPutAwayZone.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbAssignedPutAwayZone.FormattingEnabled = true;
            this.m_cmbAssignedPutAwayZone.LinkedLabelID = null;
            this.m_cmbAssignedPutAwayZone.Location = new System.Drawing.Point(150, 201);
            this.m_cmbAssignedPutAwayZone.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbAssignedPutAwayZone.Name = "m_cmbAssignedPutAwayZone";
            this.m_cmbAssignedPutAwayZone.Size = new System.Drawing.Size(284, 21);
            this.m_cmbAssignedPutAwayZone.TabIndex = 23;
            this.m_cmbAssignedPutAwayZone.SelectedIndexChanged += new System.EventHandler(this.m_cmbAssignedPutAwayZone_SelectedIndexChanged);
            //
            // m_chbSortPickSequenceDescending
            //
            this.m_chbSortPickSequenceDescending.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_chbSortPickSequenceDescending.AutoSize = true;
            this.m_chbSortPickSequenceDescending.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbSortPickSequenceDescending.LocalizationKey = "Logex.AddOn.PutAwayControl.CbSortPickSequenceDescending";
            this.m_chbSortPickSequenceDescending.Location = new System.Drawing.Point(150, 245);
            this.m_chbSortPickSequenceDescending.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_chbSortPickSequenceDescending.Name = "m_chbSortPickSequenceDescending";
            this.m_chbSortPickSequenceDescending.Size = new System.Drawing.Size(191, 17);
            this.m_chbSortPickSequenceDescending.TabIndex = 24;
            this.m_chbSortPickSequenceDescending.Text = "Sort the pick sequence descending";
            this.m_chbSortPickSequenceDescending.UseVisualStyleBackColor = true;
            this.m_chbSortPickSequenceDescending.CheckedChanged += new System.EventHandler(this.m_chbSortPickSequenceDescending_CheckedChanged);
            //
            // m_chbBelongsTo
            //
            this.m_chbBelongsTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_chbBelongsTo.AutoSize = true;
            this.m_chbBelongsTo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbBelongsTo.LocalizationKey = "Logex.AddOn.PutAwayControl.CbchbBelongsTo";
            this.m_chbBelongsTo.Location = new System.Drawing.Point(150, 265);
            this.m_chbBelongsTo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_chbBelongsTo.Name = "m_chbBelongsTo";
            this.m_chbBelongsTo.Size = new System.Drawing.Size(194, 17);
            this.m_chbBelongsTo.TabIndex = 24;
            this.m_chbBelongsTo.Text = "Location belongs to put away zone?";
            this.m_chbBelongsTo.UseVisualStyleBackColor = true;
            this.m_chbBelongsTo.CheckedChanged += new System.EventHandler(this.m_chbSortPickSequenceDescending_CheckedChanged);
            //
            // putAwayZoneDataGridViewTextBoxColumn
            //
            this.putAwayZoneDataGridViewTextBoxColumn.DataPropertyName = "PutAwayZone";
            this.putAwayZoneDataGridViewTextBoxColumn.HeaderText = "PutAwayZone";
            this.putAwayZoneDataGridViewTextBoxColumn.Name = "putAwayZoneDataGridViewTextBoxColumn";
            this.putAwayZoneDataGridViewTextBoxColumn.ReadOnly = true;
            //
            // sortPickSequenceDescendingDataGridViewCheckBoxColumn
            //
            this.sortPickSequenceDescendingDataGridViewCheckBoxColumn.DataPropertyName = "SortPickSequenceDescending";
            this.sortPickSequenceDescendingDataGridViewCheckBoxColumn.HeaderText = "SortPickSequenceDescending";
            this.sortPickSequenceDescendingDataGridViewCheckBoxColumn.Name = "sortPickSequenceDescendingDataGridViewCheckBoxColumn";
            this.sortPickSequenceDescendingDataGridViewCheckBoxColumn.ReadOnly = true;
            //
            // BelongsTo
            //
            this.BelongsTo.DataPropertyName = "BelongsTo";
            this.BelongsTo.HeaderText = "BelongsTo";
            this.BelongsTo.Name = "BelongsTo";
            this.BelongsTo.ReadOnly = true;
            //
            // sequenceDataGridViewTextBoxColumn
            //
            this.sequenceDataGridViewTextBoxColumn.DataPropertyName = "Sequence";
            this.sequenceDataGridViewTextBoxColumn.HeaderText = "Sequence";
            this.sequenceDataGridViewTextBoxColumn.Name = "sequenceDataGridViewTextBoxColumn";
            this.sequenceDataGridViewTextBoxColumn.ReadOnly = true;
            //
            // PutAwayStorageLocationControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tlpPutAway);
            this.Name = "PutAwayStorageLocationControl";
            this.Size = new System.Drawing.Size(520, 325);
            this.m_tlpPutAway.ResumeLayout(false);
            this.m_tlpPutAway.PerformLayout();
            this.m_gbPutAwayZones.ResumeLayout(false);
            this.m_layBinItems.ResumeLayout(false);
            this.m_layBinItems.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdPutAwayZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourcePutAwayZones)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
