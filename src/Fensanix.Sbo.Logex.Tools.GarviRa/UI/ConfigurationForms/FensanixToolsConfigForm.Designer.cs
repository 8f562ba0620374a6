namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    partial class FensanixToolsConfigForm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnRunUpdateDatabase = new System.Windows.Forms.Button();
            this.lblRunCSScript = new System.Windows.Forms.Label();
            this.lblUpdateDatabase = new System.Windows.Forms.Label();
            this.btnRunCSScript = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grdConnectionStrings = new System.Windows.Forms.DataGridView();
            this.aliasDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.companyDbDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sAPUserNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sAPPasswordDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsSboConnections = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.layButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.timSubProcess = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnectionStrings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSboConnections)).BeginInit();
            this.panel1.SuspendLayout();
            this.layButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRunUpdateDatabase
            // 
            this.btnRunUpdateDatabase.Location = new System.Drawing.Point(103, 6);
            this.btnRunUpdateDatabase.Name = "btnRunUpdateDatabase";
            this.btnRunUpdateDatabase.Size = new System.Drawing.Size(75, 23);
            this.btnRunUpdateDatabase.TabIndex = 0;
            this.btnRunUpdateDatabase.Text = "Run";
            this.btnRunUpdateDatabase.UseVisualStyleBackColor = true;
            this.btnRunUpdateDatabase.Click += new System.EventHandler(this.btnRunUpdateDatabase_Click);
            // 
            // lblRunCSScript
            // 
            this.lblRunCSScript.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRunCSScript.AutoSize = true;
            this.lblRunCSScript.Location = new System.Drawing.Point(6, 40);
            this.lblRunCSScript.Name = "lblRunCSScript";
            this.lblRunCSScript.Size = new System.Drawing.Size(49, 13);
            this.lblRunCSScript.TabIndex = 1;
            this.lblRunCSScript.Text = "CS script";
            this.lblRunCSScript.Visible = false;
            // 
            // lblUpdateDatabase
            // 
            this.lblUpdateDatabase.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUpdateDatabase.AutoSize = true;
            this.lblUpdateDatabase.Location = new System.Drawing.Point(6, 11);
            this.lblUpdateDatabase.Name = "lblUpdateDatabase";
            this.lblUpdateDatabase.Size = new System.Drawing.Size(91, 13);
            this.lblUpdateDatabase.TabIndex = 1;
            this.lblUpdateDatabase.Text = "Update Database";
            // 
            // btnRunCSScript
            // 
            this.btnRunCSScript.Location = new System.Drawing.Point(103, 35);
            this.btnRunCSScript.Name = "btnRunCSScript";
            this.btnRunCSScript.Size = new System.Drawing.Size(75, 23);
            this.btnRunCSScript.TabIndex = 0;
            this.btnRunCSScript.Text = "Run";
            this.btnRunCSScript.UseVisualStyleBackColor = true;
            this.btnRunCSScript.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblUpdateDatabase, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblRunCSScript, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnRunCSScript, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnRunUpdateDatabase, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(593, 48);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(184, 223);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // grdConnectionStrings
            // 
            this.grdConnectionStrings.AllowUserToAddRows = false;
            this.grdConnectionStrings.AllowUserToDeleteRows = false;
            this.grdConnectionStrings.AllowUserToResizeRows = false;
            this.grdConnectionStrings.AutoGenerateColumns = false;
            this.grdConnectionStrings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdConnectionStrings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.aliasDataGridViewTextBoxColumn,
            this.companyDbDataGridViewTextBoxColumn,
            this.sAPUserNameDataGridViewTextBoxColumn,
            this.sAPPasswordDataGridViewTextBoxColumn});
            this.grdConnectionStrings.DataSource = this.bsSboConnections;
            this.grdConnectionStrings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdConnectionStrings.Location = new System.Drawing.Point(0, 18);
            this.grdConnectionStrings.Name = "grdConnectionStrings";
            this.grdConnectionStrings.ReadOnly = true;
            this.grdConnectionStrings.RowHeadersVisible = false;
            this.grdConnectionStrings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdConnectionStrings.Size = new System.Drawing.Size(589, 205);
            this.grdConnectionStrings.TabIndex = 0;
            this.grdConnectionStrings.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdConnectionStrings_CellPainting);
            // 
            // aliasDataGridViewTextBoxColumn
            // 
            this.aliasDataGridViewTextBoxColumn.DataPropertyName = "Alias";
            this.aliasDataGridViewTextBoxColumn.HeaderText = "Alias";
            this.aliasDataGridViewTextBoxColumn.Name = "aliasDataGridViewTextBoxColumn";
            this.aliasDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // companyDbDataGridViewTextBoxColumn
            // 
            this.companyDbDataGridViewTextBoxColumn.DataPropertyName = "CompanyDb";
            this.companyDbDataGridViewTextBoxColumn.HeaderText = "CompanyDb";
            this.companyDbDataGridViewTextBoxColumn.Name = "companyDbDataGridViewTextBoxColumn";
            this.companyDbDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sAPUserNameDataGridViewTextBoxColumn
            // 
            this.sAPUserNameDataGridViewTextBoxColumn.DataPropertyName = "SAPUserName";
            this.sAPUserNameDataGridViewTextBoxColumn.HeaderText = "SAPUserName";
            this.sAPUserNameDataGridViewTextBoxColumn.Name = "sAPUserNameDataGridViewTextBoxColumn";
            this.sAPUserNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sAPPasswordDataGridViewTextBoxColumn
            // 
            this.sAPPasswordDataGridViewTextBoxColumn.DataPropertyName = "SAPPassword";
            this.sAPPasswordDataGridViewTextBoxColumn.HeaderText = "SAPPassword";
            this.sAPPasswordDataGridViewTextBoxColumn.Name = "sAPPasswordDataGridViewTextBoxColumn";
            this.sAPPasswordDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // bsSboConnections
            // 
            this.bsSboConnections.DataSource = typeof(Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration.SboConnectionConfiguration);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grdConnectionStrings);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(589, 223);
            this.panel1.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Gray;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(589, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "Choose connection";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // layButtons
            // 
            this.layButtons.AutoSize = true;
            this.layButtons.ColumnCount = 1;
            this.layButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layButtons.Controls.Add(this.btnClose, 0, 0);
            this.layButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.layButtons.Location = new System.Drawing.Point(4, 271);
            this.layButtons.Name = "layButtons";
            this.layButtons.Padding = new System.Windows.Forms.Padding(3);
            this.layButtons.RowCount = 1;
            this.layButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layButtons.Size = new System.Drawing.Size(773, 39);
            this.layButtons.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(690, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(4, 24);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(773, 24);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Fensanix Tools";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timSubProcess
            // 
            this.timSubProcess.Tick += new System.EventHandler(this.timSubProcess_Tick);
            // 
            // FensanixToolsConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 314);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.layButtons);
            this.Controls.Add(this.lblTitle);
            this.Name = "FensanixToolsConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GarviRa";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.layButtons, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnectionStrings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSboConnections)).EndInit();
            this.panel1.ResumeLayout(false);
            this.layButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRunUpdateDatabase;
        private System.Windows.Forms.Label lblRunCSScript;
        private System.Windows.Forms.Label lblUpdateDatabase;
        private System.Windows.Forms.Button btnRunCSScript;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView grdConnectionStrings;
        private System.Windows.Forms.BindingSource bsSboConnections;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel layButtons;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn aliasDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn companyDbDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sAPUserNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sAPPasswordDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn extraDbDataGridViewTextBoxColumn;
        private System.Windows.Forms.Timer timSubProcess;
    }
}
