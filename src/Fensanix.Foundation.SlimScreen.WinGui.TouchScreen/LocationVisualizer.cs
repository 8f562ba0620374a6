/*
 * Displays a storage location as two stacked labels in a fixed 500 by 65 control. Each of the four
 * property setters stores its value and at once rebuilds both label texts, so the properties can
 * be assigned in any order and the labels always match the latest values.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Shows one storage location of a location list: "code, name" on the first line and
    /// "warehouse name(warehouse code)" on the second. The touch-screen counterpart of the
    /// pocket-size LocationVisualizer.
    /// </summary>
    public class LocationVisualizer : VisualizerBase
    {
        /// <summary>
        /// Backing values read only by LoadLabelText; a null value concatenates as empty text, so a
        /// null warehouse pair shows as "()".
        /// </summary>
        private string m_code;
        private string m_name;
        private string m_whsCode;
        private string m_whsName;

        private IContainer components = null;
        [ControlCustomization("lblLocationDescription", false)]
        private TransparentStyledLabel m_lblLocationDescription;
        [ControlCustomization("lblWhs", false)]
        private TransparentStyledLabel m_lblWhs;

        protected override void Init()
        {
            InitializeComponent();
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; LoadLabelText(); }
        }

        public string LocationName
        {
            get { return m_name; }
            set { m_name = value; LoadLabelText(); }
        }

        public string WhsCode
        {
            get { return m_whsCode; }
            set { m_whsCode = value; LoadLabelText(); }
        }

        public string WhsName
        {
            get { return m_whsName; }
            set { m_whsName = value; LoadLabelText(); }
        }

        /// <summary>
        /// The name is shown only when it differs from the code.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Example: code "A1" with name "A1" shows "A1", with name "Shelf" shows "A1, Shelf".
            // Both labels are used here, so the setters work only once InitializeComponent has
            // created them.
            m_lblLocationDescription.Text = m_code != m_name ? m_code + ", " + m_name : m_code;
            m_lblWhs.Text = string.Format("{0}({1})", m_whsName, m_whsCode);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill label is added before the Top label so docking gives the description its 35
        /// pixels first and the warehouse label the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLocationDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblWhs = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            this.m_lblLocationDescription.Dock = DockStyle.Top;
            this.m_lblLocationDescription.Name = "m_lblLocationDescription";
            this.m_lblLocationDescription.Size = new System.Drawing.Size(500, 35);
            this.m_lblLocationDescription.UseMnemonic = false;
            this.m_lblWhs.Dock = DockStyle.Fill;
            this.m_lblWhs.Name = "m_lblWhs";
            this.m_lblWhs.UseMnemonic = false;
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblWhs);
            this.Controls.Add(this.m_lblLocationDescription);
            this.Name = "LocationVisualizer";
            this.Size = new System.Drawing.Size(500, 65);
            this.ResumeLayout(false);
        }
    }
}
