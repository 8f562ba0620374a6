/*
 * Edits the cycle-counting settings of one storage location object: three check boxes, two integer
 * edit boxes and a read-only "locked by" box. Assigning OseBaseLocationObject copies the object's
 * values into the controls through ShowDesigner. Each user edit is written back to the same object
 * and followed by OnUserControlChanged. ShowDesigner and the change handlers share the m_locked
 * flag, so a refresh does not echo back into the object. The last-counted label is filled
 * separately by SetLocalizedLastCountedText, which callers must invoke with a localizer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui.Sbo;
using CheckBox = Fensanix.Foundation.WinGui.Sbo.CheckBox;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class CycleCountingStorageLocationControl : BaseUserControl
    {
        /// <summary>
        /// The object being edited. While it is null, every change handler and the unlock button do
        /// nothing.
        /// </summary>
        private TordeniaOseStorageLocationBase m_oseBaseLocationObject = null;
        /// <summary>
        /// True only while ShowDesigner runs; the change handlers read it to tell a refresh from a
        /// user edit.
        /// </summary>
        private Boolean m_locked = false;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CheckBox m_chbAllowDuringCycleCount;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbCycleCounting;
        private CheckBox m_chbAllowDuringOtherOperation;
        private CheckBox m_chbNeedsToBeCounted;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblCountAfterNumberOfOperations;
        private NumericEdit m_numCountAfterNumberOfOperations;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblCountAfterNumberOfDays;
        private NumericEdit m_numCountAfterNumberOfDays;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblLockedBy;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLockedBy;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnUnlock;
        private System.Windows.Forms.Label m_lblLastCounted;

        public CycleCountingStorageLocationControl()
        {
            // Creates and wires every child control, so the control fields are null until it
            // returns.
            InitializeComponent();

            // Clears the sample text the designer puts on this label until
            // SetLocalizedLastCountedText is called.
            m_lblLastCounted.Text = "";
        }

        public TordeniaOseStorageLocationBase OseBaseLocationObject 
        {
            get => m_oseBaseLocationObject;
            // Assigning refreshes every field from the new object. Assigning null leaves the
            // previous values on screen.
            set 
            {
                m_oseBaseLocationObject = value;
                ShowDesigner();
            }
        }

        /// <summary>
        /// Without a date the "no last count" message is shown and userName is not used.
        /// </summary>
        public void SetLocalizedLastCountedText(Localizer localizer, string userName, DateTime? date) 
        {
            string msg;

            // The "last counted" message is formatted with the date first and the user name
            // second.
            if (date.HasValue) 
            {
                msg = LocalizerHelper.GetMessage(localizer, "Logex.AddOn.CycleCountControl.LastCounted", date.Value, userName);
            }
            else
            {
                msg = LocalizerHelper.GetMessage(localizer, "Logex.AddOn.CycleCountControl.NoLastCount");
            }

            m_lblLastCounted.Text = msg;
        }

        private void ShowDesigner()
        {
            // Setting Checked or Text below fires the change handlers; while this flag is set they
            // neither write back to the object nor raise UserControlChanged. It is unrelated to
            // LockedBy.
            m_locked = true;

            if (m_oseBaseLocationObject != null)
            {
                m_chbAllowDuringCycleCount.Checked = m_oseBaseLocationObject.AllowCountDuringCycleCount;
                m_chbAllowDuringOtherOperation.Checked = m_oseBaseLocationObject.AllowCountDuringOtherOperation;
                m_chbNeedsToBeCounted.Checked = m_oseBaseLocationObject.NeedsToBeCounted;
                m_numCountAfterNumberOfDays.Text = m_oseBaseLocationObject.CountAfterNumberOfDays.ToString();
                m_numCountAfterNumberOfOperations.Text = m_oseBaseLocationObject.CountAfterNumberOfOperations.ToString();
                // An empty box means no lock is held.
                m_txtLockedBy.Text = m_oseBaseLocationObject.LockedBy.HasValue ? m_oseBaseLocationObject.LockedBy.Value.ToString() : "";
            }

            m_locked = false;
        }

        private void m_chbAllowDuringCycleCount_CheckStateChanged(object sender, EventArgs e)
        {
            // Only user edits reach here with the flag clear, so each one is copied to the object
            // and reported.
            if (!m_locked && m_oseBaseLocationObject != null)
            {
                m_oseBaseLocationObject.AllowCountDuringCycleCount = m_chbAllowDuringCycleCount.Checked;
                SendControlChanged();
            }
        }

        private void m_chbAllowDuringOtherOperation_CheckStateChanged(object sender, EventArgs e)
        {
            if (!m_locked && m_oseBaseLocationObject != null)
            {
                m_oseBaseLocationObject.AllowCountDuringOtherOperation = m_chbAllowDuringOtherOperation.Checked;
                SendControlChanged();
            }
        }

        private void m_chbNeedsToBeCounted_CheckStateChanged(object sender, EventArgs e)
        {
            if (!m_locked && m_oseBaseLocationObject != null)
            {
                m_oseBaseLocationObject.NeedsToBeCounted = m_chbNeedsToBeCounted.Checked;
                SendControlChanged();
            }
        }                

        private void m_numCountAfterNumberOfDays_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires on every keystroke, so the object and listeners are updated per
            // character.
            if (!m_locked && m_oseBaseLocationObject != null)
            {
                // Example: typing 45 into an empty box sets the object to 4 and then to 45,
                // raising UserControlChanged twice. Parsing uses the invariant culture. If
                // GetValue returns null, Convert.ToInt32 gives 0.
                m_oseBaseLocationObject.CountAfterNumberOfDays = Convert.ToInt32(m_numCountAfterNumberOfDays.GetValue(), System.Globalization.CultureInfo.InvariantCulture);
                SendControlChanged();
            }
        }

        private void m_numCountAfterNumberOfOperations_TextChanged(object sender, EventArgs e)
        {
            if (!m_locked && m_oseBaseLocationObject != null)
            {
                m_oseBaseLocationObject.CountAfterNumberOfOperations = Convert.ToInt32(m_numCountAfterNumberOfOperations.GetValue(), System.Globalization.CultureInfo.InvariantCulture);
                SendControlChanged();
            }
        }

        /// <summary>
        /// Clears the lock on the object and in the box directly; the box has no change handler, so
        /// the change is raised explicitly.
        /// </summary>
        private void m_btnUnlock_Click(object sender, EventArgs e)
        {
            if (m_oseBaseLocationObject == null)
            {
                return;
            }

            // Only the in-memory object and the box change here; nothing in this control saves
            // them.
            m_oseBaseLocationObject.LockedBy = null;
            // Matches the empty text ShowDesigner uses when no lock is held.
            m_txtLockedBy.Text = "";

            SendControlChanged();
        }

        /// <summary>
        /// Single point where this control raises UserControlChanged. It runs after each user edit
        /// that passes the m_locked check and after unlock, so a refresh by ShowDesigner alone
        /// raises nothing.
        /// </summary>
        private void SendControlChanged()
        {
            EventArgs args = new EventArgs();
            this.OnUserControlChanged(args);
        }

        /// <summary>
        /// Releases the components container only on an explicit dispose, then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each edit box gets its initial "0" before its TextChanged handler is attached, and the
        /// object is still null. Because of this, building the layout writes nothing and raises no
        /// change. The edit boxes accept integers only.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chbAllowDuringCycleCount = new CheckBox();
            this.m_gbCycleCounting = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
            this.m_lblLastCounted = new System.Windows.Forms.Label();
            this.m_btnUnlock = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtLockedBy = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblLockedBy = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblCountAfterNumberOfOperations = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_numCountAfterNumberOfOperations = new NumericEdit();
            this.m_lblCountAfterNumberOfDays = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_numCountAfterNumberOfDays = new NumericEdit();
            this.m_chbNeedsToBeCounted = new CheckBox();
            this.m_chbAllowDuringOtherOperation = new CheckBox();
            this.m_gbCycleCounting.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_chbAllowDuringCycleCount
            // 
            this.m_chbAllowDuringCycleCount.AutoSize = true;
            this.m_chbAllowDuringCycleCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbAllowDuringCycleCount.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbAllowDuringCycleCounting";
            this.m_chbAllowDuringCycleCount.Location = new System.Drawing.Point(11, 20);
            this.m_chbAllowDuringCycleCount.Name = "m_chbAllowDuringCycleCount";
            this.m_chbAllowDuringCycleCount.Size = new System.Drawing.Size(247, 17);
            this.m_chbAllowDuringCycleCount.TabIndex = 1;
            this.m_chbAllowDuringCycleCount.Text = "Allow location to be counted during cycle count";
            this.m_chbAllowDuringCycleCount.UseVisualStyleBackColor = true;
            this.m_chbAllowDuringCycleCount.CheckStateChanged += new System.EventHandler(this.m_chbAllowDuringCycleCount_CheckStateChanged);
            // 
            // m_gbCycleCounting
            // 
            this.m_gbCycleCounting.Controls.Add(this.m_lblLastCounted);
            this.m_gbCycleCounting.Controls.Add(this.m_btnUnlock);
            this.m_gbCycleCounting.Controls.Add(this.m_txtLockedBy);
            this.m_gbCycleCounting.Controls.Add(this.m_lblLockedBy);
            this.m_gbCycleCounting.Controls.Add(this.m_lblCountAfterNumberOfOperations);
            this.m_gbCycleCounting.Controls.Add(this.m_numCountAfterNumberOfOperations);
            this.m_gbCycleCounting.Controls.Add(this.m_lblCountAfterNumberOfDays);
            this.m_gbCycleCounting.Controls.Add(this.m_numCountAfterNumberOfDays);
            this.m_gbCycleCounting.Controls.Add(this.m_chbNeedsToBeCounted);
            this.m_gbCycleCounting.Controls.Add(this.m_chbAllowDuringOtherOperation);
            this.m_gbCycleCounting.Controls.Add(this.m_chbAllowDuringCycleCount);
            this.m_gbCycleCounting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gbCycleCounting.LocalizationKey = "Logex.AddOn.CycleCountControl.GbCycleCount";
            this.m_gbCycleCounting.Location = new System.Drawing.Point(0, 0);
            this.m_gbCycleCounting.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_gbCycleCounting.Name = "m_gbCycleCounting";
            this.m_gbCycleCounting.Size = new System.Drawing.Size(470, 174);
            this.m_gbCycleCounting.TabIndex = 2;
            this.m_gbCycleCounting.TabStop = false;
            this.m_gbCycleCounting.Text = "Cycle Counting";
            // 
            // m_lblLastCounted
            // 
            this.m_lblLastCounted.AutoSize = true;
            this.m_lblLastCounted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblLastCounted.Location = new System.Drawing.Point(100, 0);
            this.m_lblLastCounted.Name = "m_lblLastCounted";
            this.m_lblLastCounted.Size = new System.Drawing.Size(252, 13);
            this.m_lblLastCounted.TabIndex = 18;
            this.m_lblLastCounted.Text = "Last counted on '01/01/2010' by 'manager'";
            // 
            // m_btnUnlock
            // 
            this.m_btnUnlock.Image = null;
            this.m_btnUnlock.LocalizationKey = "Logex.AddOn.CycleCountControl.BtnUnlock";
            this.m_btnUnlock.Location = new System.Drawing.Point(349, 117);
            this.m_btnUnlock.Name = "m_btnUnlock";
            this.m_btnUnlock.Size = new System.Drawing.Size(75, 20);
            this.m_btnUnlock.TabIndex = 17;
            this.m_btnUnlock.Text = "Unlock";
            this.m_btnUnlock.UseVisualStyleBackColor = true;
            this.m_btnUnlock.Click += new System.EventHandler(this.m_btnUnlock_Click);
            // 
            // m_txtLockedBy
            // 
            this.m_txtLockedBy.BackColor = System.Drawing.Color.White;
            this.m_txtLockedBy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLockedBy.Enabled = false;
            this.m_txtLockedBy.Location = new System.Drawing.Point(249, 117);
            this.m_txtLockedBy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLockedBy.MaxLength = 8;
            this.m_txtLockedBy.Name = "m_txtLockedBy";
            this.m_txtLockedBy.Size = new System.Drawing.Size(93, 20);
            this.m_txtLockedBy.TabIndex = 9;
            // 
            // m_lblLockedBy
            // 
            this.m_lblLockedBy.LocalizationKey = "Logex.AddOn.CycleCountControl.LblLockedBy";
            this.m_lblLockedBy.Location = new System.Drawing.Point(8, 117);
            this.m_lblLockedBy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLockedBy.Name = "m_lblLockedBy";
            this.m_lblLockedBy.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLockedBy.Size = new System.Drawing.Size(241, 20);
            this.m_lblLockedBy.TabIndex = 7;
            this.m_lblLockedBy.Text = "Locked by";
            this.m_lblLockedBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblCountAfterNumberOfOperations
            // 
            this.m_lblCountAfterNumberOfOperations.LocalizationKey = "Logex.AddOn.CycleCountControl.LblCountAfterNumberOfOperations";
            this.m_lblCountAfterNumberOfOperations.Location = new System.Drawing.Point(8, 96);
            this.m_lblCountAfterNumberOfOperations.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCountAfterNumberOfOperations.Name = "m_lblCountAfterNumberOfOperations";
            this.m_lblCountAfterNumberOfOperations.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCountAfterNumberOfOperations.Size = new System.Drawing.Size(241, 20);
            this.m_lblCountAfterNumberOfOperations.TabIndex = 7;
            this.m_lblCountAfterNumberOfOperations.Text = "Count after number of operations";
            this.m_lblCountAfterNumberOfOperations.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numCountAfterNumberOfOperations
            // 
            this.m_numCountAfterNumberOfOperations.BackColor = System.Drawing.Color.White;
            this.m_numCountAfterNumberOfOperations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numCountAfterNumberOfOperations.InputType = NumEditType.Integer;
            this.m_numCountAfterNumberOfOperations.Location = new System.Drawing.Point(249, 96);
            this.m_numCountAfterNumberOfOperations.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numCountAfterNumberOfOperations.Name = "m_numCountAfterNumberOfOperations";
            this.m_numCountAfterNumberOfOperations.Size = new System.Drawing.Size(93, 20);
            this.m_numCountAfterNumberOfOperations.TabIndex = 8;
            this.m_numCountAfterNumberOfOperations.Text = "0";
            this.m_numCountAfterNumberOfOperations.TextChanged += new System.EventHandler(this.m_numCountAfterNumberOfOperations_TextChanged);
            // 
            // m_lblCountAfterNumberOfDays
            // 
            this.m_lblCountAfterNumberOfDays.LocalizationKey = "Logex.AddOn.CycleCountControl.LblCountAfterNumberOfDays";
            this.m_lblCountAfterNumberOfDays.Location = new System.Drawing.Point(8, 75);
            this.m_lblCountAfterNumberOfDays.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCountAfterNumberOfDays.Name = "m_lblCountAfterNumberOfDays";
            this.m_lblCountAfterNumberOfDays.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCountAfterNumberOfDays.Size = new System.Drawing.Size(241, 20);
            this.m_lblCountAfterNumberOfDays.TabIndex = 5;
            this.m_lblCountAfterNumberOfDays.Text = "Count after number of days";
            this.m_lblCountAfterNumberOfDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numCountAfterNumberOfDays
            // 
            this.m_numCountAfterNumberOfDays.BackColor = System.Drawing.Color.White;
            this.m_numCountAfterNumberOfDays.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numCountAfterNumberOfDays.InputType = NumEditType.Integer;
            this.m_numCountAfterNumberOfDays.Location = new System.Drawing.Point(249, 75);
            this.m_numCountAfterNumberOfDays.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numCountAfterNumberOfDays.Name = "m_numCountAfterNumberOfDays";
            this.m_numCountAfterNumberOfDays.Size = new System.Drawing.Size(93, 20);
            this.m_numCountAfterNumberOfDays.TabIndex = 6;
            this.m_numCountAfterNumberOfDays.Text = "0";
            this.m_numCountAfterNumberOfDays.TextChanged += new System.EventHandler(this.m_numCountAfterNumberOfDays_TextChanged);
            // 
            // m_chbNeedsToBeCounted
            // 
            this.m_chbNeedsToBeCounted.AutoSize = true;
            this.m_chbNeedsToBeCounted.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbNeedsToBeCounted.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbNeedsToBeCounted";
            this.m_chbNeedsToBeCounted.Location = new System.Drawing.Point(11, 55);
            this.m_chbNeedsToBeCounted.Name = "m_chbNeedsToBeCounted";
            this.m_chbNeedsToBeCounted.Size = new System.Drawing.Size(188, 17);
            this.m_chbNeedsToBeCounted.TabIndex = 1;
            this.m_chbNeedsToBeCounted.Text = "Location needs to be counted now";
            this.m_chbNeedsToBeCounted.UseVisualStyleBackColor = true;
            this.m_chbNeedsToBeCounted.CheckStateChanged += new System.EventHandler(this.m_chbNeedsToBeCounted_CheckStateChanged);
            // 
            // m_chbAllowDuringOtherOperation
            // 
            this.m_chbAllowDuringOtherOperation.AutoSize = true;
            this.m_chbAllowDuringOtherOperation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbAllowDuringOtherOperation.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbAllowDuringOtherOperations";
            this.m_chbAllowDuringOtherOperation.Location = new System.Drawing.Point(11, 38);
            this.m_chbAllowDuringOtherOperation.Name = "m_chbAllowDuringOtherOperation";
            this.m_chbAllowDuringOtherOperation.Size = new System.Drawing.Size(268, 17);
            this.m_chbAllowDuringOtherOperation.TabIndex = 1;
            this.m_chbAllowDuringOtherOperation.Text = "Allow location to be counted during other operations";
            this.m_chbAllowDuringOtherOperation.UseVisualStyleBackColor = true;
            this.m_chbAllowDuringOtherOperation.CheckStateChanged += new System.EventHandler(this.m_chbAllowDuringOtherOperation_CheckStateChanged);
            // 
            // CycleCountingStorageLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gbCycleCounting);
            this.Name = "CycleCountingStorageLocationControl";
            this.Size = new System.Drawing.Size(470, 174);
            this.m_gbCycleCounting.ResumeLayout(false);
            this.m_gbCycleCounting.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
