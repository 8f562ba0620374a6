using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Class containing all the logic to display the reason information.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class ReasonVisualizer : VisualizerBase
    {
        /// <summary>
        /// Both code and name reach the label. Setting either one rebuilds the label.
        /// </summary>
        private string m_reasonCode;
        private string m_reasonName;

        /// <summary>
        /// Initializes a new instance of the <c>ReasonVisualizer</c> class.
        /// </summary>
        public ReasonVisualizer()
        {
        }

        /// <summary>
        /// Method that is called in the constructor.
        /// </summary>
        protected override void Init()
        {
            // The label is created here, and both setters write to it, so neither property may be
            // set before Init has run.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the reason code.
        /// </summary>
        public string ReasonCode
        {
            get
            {
                return m_reasonCode;
            }

            set
            {
                m_reasonCode = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets the reason name.
        /// </summary>
        public string ReasonName
        {
            get
            {
                return m_reasonName;
            }

            set
            {
                m_reasonName = value;
                LoadLabelText();
            }
        }
    
        /// <summary>
        /// Load the label text with the code and the name of the reason.
        /// </summary>
        protected override void LoadLabelText()
        {
            // The designer sample text stays shown until either property is first set.
            m_lblReasonDescription.Text = string.IsNullOrEmpty(m_reasonName) ? m_reasonCode : m_reasonCode + " - " + m_reasonName;
        }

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
            this.m_lblReasonDescription = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblReasonDescription
            // 
            this.m_lblReasonDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblReasonDescription.LocalizationKey = null;
            this.m_lblReasonDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblReasonDescription.Name = "m_lblReasonDescription";
            this.m_lblReasonDescription.Size = new System.Drawing.Size(177, 35);
            this.m_lblReasonDescription.Style = Foundation.WinGui.TransparentLabelStyle.Solid;
            this.m_lblReasonDescription.TabIndex = 3;
            this.m_lblReasonDescription.Text = "NO_STOCK - There is no stock available";
            this.m_lblReasonDescription.UseMnemonic = false;
            // 
            // ReasonVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblReasonDescription);
            this.Name = "ReasonVisualizer";
            this.Size = new System.Drawing.Size(177, 35);
            this.ResumeLayout(false);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Visual element which displays the reason description.
        /// </summary>
        [ControlCustomization("lblReasonDescription", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblReasonDescription;
        #endregion        
    }
}
