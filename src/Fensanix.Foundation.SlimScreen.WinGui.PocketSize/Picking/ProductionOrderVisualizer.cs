/*
 * Shows one production order as a small card: document number, order-type icons, status, item
 * description, input location, due date and batch number. Text properties store their value and
 * then call LoadLabelText, which rewrites every text label from the stored fields.
 * ProductionOrderType switches the icon panels. TordeniaProductionStatus reads the stored order
 * type, so set the type before the status. The child controls exist only after Init has run
 * InitializeComponent, so no setter can be used before that.
 */
using System;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public partial class ProductionOrderVisualizer : VisualizerBase
    {
        private int m_docNum;
        private string m_docNumAsString;
        private string m_itemDescription;
        private DateTime? m_dueDate;
        private string m_inputLocationCode;
        private string m_productionOrderType;
        private string m_tordeniaProductionStatus;

        public ProductionOrderVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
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

        public string DocNumAsString
        {
            get { return m_docNumAsString; }
            set
            {
                m_docNumAsString = value;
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

        public DateTime? DueDate
        {
            get { return m_dueDate; }
            set
            {
                m_dueDate = value;
                LoadLabelText();
            }
        }

        public string InputLocationCode
        {
            get { return m_inputLocationCode; }
            set
            {
                m_inputLocationCode = value;
                LoadLabelText();
            }
        }

        public string ProductionOrderType
        {
            get { return m_productionOrderType; }
            set
            {
                m_productionOrderType = value;

                // Exactly one panel is visible: "D" shows disassembly, "B" shows the Beas panel,
                // and any other value, null included, shows assembly.
                m_pnlAssembly.Visible = m_productionOrderType != "D" && m_productionOrderType != "B";
                m_pnlDisassembly.Visible = m_productionOrderType == "D";
                m_pnlBeasProduction.Visible = m_productionOrderType == "B";
            }
        }

        public string TordeniaProductionStatus
        {
            get { return m_tordeniaProductionStatus; }
            set
            {
                m_tordeniaProductionStatus = value;
                m_lblDocStatus.Text = value;
                // The started icon appears only for non-"B" orders whose status is "S"; "B" orders
                // show the status text instead.
                m_pbStarted.Visible = m_productionOrderType != "B" && m_tordeniaProductionStatus == "S";
                m_lblDocStatus.Visible = m_productionOrderType == "B";
            }
        }

        public string TordeniaBatchNum
        {
            get { return m_lblBatchNum.Text; }
            // An empty value clears the label. "42" becomes "B: 42", and the getter returns it
            // with that prefix.
            set { m_lblBatchNum.Text = string.IsNullOrEmpty(value) ? null : "B: " + value; }
        }

        protected override void LoadLabelText()
        {
            m_lblProductDescription.Text = m_itemDescription;
            m_lblDueDate.Text = FormattingHelper.BuildDate(m_dueDate);
            // A non-empty string number wins; otherwise the integer is shown, so an unset number
            // prints "0".
            m_lblDocNum.Text = !string.IsNullOrEmpty(m_docNumAsString) 
                ? m_docNumAsString
                : m_docNum.ToString();
            m_lblInputLocation.Text = m_inputLocationCode;
        }

        public int PreferredHeight
        {
            get
            {
                // An empty batch label adds 1 instead of its height. With the designer heights 48,
                // 34, 22 and 16, this gives 120 with a batch number and 105 without.
                return layDocNum.Height + m_lblProductDescription.Height + layPickLocAndDueDate.Height + (string.IsNullOrEmpty(m_lblBatchNum.Text) ? 1 : m_lblBatchNum.Height);
            }
        }
    }
}
