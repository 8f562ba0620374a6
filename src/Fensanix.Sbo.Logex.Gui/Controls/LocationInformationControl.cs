/*
 * Fills the labels from a LocationImageInfo once, when the control loads. The header line is a
 * localized type prefix joined to the location code and name, and the document number is shown
 * only when one exists. Items and quantities are built in one pass into two multi-line labels side
 * by side. The texts are chosen from localized resources by the location image type. The designer
 * layout puts the column headers in a tinted strip and uses 1-pixel panels as divider lines.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Panel for one location: type, code and name, production document number, and the items held
    /// there with their quantities in two side-by-side columns.
    /// </summary>
    public class LocationInformationControl : BaseUserControl
    {
        #region Methods

        /// <summary>
        /// Null means nothing has been assigned, and the Load handler then changes no label.
        /// </summary>
        private LocationImageInfo m_locInfo;
        private IContainer components;
        private Label m_lblItem;
        private Label m_lblDocumentNumber;
        private Label m_lblQuantity;
        private Label m_lblLocationInfo;
        private Label m_lblItemHeader;
        private Label m_lblQuantityHeader;
        /// <summary>
        /// panel2 (1x190) is the vertical line between the item and quantity columns, and panel4
        /// (498x1) is the bottom rule; panel3 holds the two header labels.
        /// </summary>
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;

        /// <summary>
        /// Read only in the Load handler, so it must be set before the control is first shown;
        /// later assignments are not displayed.
        /// </summary>
        public LocationImageInfo LocationImageInfo
        {
            get { return m_locInfo; }
            set { m_locInfo = value; }
        }

        #endregion

        #region Constructors

        public LocationInformationControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event processing

        /// <summary>
        /// Runs once on load. With no location info set, every label keeps its designer placeholder
        /// text.
        /// </summary>
        private void LocationInformationControl_Load(object sender, EventArgs e)
        {
            if (m_locInfo != null)
            {
                // These defaults stay empty for any type the switch does not match, so the
                // concatenations below add nothing for them.
                string locationTypeName = "";
                string documentNumberInfo = "";
                string itemHeader = "";
                string quantityHeader = "";

                // Only a production line gets a document-number prefix; silos leave it empty. Any
                // other type leaves all four strings empty, so only code and name appear.
                switch (m_locInfo.LocImage.LocationImageType)
                {
                    case TordeniaLocationImageTypes.ProductionLine:
                        locationTypeName = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblProductionLine");
                        documentNumberInfo = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblDocumentNumberInfoProductionLine");
                        itemHeader = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblItemHeaderProductionLine");
                        quantityHeader = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblQuantityHeaderProductionLine");
                        break;
                    // All four silo fill levels share the same texts, so the panel does not show
                    // which level applies.
                    case TordeniaLocationImageTypes.Silo25:
                    case TordeniaLocationImageTypes.Silo50:
                    case TordeniaLocationImageTypes.Silo75:
                    case TordeniaLocationImageTypes.Silo100:
                        locationTypeName = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblSilo");
                        itemHeader = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblItemHeaderSilo");
                        quantityHeader = LocalizerHelper.GetMessage(ScreenLocalizer, "Logex.AddOn.LocationInformationControl.LblQuantityHeaderSilo");
                        break;
                }
                
                // The localized type name is joined directly to the code, so any spacing must come
                // from the resource text.
                m_lblLocationInfo.Text = locationTypeName + m_locInfo.LocationCode + " - " + m_locInfo.LocationName;

                // If the prefix text were "Doc " and DocNum were 1234, the label would read "Doc
                // 1234". A silo has an empty prefix, so its number would appear bare.
                if (m_locInfo.DocNum.HasValue)
                {
                    m_lblDocumentNumber.Text = documentNumberInfo + m_locInfo.DocNum.Value.ToString();
                }
                else
                {
                    // Set to empty so the placeholder text does not show when there is no
                    // document.
                    m_lblDocumentNumber.Text = "";
                }

                // Cleared first so a null item list shows empty columns instead of the designer
                // placeholders.
                m_lblItem.Text = null;
                m_lblQuantity.Text = null;
                
                // Null here keeps both columns blank from the reset above.
                if (m_locInfo.ListOfItemInfoQuantity != null)
                {
                    StringBuilder itemText = new StringBuilder();
                    StringBuilder quantityText = new StringBuilder();

                    // The separator is empty for the first row and a line break afterwards, so two
                    // items give "A" + newline + "B" with no trailing break.
                    string newLine = "";
                    // The keys are item info objects and the values are their quantities. Both
                    // columns follow the same enumeration order of this dictionary.
                    foreach (var item in m_locInfo.ListOfItemInfoQuantity.Keys)
                    {
                        // Both columns get a row in the same pass, so line N of the quantity label
                        // belongs to line N of the item label. That holds only while each entry
                        // fits on one line of its fixed-width label.
                        itemText.Append(newLine);
                        // The null third argument is passed as is to the description builder.
                        itemText.Append(FormattingHelper.BuildItemDescription(item.ItemCode, item.Description, null));

                        quantityText.Append(newLine);
                        // Formatted with that item's own decimal count and inventory unit.
                        quantityText.Append(FormattingHelper.FormatQuantity(m_locInfo.ListOfItemInfoQuantity[item], item.UomDecimals, item.InventoryUom));         

                        // Set only after the first row has been appended, so every later row is
                        // preceded by exactly one line break.
                        newLine = Environment.NewLine;
                    }

                    // An empty dictionary gives empty strings here, so it looks the same as a null
                    // list.
                    m_lblItem.Text = itemText.ToString();
                    m_lblQuantity.Text = quantityText.ToString();
                }

                // The headers are set outside the item check, so they follow the location type
                // even when no items are listed; for types the switch does not match, they are
                // blanked.
                m_lblItemHeader.Text = itemHeader;
                m_lblQuantityHeader.Text = quantityHeader;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose call, not when
            // finalizing.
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
            this.m_lblItem = new System.Windows.Forms.Label();
            this.m_lblDocumentNumber = new System.Windows.Forms.Label();
            this.m_lblQuantity = new System.Windows.Forms.Label();
            this.m_lblLocationInfo = new System.Windows.Forms.Label();
            this.m_lblItemHeader = new System.Windows.Forms.Label();
            this.m_lblQuantityHeader = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblItem
            // 
            this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItem.Location = new System.Drawing.Point(3, 68);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(296, 177);
            this.m_lblItem.TabIndex = 0;
            this.m_lblItem.Text = "Itemcode -test";
            // 
            // m_lblDocumentNumber
            // 
            this.m_lblDocumentNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDocumentNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDocumentNumber.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.m_lblDocumentNumber.Location = new System.Drawing.Point(192, 1);
            this.m_lblDocumentNumber.Name = "m_lblDocumentNumber";
            this.m_lblDocumentNumber.Size = new System.Drawing.Size(307, 36);
            this.m_lblDocumentNumber.TabIndex = 0;
            this.m_lblDocumentNumber.Text = "DocNumber DocNumber DocNumber DocNumber DocNumber DocNumber DocNumber DocNumber ";
            this.m_lblDocumentNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblQuantity.Location = new System.Drawing.Point(314, 68);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(183, 177);
            this.m_lblQuantity.TabIndex = 0;
            this.m_lblQuantity.Text = "Quantity";
            // 
            // m_lblLocationInfo
            // 
            this.m_lblLocationInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblLocationInfo.Location = new System.Drawing.Point(0, 2);
            this.m_lblLocationInfo.Name = "m_lblLocationInfo";
            this.m_lblLocationInfo.Size = new System.Drawing.Size(186, 35);
            this.m_lblLocationInfo.TabIndex = 1;
            this.m_lblLocationInfo.Text = "Location - NameLocation - NameLocation - NameLocation - Name";
            // 
            // m_lblItemHeader
            // 
            this.m_lblItemHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItemHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblItemHeader.Location = new System.Drawing.Point(0, 5);
            this.m_lblItemHeader.Name = "m_lblItemHeader";
            this.m_lblItemHeader.Size = new System.Drawing.Size(307, 18);
            this.m_lblItemHeader.TabIndex = 2;
            this.m_lblItemHeader.Text = "Item";
            // 
            // m_lblQuantityHeader
            // 
            this.m_lblQuantityHeader.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblQuantityHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblQuantityHeader.Location = new System.Drawing.Point(312, 5);
            this.m_lblQuantityHeader.Name = "m_lblQuantityHeader";
            this.m_lblQuantityHeader.Size = new System.Drawing.Size(182, 18);
            this.m_lblQuantityHeader.TabIndex = 2;
            this.m_lblQuantityHeader.Text = "Quantity";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel2.Location = new System.Drawing.Point(305, 60);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 190);
            this.panel2.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.m_lblItemHeader);
            this.panel3.Controls.Add(this.m_lblQuantityHeader);
            this.panel3.Location = new System.Drawing.Point(0, 34);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(500, 28);
            this.panel3.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel4.Location = new System.Drawing.Point(1, 249);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(498, 1);
            this.panel4.TabIndex = 5;
            // 
            // LocationInformationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.m_lblLocationInfo);
            this.Controls.Add(this.m_lblDocumentNumber);
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblItem);
            this.Name = "LocationInformationControl";
            this.Size = new System.Drawing.Size(500, 250);
            this.Load += new System.EventHandler(this.LocationInformationControl_Load);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
