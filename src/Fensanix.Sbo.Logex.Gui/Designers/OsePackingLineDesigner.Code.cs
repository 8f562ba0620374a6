/*
 * Builds the packing-line designer's layout: a tab control with a General tab, holding the Active
 * and not-pickable checkboxes, and a Cycle count tab, holding the cycle-counting control. Active
 * starts checked until ShowDesigner loads the real value. Checkbox, control-change and back-colour
 * events go to handlers in OsePackingLineDesigner.cs.
 */
using System;
using System.Drawing;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Gui.Controls;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
	partial class OsePackingLineDesigner
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container only when disposing and only if it exists.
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
			this.m_tcPackingLine = new Fensanix.Foundation.WinGui.Sbo.TabControl();
			this.m_tpGeneral = new Fensanix.Foundation.WinGui.Sbo.TabPage();
			this.m_chbBlockStockFromBeingUsedOnProposal = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
			this.m_tpCycleCount = new Fensanix.Foundation.WinGui.Sbo.TabPage();
			this.m_cycleCountingStorageLocationControl = new Fensanix.Sbo.Logex.Gui.Controls.CycleCountingStorageLocationControl();
			this.m_tcPackingLine.SuspendLayout();
			this.m_tpGeneral.SuspendLayout();
			this.m_tpCycleCount.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_chbActive
			// 
			this.m_chbActive.AutoSize = true;
			this.m_chbActive.Checked = true;
			this.m_chbActive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chbActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_chbActive.LocalizationKey = "Logex.AddOn.OsePackingLineDesigner.ChbIsActive";
			this.m_chbActive.Location = new System.Drawing.Point(3, 0);
			this.m_chbActive.Name = "m_chbActive";
			this.m_chbActive.Size = new System.Drawing.Size(53, 17);
			this.m_chbActive.TabIndex = 2;
			this.m_chbActive.Text = "Active";
			this.m_chbActive.UseVisualStyleBackColor = true;
			this.m_chbActive.CheckedChanged += new System.EventHandler(this.m_chbActive_CheckedChanged);
			// 
			// m_tcPackingLine
			// 
			this.m_tcPackingLine.Controls.Add(this.m_tpGeneral);
			this.m_tcPackingLine.Controls.Add(this.m_tpCycleCount);
			this.m_tcPackingLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tcPackingLine.LocalizationKey = null;
			this.m_tcPackingLine.Location = new System.Drawing.Point(0, 0);
			this.m_tcPackingLine.Name = "m_tcPackingLine";
			this.m_tcPackingLine.SelectedIndex = 0;
			this.m_tcPackingLine.Size = new System.Drawing.Size(452, 277);
			this.m_tcPackingLine.TabIndex = 14;
			// 
			// m_tpGeneral
			// 
			this.m_tpGeneral.Controls.Add(this.m_chbBlockStockFromBeingUsedOnProposal);
			this.m_tpGeneral.Controls.Add(this.m_chbActive);
			this.m_tpGeneral.LocalizationKey = "Logex.AddOn.OsePackingLineDesigner.TabPageGeneral";
			this.m_tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.m_tpGeneral.Name = "m_tpGeneral";
			this.m_tpGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.m_tpGeneral.Size = new System.Drawing.Size(444, 251);
			this.m_tpGeneral.TabIndex = 0;
			this.m_tpGeneral.Text = "General";
			this.m_tpGeneral.UseVisualStyleBackColor = true;
			// 
			// m_chbBlockStockFromBeingUsedOnProposal
			// 
			this.m_chbBlockStockFromBeingUsedOnProposal.AutoSize = true;
			this.m_chbBlockStockFromBeingUsedOnProposal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_chbBlockStockFromBeingUsedOnProposal.LocalizationKey = "Logex.AddOn.OsePackingLineDesigner.ChbBlockStockFromBeingUsedOnProposal";
			this.m_chbBlockStockFromBeingUsedOnProposal.Location = new System.Drawing.Point(3, 23);
			this.m_chbBlockStockFromBeingUsedOnProposal.Name = "m_chbBlockStockFromBeingUsedOnProposal";
			this.m_chbBlockStockFromBeingUsedOnProposal.Size = new System.Drawing.Size(123, 17);
			this.m_chbBlockStockFromBeingUsedOnProposal.TabIndex = 14;
			this.m_chbBlockStockFromBeingUsedOnProposal.Text = "Not pickable location";
			this.m_chbBlockStockFromBeingUsedOnProposal.UseVisualStyleBackColor = true;
			this.m_chbBlockStockFromBeingUsedOnProposal.CheckedChanged += new System.EventHandler(this.m_chbBlockStockFromBeingUsedOnProposal_CheckedChanged);
			// 
			// m_tpCycleCount
			// 
			this.m_tpCycleCount.Controls.Add(this.m_cycleCountingStorageLocationControl);
			this.m_tpCycleCount.LocalizationKey = "Logex.AddOn.OsePackingLineDesigner.TabPageCycleCount";
			this.m_tpCycleCount.Location = new System.Drawing.Point(4, 22);
			this.m_tpCycleCount.Name = "m_tpCycleCount";
			this.m_tpCycleCount.Padding = new System.Windows.Forms.Padding(3);
			this.m_tpCycleCount.Size = new System.Drawing.Size(444, 251);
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
			this.m_cycleCountingStorageLocationControl.Size = new System.Drawing.Size(438, 245);
			this.m_cycleCountingStorageLocationControl.TabIndex = 0;
			this.m_cycleCountingStorageLocationControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_cycleCountingStorageLocationControl_UserControlChanged);
			// 
			// OsePackingLineDesigner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tcPackingLine);
			this.Name = "OsePackingLineDesigner";
			this.Size = new System.Drawing.Size(452, 277);
			this.BackColorChanged += new System.EventHandler(this.OsePackingLineDesigner_BackColorChanged);
			this.m_tcPackingLine.ResumeLayout(false);
			this.m_tpGeneral.ResumeLayout(false);
			this.m_tpGeneral.PerformLayout();
			this.m_tpCycleCount.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Controls
		/// <summary>
		/// Created and laid out by InitializeComponent, which the constructor calls first.
		/// </summary>
		private TabControl m_tcPackingLine;
		private TabPage m_tpGeneral;
		private CheckBox m_chbActive;
				private TabPage m_tpCycleCount;
		private CycleCountingStorageLocationControl m_cycleCountingStorageLocationControl;
		private CheckBox m_chbBlockStockFromBeingUsedOnProposal;
		#endregion

	}
}
