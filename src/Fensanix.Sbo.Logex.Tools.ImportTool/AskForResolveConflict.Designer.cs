namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    partial class AskForResolveConflict
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblAreYouSure = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tbMessage = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_rbOverride = new Fensanix.Foundation.WinGui.Sbo.RadioButton();
            this.m_rbSkip = new Fensanix.Foundation.WinGui.Sbo.RadioButton();
            this.m_chDoTheSame = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_btnAbort = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnProceed = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.SuspendLayout();
            // 
            // m_lblAreYouSure
            // 
            this.m_lblAreYouSure.AutoSize = true;
            this.m_lblAreYouSure.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_lblAreYouSure.LocalizationKey = null;
            this.m_lblAreYouSure.Location = new System.Drawing.Point(17, 33);
            this.m_lblAreYouSure.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAreYouSure.Name = "m_lblAreYouSure";
            this.m_lblAreYouSure.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAreYouSure.Size = new System.Drawing.Size(141, 25);
            this.m_lblAreYouSure.TabIndex = 0;
            this.m_lblAreYouSure.Text = "Are you sure?";
            this.m_lblAreYouSure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_tbMessage
            // 
            this.m_tbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_tbMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_tbMessage.Location = new System.Drawing.Point(16, 65);
            this.m_tbMessage.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_tbMessage.Multiline = true;
            this.m_tbMessage.Name = "m_tbMessage";
            this.m_tbMessage.ReadOnly = true;
            this.m_tbMessage.Size = new System.Drawing.Size(337, 70);
            this.m_tbMessage.TabIndex = 6;
            this.m_tbMessage.TabStop = false;
            // 
            // m_rbOverride
            // 
            this.m_rbOverride.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_rbOverride.AutoSize = true;
            this.m_rbOverride.LocalizationKey = null;
            this.m_rbOverride.Location = new System.Drawing.Point(183, 152);
            this.m_rbOverride.Name = "m_rbOverride";
            this.m_rbOverride.Size = new System.Drawing.Size(65, 17);
            this.m_rbOverride.TabIndex = 2;
            this.m_rbOverride.Text = "Override";
            this.m_rbOverride.UseVisualStyleBackColor = true;
            // 
            // m_rbSkip
            // 
            this.m_rbSkip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_rbSkip.AutoSize = true;
            this.m_rbSkip.Checked = true;
            this.m_rbSkip.LocalizationKey = null;
            this.m_rbSkip.Location = new System.Drawing.Point(307, 152);
            this.m_rbSkip.Name = "m_rbSkip";
            this.m_rbSkip.Size = new System.Drawing.Size(46, 17);
            this.m_rbSkip.TabIndex = 1;
            this.m_rbSkip.TabStop = true;
            this.m_rbSkip.Text = "Skip";
            this.m_rbSkip.UseVisualStyleBackColor = true;
            // 
            // m_chDoTheSame
            // 
            this.m_chDoTheSame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chDoTheSame.AutoSize = true;
            this.m_chDoTheSame.Checked = true;
            this.m_chDoTheSame.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chDoTheSame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chDoTheSame.LocalizationKey = null;
            this.m_chDoTheSame.Location = new System.Drawing.Point(183, 178);
            this.m_chDoTheSame.Name = "m_chDoTheSame";
            this.m_chDoTheSame.Size = new System.Drawing.Size(170, 17);
            this.m_chDoTheSame.TabIndex = 3;
            this.m_chDoTheSame.Text = "Do the same for other conflicts.";
            this.m_chDoTheSame.UseVisualStyleBackColor = true;
            // 
            // m_btnAbort
            // 
            this.m_btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnAbort.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnAbort.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnAbort.Image = null;
            this.m_btnAbort.LocalizationKey = null;
            this.m_btnAbort.Location = new System.Drawing.Point(16, 217);
            this.m_btnAbort.Name = "m_btnAbort";
            this.m_btnAbort.Size = new System.Drawing.Size(179, 37);
            this.m_btnAbort.TabIndex = 4;
            this.m_btnAbort.Text = "Abort operation";
            this.m_btnAbort.UseVisualStyleBackColor = true;
            // 
            // m_btnProceed
            // 
            this.m_btnProceed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnProceed.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnProceed.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnProceed.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnProceed.Image = null;
            this.m_btnProceed.LocalizationKey = null;
            this.m_btnProceed.Location = new System.Drawing.Point(248, 217);
            this.m_btnProceed.Name = "m_btnProceed";
            this.m_btnProceed.Size = new System.Drawing.Size(104, 37);
            this.m_btnProceed.TabIndex = 5;
            this.m_btnProceed.Text = "Proceed  →";
            this.m_btnProceed.UseVisualStyleBackColor = true;
            // 
            // AskForResolveConflict
            // 
            this.AcceptButton = this.m_btnProceed;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnAbort;
            this.ClientSize = new System.Drawing.Size(370, 270);
            this.Controls.Add(this.m_btnProceed);
            this.Controls.Add(this.m_btnAbort);
            this.Controls.Add(this.m_chDoTheSame);
            this.Controls.Add(this.m_rbSkip);
            this.Controls.Add(this.m_rbOverride);
            this.Controls.Add(this.m_tbMessage);
            this.Controls.Add(this.m_lblAreYouSure);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(370, 270);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(370, 270);
            this.Name = "AskForResolveConflict";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WARNING";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.m_lblAreYouSure, 0);
            this.Controls.SetChildIndex(this.m_tbMessage, 0);
            this.Controls.SetChildIndex(this.m_rbOverride, 0);
            this.Controls.SetChildIndex(this.m_rbSkip, 0);
            this.Controls.SetChildIndex(this.m_chDoTheSame, 0);
            this.Controls.SetChildIndex(this.m_btnAbort, 0);
            this.Controls.SetChildIndex(this.m_btnProceed, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblAreYouSure;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_tbMessage;
        private Fensanix.Foundation.WinGui.Sbo.RadioButton m_rbOverride;
        private Fensanix.Foundation.WinGui.Sbo.RadioButton m_rbSkip;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chDoTheSame;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnAbort;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnProceed;
    }
}
