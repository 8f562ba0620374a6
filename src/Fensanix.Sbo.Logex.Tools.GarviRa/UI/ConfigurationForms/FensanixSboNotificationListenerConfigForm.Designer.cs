namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    partial class FensanixSboNotificationListenerConfigForm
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
            this.layActions = new System.Windows.Forms.TableLayoutPanel();
            this.lblConfigDatabase = new System.Windows.Forms.Label();
            this.btnConfigDatabase = new System.Windows.Forms.Button();
            this.lblListActions = new System.Windows.Forms.Label();
            this.btnListActions = new System.Windows.Forms.Button();
            this.layButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.timSubProcess = new System.Windows.Forms.Timer(this.components);
            this.layActions.SuspendLayout();
            this.layButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // layActions
            // 
            this.layActions.AutoSize = true;
            this.layActions.ColumnCount = 4;
            this.layActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layActions.Controls.Add(this.lblConfigDatabase, 1, 0);
            this.layActions.Controls.Add(this.btnConfigDatabase, 2, 0);
            this.layActions.Controls.Add(this.lblListActions, 1, 1);
            this.layActions.Controls.Add(this.btnListActions, 2, 1);
            this.layActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layActions.Location = new System.Drawing.Point(4, 48);
            this.layActions.Name = "layActions";
            this.layActions.Padding = new System.Windows.Forms.Padding(3);
            this.layActions.RowCount = 2;
            this.layActions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layActions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layActions.Size = new System.Drawing.Size(319, 69);
            this.layActions.TabIndex = 6;
            // 
            // lblConfigDatabase
            // 
            this.lblConfigDatabase.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblConfigDatabase.AutoSize = true;
            this.lblConfigDatabase.Location = new System.Drawing.Point(48, 11);
            this.lblConfigDatabase.Name = "lblConfigDatabase";
            this.lblConfigDatabase.Size = new System.Drawing.Size(99, 13);
            this.lblConfigDatabase.TabIndex = 1;
            this.lblConfigDatabase.Text = "Configure database";
            // 
            // btnConfigDatabase
            // 
            this.btnConfigDatabase.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnConfigDatabase.AutoSize = true;
            this.btnConfigDatabase.Location = new System.Drawing.Point(153, 6);
            this.btnConfigDatabase.Name = "btnConfigDatabase";
            this.btnConfigDatabase.Size = new System.Drawing.Size(117, 23);
            this.btnConfigDatabase.TabIndex = 0;
            this.btnConfigDatabase.Text = "Run in console mode";
            this.btnConfigDatabase.UseVisualStyleBackColor = true;
            this.btnConfigDatabase.Click += new System.EventHandler(this.btnRunUpdateDatabase_Click);
            // 
            // lblListActions
            // 
            this.lblListActions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblListActions.AutoSize = true;
            this.lblListActions.Location = new System.Drawing.Point(48, 42);
            this.lblListActions.Name = "lblListActions";
            this.lblListActions.Size = new System.Drawing.Size(60, 13);
            this.lblListActions.TabIndex = 1;
            this.lblListActions.Text = "List actions";
            // 
            // btnListActions
            // 
            this.btnListActions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnListActions.AutoSize = true;
            this.btnListActions.Location = new System.Drawing.Point(153, 37);
            this.btnListActions.Name = "btnListActions";
            this.btnListActions.Size = new System.Drawing.Size(117, 23);
            this.btnListActions.TabIndex = 0;
            this.btnListActions.Text = "Run in console mode";
            this.btnListActions.UseVisualStyleBackColor = true;
            this.btnListActions.Click += new System.EventHandler(this.btnListActions_Click);
            // 
            // layButtons
            // 
            this.layButtons.AutoSize = true;
            this.layButtons.ColumnCount = 1;
            this.layButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layButtons.Controls.Add(this.btnClose, 0, 0);
            this.layButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.layButtons.Location = new System.Drawing.Point(4, 117);
            this.layButtons.Name = "layButtons";
            this.layButtons.Padding = new System.Windows.Forms.Padding(3);
            this.layButtons.RowCount = 1;
            this.layButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layButtons.Size = new System.Drawing.Size(319, 39);
            this.layButtons.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(236, 8);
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
            this.lblTitle.Size = new System.Drawing.Size(319, 24);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Fensanix SB1 Notification Listener";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timSubProcess
            // 
            this.timSubProcess.Tick += new System.EventHandler(this.timSubProcess_Tick);
            // 
            // FensanixSboNotificationListenerConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 164);
            this.Controls.Add(this.layActions);
            this.Controls.Add(this.layButtons);
            this.Controls.Add(this.lblTitle);
            this.MaximizeBox = false;
            this.Name = "FensanixSboNotificationListenerConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GarviRa";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.layButtons, 0);
            this.Controls.SetChildIndex(this.layActions, 0);
            this.layActions.ResumeLayout(false);
            this.layActions.PerformLayout();
            this.layButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblListActions;
        private System.Windows.Forms.Button btnListActions;
        private System.Windows.Forms.Button btnConfigDatabase;
        private System.Windows.Forms.Label lblConfigDatabase;
        private System.Windows.Forms.TableLayoutPanel layActions;
        private System.Windows.Forms.TableLayoutPanel layButtons;
        private System.Windows.Forms.Timer timSubProcess;
    }
}
