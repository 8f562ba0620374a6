/*
 * A touch-screen user control that shows one item to consume: its batch number, best-before date,
 * SSCC code, and on-line, used, rest and waste quantities in two units of measure. Every property
 * setter stores its value and then calls LoadLabelText. LoadLabelText rebuilds the text of all
 * eleven labels from the fields and recomputes which labels are visible. Setting several
 * properties in a row therefore refreshes every label once per setter. The labels are created only
 * by InitializeComponent, which Init calls, so Init must run before any setter or LoadLabelText
 * dereferences a null label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Represents a visualizer for production batches needed for production.
    /// </summary>
    public class ItemsToConsumeVisualizer : VisualizerBase
    {
        /// <summary>
        /// Backing fields for the displayed values, each paired with the label that shows it. A
        /// label's text is written only in LoadLabelText, never directly by a setter.
        /// </summary>
        private double m_quantityOnLine;
        [ControlCustomization("lblBatchNumber", false)]
        private TransparentStyledLabel m_lblBatchNumber;
        private string m_batchNumber;
        private DateTime? m_bestBeforeDate;
        [ControlCustomization("lblBestBeforeDate", false)]
        private TransparentStyledLabel m_lblBestBeforeDate;
        [ControlCustomization("lblQuantityOnLine", false)]
        private TransparentStyledLabel m_lblQuantityOnLine;
        [ControlCustomization("lblQuantityUsed", false)]
        private TransparentStyledLabel m_lblQuantityUsed;
        private double m_quantityUsed;
        [ControlCustomization("lblQuantityWaste", false)]
        private TransparentStyledLabel m_lblQuantityWaste;
        private double m_quantityWaste;
        [ControlCustomization("lblQuantityRest", false)]
        private TransparentStyledLabel m_lblQuantityRest;
        private double m_quantityRest;
        private double m_quantityUom2Used;
        private double m_quantityUom2Waste;
        private double m_quantityUom2Rest;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;
        private double m_quantityUom2OnLine;
        [ControlCustomization("lblQuantityUom2OnLine", false)]
        private TransparentStyledLabel m_lblQuantityUom2OnLine;
        [ControlCustomization("lblQuantityUom2Used", false)]
        private TransparentStyledLabel m_lblQuantityUom2Used;
        [ControlCustomization("lblQuantityUom2Waste", false)]
        private TransparentStyledLabel m_lblQuantityUom2Waste;
        [ControlCustomization("lblQuantityUom2Rest", false)]
        private TransparentStyledLabel m_lblQuantityUom2Rest;

        private string m_uom2;
        private string m_uom;
        private string m_sscc;
        /// <summary>
        /// Indicates if a waste quantity has been set.
        /// </summary>
        private bool m_wasteIsUsed = false;

        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the ItemsToConsumeVisualizer class.
        /// </summary>
        public ItemsToConsumeVisualizer()
        {

        }

        /// <summary>
        /// Builds and positions the child labels. Each property setter calls LoadLabelText, which
        /// writes to those labels, so this has to run first.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        #region Handlers 

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }
        #endregion Handlers

        #region Properties
        /// <summary>
        /// Each setter follows the same pattern: store the field, then redraw all labels. The
        /// displayed text therefore always matches the latest values of all fields, not just the
        /// one that changed.
        /// </summary>
        public string BatchNumber
        {
            get
            { return m_batchNumber; }
            set
            {
                m_batchNumber = value;
                LoadLabelText();
            }
        }

        public string SSCC
        {
            get { return m_sscc; }
            set
            {
                m_sscc = value;
                LoadLabelText();
            }
        }

        public DateTime? BestBeforeDate
        {
            get
            { return m_bestBeforeDate; }
            set
            {
                m_bestBeforeDate = value;
                LoadLabelText();
            }
        }

        public double QuantityOnLine
        {
            get
            { return m_quantityOnLine; }
            set
            {
                m_quantityOnLine = value;
                LoadLabelText();
            }
        }

        public double QuantityUsed
        {
            get
            { return m_quantityUsed; }
            set
            {
                m_quantityUsed = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Assigning any value, even 0, sets m_wasteIsUsed. No code in this class clears that flag,
        /// so once a waste value is set the waste labels stay visible.
        /// </summary>
        public double QuantityWaste
        {
            get
            { return m_quantityWaste; }
            set
            {
                m_quantityWaste = value;
                m_wasteIsUsed = true;
                LoadLabelText();
            }
        }

        public double QuantityRest
        {
            get
            { return m_quantityRest; }
            set
            {
                m_quantityRest = value;
                LoadLabelText();
            }
        }

        public double QuantityUom2OnLine
        {
            get { return m_quantityUom2OnLine; }
            set
            {
                m_quantityUom2OnLine = value;
                LoadLabelText();
            }
        }

        public double QuantityUom2Used
        {
            get
            { return m_quantityUom2Used; }
            set
            {
                m_quantityUom2Used = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Shares the m_wasteIsUsed flag with QuantityWaste. Setting either waste property makes
        /// both waste labels visible at the next redraw.
        /// </summary>
        public double QuantityUom2Waste
        {
            get
            { return m_quantityUom2Waste; }
            set
            {
                m_quantityUom2Waste = value;
                m_wasteIsUsed = true;
                LoadLabelText();
            }
        }

        public double QuantityUom2Rest
        {
            get
            { return m_quantityUom2Rest; }
            set
            {
                m_quantityUom2Rest = value;
                LoadLabelText();
            }
        }

        public string Uom
        {
            get
            { return m_uom; }
            set
            {
                m_uom = value;
                LoadLabelText();
            }
        }

        public string Uom2
        {
            get
            { return m_uom2; }
            set
            {
                m_uom2 = value;
                LoadLabelText();
            }
        }
        #endregion Properties

        /// <summary>
        /// Writes the fields into the labels in one pass: dates and identifiers first, then the
        /// first-unit row, then the second-unit row, then visibility. Because visibility comes
        /// last, it reflects the final state of the flags and quantities.
        /// </summary>
        protected override void LoadLabelText()
        {
            // A null date gives an empty label. A set date is shown with ToShortDateString, whose
            // format depends on the current culture.
            if (m_bestBeforeDate.HasValue)
            {
                m_lblBestBeforeDate.Text = m_bestBeforeDate.Value.ToShortDateString();
            }
            else
            {
                m_lblBestBeforeDate.Text = "";
            }
            // The batch number and SSCC are shown exactly as stored, with no formatting. A null
            // value shows as empty text in a WinForms label.
            m_lblBatchNumber.Text = m_batchNumber;

            // The first-unit quantities are all formatted with m_uom. If the unit changes, the
            // next setter call updates all four labels.
            m_lblQuantityOnLine.Text = FormattingHelper.BuildQuantity(m_quantityOnLine, m_uom, false);
            m_lblQuantityWaste.Text = FormattingHelper.BuildQuantity(m_quantityWaste, m_uom, false);
            m_lblQuantityRest.Text = FormattingHelper.BuildQuantity(m_quantityRest, m_uom, false);
            m_lblQuantityUsed.Text = FormattingHelper.BuildQuantity(m_quantityUsed, m_uom, false);
            
            // The second-unit quantities are formatted with m_uom2, using the same call shape as
            // the first row.
            m_lblQuantityUom2OnLine.Text = FormattingHelper.BuildQuantity(m_quantityUom2OnLine, m_uom2, false);
            m_lblQuantityUom2Waste.Text = FormattingHelper.BuildQuantity(m_quantityUom2Waste, m_uom2, false);
            m_lblQuantityUom2Rest.Text = FormattingHelper.BuildQuantity(m_quantityUom2Rest, m_uom2, false);
            m_lblQuantityUom2Used.Text = FormattingHelper.BuildQuantity(m_quantityUom2Used, m_uom2, false);
            m_lblSSCC.Text = m_sscc;

            // Both waste labels start hidden from InitializeComponent and become visible only
            // after a waste setter has run.
            m_lblQuantityWaste.Visible = m_wasteIsUsed;
            m_lblQuantityUom2Waste.Visible = m_wasteIsUsed;
            // The second-unit on-line, rest and used labels show only when m_quantityUom2OnLine is
            // exactly nonzero. For example, 0.0 hides all three and 0.001 shows them. The
            // second-unit waste label is not tied to this test, so it can be visible while these
            // three are hidden.
            m_lblQuantityUom2OnLine.Visible = m_lblQuantityUom2Rest.Visible =
            m_lblQuantityUom2Used.Visible = m_quantityUom2OnLine != 0;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the User Control and optionally releases 
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose. When disposing is false, only
            // the base class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called last, so the base control disposes its own resources after this class
            // has disposed its components.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblQuantityRest = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityWaste = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityUsed = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityOnLine = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityUom2OnLine = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityUom2Used = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityUom2Waste = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityUom2Rest = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblQuantityRest
            // 
            this.m_lblQuantityRest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityRest.LocalizationKey = null;
            this.m_lblQuantityRest.Location = new System.Drawing.Point(686, 0);
            this.m_lblQuantityRest.Name = "m_lblQuantityRest";
            this.m_lblQuantityRest.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityRest.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY;
            this.m_lblQuantityRest.TabIndex = 0;
            this.m_lblQuantityRest.Text = "1234567890 pcs";
            this.m_lblQuantityRest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityRest.UseMnemonic = false;
            // 
            // m_lblQuantityWaste
            // 
            this.m_lblQuantityWaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityWaste.LocalizationKey = null;
            this.m_lblQuantityWaste.Location = new System.Drawing.Point(805, 0);
            this.m_lblQuantityWaste.Name = "m_lblQuantityWaste";
            this.m_lblQuantityWaste.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityWaste.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY;
            this.m_lblQuantityWaste.TabIndex = 0;
            this.m_lblQuantityWaste.Text = "1234567890 pcs";
            this.m_lblQuantityWaste.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityWaste.UseMnemonic = false;
            this.m_lblQuantityWaste.Visible = false;
            // 
            // m_lblQuantityUsed
            // 
            this.m_lblQuantityUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUsed.LocalizationKey = null;
            this.m_lblQuantityUsed.Location = new System.Drawing.Point(566, 0);
            this.m_lblQuantityUsed.Name = "m_lblQuantityUsed";
            this.m_lblQuantityUsed.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityUsed.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY;
            this.m_lblQuantityUsed.TabIndex = 0;
            this.m_lblQuantityUsed.Text = "1234567890 pcs";
            this.m_lblQuantityUsed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityUsed.UseMnemonic = false;
            // 
            // m_lblQuantityOnLine
            // 
            this.m_lblQuantityOnLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityOnLine.LocalizationKey = null;
            this.m_lblQuantityOnLine.Location = new System.Drawing.Point(446, 0);
            this.m_lblQuantityOnLine.Name = "m_lblQuantityOnLine";
            this.m_lblQuantityOnLine.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityOnLine.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BODY;
            this.m_lblQuantityOnLine.TabIndex = 0;
            this.m_lblQuantityOnLine.Text = "1234567890 pcs";
            this.m_lblQuantityOnLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityOnLine.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(3, -2);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(225, 30);
            this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SUBTITLE;
            this.m_lblBatchNumber.TabIndex = 0;
            this.m_lblBatchNumber.Text = "L-IOUYE3Y836TE6";
            this.m_lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(234, -1);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(203, 30);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SUBTITLE;
            this.m_lblBestBeforeDate.TabIndex = 0;
            this.m_lblBestBeforeDate.Text = "01/01/2008";
            this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(1, 51);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(299, 30);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.EMBOSSED;
            this.m_lblSSCC.TabIndex = 0;
            this.m_lblSSCC.Text = "123456789012345678";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_lblQuantityUom2OnLine
            // 
            this.m_lblQuantityUom2OnLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUom2OnLine.LocalizationKey = null;
            this.m_lblQuantityUom2OnLine.Location = new System.Drawing.Point(446, 46);
            this.m_lblQuantityUom2OnLine.Name = "m_lblQuantityUom2OnLine";
            this.m_lblQuantityUom2OnLine.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityUom2OnLine.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LABEL;
            this.m_lblQuantityUom2OnLine.TabIndex = 0;
            this.m_lblQuantityUom2OnLine.Text = "1234567890 kg";
            this.m_lblQuantityUom2OnLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityUom2OnLine.UseMnemonic = false;
            // 
            // m_lblQuantityUom2Used
            // 
            this.m_lblQuantityUom2Used.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUom2Used.LocalizationKey = null;
            this.m_lblQuantityUom2Used.Location = new System.Drawing.Point(566, 46);
            this.m_lblQuantityUom2Used.Name = "m_lblQuantityUom2Used";
            this.m_lblQuantityUom2Used.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityUom2Used.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LABEL;
            this.m_lblQuantityUom2Used.TabIndex = 0;
            this.m_lblQuantityUom2Used.Text = "1234567890 kg";
            this.m_lblQuantityUom2Used.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityUom2Used.UseMnemonic = false;
            // 
            // m_lblQuantityUom2Waste
            // 
            this.m_lblQuantityUom2Waste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUom2Waste.LocalizationKey = null;
            this.m_lblQuantityUom2Waste.Location = new System.Drawing.Point(805, 46);
            this.m_lblQuantityUom2Waste.Name = "m_lblQuantityUom2Waste";
            this.m_lblQuantityUom2Waste.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityUom2Waste.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LABEL;
            this.m_lblQuantityUom2Waste.TabIndex = 0;
            this.m_lblQuantityUom2Waste.Text = "1234567890 kg";
            this.m_lblQuantityUom2Waste.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityUom2Waste.UseMnemonic = false;
            this.m_lblQuantityUom2Waste.Visible = false;
            // 
            // m_lblQuantityUom2Rest
            // 
            this.m_lblQuantityUom2Rest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUom2Rest.LocalizationKey = null;
            this.m_lblQuantityUom2Rest.Location = new System.Drawing.Point(686, 46);
            this.m_lblQuantityUom2Rest.Name = "m_lblQuantityUom2Rest";
            this.m_lblQuantityUom2Rest.Size = new System.Drawing.Size(123, 50);
            this.m_lblQuantityUom2Rest.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LABEL;
            this.m_lblQuantityUom2Rest.TabIndex = 0;
            this.m_lblQuantityUom2Rest.Text = "1234567890 kg";
            this.m_lblQuantityUom2Rest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityUom2Rest.UseMnemonic = false;
            // 
            // ItemsToConsumeVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblQuantityUom2Rest);
            this.Controls.Add(this.m_lblQuantityRest);
            this.Controls.Add(this.m_lblQuantityUom2Waste);
            this.Controls.Add(this.m_lblQuantityUom2Used);
            this.Controls.Add(this.m_lblQuantityWaste);
            this.Controls.Add(this.m_lblQuantityUom2OnLine);
            this.Controls.Add(this.m_lblQuantityUsed);
            this.Controls.Add(this.m_lblQuantityOnLine);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Name = "ItemsToConsumeVisualizer";
            this.Size = new System.Drawing.Size(928, 98);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
