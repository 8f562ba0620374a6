/*
 * Shows a weigh order as a panel of three labels: the weigh order number at the top right, the
 * production order number beneath it, and the item description below that. Each property setter
 * saves its value and calls LoadLabelText, which copies all three fields to their labels at once.
 * Only Init creates the labels, so it has to run before any property is set.
 */
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
    public class WeighOrderVisualizer : VisualizerBase
    {
        string m_prodOrderNumber;
        string m_itemDescription;
        int m_weighOrderNumber;
        IContainer components;

        public WeighOrderVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public string ProdOrderNumber
        {
            get { return m_prodOrderNumber; }
            set
            {
                m_prodOrderNumber = value;
                LoadLabelText();
            }
        }

        public string ItemDescription
        {
            get { return m_itemDescription; }
            set
            {
                m_itemDescription = value;
                LoadLabelText();
            }
        }

        public int WeighOrderNumber
        {
            get { return m_weighOrderNumber; }
            set
            {
                m_weighOrderNumber = value;
                LoadLabelText();
            }
        }

        protected override void LoadLabelText()
        {
            // An unset weigh order number shows as "0", the int default.
            m_lblWeighOrderNumber.Text = m_weighOrderNumber.ToString();
            m_lblProdOrderNumber.Text = m_prodOrderNumber;
            m_lblItemDescription.Text = m_itemDescription;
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
        /// Places the labels at fixed coordinates within a panel of 788 by 83. The item description
        /// label is anchored on all four sides so it takes any extra height, while the other two
        /// labels only stretch sideways.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProdOrderNumber = new TransparentStyledLabel();
            this.m_lblWeighOrderNumber = new TransparentStyledLabel();
            this.m_lblItemDescription = new TransparentStyledLabel();
            this.SuspendLayout();
            // m_lblProdOrderNumber
            this.m_lblProdOrderNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblProdOrderNumber.LocalizationKey = null;
            this.m_lblProdOrderNumber.Location = new Point(0, 22);
            this.m_lblProdOrderNumber.Name = "m_lblProdOrderNumber";
            this.m_lblProdOrderNumber.Size = new Size(788, 27);
            this.m_lblProdOrderNumber.Style = TransparentLabelStyle.NORMAL;
            this.m_lblProdOrderNumber.TabIndex = 1;
            this.m_lblProdOrderNumber.Text = "Production order number";
            this.m_lblProdOrderNumber.UseMnemonic = false;
            // m_lblWeighOrderNumber
            this.m_lblWeighOrderNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblWeighOrderNumber.LocalizationKey = null;
            this.m_lblWeighOrderNumber.Location = new Point(10, 0);
            this.m_lblWeighOrderNumber.Name = "m_lblWeighOrderNumber";
            this.m_lblWeighOrderNumber.Size = new Size(778, 30);
            this.m_lblWeighOrderNumber.Style = TransparentLabelStyle.LARGE_INLINE;
            this.m_lblWeighOrderNumber.TabIndex = 1;
            this.m_lblWeighOrderNumber.Text = "1234567";
            this.m_lblWeighOrderNumber.TextAlign = ContentAlignment.TopRight;
            this.m_lblWeighOrderNumber.UseMnemonic = false;
            // m_lblItemDescription
            this.m_lblItemDescription.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblItemDescription.LocalizationKey = null;
            this.m_lblItemDescription.Location = new Point(0, 49);
            this.m_lblItemDescription.Name = "m_lblItemDescription";
            this.m_lblItemDescription.Size = new Size(788, 24);
            this.m_lblItemDescription.Style = TransparentLabelStyle.NORMAL;
            this.m_lblItemDescription.TabIndex = 2;
            this.m_lblItemDescription.Text = "Item description";
            this.m_lblItemDescription.UseMnemonic = false;
            // WeighOrderVisualizer
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblItemDescription);
            this.Controls.Add(this.m_lblWeighOrderNumber);
            this.Controls.Add(this.m_lblProdOrderNumber);
            this.Name = "WeighOrderVisualizer";
            this.Size = new Size(788, 83);
            this.ResumeLayout(false);
        }

        [ControlCustomization("lblProdOrderNumber", false)]
        TransparentStyledLabel m_lblProdOrderNumber;
        [ControlCustomization("lblWeighOrderNumber", false)]
        TransparentStyledLabel m_lblWeighOrderNumber;
        [ControlCustomization("lblItemDescription", false)]
        TransparentStyledLabel m_lblItemDescription;
    }
}
