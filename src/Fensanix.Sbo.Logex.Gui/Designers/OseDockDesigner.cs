/*
 * Edits one dock: ShowDesigner copies the dock's flags, sequence and last cycle count into the
 * controls, and each control handler copies user edits back to the dock and calls
 * ParentContainer.DataChanged. The shared m_locked flag separates these two directions, so filling
 * the controls never counts as an edit. The Sequence label and field are shown only while the dock
 * is a pick location. The cycle-count tab reads the dock's last count operation through a database
 * connection opened for each ShowDesigner call and closed before it returns. OseBaseObject must
 * hold a TordeniaOseDock before ShowDesigner or any handler runs.
 */
#region Using..
using System;
using System.Data;
using System.Windows.Forms;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using System.Globalization;
using Fensanix.Sbo.Logex.Data.Providers;

#endregion Using..

#pragma warning disable 1591
namespace Fensanix.Sbo.Logex.Gui.Designers
{
    /// <summary>
    /// Editor for a single dock. It copies the dock's flags and sequence into controls on
    /// ShowDesigner and writes each user change straight back to the object.
    /// </summary>
    public class OseDockDesigner : OseBaseDesigner
    {
        #region Fields
        /// <summary>
        /// Set only while ShowDesigner runs. Every control handler except
        /// OseDockDesigner_BackColorChanged checks it.
        /// </summary>
        private bool m_locked;
        private System.ComponentModel.IContainer components;
        private Foundation.WinGui.Sbo.CheckBox m_chbActive;
        private Foundation.WinGui.Sbo.CheckBox m_chbLoading;
        private Foundation.WinGui.Sbo.CheckBox m_chbUnloading;
        private Foundation.WinGui.Sbo.CheckBox m_chbIsPick;
        private Foundation.WinGui.Sbo.TabControl m_tcDock;
        private Foundation.WinGui.Sbo.TabPage m_tpGeneral;
        private Foundation.WinGui.Sbo.TabPage m_tpCycleCount;
        private Gui.Controls.CycleCountingStorageLocationControl m_cycleCountingStorageLocationControl;
        private Foundation.WinGui.Sbo.CheckBox m_chbBlockStockFromBeingUsedOnProposal;
        /// <summary>
        /// Visible only for pick locations. SetPickLocationVisibilityControls toggles it together
        /// with m_lblSequence.
        /// </summary>
        private Foundation.WinGui.Sbo.NumericEdit m_numSequence;
        private Foundation.WinGui.Sbo.Label m_lblSequence;
        #endregion Fields


        #region C'tor
        public OseDockDesigner()
        {
            // Builds the controls and wires their events. No dock values are shown until
            // ShowDesigner runs.
            this.InitializeComponent();
        }
        #endregion C'tor


        #region OseBaseDesigner members
        public override void ShowDesigner()
        {
            // While set, the control event handlers skip writing back to the dock and skip
            // DataChanged. Filling the controls from the object therefore never marks the dock as
            // modified.
            m_locked = true;
            try
            {
                m_chbActive.Checked = TordeniaOseDock.IsActive;
                m_chbLoading.Checked = TordeniaOseDock.IsLoadingDock;
                m_chbUnloading.Checked = TordeniaOseDock.IsUnloadingDock;
                m_chbIsPick.Checked = TordeniaOseDock.IsPickLocation;
                m_chbBlockStockFromBeingUsedOnProposal.Checked = TordeniaOseDock.BlockStockFromBeingUsedOnProposal;
                // Written with the invariant culture to match the invariant-culture parse in
                // m_numSequence_TextChanged.
                m_numSequence.Text = Convert.ToString(TordeniaOseDock.Sequence, System.Globalization.CultureInfo.InvariantCulture);
                // CheckedChanged fires only when the value actually changes, so visibility is set
                // here directly. Otherwise a checkbox already matching IsPickLocation would leave
                // the sequence controls in their old state.
                SetPickLocationVisibilityControls(TordeniaOseDock.IsPickLocation);
                // The connection lives only inside this block. It is disposed once the cycle-count
                // control has its text and dock.
                using (TordeniaDbConnection sboDi = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaCycleCountProviderBase cycleCountProviderBase = new TordeniaCycleCountProviderBase(sboDi);

                    string lastCountedName = null;
                    DateTime? lastCountedDate = null;

                    // Only the row the recordset is positioned on is read. Which operation counts
                    // as the last one is left to the provider.
                    using (ISboRecordset lastCountOperationRs = cycleCountProviderBase.GetLastCountOperation(TordeniaOseDock.Code))
                    {
                        // EoF means the dock has never been counted. The name and date then stay
                        // null and are passed on as such.
                        if (!lastCountOperationRs.EoF)
                        {
                            lastCountedDate = lastCountOperationRs.GetTypedValue<DateTime>("CreateDateTime");
                            lastCountedName = lastCountOperationRs.GetTypedValue<string>("U_NAME");
                        }
                    }

                    // For a dock that has never been counted, both arguments are null. The control
                    // decides what text to show for that case.
                    m_cycleCountingStorageLocationControl.SetLocalizedLastCountedText(ParentContainer.ScreenLocalizer, lastCountedName, lastCountedDate);
                    // Hands the control the same dock instance, so the control can apply its own
                    // edits to the dock directly.
                    m_cycleCountingStorageLocationControl.OseBaseLocationObject = this.TordeniaOseDock;
                }
            }
            finally
            {
                // The lock is released even if the database query throws. Otherwise all later user
                // edits would be ignored.
                m_locked = false;
            }
        }
        #endregion OseBaseDesigner members


        #region Controls events
        /// <summary>
        /// The handlers for Active, Loading and Unloading share one pattern. Each returns while
        /// locked, copies the checkbox value into the matching dock property, then calls
        /// DataChanged so the container learns of the edit.
        /// </summary>
        private void m_chbActive_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseDock.IsActive = m_chbActive.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbLoading_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseDock.IsLoadingDock = m_chbLoading.Checked;
            ParentContainer.DataChanged();
        }

        private void m_chbUnloading_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            TordeniaOseDock.IsUnloadingDock = m_chbUnloading.Checked;
            ParentContainer.DataChanged();
        }
        #endregion Controls events

        #region Properties
        /// <summary>
        /// The cast is repeated on each access rather than cached. A new OseBaseObject therefore
        /// takes effect at the next handler call.
        /// </summary>
        private TordeniaOseDock TordeniaOseDock
        {
            get
            {
                // The designer must be given a TordeniaOseDock. Any other OseBaseObject throws
                // InvalidCastException here.
                return (TordeniaOseDock)OseBaseObject;
            }
        }
        #endregion Properties

        private void m_chbIsPick_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_locked)
            {
                // For example, unticking Pick Location sets IsPickLocation to false. The call
                // below then hides the Sequence label and field.
                TordeniaOseDock.IsPickLocation = m_chbIsPick.Checked;
                ParentContainer.DataChanged();
            }

            // This runs even while locked, so that loading a dock also refreshes visibility. It
            // reads the object rather than the checkbox. While locked the two match because
            // ShowDesigner has just copied the value across.
            SetPickLocationVisibilityControls(TordeniaOseDock.IsPickLocation);
        }

        private void m_cycleCountingStorageLocationControl_UserControlChanged(object sender, EventArgs e)
        {
            // Changes made inside the cycle-count control are already applied by that control.
            // Only the parent is notified here.
            if (!m_locked)
            {
                ParentContainer.DataChanged();
            }
        }

        /// <summary>
        /// m_tcDock holds only the General and Cycle count tab pages, so the loop recolours just
        /// those two.
        /// </summary>
        private void OseDockDesigner_BackColorChanged(object sender, EventArgs e)
        {
            // The tab pages fill the whole designer, so they take its background colour to avoid a
            // visible mismatch.
            foreach (Control ctrl in this.m_tcDock.Controls)
            {
                ctrl.BackColor = this.BackColor;
            }
        }

        private void m_chbBlockStockFromBeingUsedOnProposal_CheckedChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            TordeniaOseDock.BlockStockFromBeingUsedOnProposal = m_chbBlockStockFromBeingUsedOnProposal.Checked;
            ParentContainer.DataChanged();
        }

        /// <summary>
        /// TextChanged fires on each edit of the text, not once when editing ends. Typing "12"
        /// therefore writes Sequence as 1 and then as 12, and calls DataChanged each time.
        /// </summary>
        private void m_numSequence_TextChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }

            // The field accepts only non-negative integers (InputType set in InitializeComponent).
            TordeniaOseDock.Sequence = Convert.ToInt32(m_numSequence.GetValue(), CultureInfo.InvariantCulture);
            ParentContainer.DataChanged();
        }


        /// <summary>
        /// Settings the visibility of the controls related to 'IsPick'.
        /// </summary>
        /// <param name="value">True - Controls are visible, otherwise False.</param>
        private void SetPickLocationVisibilityControls(bool value)
        {
            // Hiding the controls does not touch TordeniaOseDock.Sequence. A dock that stops being
            // a pick location keeps its stored sequence, and the value reappears when the box is
            // ticked again.
            m_lblSequence.Visible = value;
            m_numSequence.Visible = value;
        }

        #region Component designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This follows the standard dispose pattern. The container is released only on an
            // explicit Dispose, not from a finalizer, and the base class always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control's event handler is attached after its initial properties are set. For
        /// example, the sequence field's starting Text of "0" is assigned before TextChanged is
        /// wired, so it never reaches m_numSequence_TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chbActive = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbLoading = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbUnloading = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbIsPick = new Foundation.WinGui.Sbo.CheckBox();
            this.m_tcDock = new Foundation.WinGui.Sbo.TabControl();
            this.m_tpGeneral = new Foundation.WinGui.Sbo.TabPage();
            this.m_numSequence = new Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblSequence = new Foundation.WinGui.Sbo.Label();
            this.m_chbBlockStockFromBeingUsedOnProposal = new Foundation.WinGui.Sbo.CheckBox();
            this.m_tpCycleCount = new Foundation.WinGui.Sbo.TabPage();
            this.m_cycleCountingStorageLocationControl = new Gui.Controls.CycleCountingStorageLocationControl();
            this.m_tcDock.SuspendLayout();
            this.m_tpGeneral.SuspendLayout();
            this.m_tpCycleCount.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_chbActive
            // 
            this.m_chbActive.AutoSize = true;
            this.m_chbActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbActive.LocalizationKey = "Logex.AddOn.OseDockDesigner.ChbIsActive";
            this.m_chbActive.Location = new System.Drawing.Point(6, 6);
            this.m_chbActive.Name = "m_chbActive";
            this.m_chbActive.Size = new System.Drawing.Size(53, 17);
            this.m_chbActive.TabIndex = 0;
            this.m_chbActive.Text = "Active";
            this.m_chbActive.UseVisualStyleBackColor = true;
            this.m_chbActive.CheckStateChanged += new System.EventHandler(this.m_chbActive_CheckStateChanged);
            // 
            // m_chbLoading
            // 
            this.m_chbLoading.AutoSize = true;
            this.m_chbLoading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbLoading.LocalizationKey = "Logex.AddOn.OseDockDesigner.ChbIsLoading";
            this.m_chbLoading.Location = new System.Drawing.Point(6, 29);
            this.m_chbLoading.Name = "m_chbLoading";
            this.m_chbLoading.Size = new System.Drawing.Size(61, 17);
            this.m_chbLoading.TabIndex = 1;
            this.m_chbLoading.Text = "Loading";
            this.m_chbLoading.UseVisualStyleBackColor = true;
            this.m_chbLoading.CheckStateChanged += new System.EventHandler(this.m_chbLoading_CheckStateChanged);
            // 
            // m_chbUnloading
            // 
            this.m_chbUnloading.AutoSize = true;
            this.m_chbUnloading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbUnloading.LocalizationKey = "Logex.AddOn.OseDockDesigner.ChbIsUnloading";
            this.m_chbUnloading.Location = new System.Drawing.Point(6, 52);
            this.m_chbUnloading.Name = "m_chbUnloading";
            this.m_chbUnloading.Size = new System.Drawing.Size(71, 17);
            this.m_chbUnloading.TabIndex = 2;
            this.m_chbUnloading.Text = "Unloading";
            this.m_chbUnloading.UseVisualStyleBackColor = true;
            this.m_chbUnloading.CheckStateChanged += new System.EventHandler(this.m_chbUnloading_CheckStateChanged);
            // 
            // m_chbIsPick
            // 
            this.m_chbIsPick.AutoSize = true;
            this.m_chbIsPick.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbIsPick.LocalizationKey = "Logex.AddOn.OseDockDesigner.ChbIsPickLocation";
            this.m_chbIsPick.Location = new System.Drawing.Point(6, 75);
            this.m_chbIsPick.Name = "m_chbIsPick";
            this.m_chbIsPick.Size = new System.Drawing.Size(88, 17);
            this.m_chbIsPick.TabIndex = 6;
            this.m_chbIsPick.Text = "Pick Location";
            this.m_chbIsPick.UseVisualStyleBackColor = true;
            this.m_chbIsPick.CheckedChanged += new System.EventHandler(this.m_chbIsPick_CheckedChanged);
            // 
            // m_tcDock
            // 
            this.m_tcDock.Controls.Add(this.m_tpGeneral);
            this.m_tcDock.Controls.Add(this.m_tpCycleCount);
            this.m_tcDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tcDock.LocalizationKey = null;
            this.m_tcDock.Location = new System.Drawing.Point(0, 0);
            this.m_tcDock.Name = "m_tcDock";
            this.m_tcDock.SelectedIndex = 0;
            this.m_tcDock.Size = new System.Drawing.Size(455, 407);
            this.m_tcDock.TabIndex = 7;
            // 
            // m_tpGeneral
            // 
            this.m_tpGeneral.Controls.Add(this.m_numSequence);
            this.m_tpGeneral.Controls.Add(this.m_lblSequence);
            this.m_tpGeneral.Controls.Add(this.m_chbBlockStockFromBeingUsedOnProposal);
            this.m_tpGeneral.Controls.Add(this.m_chbActive);
            this.m_tpGeneral.Controls.Add(this.m_chbIsPick);
            this.m_tpGeneral.Controls.Add(this.m_chbLoading);
            this.m_tpGeneral.Controls.Add(this.m_chbUnloading);
            this.m_tpGeneral.LocalizationKey = "Logex.AddOn.OseDockDesigner.TabPageGeneral";
            this.m_tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.m_tpGeneral.Name = "m_tpGeneral";
            this.m_tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.m_tpGeneral.Size = new System.Drawing.Size(447, 381);
            this.m_tpGeneral.TabIndex = 0;
            this.m_tpGeneral.Text = "General";
            this.m_tpGeneral.UseVisualStyleBackColor = true;
            // 
            // m_numSequence
            // 
            this.m_numSequence.BackColor = System.Drawing.Color.White;
            this.m_numSequence.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numSequence.InputType = Foundation.WinGui.Sbo.NumEditType.NonNegativeInteger;
            this.m_numSequence.Location = new System.Drawing.Point(116, 122);
            this.m_numSequence.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numSequence.Multiline = true;
            this.m_numSequence.Name = "m_numSequence";
            this.m_numSequence.Size = new System.Drawing.Size(60, 20);
            this.m_numSequence.TabIndex = 9;
            this.m_numSequence.Text = "0";
            this.m_numSequence.TextChanged += new System.EventHandler(this.m_numSequence_TextChanged);
            // 
            // m_lblSequence
            // 
            this.m_lblSequence.LocalizationKey = "Logex.AddOn.OseDockDesigner.LblSequence";
            this.m_lblSequence.Location = new System.Drawing.Point(3, 122);
            this.m_lblSequence.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSequence.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_lblSequence.Name = "m_lblSequence";
            this.m_lblSequence.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSequence.Size = new System.Drawing.Size(104, 20);
            this.m_lblSequence.TabIndex = 8;
            this.m_lblSequence.Text = "Sequence";
            this.m_lblSequence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_chbBlockStockFromBeingUsedOnProposal
            // 
            this.m_chbBlockStockFromBeingUsedOnProposal.AutoSize = true;
            this.m_chbBlockStockFromBeingUsedOnProposal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbBlockStockFromBeingUsedOnProposal.LocalizationKey = "Logex.AddOn.OseDockDesigner.ChbBlockStockFromBeingUsedOnProposal";
            this.m_chbBlockStockFromBeingUsedOnProposal.Location = new System.Drawing.Point(6, 98);
            this.m_chbBlockStockFromBeingUsedOnProposal.Name = "m_chbBlockStockFromBeingUsedOnProposal";
            this.m_chbBlockStockFromBeingUsedOnProposal.Size = new System.Drawing.Size(123, 17);
            this.m_chbBlockStockFromBeingUsedOnProposal.TabIndex = 7;
            this.m_chbBlockStockFromBeingUsedOnProposal.Text = "Not pickable location";
            this.m_chbBlockStockFromBeingUsedOnProposal.UseVisualStyleBackColor = true;
            this.m_chbBlockStockFromBeingUsedOnProposal.CheckedChanged += new System.EventHandler(this.m_chbBlockStockFromBeingUsedOnProposal_CheckedChanged);
            // 
            // m_tpCycleCount
            // 
            this.m_tpCycleCount.Controls.Add(this.m_cycleCountingStorageLocationControl);
            this.m_tpCycleCount.LocalizationKey = "Logex.AddOn.OseDockDesigner.TabPageCycleCount";
            this.m_tpCycleCount.Location = new System.Drawing.Point(4, 22);
            this.m_tpCycleCount.Name = "m_tpCycleCount";
            this.m_tpCycleCount.Padding = new System.Windows.Forms.Padding(3);
            this.m_tpCycleCount.Size = new System.Drawing.Size(447, 381);
            this.m_tpCycleCount.TabIndex = 1;
            this.m_tpCycleCount.Text = "Cycle count";
            this.m_tpCycleCount.UseVisualStyleBackColor = true;
            // 
            // m_cycleCountingStorageLocationControl
            // 
            this.m_cycleCountingStorageLocationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cycleCountingStorageLocationControl.Location = new System.Drawing.Point(3, 3);
            this.m_cycleCountingStorageLocationControl.Name = "m_cycleCountingStorageLocationControl";
            this.m_cycleCountingStorageLocationControl.OseBaseLocationObject = null;
            this.m_cycleCountingStorageLocationControl.ScreenLocalizer = null;
            this.m_cycleCountingStorageLocationControl.ShowFormProvider = null;
            this.m_cycleCountingStorageLocationControl.Size = new System.Drawing.Size(441, 375);
            this.m_cycleCountingStorageLocationControl.TabIndex = 0;
            this.m_cycleCountingStorageLocationControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_cycleCountingStorageLocationControl_UserControlChanged);
            // 
            // OseDockDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tcDock);
            this.Name = "OseDockDesigner";
            this.Size = new System.Drawing.Size(455, 407);
            this.BackColorChanged += new System.EventHandler(this.OseDockDesigner_BackColorChanged);
            this.m_tcDock.ResumeLayout(false);
            this.m_tpGeneral.ResumeLayout(false);
            this.m_tpGeneral.PerformLayout();
            this.m_tpCycleCount.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion Component designer generated code
    }
}
#pragma warning restore 1591
