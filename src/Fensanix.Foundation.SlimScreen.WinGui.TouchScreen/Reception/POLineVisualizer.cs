/*
 * Renders one line item as three stacked labels: an item description built from code, name and
 * GTIN, a batch line built from two batch values and a best-before date, and the serial number.
 * Every property setter stores its value and then rebuilds all three labels through LoadLabelText,
 * so the labels always show the latest combination of values. LoadLabelText writes to the labels
 * created in InitializeComponent, which Init runs, so Init must have run before any property is
 * set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
    /// <summary>
    /// Visualizer for displaying POLines in the top in TextBox
    /// </summary>
    public class POLineVisualizer : VisualizerBase
    {
        #region private fields

        /// <summary>
        /// Text from the GTIN field
        /// </summary>
        private string m_gtin;

        /// <summary>
        /// Text from the ITEM_CODE field
        /// </summary>
        private string m_itemCode;

        /// <summary>
        /// Text from the ITEM_NAME field
        /// </summary>
        private string m_itemName;

        /// <summary>
        /// First batch value, passed to the batch description as given.
        /// </summary>
        private string m_batch1;

        /// <summary>
        /// Second batch value, passed to the batch description as given.
        /// </summary>
        private string m_batch2;

        /// <summary>
        /// Best-before date as an eight-digit year, month, day string; it is parsed only when the
        /// labels are rebuilt.
        /// </summary>
        private string m_bestBeforeDate;

        /// <summary>
        /// Shown unformatted on the third label.
        /// </summary>
        private string m_serialNumber;

        #endregion

        /// <summary>
        /// Designer made instances
        /// </summary>
        #region Designer made instances

        /// <summary>
        /// <see cref="Foundation.WinGui.TouchScreen.TransparentStyledLabel"/>
        /// </summary>
        [ControlCustomization("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;

        /// <summary>
        /// <see cref="Foundation.WinGui.TouchScreen.TransparentStyledLabel"/>
        /// </summary>
        [ControlCustomization("lblItriDescription", false)]
        private TransparentStyledLabel m_lblItriDescription;

        /// <summary>
        /// <see cref="Foundation.WinGui.TouchScreen.TransparentStyledLabel"/>
        /// </summary>
        [ControlCustomization("lblSerialNumberInfo", false)]
        private TransparentStyledLabel m_lblSerialNumberInfo;

        /// <summary>
        /// <see cref="System.ComponentModel.IContainer"/>
        /// </summary>
        private IContainer components = null;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="POLineVisualizer"/> class.
        /// </summary>
        public POLineVisualizer()
        {
        }

        /// <summary>
        /// Initializes this <see cref="VisualizerBase"/> object
        /// </summary>
        protected override void Init()
        {
            // Creates the three labels that LoadLabelText fills.
            this.InitializeComponent();
        }

        #region public properties

        /// <summary>
        /// Gets or sets GTIN for the label
        /// </summary>
        public string GTIN
        {
            get { return m_gtin; }
            // Like every setter here, this rebuilds all three labels, so setting five properties
            // in a row formats them five times.
            set
            {
                m_gtin = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets ItemCode for the label
        /// </summary>
        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                m_itemCode = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets ItemName for the label
        /// </summary>
        public string ItemName
        {
            get { return m_itemName; }
            set
            {
                m_itemName = value;
                this.LoadLabelText();
            }
        }


        public string Batch1
        {
            get { return m_batch1; }
            set
            {
                m_batch1 = value;
                this.LoadLabelText();
            }
        }

        public string Batch2
        {
            get { return m_batch2; }
            set
            {
                m_batch2 = value;
                this.LoadLabelText();
            }
        }

        public string BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set
            {
                m_bestBeforeDate = value;
                this.LoadLabelText();
            }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set
            {
                m_serialNumber = value;
                this.LoadLabelText();
            }
        }

        #endregion

        /// <summary>
        /// Loads the text based on the current data
        /// </summary>
        protected override void LoadLabelText()
        {
            // Stays null when no best-before date is given, and BuildBatchDescription then
            // receives null.
            DateTime? bestBeforeDT = null;

            if (!string.IsNullOrEmpty(this.m_bestBeforeDate))
            {
                // ParseExact with a null provider uses the current culture and accepts only the
                // exact yyyyMMdd layout; any other text throws FormatException out of whichever
                // setter triggered the rebuild.
                bestBeforeDT = DateTime.ParseExact(m_bestBeforeDate, "yyyyMMdd", null);
            }

            // Code, name and GTIN are combined by the shared formatting helper, so the layout of
            // this line is decided there.
            this.m_lblProductDescription.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemName, m_gtin);
            // The batch values and the parsed date are combined by the same helper into the second
            // line.
            this.m_lblItriDescription.Text = FormattingHelper.BuildBatchDescription(m_batch1, m_batch2, bestBeforeDT);
           
            this.m_lblSerialNumberInfo.Text = m_serialNumber;
        }

        /// <summary>
        /// Releases resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base
            // release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated Code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new TransparentStyledLabel();
            this.m_lblItriDescription = new TransparentStyledLabel();
            this.m_lblSerialNumberInfo = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(792, 35);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.WrapMinFontSize2;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "GTIN - Product Description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblItriDescription
            // 
            this.m_lblItriDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItriDescription.LocalizationKey = null;
            this.m_lblItriDescription.Location = new System.Drawing.Point(0, 23);
            this.m_lblItriDescription.Name = "m_lblItriDescription";
            this.m_lblItriDescription.Size = new System.Drawing.Size(795, 30);
            this.m_lblItriDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.NormalWrapMinFontSize8;
            this.m_lblItriDescription.TabIndex = 1;
            this.m_lblItriDescription.Text = "BATCH1 - BATCH2 - BEST_BEFORE_DATE";
            this.m_lblItriDescription.UseMnemonic = false;
            // 
            // m_lblSerialNumberInfo
            // 
            this.m_lblSerialNumberInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSerialNumberInfo.LocalizationKey = null;
            this.m_lblSerialNumberInfo.Location = new System.Drawing.Point(0, 42);
            this.m_lblSerialNumberInfo.Name = "m_lblSerialNumberInfo";
            this.m_lblSerialNumberInfo.Size = new System.Drawing.Size(795, 30);
            this.m_lblSerialNumberInfo.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SetItemInfoInfoWrapMinFontSize6;
            this.m_lblSerialNumberInfo.TabIndex = 2;
            this.m_lblSerialNumberInfo.Text = "SERIALXXXX";
            this.m_lblSerialNumberInfo.UseMnemonic = false;
            // 
            // POLineVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblSerialNumberInfo);
            this.Controls.Add(this.m_lblItriDescription);
            this.Controls.Add(this.m_lblProductDescription);
            this.Name = "POLineVisualizer";
            this.Size = new System.Drawing.Size(795, 70);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
