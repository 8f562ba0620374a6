/*
 * Builds the movable-location designer's layout. A tab control fills the designer and holds two
 * tabs: General, with the Active checkbox, and Cycle count, with the cycle-counting control. It
 * also wires the checkbox, control-change and back-colour events to the handlers in
 * OseMovableLocationDesigner.cs.
 */
using System;
using System.Drawing;

using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Gui.Controls;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
	partial class OseMovableLocationDesigner
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose and only if it was
			// created.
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
			this.m_tcMovableLocation = new Fensanix.Foundation.WinGui.Sbo.TabControl();
			this.m_tpGeneral = new Fensanix.Foundation.WinGui.Sbo.TabPage();
			this.m_tpCycleCount = new Fensanix.Foundation.WinGui.Sbo.TabPage();
			this.m_cycleCountingStorageLocationControl = new Fensanix.Sbo.Logex.Gui.Controls.CycleCountingStorageLocationControl();
			this.m_tcMovableLocation.SuspendLayout();
			this.m_tpGeneral.SuspendLayout();
			this.m_tpCycleCount.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_chbActive
			// 
			this.m_chbActive.AutoSize = true;
			this.m_chbActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_chbActive.LocalizationKey = "Logex.AddOn.OseMovableLocationDesigner.ChbIsActive";
			this.m_chbActive.Location = new System.Drawing.Point(6, 6);
			this.m_chbActive.Name = "m_chbActive";
			this.m_chbActive.Size = new System.Drawing.Size(53, 17);
			this.m_chbActive.TabIndex = 0;
			this.m_chbActive.Text = "Active";
			this.m_chbActive.UseVisualStyleBackColor = true;
			this.m_chbActive.CheckStateChanged += new System.EventHandler(this.m_chbActive_CheckStateChanged);
			// 
			// m_tcMovableLocation
			// 
			this.m_tcMovableLocation.Controls.Add(this.m_tpGeneral);
			this.m_tcMovableLocation.Controls.Add(this.m_tpCycleCount);
			this.m_tcMovableLocation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tcMovableLocation.LocalizationKey = null;
			this.m_tcMovableLocation.Location = new System.Drawing.Point(0, 0);
			this.m_tcMovableLocation.Name = "m_tcMovableLocation";
			this.m_tcMovableLocation.SelectedIndex = 0;
			this.m_tcMovableLocation.Size = new System.Drawing.Size(333, 407);
			this.m_tcMovableLocation.TabIndex = 8;
			// 
			// m_tpGeneral
			// 
			this.m_tpGeneral.Controls.Add(this.m_chbActive);
			this.m_tpGeneral.LocalizationKey = "Logex.AddOn.OseMovableLocationDesigner.TabPageGeneral";
			this.m_tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.m_tpGeneral.Name = "m_tpGeneral";
			this.m_tpGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.m_tpGeneral.Size = new System.Drawing.Size(325, 381);
			this.m_tpGeneral.TabIndex = 0;
			this.m_tpGeneral.Text = "General";
			this.m_tpGeneral.UseVisualStyleBackColor = true;
			// 
			// m_tpCycleCount
			// 
			this.m_tpCycleCount.Controls.Add(this.m_cycleCountingStorageLocationControl);
			this.m_tpCycleCount.LocalizationKey = "Logex.AddOn.OseMovableLocationDesigner.TabPageCycleCount";
			this.m_tpCycleCount.Location = new System.Drawing.Point(4, 22);
			this.m_tpCycleCount.Name = "m_tpCycleCount";
			this.m_tpCycleCount.Padding = new System.Windows.Forms.Padding(3);
			this.m_tpCycleCount.Size = new System.Drawing.Size(325, 381);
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
			this.m_cycleCountingStorageLocationControl.Size = new System.Drawing.Size(319, 375);
			this.m_cycleCountingStorageLocationControl.TabIndex = 0;
			this.m_cycleCountingStorageLocationControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_cycleCountingStorageLocationControl_UserControlChanged);
			// 
			// OseMovableLocationDesigner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tcMovableLocation);
			this.Name = "OseMovableLocationDesigner";
			this.BackColorChanged += new System.EventHandler(this.OseMovableLocationDesigner_BackColorChanged);
			this.m_tcMovableLocation.ResumeLayout(false);
			this.m_tpGeneral.ResumeLayout(false);
			this.m_tpGeneral.PerformLayout();
			this.m_tpCycleCount.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Controls
		/// <summary>
		/// These fields are filled by InitializeComponent, so the constructor must call it before
		/// ShowDesigner touches them.
		/// </summary>
		private TabControl m_tcMovableLocation;
		private TabPage m_tpGeneral;
		private CheckBox m_chbActive;
				private TabPage m_tpCycleCount;
		private CycleCountingStorageLocationControl m_cycleCountingStorageLocationControl;
		#endregion

	}
}
