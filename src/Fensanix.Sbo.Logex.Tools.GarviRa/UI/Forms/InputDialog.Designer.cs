namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms
{
    partial class InputDialog
    {
        /// <summary> 
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře Windows Form

        /// <summary> 
        /// Metoda vyžadovaná pro podporu návrháře - neupravovat 
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.layButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.layData = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.layButtons.SuspendLayout();
            this.layData.SuspendLayout();
            this.SuspendLayout();
            // 
            // layButtons
            // 
            this.layButtons.AutoSize = true;
            this.layButtons.ColumnCount = 2;
            this.layButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layButtons.Controls.Add(this.btnOk, 0, 0);
            this.layButtons.Controls.Add(this.btnCancel, 1, 0);
            this.layButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.layButtons.Location = new System.Drawing.Point(4, 66);
            this.layButtons.Name = "layButtons";
            this.layButtons.Padding = new System.Windows.Forms.Padding(2);
            this.layButtons.RowCount = 1;
            this.layButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layButtons.Size = new System.Drawing.Size(434, 39);
            this.layButtons.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(136, 8);
            this.btnOk.Margin = new System.Windows.Forms.Padding(6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(223, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // layData
            // 
            this.layData.AutoSize = true;
            this.layData.ColumnCount = 4;
            this.layData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layData.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layData.Controls.Add(this.lblName, 1, 0);
            this.layData.Controls.Add(this.txtValue, 2, 0);
            this.layData.Dock = System.Windows.Forms.DockStyle.Top;
            this.layData.Location = new System.Drawing.Point(4, 24);
            this.layData.Name = "layData";
            this.layData.Padding = new System.Windows.Forms.Padding(8);
            this.layData.RowCount = 1;
            this.layData.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layData.Size = new System.Drawing.Size(434, 42);
            this.layData.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(146, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "label1";
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(187, 11);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(100, 20);
            this.txtValue.TabIndex = 1;
            // 
            // InputDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(442, 186);
            this.Controls.Add(this.layButtons);
            this.Controls.Add(this.layData);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "InputDialog";
            this.Controls.SetChildIndex(this.layData, 0);
            this.Controls.SetChildIndex(this.layButtons, 0);
            this.layButtons.ResumeLayout(false);
            this.layData.ResumeLayout(false);
            this.layData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layButtons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel layData;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtValue;
    }
}
