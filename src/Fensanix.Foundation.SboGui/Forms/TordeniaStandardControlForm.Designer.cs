namespace Fensanix.Foundation.SboGui.Forms
{
    partial class TordeniaStandardControlForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TordeniaStandardControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(874, 581);
            this.Name = "TordeniaStandardControlForm";
            this.Text = "TordeniaStandardControlForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
