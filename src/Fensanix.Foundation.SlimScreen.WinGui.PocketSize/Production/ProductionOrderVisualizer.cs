/*
 * Shows one production order as a small control. The setters for document number, description,
 * line and due date store their field and then call LoadLabelText, which writes all four labels.
 * The order type chooses which of two icon panels is visible, and the status shows or hides the
 * play icon. The batch number lives only in its label's text. PreferredHeight adds up the heights
 * of the stacked parts so a caller can size the control.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    public partial class ProductionOrderVisualizer : VisualizerBase
    {
        /// <summary>
        /// These fields reach the labels only through LoadLabelText, so a field changed directly
        /// shows nothing until that method runs.
        /// </summary>
        private int m_docNum;
        private string m_itemDescription;
        private DateTime m_dueDate;
        private string m_productionLine;
        private string m_productionOrderType;
        private string m_tordeniaProductionStatus;
        
        #region Constructor
        
        public ProductionOrderVisualizer()
        {
        }
        
        #endregion

        #region Properties

        public int DocNum
        {
            get { return this.m_docNum; }
            set
            {
                m_docNum = value;
                // LoadLabelText rewrites all four labels from their fields, so an unset DueDate
                // shows the short date of DateTime.MinValue.
                LoadLabelText();
            }
        }

        public string ItemDescription
        {
            get { return this.m_itemDescription; }
            set
            {
                m_itemDescription = value;
                LoadLabelText();
            }
        }

        public string ProductionLine
        {
            get { return this.m_productionLine; }
            set
            {
                m_productionLine = value;
                LoadLabelText();
            }
        }

        public DateTime DueDate
        {
            get { return this.m_dueDate; }
            set
            {
                m_dueDate = value;
                LoadLabelText();
            }
        }

        public string ProductionOrderType
        {
            get { return this.m_productionOrderType; }
            set
            {
                m_productionOrderType = value;
                // Only "D" shows the disassembly panel. Any other value, null included, shows the
                // assembly panel, so exactly one panel is visible after each set.
                m_pnlAssembly.Visible = m_productionOrderType != "D";
                m_pnlDisassembly.Visible = m_productionOrderType == "D";
            }
        }

        public string TordeniaProductionStatus
        {
            get { return this.m_tordeniaProductionStatus; }
            set
            {
                m_tordeniaProductionStatus = value;
                // Only "S" shows the play icon; the designer starts it hidden.
                m_pbStarted.Visible = (m_tordeniaProductionStatus == "S");
            }
        }

        public string TordeniaBatchNum
        {
            get { return m_lblBatchNum.Text; }
            // Null or empty clears the label. Any other value gets a prefix, so setting "42" then
            // reading back gives "B: 42".
            set { m_lblBatchNum.Text = string.IsNullOrEmpty(value) ? null : "B: " + value; }
        }
        #endregion

        #region Overrides

        protected override void LoadLabelText()
        {
            m_lblProductDescription.Text = m_itemDescription;
            // ToShortDateString formats with the current culture.
            m_lblDueDate.Text = m_dueDate.ToShortDateString();
            m_lblDocNum.Text = m_docNum.ToString();
            m_lblProductionLine.Text = m_productionLine;
        }
        #endregion

        #region Properties

        /// <summary>
        /// It shows how tall this control will be when it will be displayed with all it's content.
        /// </summary>
        public int PreferredHeight
        {
            get
            {
                // An empty batch label adds only 1 pixel instead of its full height.
                int batchNumHeight =
                    string.IsNullOrEmpty(m_lblBatchNum.Text) ?
                    1 : m_lblBatchNum.Height;

                return layDocNum.Height +
                       m_lblProductDescription.Height +
                       layPickLocAndDueDate.Height +
                       batchNumHeight;
            }
        }

        #endregion
    }
}
