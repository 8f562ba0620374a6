/*
 * A header strip that shows an object-type caption and a document number in two labels. Init runs
 * the base initialisation first and then creates the labels. The DocNum and ObjectType setters
 * write straight through to those labels, so they work only after Init has run; until then the
 * labels keep their designer text. ObjectType can also be read back, while DocNum is write-only.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.TimeRegistration
{
    /// <summary>
    /// Status bar visualizer for production order visualizer user control
    /// </summary>
    public class TimeRegistrationOverviewHeaderStatusVisualizer : StatusVisualizer
    {
        /// <summary>
        /// Kept only so the setter can format it; nothing in this class reads it back.
        /// </summary>
        private int m_docNum;
        private string m_objectType;
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeRegistrationOverviewHeaderStatusVisualizer"/> class.
        /// </summary>
        public TimeRegistrationOverviewHeaderStatusVisualizer()
            : base()
        {
        }

        /// <summary>
        /// Implementing status bar user control initialization
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // The labels are created here rather than in the constructor, after base.Init has run.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the doc number for this visualizer
        /// </summary>
        public int DocNum
        {
            set
            {
                m_docNum = value;
                // Formats with the default integer format, so 42 shows as "42" with no grouping.
                m_lbDocNum.Text = m_docNum.ToString();
            }
        }
        /// <summary>
        /// Sets the object type for this visualizer
        /// </summary>
        public string ObjectType
        {
            set
            {
                m_objectType = value;
                // The label shows the string as given; a null value sets the label text to null.
                m_lblObjectType.Text = m_objectType;
            }
            get
            {
                return m_objectType;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is null unless designer code assigns it, so only the base
            // disposal runs in that case.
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
            m_lbDocNum = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblObjectType = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            SuspendLayout();
            // 
            // m_lbDocNum
            // 
            m_lbDocNum.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            m_lbDocNum.LocalizationKey = null;
            m_lbDocNum.Location = new System.Drawing.Point(444, 6);
            m_lbDocNum.Name = "m_lbDocNum";
            m_lbDocNum.Size = new System.Drawing.Size(516, 24);
            m_lbDocNum.Style = Foundation.WinGui.TransparentLabelStyle.Descriptive;
            m_lbDocNum.TabIndex = 15;
            m_lbDocNum.Text = "123124125";
            m_lbDocNum.TextAlign = ContentAlignment.BottomRight;
            m_lbDocNum.UseMnemonic = false;
            // 
            // m_lblObjectType
            // 
            m_lblObjectType.LocalizationKey = null;
            m_lblObjectType.Location = new System.Drawing.Point(3, 6);
            m_lblObjectType.Name = "m_lblObjectType";
            m_lblObjectType.Size = new System.Drawing.Size(392, 26);
            m_lblObjectType.Style = Foundation.WinGui.TransparentLabelStyle.CaptionBold;
            m_lblObjectType.TabIndex = 0;
            m_lblObjectType.Text = "Production order";
            m_lblObjectType.UseMnemonic = false;
            // 
            // TimeRegistrationOverviewHeaderStatusVisualizer
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblObjectType);
            Controls.Add(m_lbDocNum);
            Name = "TimeRegistrationOverviewHeaderStatusVisualizer";
            Size = new System.Drawing.Size(960, 50);
            Controls.SetChildIndex(m_lbDocNum, 0);
            Controls.SetChildIndex(m_lblObjectType, 0);
            ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        [ControlCustomization("lbDocNum", Visible: false)]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lbDocNum;
        [ControlCustomization("lblObjectType", Visible: false)]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblObjectType;
        #endregion
    }
}
