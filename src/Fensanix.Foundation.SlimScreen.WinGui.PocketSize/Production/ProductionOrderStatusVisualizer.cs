/*
 * Shows the status of one production order on labels: the document number, the quantity to produce
 * with its unit, the item, the customer with address, the due date and remarks. Every property
 * setter stores its value and rebuilds all label texts at once through LoadLabelText, so setting
 * properties one by one rewrites every label each time. The labels come from InitializeComponent,
 * which Init runs after the base class setup, and they must exist before any property is set.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    public partial class ProductionOrderStatusVisualizer : StatusVisualizer
    {
        public ProductionOrderStatusVisualizer()
        {
        }

        protected override void Init()
        {
            base.Init();
            InitializeComponent();
        }

        #region Properties

        public string DocNum
        {
            get { return m_docNum; }
            set
            {
                m_docNum = value;
                LoadLabelText();
            }
        }

        public string Comments
        {
            get { return m_comments; }
            set
            {
                m_comments = value;
                LoadLabelText();
            }
        }
        public string CommentsLabelText
        {
            get { return m_commentLabelText; }
            set
            {
                m_commentLabelText = value;
                LoadLabelText();
            }
        }

        public string DueDateLabelText
        {
            get { return m_dueDateLabelText; }
            set
            {
                m_dueDateLabelText = value;
                LoadLabelText();
            }
        }

        public double QuantityToProduce
        {
            get { return m_quantityToProduce; }
            set
            {
                m_quantityToProduce = value;
                LoadLabelText();
            }
        }

        public string Customer
        {
            get { return m_customer; }
            set
            {
                m_customer = value;
                LoadLabelText();
            }
        }

        public string CustomerAddress
        {
            get { return m_customerAddress; }
            set
            {
                m_customerAddress = value;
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

        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                m_itemCode = value;
                LoadLabelText();
            }
        }

        public string Uom
        {
            get { return m_uom; }
            set
            {
                m_uom = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// A null due date is passed to BuildDate as is, and that helper decides what is shown for
        /// it.
        /// </summary>
        public DateTime? DueDate
        {
            get { return m_dueDate; }
            set
            {
                m_dueDate = value;
                LoadLabelText();
            }
        }

        #endregion

        protected override void LoadLabelText()
        {
            m_lblProductDescription.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, null);
            // Placeholder {2} puts "-" between customer and address only when an address is
            // present, and each carriage return in the address becomes ", ". For example, "Acme"
            // with "Main St\rTown" gives "Acme - Main St, Town", while an empty address gives
            // "Acme" followed by two spaces.
            m_lblCustomer.Text = String.Format("{0} {2} {1}", m_customer, Convert.ToString(string.IsNullOrEmpty(m_customerAddress) ? "" : m_customerAddress).Replace("\r", ", "), string.IsNullOrEmpty(m_customerAddress) ? "" : "-");
            m_lblDueDate.Text = FormattingHelper.BuildDate(m_dueDate);
            m_lbDocNum.Text = m_docNum;
            // The "#" prefix matches the quantity marker of the line visualizer; the unit and the
            // false flag are passed on to the formatting helper.
            m_lblQuantityToProduce.Text = "#" + FormattingHelper.BuildQuantity(m_quantityToProduce, m_uom, false);
            m_lblComments.Text = m_comments;
            // Both caption texts replace the designer texts on every call, so a caption left unset
            // shows empty instead of "Remarks:" or "Due Date".
            m_lblComments_LBL.Text = m_commentLabelText;
            m_lblDueDateLabel.Text = m_dueDateLabelText;
        }

        #region Fields

        private string m_docNum;
        private string m_customer;
        private string m_customerAddress = "";
        private string m_itemDescription;
        private string m_itemCode;
        private DateTime? m_dueDate;
        private double m_quantityToProduce;
        private string m_comments;
        private string m_commentLabelText;       
        private string m_uom;
        private string m_dueDateLabelText;

        #endregion
    }
}
