/*
 * Shows one item's document number, description, quantity, batch, best-before date and SSCC on a
 * touch-screen status strip, with a pop-up panel for extra text. Setters for item text and
 * quantity only store values while m_locked is true; OnLoad clears the lock and renders both from
 * the stored fields, after which every setter redraws at once. Batch, date and SSCC setters write
 * straight to their labels, hiding the value and its caption when given null. The info icon
 * appears when extra text exists and toggles the overlaid panel; clicking the panel hides it
 * again.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.WinGui.TouchScreen;

using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class ItemInfoVisualizer : StatusVisualizer
    {
        /// <summary>
        /// Stays true until OnLoad, so setters called before the control loads only store their
        /// values and rendering runs once.
        /// </summary>
        private Boolean m_locked = true;
        private String m_itemCode;
        private String m_itemDescription;
        private String m_itemBarcode;
        private String m_itemUom;
        private Double m_quantity;
        private Double? m_quantityTotal;

        public ItemInfoVisualizer()
            : base()
        {
            // Registers the info icon and the extra-text panel in the base-class lists named for
            // controls not raising MouseDown and Click, so both keep their own click handlers for
            // toggling the panel.
            m_listOfControlsNotThrowingMouseDown.Add(m_pbInfo);
            m_listOfControlsNotThrowingMouseDown.Add(m_lblAdditionalInfo);

            m_listOfControlsNotThrowingClick.Add(m_pbInfo);
            m_listOfControlsNotThrowingClick.Add(m_lblAdditionalInfo);
        }

        protected override void Init()
        {
            // Runs base initialization before the designer builds the child labels.
            base.Init();
            this.InitializeComponent();
        }

        /// <summary>
        /// Batchnumber text label
        /// </summary>
        public String MessageBatchnumber
        {
            set { m_lblBatchNumber_lbl.Text = value; }
        }

        /// <summary>
        /// BestBefore text label
        /// </summary>
        public String MessageBestBeforeDate
        {
            set { m_lblBestBeforeDate_lbl.Text = value; }
        }

        /// <summary>
        /// SSCC text label
        /// </summary>
        public String MessageSSCC
        {
            set { m_lblSSCC_lbl.Text = value; }
        }

        /// <summary>
        /// Quantity text label
        /// </summary>
        public String MessageQuantity
        {
            set { m_lblQuantity_lbl.Text = value; }
        }

        public String DocNum
        {
            set
            {
                m_lblDocNum.Text = value;
                // Only "0" hides the label; any other value leaves Visible as it was, so a label
                // hidden by "0" stays hidden after a later number.
                if (value == "0")
                    m_lblDocNum.Visible = false;
            }
        }

        public String ItemDescription
        {
            set
            {
                m_itemDescription = value;
                if (!m_locked)
                    this.UpdateItemText();
            }
        }

        public String ItemCode
        {
            set
            {
                m_itemCode = value;
                if (!m_locked)
                    this.UpdateItemText();
            }
        }

        public String ItemBarcode
        {
            set
            {
                m_itemBarcode = value;
                if (!m_locked)
                    this.UpdateItemText();
            }
        }

        public String ItemUOM
        {
            set
            {
                m_itemUom = value;
                if (!m_locked)
                    this.UpdateQuantity();
            }
        }

        public string BatchNumber
        {
            set
            {
                // Only null hides the row; an empty string still shows an empty value. On null the
                // old text is kept, just hidden.
                var isBatchNumber = value != null;
                if (isBatchNumber)
                {
                    m_lblBatchNumber.Text = value;
                }
                m_lblBatchNumber.Visible = isBatchNumber;
                m_lblBatchNumber_lbl.Visible = isBatchNumber;
            }
        }

        public DateTime? BestBeforeDate
        {
            set
            {
                var isBestBeforeDate = value.HasValue;
                if (isBestBeforeDate)
                {
                    // Formatted with the current culture's short date pattern.
                    m_lblBestBeforeDate.Text = value.Value.ToShortDateString();
                }
                m_lblBestBeforeDate.Visible = isBestBeforeDate;
                m_lblBestBeforeDate_lbl.Visible = isBestBeforeDate;
            }
        }

        public Double Quantity
        {
            set
            {
                m_quantity = value;
                if (!m_locked)
                    this.UpdateQuantity();
            }
        }

        public String AdditionalInfo
        {
            set
            {
                m_lblAdditionalInfo.Text = value;
                // Reads back the label's Text, so both null and "" hide the info icon.
                m_pbInfo.Visible = !string.IsNullOrEmpty(m_lblAdditionalInfo.Text);
            }
        }

        /// <summary>
        /// If set, prints after quantity like:
        /// 3/10 where 10 is quantity total
        /// If not set or not positive, prints only quantity without total
        /// </summary>
        public Double? QuantityTotal
        {
            set
            {
                m_quantityTotal = value;
                if (!m_locked)
                    this.UpdateQuantity();
            }
        }

        public string SSCC
        {
            set
            {
                var isSscc = value != null;

                if (isSscc)
                {
                    m_lblSSCC.Text = value;
                }
                m_lblSSCC.Visible = isSscc;
                m_lblSSCC_lbl.Visible = isSscc;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Unlock before rendering so later setter calls redraw straight away.
            m_locked = false;
            this.UpdateItemText();
            this.UpdateQuantity();

            base.OnLoad(e);
            // Done after base.OnLoad so the extra-text panel always starts hidden, whatever it
            // holds.
            m_lblAdditionalInfo.Visible = false;
        }

        private void UpdateItemText()
        {
            m_lblItem.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, m_itemBarcode);
        }

        private void UpdateQuantity()
        {
            // A negative quantity, e.g. -1, hides both the value and its caption instead of
            // printing it.
            if (m_quantity < 0)
            {
                m_lblQuantity.Visible = false;
                m_lblQuantity_lbl.Visible = false;
                return;
            }

            // A total of null, 0 or below prints the quantity alone; with quantity 3 and total 10
            // the total form is built instead.
            if (!m_quantityTotal.HasValue || m_quantityTotal.Value <= 0)
            {
                m_lblQuantity.Text = FormattingHelper.BuildQuantity(m_quantity, m_itemUom, false);
            }
            else
            {
                m_lblQuantity.Text = FormattingHelper.BuildQuantityTotalDescription(m_quantity, m_quantityTotal.Value, m_itemUom);
            }

            // Shown again here because an earlier negative quantity may have hidden both labels.
            m_lblQuantity.Visible = true;
            m_lblQuantity_lbl.Visible = true;
        }

        private void m_pbInfo_Click(Object sender, EventArgs e)
        {
            m_lblAdditionalInfo.Visible = !m_lblAdditionalInfo.Visible;
            // The panel overlaps the item and detail rows, so it is raised above them whenever it
            // is toggled.
            m_lblAdditionalInfo.BringToFront();
        }

        private void m_lblAdditionalInfo_Click(object sender, EventArgs e)
        {
            // The panel can only be clicked while shown, so in practice this hides it.
            m_lblAdditionalInfo.Visible = !m_lblAdditionalInfo.Visible;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
