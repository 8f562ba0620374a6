namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class ParameterSetDuplicationForm
    {
        #region Private Properties

        private System.ComponentModel.IContainer components;

        #endregion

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
            this.m_txtOriginalParameterSet = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblOriginalParameterSet = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblNewParameterSet = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtNewParameterSet = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnOK = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.SuspendLayout();
            // 
            // m_txtOriginalParameterSet
            // 
            this.m_txtOriginalParameterSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtOriginalParameterSet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtOriginalParameterSet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtOriginalParameterSet.Location = new System.Drawing.Point(178, 32);
            this.m_txtOriginalParameterSet.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtOriginalParameterSet.Multiline = true;
            this.m_txtOriginalParameterSet.Name = "m_txtOriginalParameterSet";
            this.m_txtOriginalParameterSet.ReadOnly = true;
            this.m_txtOriginalParameterSet.Size = new System.Drawing.Size(222, 20);
            this.m_txtOriginalParameterSet.TabIndex = 15;
            // 
            // m_lblOriginalParameterSet
            // 
            this.m_lblOriginalParameterSet.LocalizationKey = "Logex.AddOn.ParameterSetDuplicationForm.LblOriginalParameterSet";
            this.m_lblOriginalParameterSet.Location = new System.Drawing.Point(13, 29);
            this.m_lblOriginalParameterSet.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblOriginalParameterSet.Name = "m_lblOriginalParameterSet";
            this.m_lblOriginalParameterSet.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblOriginalParameterSet.Size = new System.Drawing.Size(165, 23);
            this.m_lblOriginalParameterSet.TabIndex = 16;
            this.m_lblOriginalParameterSet.Text = "Original Parameter Set";
            this.m_lblOriginalParameterSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblNewParameterSet
            // 
            this.m_lblNewParameterSet.LocalizationKey = "Logex.AddOn.ParameterSetDuplicationForm.LblNewParameterSet";
            this.m_lblNewParameterSet.Location = new System.Drawing.Point(13, 61);
            this.m_lblNewParameterSet.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblNewParameterSet.Name = "m_lblNewParameterSet";
            this.m_lblNewParameterSet.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblNewParameterSet.Size = new System.Drawing.Size(165, 14);
            this.m_lblNewParameterSet.TabIndex = 18;
            this.m_lblNewParameterSet.Text = "New Parameter Set";
            this.m_lblNewParameterSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtNewParameterSet
            // 
            this.m_txtNewParameterSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtNewParameterSet.BackColor = System.Drawing.Color.White;
            this.m_txtNewParameterSet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtNewParameterSet.Location = new System.Drawing.Point(178, 55);
            this.m_txtNewParameterSet.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtNewParameterSet.Multiline = true;
            this.m_txtNewParameterSet.Name = "m_txtNewParameterSet";
            this.m_txtNewParameterSet.Size = new System.Drawing.Size(222, 20);
            this.m_txtNewParameterSet.TabIndex = 17;
            this.m_txtNewParameterSet.TextChanged += new System.EventHandler(this.m_txtNewParameterSet_TextChanged);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Enabled = false;
            this.m_btnOK.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnOK.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnOK.Image = null;
            this.m_btnOK.LocalizationKey = "Logex.AddOn.OSContainer.BtnOk";
            this.m_btnOK.Location = new System.Drawing.Point(16, 129);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 19;
            this.m_btnOK.Text = "_OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.OSContainer.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point(325, 129);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 20;
            this.m_btnCancel.Text = "_Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // ParameterSetDuplicationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 168);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lblNewParameterSet);
            this.Controls.Add(this.m_txtNewParameterSet);
            this.Controls.Add(this.m_lblOriginalParameterSet);
            this.Controls.Add(this.m_txtOriginalParameterSet);
            this.LocalizationKey = "Logex.AddOn.ParameterSetDuplicationForm";
            this.Name = "ParameterSetDuplicationForm";
            this.Text = "ParameterSetDuplicationForm";
            this.Load += new System.EventHandler(this.ParameterSetDuplicationForm_Load);
            this.Controls.SetChildIndex(this.m_txtOriginalParameterSet, 0);
            this.Controls.SetChildIndex(this.m_lblOriginalParameterSet, 0);
            this.Controls.SetChildIndex(this.m_txtNewParameterSet, 0);
            this.Controls.SetChildIndex(this.m_lblNewParameterSet, 0);
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Foundation.WinGui.Sbo.TextBox m_txtOriginalParameterSet;
        private Foundation.WinGui.Sbo.Label m_lblOriginalParameterSet;
        private Foundation.WinGui.Sbo.Label m_lblNewParameterSet;
        private Foundation.WinGui.Sbo.Button m_btnOK;
        private Foundation.WinGui.Sbo.Button m_btnCancel;
        private Foundation.WinGui.Sbo.TextBox m_txtNewParameterSet;
    }
}
