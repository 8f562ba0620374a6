namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class StatusForm
    {
        private IContainer components = null;
        private Panel m_pnlHeader;
        private Label m_lblTitle;
        private Panel panel1;
        private TextBox m_txtStatusLog;

        public string Title
        {
            get { return this.m_lblTitle.Text; }
            set { this.m_lblTitle.Text = value; }
        }

        #region Constructor

        public StatusForm()
        {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Append text in status log
        /// </summary>
        /// <param name="text">text</param>
        public void AppendText(string text)
        {
            this.m_txtStatusLog.AppendText(text);
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusForm));
            this.m_pnlHeader = new Panel();
            this.m_lblTitle = new Label();
            this.panel1 = new Panel();
            this.m_txtStatusLog = new TextBox();
            this.m_pnlHeader.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlHeader
            // 
            this.m_pnlHeader.BackgroundImage = ((Image)(resources.GetObject("m_pnlHeader.BackgroundImage")));
            this.m_pnlHeader.Controls.Add(this.m_lblTitle);
            this.m_pnlHeader.Dock = DockStyle.Top;
            this.m_pnlHeader.Location = new Point(0, 0);
            this.m_pnlHeader.Name = "m_pnlHeader";
            this.m_pnlHeader.Padding = new Padding(10);
            this.m_pnlHeader.Size = new Size(497, 69);
            this.m_pnlHeader.TabIndex = 7;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.BackColor = Color.Transparent;
            this.m_lblTitle.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTitle.Location = new Point(10, 10);
            this.m_lblTitle.Margin = new Padding(0);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new Size(409, 49);
            this.m_lblTitle.TabIndex = 5;
            this.m_lblTitle.Text = "Updating Fensanix AddOn...";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_txtStatusLog);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 69);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(8);
            this.panel1.Size = new Size(497, 204);
            this.panel1.TabIndex = 9;
            // 
            // m_txtStatusLog
            // 
            this.m_txtStatusLog.Dock = DockStyle.Fill;
            this.m_txtStatusLog.Location = new Point(8, 8);
            this.m_txtStatusLog.Multiline = true;
            this.m_txtStatusLog.Name = "m_txtStatusLog";
            this.m_txtStatusLog.ScrollBars = ScrollBars.Vertical;
            this.m_txtStatusLog.Size = new Size(481, 188);
            this.m_txtStatusLog.TabIndex = 9;
            // 
            // StatusForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(497, 273);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_pnlHeader);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fensanix AddOnLoader";
            this.m_pnlHeader.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
