namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class FeedbackControl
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
            this.dtpScheduledTimeToSendData = new Fensanix.Foundation.WinGui.Sbo.DateTimePicker();
            this.lblScheduledTimeToSendData = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.chkSendErrorsOnly = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.lblSendErrorsOnly = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.SuspendLayout();
            // 
            // dtpScheduledTimeToSendData
            // 
            this.dtpScheduledTimeToSendData.BackColor = System.Drawing.Color.White;
            this.dtpScheduledTimeToSendData.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpScheduledTimeToSendData.Location = new System.Drawing.Point(326, 7);
            this.dtpScheduledTimeToSendData.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.dtpScheduledTimeToSendData.Name = "dtpScheduledTimeToSendData";
            this.dtpScheduledTimeToSendData.OnlyReturnDate = false;
            this.dtpScheduledTimeToSendData.ShowUpDown = true;
            this.dtpScheduledTimeToSendData.Size = new System.Drawing.Size(100, 20);
            this.dtpScheduledTimeToSendData.TabIndex = 0;
            this.dtpScheduledTimeToSendData.Value = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpScheduledTimeToSendData.ValueChanged += new System.EventHandler(this.dtpScheduledTimeToSendData_ValueChanged);
            // 
            // lblScheduledTimeToSendData
            // 
            this.lblScheduledTimeToSendData.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.LblScheduledTimeToSendData";
            this.lblScheduledTimeToSendData.Location = new System.Drawing.Point(3, 13);
            this.lblScheduledTimeToSendData.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblScheduledTimeToSendData.Name = "lblScheduledTimeToSendData";
            this.lblScheduledTimeToSendData.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblScheduledTimeToSendData.Size = new System.Drawing.Size(323, 14);
            this.lblScheduledTimeToSendData.TabIndex = 1;
            this.lblScheduledTimeToSendData.Text = "Scheduled time to send data (local time)";
            this.lblScheduledTimeToSendData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSendErrorsOnly
            // 
            this.chkSendErrorsOnly.AutoSize = true;
            this.chkSendErrorsOnly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkSendErrorsOnly.LocalizationKey = "";
            this.chkSendErrorsOnly.Location = new System.Drawing.Point(326, 34);
            this.chkSendErrorsOnly.Name = "chkSendErrorsOnly";
            this.chkSendErrorsOnly.Size = new System.Drawing.Size(12, 11);
            this.chkSendErrorsOnly.TabIndex = 3;
            this.chkSendErrorsOnly.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSendErrorsOnly.UseVisualStyleBackColor = true;
            this.chkSendErrorsOnly.CheckedChanged += new System.EventHandler(this.chkSendErrorsOnly_CheckedChanged);
            // 
            // lblSendErrorsOnly
            // 
            this.lblSendErrorsOnly.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.ChkSendErrorsOnly";
            this.lblSendErrorsOnly.Location = new System.Drawing.Point(3, 32);
            this.lblSendErrorsOnly.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblSendErrorsOnly.Name = "lblSendErrorsOnly";
            this.lblSendErrorsOnly.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblSendErrorsOnly.Size = new System.Drawing.Size(323, 17);
            this.lblSendErrorsOnly.TabIndex = 6;
            this.lblSendErrorsOnly.Text = "Send errors only";
            this.lblSendErrorsOnly.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // FeedbackControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSendErrorsOnly);
            this.Controls.Add(this.chkSendErrorsOnly);
            this.Controls.Add(this.lblScheduledTimeToSendData);
            this.Controls.Add(this.dtpScheduledTimeToSendData);
            this.Name = "FeedbackControl";
            this.Size = new System.Drawing.Size(576, 343);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Foundation.WinGui.Sbo.DateTimePicker dtpScheduledTimeToSendData;
        private Foundation.WinGui.Sbo.Label lblScheduledTimeToSendData;
        private Foundation.WinGui.Sbo.CheckBox chkSendErrorsOnly;
        private Foundation.WinGui.Sbo.Label lblSendErrorsOnly;
    }
}
