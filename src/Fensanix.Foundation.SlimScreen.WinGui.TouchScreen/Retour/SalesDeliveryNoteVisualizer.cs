/*
 * Shows a sales delivery note as a panel of three labels: customer code and name, document date,
 * and document number. Each property setter stores its value and then calls LoadLabelText, which
 * rewrites all three labels from the stored fields, so the properties can be set in any order and
 * the display stays consistent. Init must run first, because it creates the labels that
 * LoadLabelText writes to.
 */
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Retour
{
    public class SalesDeliveryNoteVisualizer : VisualizerBase
    {
        string m_customerName;
        string m_customerCode;
        System.DateTime m_date;
        int m_docNum;
        IContainer components;

        public SalesDeliveryNoteVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public string CustomerName
        {
            get { return m_customerName; }
            set 
            { 
                m_customerName = value;
                LoadLabelText();
            }
        }

        public System.DateTime DocDate
        {
            get { return m_date; }
            set
            {
                m_date = value;
                LoadLabelText();
            }
        }

        public int DocNum
        {
            get { return m_docNum; }
            set
            {
                m_docNum = value;
                LoadLabelText();
            }
        }

        public string CustomerCode
        {
            get { return m_customerCode; }
            set
            {
                m_customerCode = value;
                LoadLabelText();
            }
        }

        protected override void LoadLabelText()
        {
            // Null fields concatenate as empty text, so a code of "C01" with a null name shows
            // "C01 - ".
            m_lblSalesDeliveryNoteDescription.Text = m_customerCode + " - " + m_customerName;
            m_lblDate.Text = FormattingHelper.BuildDate(m_date);
            // Until DocNum is set, the field holds its default of 0, so the label reads "0".
            m_lblDocNum.Text = m_docNum.ToString();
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
        /// Builds the labels between SuspendLayout and ResumeLayout so their placement is applied
        /// in one pass. The description label is anchored on all sides and grows with the panel,
        /// while the number label stays right-aligned at the top.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSalesDeliveryNoteDescription = new TransparentStyledLabel();
            this.m_lblDate = new TransparentStyledLabel();
            this.m_lblDocNum = new TransparentStyledLabel();
            this.SuspendLayout();
            // m_lblSalesDeliveryNoteDescription
            this.m_lblSalesDeliveryNoteDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.m_lblSalesDeliveryNoteDescription.LocalizationKey = null;
            this.m_lblSalesDeliveryNoteDescription.Location = new Point(0, 37);
            this.m_lblSalesDeliveryNoteDescription.Name = "m_lblSalesDeliveryNoteDescription";
            this.m_lblSalesDeliveryNoteDescription.Size = new Size(808, 55);
            this.m_lblSalesDeliveryNoteDescription.Style = TransparentLabelStyle.NORMAL;
            this.m_lblSalesDeliveryNoteDescription.TabIndex = 1;
            this.m_lblSalesDeliveryNoteDescription.Text = "SalesDeliveryNoteDescription";
            this.m_lblSalesDeliveryNoteDescription.UseMnemonic = false;
            // m_lblDate
            this.m_lblDate.LocalizationKey = null;
            this.m_lblDate.Location = new Point(0, 0);
            this.m_lblDate.Name = "m_lblDate";
            this.m_lblDate.Size = new Size(184, 28);
            this.m_lblDate.Style = TransparentLabelStyle.NORMAL;
            this.m_lblDate.TabIndex = 1;
            this.m_lblDate.Text = "01/01/2000";
            this.m_lblDate.UseMnemonic = false;
            // m_lblDocNum
            this.m_lblDocNum.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblDocNum.LocalizationKey = null;
            this.m_lblDocNum.Location = new Point(190, -2);
            this.m_lblDocNum.Name = "m_lblDocNum";
            this.m_lblDocNum.Size = new Size(618, 39);
            this.m_lblDocNum.Style = TransparentLabelStyle.EXTRA_LARGE_INLINE;
            this.m_lblDocNum.TabIndex = 2;
            this.m_lblDocNum.Text = "1234567";
            this.m_lblDocNum.TextAlign = ContentAlignment.TopRight;
            this.m_lblDocNum.UseMnemonic = false;
            // SalesDeliveryNoteVisualizer
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblDate);
            this.Controls.Add(this.m_lblSalesDeliveryNoteDescription);
            this.Controls.Add(this.m_lblDocNum);
            this.Name = "SalesDeliveryNoteVisualizer";
            this.Size = new Size(808, 92);
            this.ResumeLayout(false);

        }

        [ControlCustomization("lblSalesDeliveryNoteDescription", false)]
        TransparentStyledLabel m_lblSalesDeliveryNoteDescription;

        [ControlCustomization("lblDate", false)]
        TransparentStyledLabel m_lblDate;

        [ControlCustomization("lblDocNum", false)]
        TransparentStyledLabel m_lblDocNum;
    }
}
