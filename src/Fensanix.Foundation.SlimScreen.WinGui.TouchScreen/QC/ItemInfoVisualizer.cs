#region

using System;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.QC
{
    /// <summary>In charge for visualizing item information</summary>
    public partial class ItemInfoVisualizer : StatusVisualizer
    {
        /// <summary>
        /// Item code, description and barcode are cached because the item label is rebuilt from all
        /// three whenever the description is set.
        /// </summary>
        private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarcode;

        #region Public Methods

        /// <summary />
        public ItemInfoVisualizer()
        {
        }

        #region Life cycle

        /// <summary>
        /// Initializes the object.
        /// </summary>
        protected override void Init()
        {
            // The base initialization runs before InitializeComponent, so the child labels don't
            // exist yet while the base class initializes.
            base.Init();

            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Item barcode
        /// </summary>
        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }

        /// <summary>
        /// Set document number.
        /// </summary>
        public int DocNum
        {
            set
            {
                m_lblDocNum.Text = value.ToString();
            }
        }

        /// <summary>
        /// Set item code field.
        /// </summary>
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Set item description field.
        /// </summary>
        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;

                // Only this setter rebuilds the label, so ItemCode and ItemBarcode must be set
                // before ItemDescription or the label shows stale values.
                FormatItemDescription();
                
            }
        }

        /// <summary>
        /// Sets batch number.
        /// </summary>
        public string BatchNumber
        {
            set
            {
                m_lblBatchNumber.Text = value;

                // The caption beside the batch number is hidden when there is no batch, so an
                // empty value shows no dangling "Batchnumber:" label.
                if (string.IsNullOrEmpty(m_lblBatchNumber.Text))
                {
                    m_lblBatchNumber_lbl.Visible = false;
                }
                else
                {
                    m_lblBatchNumber_lbl.Visible = true;
                }
              
            }
        }

        /// <summary>
        /// Sets batch number label text.
        /// </summary>
        public string BatchNumberLabelText
        {
            set
            {
                // This replaces the localized designer text, so calling it after load overrides
                // the caption taken from the localization key.
                m_lblBatchNumber_lbl.Text = value;
            }
        }

        private void FormatItemDescription()
        {
            m_lblItem.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, m_itemBarcode);
        }

        #endregion

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
