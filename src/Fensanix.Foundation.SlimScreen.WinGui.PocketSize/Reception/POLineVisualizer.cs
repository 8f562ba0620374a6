/*
 * Shows one order line as three stacked labels: item description, batch with best-before date, and
 * serial number. Every property setter stores its raw value and then calls LoadLabelText, which
 * rebuilds all three labels from the stored fields. The labels exist only after Init has run
 * InitializeComponent, so setting a property before that would reach null labels. The batch and
 * serial labels hide themselves when their text is empty.
 */
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    public class POLineVisualizer : VisualizerBase
    {
        /// <summary>
        /// The raw values are kept so each rebuild formats from the complete current set, not just
        /// the value that changed.
        /// </summary>
        private string m_gtin;
        private string m_itemCode;
        private string m_itemName;
        private string m_batch1;
        private string m_batch2;
        /// <summary>
        /// Held as text in yyyyMMdd form and parsed only when the labels are rebuilt.
        /// </summary>
        private string m_bestBeforeDate;
        private string m_serialNumber;

        private IContainer components;
        [ControlCustomization("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblItriDescription", false)]
        private TransparentStyledLabel m_lblItriDescription;
        [ControlCustomization("lblSerialNumberInfo", false)]
        private TransparentStyledLabel m_lblSerialNumberInfo;
        private TableLayoutPanel m_tlp;

        public POLineVisualizer()
        {
            
        }

        /// <summary>
        /// Creates the labels and the table, which LoadLabelText needs before any property is set.
        /// </summary>
        protected override void Init()
        {
            this.InitializeComponent();
        }

        public string GTIN 
        {
            get
            {
                return m_gtin;
            }
            set
            {
                m_gtin = value;
                // Every setter rebuilds all labels, so setting several properties formats several
                // times, but the final text does not depend on the order.
                LoadLabelText();
            }
        }

        public string ItemCode
        {
            get
            {
                return m_itemCode;
            }
            set
            {
                m_itemCode = value;
                LoadLabelText();
            }
        }

        public string ItemName
        {
            get
            {
                return m_itemName;
            }
            set
            {
                m_itemName = value;
                LoadLabelText();
            }
        }

        public string Batch1
        {
            get 
            {
                return m_batch1;
            }
            set
            {
                m_batch1 = value;
                LoadLabelText();
            }

        }

        public string Batch2
        {
            get
            {
                return m_batch2;
            }
            set
            {
                m_batch2 = value;
                LoadLabelText();
            }

        }

        public string BestBeforeDate
        {
            get
            {
                return m_bestBeforeDate;
            }
            set
            {
                m_bestBeforeDate = value;
                LoadLabelText();
            }

        }

        public string SerialNumber
        {
            get
            {
                return m_serialNumber;
            }
            set
            {
                m_serialNumber = value;
                LoadLabelText();

            }
        }

        protected override void LoadLabelText()
        {
            DateTime? best_before_date_dt;

            best_before_date_dt = null;
            // A null or empty string leaves the date null, so the batch description is built with
            // no date.
            if (!string.IsNullOrEmpty(m_bestBeforeDate))
            {
                // Any other value must match the exact eight-digit pattern or ParseExact throws
                // FormatException out of the setter; the null provider means the current culture.
                best_before_date_dt = DateTime.ParseExact(m_bestBeforeDate, "yyyyMMdd", null);
            }

            this.m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemName, m_gtin);
            this.m_lblItriDescription.Text = FormattingHelper.BuildBatchDescription(m_batch1, m_batch2, best_before_date_dt);
            // Rows 1 and 2 use default auto-size row styles, so a hidden label collapses its row
            // and row 0, sized at 100 percent, takes the freed height.
            this.m_lblItriDescription.Visible = !string.IsNullOrEmpty(this.m_lblItriDescription.Text);
            // The serial number is shown as given, with no formatting.
            this.m_lblSerialNumberInfo.Text = m_serialNumber;
            this.m_lblSerialNumberInfo.Visible = !string.IsNullOrEmpty(this.m_lblSerialNumberInfo.Text);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItriDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblSerialNumberInfo = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(3, 0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(171, 35);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallLength2;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "GTIN - Product Description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblItriDescription
            // 
            this.m_lblItriDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItriDescription.LocalizationKey = null;
            this.m_lblItriDescription.Location = new System.Drawing.Point(3, 35);
            this.m_lblItriDescription.Name = "m_lblItriDescription";
            this.m_lblItriDescription.Size = new System.Drawing.Size(171, 30);
            this.m_lblItriDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallLength3;
            this.m_lblItriDescription.TabIndex = 1;
            this.m_lblItriDescription.Text = "BATCH1 - BATCH2 - BEST_BEFORE_DATE";
            this.m_lblItriDescription.UseMnemonic = false;

            // 
            // m_lblSerialNumberInfo
            // 
            this.m_lblSerialNumberInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSerialNumberInfo.LocalizationKey = null;
            this.m_lblSerialNumberInfo.Location = new System.Drawing.Point(3, 65);
            this.m_lblSerialNumberInfo.Name = "m_lblSerialNumberInfo";
            this.m_lblSerialNumberInfo.Size = new System.Drawing.Size(171, 30);
            this.m_lblSerialNumberInfo.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblSerialNumberInfo.TabIndex = 2;
            this.m_lblSerialNumberInfo.Text = "SERIALXXXX";
            this.m_lblSerialNumberInfo.UseMnemonic = false;
            // 
            // m_tlp
            // 
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_lblProductDescription, 0, 0);
            this.m_tlp.Controls.Add(this.m_lblSerialNumberInfo, 0, 2);
            this.m_tlp.Controls.Add(this.m_lblItriDescription, 0, 1);
            this.m_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlp.Location = new System.Drawing.Point(0, 0);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 3;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp.Size = new System.Drawing.Size(177, 95);
            this.m_tlp.TabIndex = 3;
            // 
            // POLineVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Name = "POLineVisualizer";
            this.Size = new System.Drawing.Size(177, 95);
            this.m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
