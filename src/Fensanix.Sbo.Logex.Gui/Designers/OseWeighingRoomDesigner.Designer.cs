using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    partial class OseWeighingRoomDesigner
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CheckBox m_chbActive;
        private TextBox m_txtInputLocation;
        private Label m_lblInputLocation;
        private Label m_lblOutputLocation;
        private TextBox m_txtOutputLocation;
        private Label m_lblWeighStrategy;
        private ComboBox m_cmbWeighStrategy;
        private Fensanix.Foundation.WinGui.Sbo.TabControl m_tcWeighingRoom;
        private Fensanix.Foundation.WinGui.Sbo.TabPage m_tpGeneral;
        private Fensanix.Foundation.WinGui.Sbo.TabPage m_tpCycleCount;
        private Controls.CycleCountingStorageLocationControl m_cycleCountingStorageLocationControl;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chbActive = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_txtInputLocation = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblInputLocation = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblOutputLocation = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtOutputLocation = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblWeighStrategy = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbWeighStrategy = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_tcWeighingRoom = new Fensanix.Foundation.WinGui.Sbo.TabControl();
            this.m_tpGeneral = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_tpCycleCount = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_cycleCountingStorageLocationControl = new Fensanix.Sbo.Logex.Gui.Controls.CycleCountingStorageLocationControl();
            this.m_tcWeighingRoom.SuspendLayout();
            this.m_tpGeneral.SuspendLayout();
            this.m_tpCycleCount.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_chbActive
            // 
            this.m_chbActive.AutoSize = true;
            this.m_chbActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbActive.LocalizationKey = "Logex.AddOn.OseWeighingRoomDesigner.ChbIsActive";
            this.m_chbActive.Location = new System.Drawing.Point(8, 6);
            this.m_chbActive.Name = "m_chbActive";
            this.m_chbActive.Size = new System.Drawing.Size(53, 17);
            this.m_chbActive.TabIndex = 0;
            this.m_chbActive.Text = "Active";
            this.m_chbActive.UseVisualStyleBackColor = true;
            this.m_chbActive.CheckStateChanged += new System.EventHandler(this.m_chbActive_CheckStateChanged);
            // 
            // m_txtInputLocation
            // 
            this.m_txtInputLocation.BackColor = System.Drawing.Color.White;
            this.m_txtInputLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtInputLocation.Location = new System.Drawing.Point(148, 26);
            this.m_txtInputLocation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtInputLocation.Multiline = true;
            this.m_txtInputLocation.Name = "m_txtInputLocation";
            this.m_txtInputLocation.Size = new System.Drawing.Size(221, 20);
            this.m_txtInputLocation.TabIndex = 2;
            this.m_txtInputLocation.TextChanged += new System.EventHandler(this.m_txtInputLocation_TextChanged);
            // 
            // m_lblInputLocation
            // 
            this.m_lblInputLocation.LocalizationKey = "Logex.AddOn.OseWeighingRoomDesigner.LblInputLocation";
            this.m_lblInputLocation.Location = new System.Drawing.Point(5, 26);
            this.m_lblInputLocation.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblInputLocation.Name = "m_lblInputLocation";
            this.m_lblInputLocation.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblInputLocation.Size = new System.Drawing.Size(143, 20);
            this.m_lblInputLocation.TabIndex = 1;
            this.m_lblInputLocation.Text = "Input Location";
            this.m_lblInputLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblOutputLocation
            // 
            this.m_lblOutputLocation.LocalizationKey = "Logex.AddOn.OseWeighingRoomDesigner.LblOutputLocation";
            this.m_lblOutputLocation.Location = new System.Drawing.Point(5, 47);
            this.m_lblOutputLocation.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblOutputLocation.Name = "m_lblOutputLocation";
            this.m_lblOutputLocation.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblOutputLocation.Size = new System.Drawing.Size(143, 20);
            this.m_lblOutputLocation.TabIndex = 3;
            this.m_lblOutputLocation.Text = "Output Location";
            this.m_lblOutputLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtOutputLocation
            // 
            this.m_txtOutputLocation.BackColor = System.Drawing.Color.White;
            this.m_txtOutputLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtOutputLocation.Location = new System.Drawing.Point(148, 47);
            this.m_txtOutputLocation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtOutputLocation.Multiline = true;
            this.m_txtOutputLocation.Name = "m_txtOutputLocation";
            this.m_txtOutputLocation.Size = new System.Drawing.Size(221, 20);
            this.m_txtOutputLocation.TabIndex = 4;
            this.m_txtOutputLocation.TextChanged += new System.EventHandler(this.m_txtOutputLocation_TextChanged);
            // 
            // m_lblWeighStrategy
            // 
            this.m_lblWeighStrategy.LocalizationKey = "Logex.AddOn.OseWeighingRoomDesigner.LblWeighStrategy";
            this.m_lblWeighStrategy.Location = new System.Drawing.Point(5, 69);
            this.m_lblWeighStrategy.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblWeighStrategy.Name = "m_lblProdManagerType";
            this.m_lblWeighStrategy.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblWeighStrategy.Size = new System.Drawing.Size(143, 20);
            this.m_lblWeighStrategy.TabIndex = 13;
            this.m_lblWeighStrategy.Text = "Weigh strategy";
            this.m_lblWeighStrategy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbWeighStrategy
            // 
            this.m_cmbWeighStrategy.BackColor = System.Drawing.Color.White;
            this.m_cmbWeighStrategy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbWeighStrategy.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbWeighStrategy.FormattingEnabled = true;
            this.m_cmbWeighStrategy.LinkedLabelID = null;
            this.m_cmbWeighStrategy.Location = new System.Drawing.Point(148, 68);
            this.m_cmbWeighStrategy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbWeighStrategy.Name = "m_cmbWeighStrategy";
            this.m_cmbWeighStrategy.Size = new System.Drawing.Size(221, 21);
            this.m_cmbWeighStrategy.TabIndex = 14;
            this.m_cmbWeighStrategy.SelectionChangeCommitted += new System.EventHandler(this.m_cmbProdManagerType_SelectionChangeCommitted);
            // 
            // m_tcWeighingRoom
            // 
            this.m_tcWeighingRoom.Controls.Add(this.m_tpGeneral);
            this.m_tcWeighingRoom.Controls.Add(this.m_tpCycleCount);
            this.m_tcWeighingRoom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tcWeighingRoom.LocalizationKey = null;
            this.m_tcWeighingRoom.Location = new System.Drawing.Point(0, 0);
            this.m_tcWeighingRoom.Name = "m_tcWeighingRoom";
            this.m_tcWeighingRoom.SelectedIndex = 0;
            this.m_tcWeighingRoom.Size = new System.Drawing.Size(581, 425);
            this.m_tcWeighingRoom.TabIndex = 15;
            // 
            // m_tpGeneral
            // 
            this.m_tpGeneral.Controls.Add(this.m_chbActive);
            this.m_tpGeneral.Controls.Add(this.m_cmbWeighStrategy);
            this.m_tpGeneral.Controls.Add(this.m_lblInputLocation);
            this.m_tpGeneral.Controls.Add(this.m_lblWeighStrategy);
            this.m_tpGeneral.Controls.Add(this.m_txtInputLocation);
            this.m_tpGeneral.Controls.Add(this.m_lblOutputLocation);
            this.m_tpGeneral.Controls.Add(this.m_txtOutputLocation);
            this.m_tpGeneral.LocalizationKey = "Logex.AddOn.OseWeighingRoomDesigner.TabPageGeneral";
            this.m_tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.m_tpGeneral.Name = "m_tpGeneral";
            this.m_tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.m_tpGeneral.Size = new System.Drawing.Size(573, 399);
            this.m_tpGeneral.TabIndex = 0;
            this.m_tpGeneral.Text = "General";
            this.m_tpGeneral.UseVisualStyleBackColor = true;
            // 
            // m_tpCycleCount
            // 
            this.m_tpCycleCount.Controls.Add(this.m_cycleCountingStorageLocationControl);
            this.m_tpCycleCount.LocalizationKey = "Logex.AddOn.OseWeighingRoomDesigner.TabPageCycleCount";
            this.m_tpCycleCount.Location = new System.Drawing.Point(4, 22);
            this.m_tpCycleCount.Name = "m_tpCycleCount";
            this.m_tpCycleCount.Padding = new System.Windows.Forms.Padding(3);
            this.m_tpCycleCount.Size = new System.Drawing.Size(573, 399);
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
            this.m_cycleCountingStorageLocationControl.SboAddOn = null;
            this.m_cycleCountingStorageLocationControl.ScreenLocalizer = null;
            this.m_cycleCountingStorageLocationControl.ShowFormProvider = null;
            this.m_cycleCountingStorageLocationControl.Size = new System.Drawing.Size(567, 393);
            this.m_cycleCountingStorageLocationControl.TabIndex = 0;
            this.m_cycleCountingStorageLocationControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_cycleCountingStorageLocationControl_UserControlChanged);
            // 
            // OseWeighingRoomDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tcWeighingRoom);
            this.Name = "OseWeighingRoomDesigner";
            this.Size = new System.Drawing.Size(581, 425);
            this.BackColorChanged += new System.EventHandler(this.OseWeighingRoomDesigner_BackColorChanged);
            this.m_tcWeighingRoom.ResumeLayout(false);
            this.m_tpGeneral.ResumeLayout(false);
            this.m_tpGeneral.PerformLayout();
            this.m_tpCycleCount.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
