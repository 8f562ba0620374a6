/*
 * Shows one production order on a touch-screen panel. Setting DocNum, Customer, ItemDescription or
 * DueDate stores the value and then rewrites all four labels through LoadLabelText.
 * ProductionOrderType and TordeniaProductionStatus only switch icons on or off, and
 * TordeniaBatchNum writes straight into its label.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class ProductionOrderVisualizer : VisualizerBase
    {
        private string m_docNum;
        private string m_customer;
        private string m_itemDescription;
        private DateTime m_dueDate;
        private string m_productionOrderType;
        private string m_tordeniaProductionStatus;

        public ProductionOrderVisualizer()
            : base()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public string ProductionOrderType
        {
            get
            {
                return m_productionOrderType;
            }
            set
            {
                m_productionOrderType = value;
                // "D" shows the disassembly icon panel. Any other value, null included, shows the
                // assembly panel, so exactly one of the two is visible.
                m_pnlAssembly.Visible = m_productionOrderType != "D";
                m_pnlDisassembly.Visible = m_productionOrderType == "D";
            }
        }

        public string TordeniaProductionStatus
        {
            get { return m_tordeniaProductionStatus; }
            set
            {
                m_tordeniaProductionStatus = value;
                // Only "S" shows the started icon; any other value, null included, hides it.
                m_pbStarted.Visible = m_tordeniaProductionStatus == "S";

            }
        }

        public string DocNum
        {
            get
            {
                return m_docNum;
            }
            set
            {
                m_docNum = value;
                LoadLabelText();
            }
        }

        public string Customer
        {
            get
            {
                return m_customer;
            }
            set
            {
                m_customer = value;
                LoadLabelText();
            }
        }

        public string ItemDescription
        {
            get
            {
                return m_itemDescription;
            }
            set
            {
                m_itemDescription = value;
                LoadLabelText();
            }
        }

        public DateTime DueDate
        {
            get
            {
                return m_dueDate;
            }
            set
            {
                m_dueDate = value;
                LoadLabelText();
            }
        }

        public string TordeniaBatchNum
        {
            get
            {
                return m_lblBatchNum.Text;
            }
            set
            {
                // Null or empty clears the label. Otherwise the value gets a prefix, so "42"
                // becomes "B: 42", and the getter returns this prefixed text rather than the value
                // that was set.
                m_lblBatchNum.Text = string.IsNullOrEmpty(value) ? null : "B: " + value;
            }
        }

        protected override void LoadLabelText()
        {
            m_lblProductDescription.Text = m_itemDescription;
            m_lblCustomer.Text = m_customer;
            // Until DueDate is set, the label shows the default DateTime as a short date.
            m_lblDueDate.Text = m_dueDate.ToShortDateString();
            m_lblDocNum.Text = m_docNum;
        }

        public int PreferredHeight
        {
            get
            {
                // Adds the customer label's height only when it has text, and 1 pixel when it is
                // empty. For example, a 89-pixel layMain plus a 25-pixel customer label gives 114.
                return layMain.Height + (string.IsNullOrEmpty(m_lblCustomer.Text) ? 1 : m_lblCustomer.Height);
            }
        }
    }
}
