/*
 * Displays one serial number row with up to two extra information lines beneath it. Controls are
 * created in Init, not the constructor, so the property setters that write to labels depend on
 * Init having run. An info label is hidden whenever its value is null or empty. IsScanned only
 * stores a flag, and IsActive turns it into a boolean.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class SerialNumberVisualizer : VisualizerBase, Fensanix.Foundation.WinGui.IRenderControl
    {
        private string m_serialNumber;
        private string m_info1;
        private string m_info2;
        private string m_isScanned;

        public SerialNumberVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public String SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value;
                m_lblSerialNumberDescription.Text = value;
            }
        }

        public String Info1
        {
            get { return m_info1; }
            set {
                m_info1 = value;
                // Hiding an empty line leaves its auto-sized table row without visible content.
                if (!string.IsNullOrEmpty(m_info1))
                {
                    m_lblInfo1.Visible = true;
                }
                else
                {
                    m_lblInfo1.Visible = false;
                }
                m_lblInfo1.Text = value; }
        }

        public String Info2
        {
            get { return m_info2; }
            set {
                m_info2 = value;
                if (!string.IsNullOrEmpty(m_info2))
                {
                    m_lblInfo2.Visible = true;
                }
                else
                {
                    m_lblInfo2.Visible = false;
                }
                m_lblInfo2.Text = value; }
        }

        public String IsScanned
        {
            get { return m_isScanned; }
            set { m_isScanned = value; }
        }

        public bool IsActive()
        {
            // Only the exact string "Y" counts; null, "y" or "N" all give false.
            return m_isScanned == "Y";
        }

        protected override void LoadLabelText()
        {
            throw new NotImplementedException();
        }
    }
}
