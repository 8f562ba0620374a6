/*
 * Shows the state of one production order on a touch screen: the item, customer, due date,
 * quantity with unit, remarks, batch text and a small icon strip. Callers set the public
 * properties. Each setter stores its value in a backing field and calls LoadLabelText, which
 * rebuilds the text of all labels from those fields, using FormattingHelper for the item, date and
 * quantity. InitializeComponent builds the controls and is called from Init. IsDisassembly
 * switches between two icon panels that overlap.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.TouchScreen;
using TSLabel = Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel;
using PictureBox = System.Windows.Forms.PictureBox;
namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Represents production order status visualizer
    /// </summary>
    public class ProductionOrderStatusVisualizer : StatusVisualizer
    {
        /// <summary>
        /// The text fields stay null until their setters run, and LoadLabelText passes them to the
        /// labels unchanged.
        /// </summary>
        private string m_docNum = null;
        private string m_customer = null;
        private string m_itemDescription = null;
        private string m_itemCode = null;
        /// <summary>
        /// Nullable, so an order without a due date can be stored; LoadLabelText passes null
        /// straight to FormattingHelper.BuildDate, and that method's output decides what the due
        /// date label shows.
        /// </summary>
        private DateTime? m_dueDate = null;
        /// <summary>
        /// This starts at 0, so the quantity label shows the formatted zero until a value is set.
        /// </summary>
        private double m_quantityToProduce = 0;
        private string m_comments = null;
        private string m_prodBatchInformation = null;
        /// <summary>
        /// This is the caption shown beside the remarks, not the remarks themselves, which are kept
        /// in m_comments.
        /// </summary>
        private string m_commentLabelText = null;
        /// <summary>
        /// Used only together with m_quantityToProduce in BuildQuantity, so the unit shows on the
        /// quantity label and nowhere else.
        /// </summary>
        private string m_uom = null;
        private string m_dueDateLabelText = null;

        /// <summary>
        /// Component Container
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Product description label
        /// </summary>
        [ControlCustomization("lblProductDescription", false)]
        private TSLabel m_lblProductDescription;

        /// <summary>
        /// Doc Num label
        /// </summary>
        [ControlCustomization("lbDocNum", false)]
        private TSLabel m_lbDocNum;

        /// <summary>
        /// Customer label
        /// </summary>
        [ControlCustomization("lblCustomer", false)]
        private TSLabel m_lblCustomer;

        /// <summary>
        /// Due date label
        /// </summary>
        [ControlCustomization("lblDueDate", false)]
        private TSLabel m_lblDueDate;

        /// <summary>
        /// Qty to produce label
        /// </summary>
        [ControlCustomization("lblQuantityToProduce", false)]
        private TSLabel m_lblQuantityToProduce;

        /// <summary>
        /// Comments lbl
        /// </summary>
        [ControlCustomization("lblComments_LBL", false)]
        private TSLabel m_lblComments_LBL;

        /// <summary>
        /// Comments
        /// </summary>
        [ControlCustomization("lblComments", false)]
        private TSLabel m_lblComments;

        /// <summary>
        /// Due date label
        /// </summary>
        [ControlCustomization("lblDueDateLabel", false)]
        private TSLabel m_lblDueDateLabel;

        /// <summary>
        /// Assembly visualization panel
        /// </summary>
        private Panel m_pnlAssembly;
        /// <summary>
        /// Icons of the assembly panel, from left to right: green, blue and yellow cubes at x 0, 24
        /// and 48, the arrow at 73, and the grouped cubes at 92. No code changes their images after
        /// InitializeComponent.
        /// </summary>
        private PictureBox m_pbCubes;
        private PictureBox m_pbArrow;
        private PictureBox m_pbCubeBlue;
        private PictureBox m_pbCubeYellow;
        private PictureBox m_pbCubeGreen;

        /// <summary>
        /// Disassembly visualization panel
        /// </summary>
        private Panel m_pnlDisassembly;
        /// <summary>
        /// Icons of the disassembly panel, laid out as the mirror of the assembly panel: grouped
        /// cubes at x 0, the arrow at 32, then green, blue and yellow cubes at 50, 74 and 98.
        /// </summary>
        private PictureBox m_pbCubesD;
        private PictureBox m_pbArrowD;
        private PictureBox m_pbCubeBlueD;
        private PictureBox m_pbCubeYellowD;
        private PictureBox m_pbCubeGreenD;

        /// <summary>
        /// Prod batch information
        /// </summary>
        [ControlCustomization("lblProdBatchInfo", false)]
        private TSLabel m_lblProdBatchInfo;

        /// <summary>
        /// Creates a new instance of the ProductionOrderStatusVisualizer class
        /// </summary>
        public ProductionOrderStatusVisualizer()
        {
        }

        /// <summary>
        /// A method for initialization.
        /// </summary>
        protected override void Init()
        {
            // base.Init runs before the controls exist. InitializeComponent must follow it, and
            // every setter here touches the labels or panels, so setting any property before Init
            // throws a NullReferenceException.
            base.Init();
            // The labels keep the designer sample texts, such as "1234567890" and "Batch 1 of 8",
            // until LoadLabelText runs, which in the code shown happens on the first property set.
            InitializeComponent();
        }


        /// <summary>
        /// Getter/setter for document number
        /// </summary>
        public string DocNum
        {
            // Returns the stored field, not the label text, so it gives back exactly what was last
            // assigned.
            get { return m_docNum; }
            set
            {
                m_docNum = value;
                // Each setter rewrites every label, not only its own, even when the value is
                // unchanged. Setting several properties repeats the full refresh once per
                // property.
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for comments
        /// </summary>
        public string Comments
        {
            get { return m_comments; }
            set
            {
                m_comments = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for prodbatchinformation
        /// </summary>
        public string ProdBatchInformation
        {
            get { return m_prodBatchInformation; }
            set
            {
                m_prodBatchInformation = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for comments label text
        /// </summary>
        public string CommentsLabelText
        {
            get { return m_commentLabelText; }
            set
            {
                m_commentLabelText = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for due date label text
        /// </summary>
        public string DueDateLabelText
        {
            get { return m_dueDateLabelText; }
            set
            {
                m_dueDateLabelText = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for QuantityToProduce
        /// </summary>
        public double QuantityToProduce
        {
            get { return m_quantityToProduce; }
            set
            {
                // For example, setting 12.5 writes "#" followed by whatever BuildQuantity returns
                // for 12.5 and the current m_uom. Setting Uom afterwards rebuilds the label with
                // the new unit, so the order of the two sets does not matter.
                m_quantityToProduce = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for Customer
        /// </summary>
        public string Customer
        {
            get { return m_customer; }
            set
            {
                m_customer = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for ItemDescription
        /// </summary>
        public string ItemDescription
        {
            get { return m_itemDescription; }
            set
            {
                // If only ItemDescription has been set, BuildItemDescription is called with a null
                // item code. Both values are read on every refresh.
                m_itemDescription = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for ItemCode
        /// </summary>
        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                // The item code has no label of its own; it appears only through the combined
                // product description text.
                m_itemCode = value;
                LoadLabelText();
            }
        }
        
        /// <summary>
        /// Getter/setter for uom
        /// </summary>
        public String Uom
        {
            get { return m_uom; }
            set
            {
                m_uom = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for DueDate
        /// </summary>
        public DateTime? DueDate
        {
            get { return m_dueDate; }
            set
            {
                // Assigning null clears the stored date, and the refresh passes that null on to
                // BuildDate.
                m_dueDate = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Getter/setter for IsDisassembly 
        /// </summary>
        public Boolean IsDisassembly 
        {
            // There is no backing field, so the panel's visibility is the state. Control.Visible
            // reads false while this control or a parent is hidden, so the getter can return false
            // after IsDisassembly was set to true.
            get { return m_pnlDisassembly.Visible; }
            // Unlike the other setters, this one does not call LoadLabelText, because it changes
            // only which icon panel is visible and no label text.
            set
            {
                // Both panels share the same location and size, so exactly one is shown at a time.
                // The designer starts with disassembly hidden, which makes assembly the default.
                m_pnlDisassembly.Visible = value;
                // Setting false hides the disassembly panel and shows the assembly panel again,
                // which is the same layout the designer starts with.
                m_pnlAssembly.Visible = !value;
            }
        }

        /// <summary>
        /// A method for loading text of all labels in visualizer.
        /// It is called after every set of any field, because any modification
        /// in that must be reflected to the visuallizer.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Item code and item description share one label, so changing either one rebuilds the
            // combined text.
            m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription);

            // Customer, document number, remarks, caption and batch fields are copied to their
            // labels without formatting, so null or empty values reach the labels as they are.
            m_lblCustomer.Text = m_customer;
            m_lblDueDate.Text = FormattingHelper.BuildDate(m_dueDate);
            m_lbDocNum.Text = m_docNum;
            // The "#" prefix is always placed before the formatted quantity and unit, as in the
            // designer sample "#890".
            m_lblQuantityToProduce.Text = "#" + FormattingHelper.BuildQuantity(m_quantityToProduce, m_uom);
            // This label has no designer text and is anchored on all four sides, so long remarks
            // get more room as the control grows.
            m_lblComments.Text = m_comments;
            // Overwrites the designer caption "Remarks:" with CommentsLabelText, so this caption
            // is blank until that property has been set.
            m_lblComments_LBL.Text = m_commentLabelText;
            // Captions come from CommentsLabelText and DueDateLabelText, so the designer captions
            // "Remarks:" and "Due Date" last only until the first refresh.
            m_lblDueDateLabel.Text = m_dueDateLabelText;
            // The batch label is anchored to the bottom right, so it keeps its corner when the
            // control is resized.
            m_lblProdBatchInfo.Text = m_prodBatchInformation;
        }

        /// <summary>
        /// Releases used resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true; when disposing is false, only
            // the base call below runs.
            if (disposing && (components != null))
            {
                // Disposing the container disposes the components it holds.
                components.Dispose();
            }

            // This runs even when not disposing, so the base class can release its own resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Initializes internal fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lbDocNum = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblCustomer = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblDueDate = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityToProduce = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblComments_LBL = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblComments = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblDueDateLabel = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pnlAssembly = new System.Windows.Forms.Panel();
            this.m_pbCubes = new System.Windows.Forms.PictureBox();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbCubeBlue = new System.Windows.Forms.PictureBox();
            this.m_pbCubeYellow = new System.Windows.Forms.PictureBox();
            this.m_pbCubeGreen = new System.Windows.Forms.PictureBox();
            this.m_pnlDisassembly = new System.Windows.Forms.Panel();
            this.m_pbCubesD = new System.Windows.Forms.PictureBox();
            this.m_pbArrowD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeBlueD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeYellowD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeGreenD = new System.Windows.Forms.PictureBox();
            this.m_lblProdBatchInfo = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pnlAssembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreen)).BeginInit();
            this.m_pnlDisassembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubesD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrowD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlueD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellowD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreenD)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(2, 0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(713, 54);
            this.m_lblProductDescription.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentFirstRow;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description Product description Product description Product description Pr" +
    "oduct description";
            this.m_lblProductDescription.UseMnemonic = false;
            //
            // m_lbDocNum
            //
            this.m_lbDocNum.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.m_lbDocNum.LocalizationKey = null;
            this.m_lbDocNum.Location = new System.Drawing.Point(762, 37);
            this.m_lbDocNum.Name = "m_lbDocNum";
            this.m_lbDocNum.Size = new System.Drawing.Size(198, 34);
            this.m_lbDocNum.Style = Foundation.WinGui.TransparentLabelStyle.HeaderTitle;
            this.m_lbDocNum.TabIndex = 15;
            this.m_lbDocNum.Text = "1234567890";
            this.m_lbDocNum.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.m_lbDocNum.UseMnemonic = false;
            // 
            // m_lblCustomer
            // 
            this.m_lblCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblCustomer.LocalizationKey = null;
            this.m_lblCustomer.Location = new System.Drawing.Point(2, 45);
            this.m_lblCustomer.Name = "m_lblCustomer";
            this.m_lblCustomer.Size = new System.Drawing.Size(767, 26);
            this.m_lblCustomer.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentSecondRow;
            this.m_lblCustomer.TabIndex = 0;
            this.m_lblCustomer.Text = "Customer";
            this.m_lblCustomer.UseMnemonic = false;
            // 
            // m_lblDueDate
            // 
            this.m_lblDueDate.LocalizationKey = null;
            this.m_lblDueDate.Location = new System.Drawing.Point(222, 65);
            this.m_lblDueDate.Name = "m_lblDueDate";
            this.m_lblDueDate.Size = new System.Drawing.Size(400, 26);
            this.m_lblDueDate.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentSecondRow;
            this.m_lblDueDate.TabIndex = 0;
            this.m_lblDueDate.Text = "Due Date";
            this.m_lblDueDate.UseMnemonic = false;
            // 
            // m_lblQuantityToProduce
            // 
            this.m_lblQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToProduce.LocalizationKey = null;
            this.m_lblQuantityToProduce.Location = new System.Drawing.Point(706, 3);
            this.m_lblQuantityToProduce.Name = "m_lblQuantityToProduce";
            this.m_lblQuantityToProduce.Size = new System.Drawing.Size(254, 34);
            this.m_lblQuantityToProduce.Style = Foundation.WinGui.TransparentLabelStyle.HeaderTitle;
            this.m_lblQuantityToProduce.TabIndex = 15;
            this.m_lblQuantityToProduce.Text = "#890";
            this.m_lblQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantityToProduce.UseMnemonic = false;
            // 
            // m_lblComments_LBL
            // 
            this.m_lblComments_LBL.LocalizationKey = null;
            this.m_lblComments_LBL.Location = new System.Drawing.Point(2, 86);
            this.m_lblComments_LBL.Name = "m_lblComments_LBL";
            this.m_lblComments_LBL.Size = new System.Drawing.Size(168, 26);
            this.m_lblComments_LBL.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentSecondRow;
            this.m_lblComments_LBL.TabIndex = 0;
            this.m_lblComments_LBL.Text = "Remarks:";
            this.m_lblComments_LBL.UseMnemonic = false;
            // 
            // m_lblComments
            // 
            this.m_lblComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblComments.LocalizationKey = null;
            this.m_lblComments.Location = new System.Drawing.Point(169, 86);
            this.m_lblComments.Name = "m_lblComments";
            this.m_lblComments.Size = new System.Drawing.Size(656, 53);
            this.m_lblComments.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentSecondRow;
            this.m_lblComments.TabIndex = 0;
            this.m_lblComments.UseMnemonic = false;
            // 
            // m_lblDueDateLabel
            // 
            this.m_lblDueDateLabel.LocalizationKey = null;
            this.m_lblDueDateLabel.Location = new System.Drawing.Point(2, 65);
            this.m_lblDueDateLabel.Name = "m_lblDueDateLabel";
            this.m_lblDueDateLabel.Size = new System.Drawing.Size(221, 26);
            this.m_lblDueDateLabel.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentSecondRow;
            this.m_lblDueDateLabel.TabIndex = 0;
            this.m_lblDueDateLabel.Text = "Due Date";
            this.m_lblDueDateLabel.UseMnemonic = false;
            // 
            // m_pnlAssembly
            // 
            this.m_pnlAssembly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pnlAssembly.Controls.Add(this.m_pbCubes);
            this.m_pnlAssembly.Controls.Add(this.m_pbArrow);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeBlue);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeYellow);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeGreen);
            this.m_pnlAssembly.Location = new System.Drawing.Point(0, 115);
            this.m_pnlAssembly.Name = "m_pnlAssembly";
            this.m_pnlAssembly.Size = new System.Drawing.Size(124, 32);
            this.m_pnlAssembly.TabIndex = 23;
            // 
            // m_pbCubes
            // 
            this.m_pbCubes.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cubes;
            this.m_pbCubes.Location = new System.Drawing.Point(92, 0);
            this.m_pbCubes.Name = "m_pbCubes";
            this.m_pbCubes.Size = new System.Drawing.Size(32, 32);
            this.m_pbCubes.TabIndex = 4;
            this.m_pbCubes.TabStop = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.FromToArrow;
            this.m_pbArrow.Location = new System.Drawing.Point(73, 4);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(18, 19);
            this.m_pbArrow.TabIndex = 3;
            this.m_pbArrow.TabStop = false;
            // 
            // m_pbCubeBlue
            // 
            this.m_pbCubeBlue.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_blue;
            this.m_pbCubeBlue.Location = new System.Drawing.Point(24, 0);
            this.m_pbCubeBlue.Name = "m_pbCubeBlue";
            this.m_pbCubeBlue.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeBlue.TabIndex = 2;
            this.m_pbCubeBlue.TabStop = false;
            // 
            // m_pbCubeYellow
            // 
            this.m_pbCubeYellow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_yellow;
            this.m_pbCubeYellow.Location = new System.Drawing.Point(48, 0);
            this.m_pbCubeYellow.Name = "m_pbCubeYellow";
            this.m_pbCubeYellow.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeYellow.TabIndex = 1;
            this.m_pbCubeYellow.TabStop = false;
            // 
            // m_pbCubeGreen
            // 
            this.m_pbCubeGreen.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_green;
            this.m_pbCubeGreen.Location = new System.Drawing.Point(0, 0);
            this.m_pbCubeGreen.Name = "m_pbCubeGreen";
            this.m_pbCubeGreen.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeGreen.TabIndex = 0;
            this.m_pbCubeGreen.TabStop = false;
            // 
            // m_pnlDisassembly
            // 
            this.m_pnlDisassembly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubesD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbArrowD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeBlueD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeYellowD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeGreenD);
            this.m_pnlDisassembly.Location = new System.Drawing.Point(0, 115);
            this.m_pnlDisassembly.Name = "m_pnlDisassembly";
            this.m_pnlDisassembly.Size = new System.Drawing.Size(124, 32);
            this.m_pnlDisassembly.TabIndex = 22;
            this.m_pnlDisassembly.Visible = false;
            // 
            // m_pbCubesD
            // 
            this.m_pbCubesD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cubes;
            this.m_pbCubesD.Location = new System.Drawing.Point(0, 0);
            this.m_pbCubesD.Name = "m_pbCubesD";
            this.m_pbCubesD.Size = new System.Drawing.Size(32, 32);
            this.m_pbCubesD.TabIndex = 4;
            this.m_pbCubesD.TabStop = false;
            // 
            // m_pbArrowD
            // 
            this.m_pbArrowD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.FromToArrow;
            this.m_pbArrowD.Location = new System.Drawing.Point(32, 5);
            this.m_pbArrowD.Name = "m_pbArrowD";
            this.m_pbArrowD.Size = new System.Drawing.Size(18, 15);
            this.m_pbArrowD.TabIndex = 3;
            this.m_pbArrowD.TabStop = false;
            // 
            // m_pbCubeBlueD
            // 
            this.m_pbCubeBlueD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_blue;
            this.m_pbCubeBlueD.Location = new System.Drawing.Point(74, 0);
            this.m_pbCubeBlueD.Name = "m_pbCubeBlueD";
            this.m_pbCubeBlueD.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeBlueD.TabIndex = 2;
            this.m_pbCubeBlueD.TabStop = false;
            // 
            // m_pbCubeYellowD
            // 
            this.m_pbCubeYellowD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_yellow;
            this.m_pbCubeYellowD.Location = new System.Drawing.Point(98, 0);
            this.m_pbCubeYellowD.Name = "m_pbCubeYellowD";
            this.m_pbCubeYellowD.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeYellowD.TabIndex = 1;
            this.m_pbCubeYellowD.TabStop = false;
            // 
            // m_pbCubeGreenD
            // 
            this.m_pbCubeGreenD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_green;
            this.m_pbCubeGreenD.Location = new System.Drawing.Point(50, 0);
            this.m_pbCubeGreenD.Name = "m_pbCubeGreenD";
            this.m_pbCubeGreenD.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeGreenD.TabIndex = 0;
            this.m_pbCubeGreenD.TabStop = false;
            // 
            // m_lblProdBatchInfo
            // 
            this.m_lblProdBatchInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProdBatchInfo.LocalizationKey = null;
            this.m_lblProdBatchInfo.Location = new System.Drawing.Point(812, 93);
            this.m_lblProdBatchInfo.Name = "m_lblProdBatchInfo";
            this.m_lblProdBatchInfo.Size = new System.Drawing.Size(148, 59);
            this.m_lblProdBatchInfo.Style = Foundation.WinGui.TransparentLabelStyle.StatusContentFirstRow;
            this.m_lblProdBatchInfo.TabIndex = 15;
            this.m_lblProdBatchInfo.Text = "Batch 1 of 8";
            this.m_lblProdBatchInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblProdBatchInfo.UseMnemonic = false;
            // 
            // ProductionOrderStatusVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomer);
            this.Controls.Add(this.m_pnlAssembly);
            this.Controls.Add(this.m_pnlDisassembly);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblComments);
            this.Controls.Add(this.m_lblComments_LBL);
            this.Controls.Add(this.m_lblDueDateLabel);
            this.Controls.Add(this.m_lblDueDate);
            this.Controls.Add(this.m_lbDocNum);
            this.Controls.Add(this.m_lblProdBatchInfo);
            this.Controls.Add(this.m_lblQuantityToProduce);
            this.Name = "ProductionOrderStatusVisualizer";
            this.Size = new System.Drawing.Size(960, 150);
            this.Controls.SetChildIndex(this.m_lblQuantityToProduce, 0);
            this.Controls.SetChildIndex(this.m_lblProdBatchInfo, 0);
            this.Controls.SetChildIndex(this.m_lbDocNum, 0);
            this.Controls.SetChildIndex(this.m_lblDueDate, 0);
            this.Controls.SetChildIndex(this.m_lblDueDateLabel, 0);
            this.Controls.SetChildIndex(this.m_lblComments_LBL, 0);
            this.Controls.SetChildIndex(this.m_lblComments, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_pnlDisassembly, 0);
            this.Controls.SetChildIndex(this.m_pnlAssembly, 0);
            this.Controls.SetChildIndex(this.m_lblCustomer, 0);
            this.m_pnlAssembly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreen)).EndInit();
            this.m_pnlDisassembly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubesD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrowD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlueD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellowD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreenD)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
