/*
 * A single row control for a touch-screen packing list. It reads product, batch, date, quantity
 * and unit cells from a bound DataGridViewRow into labels. Plus and minus buttons then step a
 * quantity-to-pack, and each change is written back to the same row. Setting DataGridViewRow must
 * come first, because every later step reads or writes m_row. A click on the quantity label raises
 * RowRendererMouseClick, and the owner can answer with SetQuantitySelected, SetQuantityNotSelected
 * or SetQuantityToPack.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using PictureBox = Fensanix.Foundation.WinGui.TouchScreen.PictureBox;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
    /// <summary>
    /// One row of the packing list: shows a product row and lets the operator step the quantity to
    /// pack between zero and the row's total quantity.
    /// </summary>
    public class PackingDataCustomVisualizer : VisualizerBase, IRowRenderer
    {
        /// <summary>
        /// m_quantityToPack mirrors the QUANTITY_TO_PACK cell and is rewritten together with it.
        /// m_numberOfDecimals sets the step size: 2 decimals give a step of 0.01.
        /// </summary>
        DataGridViewRow m_row;
        double m_quantityToPack;
        double m_totalQuantity;
        int m_numberOfDecimals;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only a click on the quantity label raises this event. Clicks on the buttons change the
        /// quantity locally and do not raise it.
        /// </summary>
        public event EventHandler<RowRendererEventArgs> RowRendererMouseClick;

        [ControlCustomizationAttribute("lblQuantityToPack", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQuantityToPack;

        private PictureBox m_pbMinus;

        private PictureBox m_pbPlus;

        [ControlCustomizationAttribute("lblProduct", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProduct;
        [ControlCustomizationAttribute("lblBatchNumber", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblBatchNumber;
        [ControlCustomizationAttribute("lblBestBeforeDate", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblBestBeforeDate;
        [ControlCustomizationAttribute("lblTotalQuantity", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblTotalQuantity;
        [ControlCustomizationAttribute("lblUom", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblUom;

        public PackingDataCustomVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
            // Registered after InitializeComponent, since these fields are null until it runs.
            m_listOfControlsNotThrowingMouseDown.Add(m_pbMinus);
            m_listOfControlsNotThrowingMouseDown.Add(m_pbPlus);
            m_listOfControlsNotThrowingMouseDown.Add(m_lblQuantityToPack);
            
        }



        /// <summary>
        /// A negative total quantity means there is no upper limit, so double.MaxValue is returned.
        /// </summary>
        public double GetMaximumQuantity()
        {
            // A total of zero returns 0, so the plus button can never raise the quantity above
            // zero.
            if (m_totalQuantity >= 0)
            {
                return m_totalQuantity;
            }
            return double.MaxValue;
        }

        public void SetQuantityToPack(double quantity)
        {
            // Rounding comes before the range check, so the check applies to the rounded value. A
            // value outside zero to maximum is ignored without notice, and the row cell keeps its
            // old value.
            quantity = FormattingHelper.RoundSAPDecimal(quantity, m_numberOfDecimals);
            // Because the upper bound comes from GetMaximumQuantity, a row with a negative total
            // accepts any non-negative value.
            if (quantity >= 0 && quantity <= GetMaximumQuantity())
            {                
                m_quantityToPack = quantity;
                SetQuantityToPack();
            }
        }

        /// <summary>
        /// Holds the label color to restore when the row is deselected. PackingDataVisualizer_Load
        /// replaces the default.
        /// </summary>
        private Color m_previousColor = SystemColors.Control;

        public void SetQuantityNotSelected()
        {
            m_lblQuantityToPack.BackColor = m_previousColor;
        }

        public void SetQuantitySelected()
        {
            // A fixed highlight color that ignores any customization. SetQuantityNotSelected
            // undoes it with the color captured at Load.
            m_lblQuantityToPack.BackColor = Color.GreenYellow;
        }

        /// <summary>
        /// Writes the row cell and the label together so the grid and the display always agree.
        /// </summary>
        private void SetQuantityToPack()
        {
            // The cell is found by column name and receives a double, whatever type the column
            // held before.
            m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name].Value = m_quantityToPack;            
                   
            m_lblQuantityToPack.Text = FormattingHelper.BuildQuantity(m_quantityToPack);
        }

        private void LoadText()
        {            
            // The `as string` casts turn any cell value that is not a string into null before it
            // reaches the formatter.
            m_lblProduct.Text = FormattingHelper.BuildItemDescription(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.ITEMCODE.Name].Value as string, m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.ITEM_DESCRIPTION.Name].Value as string, m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.BARCODE.Name].Value as string);

            m_quantityToPack = Convert.ToDouble(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name].Value);

            m_totalQuantity = Convert.ToDouble(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.QUANTITY.Name].Value);

            // The decimal count comes from the unit of measure and drives both rounding and the
            // plus/minus step.
            m_numberOfDecimals = Convert.ToInt32(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.NUMBER_OF_DECIMALS_UOM.Name].Value);

            m_lblQuantityToPack.Text = FormattingHelper.BuildQuantity(m_quantityToPack);

            m_lblBatchNumber.Text = m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.BATCHNUMBER.Name].Value as string;
            // A negative total hides both the total and the unit labels, matching the unlimited
            // maximum in GetMaximumQuantity.
            if (m_totalQuantity >= 0)
            {

                m_lblTotalQuantity.Text = FormattingHelper.BuildQuantity(m_totalQuantity);
                // The unit label combines the unit, its quantity per unit and the inventory unit,
                // read from three separate cells.
                m_lblUom.Text = FormattingHelper.BuildUom(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.UOM.Name].Value as string, Convert.ToDouble(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.QUANTITY_PER_UOM.Name].Value), m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.INVENTORY_UOM.Name].Value as string);
            }
            else
            {
                m_lblTotalQuantity.Text = "";
                m_lblUom.Text = "";
            }
            // Any value that is not a DateTime, including DBNull, leaves the date empty.
            if (m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.BEST_BEFORE_DATE.Name].Value is DateTime)
            {
                m_lblBestBeforeDate.Text = FormattingHelper.BuildDate(Convert.ToDateTime(m_row.Cells[KnownDataSets.PackingDataCustomDataSet.Columns.BEST_BEFORE_DATE.Name].Value));
            }
            else
            {
                m_lblBestBeforeDate.Text = "";
            }

    
        }

        /// <summary>
        /// Setting the row reloads every label. It must be set before plus, minus or
        /// SetQuantityToPack are used, since they write to m_row.
        /// </summary>
        public DataGridViewRow DataGridViewRow
        {
            set
            {
                // m_row is assigned before LoadText, because LoadText reads every cell from it.
                m_row = value;
                LoadText();
            }
        }

        private void m_pbMinus_Click(object sender, EventArgs e)
        {
            // The guard only blocks stepping from zero or below. For example, 0.01 with 2 decimals
            // steps down to 0.
            if (m_quantityToPack > 0)
            {
                // substract 0.1.^(m_numberOfDecimals)                
                m_quantityToPack = FormattingHelper.RoundSAPDecimal(m_quantityToPack - Math.Pow(0.1, m_numberOfDecimals), m_numberOfDecimals);
            }
            // Called even when the value did not change, so the cell is always rewritten.
            SetQuantityToPack();
        }

        private void m_pbPlus_Click(object sender, EventArgs e)
        {
            // Example: total 3, decimals 1, quantity 2.9. One click gives 3.0, and the guard then
            // stops further increments. With a negative total the maximum is double.MaxValue, so
            // this test always passes.
            if (m_quantityToPack < GetMaximumQuantity())
            {
                m_quantityToPack = FormattingHelper.RoundSAPDecimal(m_quantityToPack + Math.Pow(0.1, m_numberOfDecimals), m_numberOfDecimals);
            }
            SetQuantityToPack();
        }

        private void m_lblQuantityToPack_Click(object sender, EventArgs e)
        {
            // The args hold this row control, so a handler can call SetQuantitySelected or
            // SetQuantityToPack on it directly.
            RowRendererEventArgs mouseClickArgs = new RowRendererEventArgs(this);
            // The sender is the label, not this control. The args carry the control itself.
            OnRowRendererMouseClick(sender, mouseClickArgs);
        }

        protected virtual void OnRowRendererMouseClick(object sender, RowRendererEventArgs e)
        {
            // With no subscribers the click is dropped without effect.
            if (RowRendererMouseClick != null)
            {
                RowRendererMouseClick(sender, e);
            }
        }

        private void PackingDataVisualizer_Load(object sender, EventArgs e)
        {
            // Taken at Load so SetQuantityNotSelected restores the customized color. Before Load
            // it falls back to SystemColors.Control.
            m_previousColor = m_lblQuantityToPack.BackColor;
        }

        /// <summary>
        /// Left empty: the labels here get their text from the row in LoadText, not from this
        /// override.
        /// </summary>
        protected override void LoadLabelText()
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, but base.Dispose runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The label texts set here are layout placeholders that LoadText overwrites once a row is
        /// assigned. The Click handlers for both buttons and the quantity label, and the Load
        /// handler that captures the label color, are all wired up here. Controls anchored to the
        /// right keep the buttons and quantity at the row's right edge when the row is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pbPlus = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
            this.m_pbMinus = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
            this.m_lblProduct = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityToPack = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblTotalQuantity = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblUom = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMinus)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pbPlus
            // 
            this.m_pbPlus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbPlus.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_plus;
            this.m_pbPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbPlus.LocalizationKey = null;
            this.m_pbPlus.Location = new System.Drawing.Point(887, 4);
            this.m_pbPlus.Name = "m_pbPlus";
            this.m_pbPlus.Size = new System.Drawing.Size(60, 73);
            this.m_pbPlus.TabIndex = 1;
            this.m_pbPlus.TabStop = false;
            this.m_pbPlus.Click += new System.EventHandler(this.m_pbPlus_Click);
            // 
            // m_pbMinus
            // 
            this.m_pbMinus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbMinus.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_minus;
            this.m_pbMinus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbMinus.LocalizationKey = null;
            this.m_pbMinus.Location = new System.Drawing.Point(688, 3);
            this.m_pbMinus.Name = "m_pbMinus";
            this.m_pbMinus.Size = new System.Drawing.Size(60, 76);
            this.m_pbMinus.TabIndex = 1;
            this.m_pbMinus.TabStop = false;
            this.m_pbMinus.Click += new System.EventHandler(this.m_pbMinus_Click);
            // 
            // m_lblProduct
            // 
            this.m_lblProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProduct.LocalizationKey = null;
            this.m_lblProduct.Location = new System.Drawing.Point(3, 2);
            this.m_lblProduct.Name = "m_lblProduct";
            this.m_lblProduct.Size = new System.Drawing.Size(286, 78);
            this.m_lblProduct.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.EditText;
            this.m_lblProduct.TabIndex = 0;
            this.m_lblProduct.Text = "Product Product Product Product Product  Product Product Product Product Product " +
                "";
            this.m_lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblProduct.UseMnemonic = false;
            // 
            // m_lblQuantityToPack
            // 
            this.m_lblQuantityToPack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToPack.LocalizationKey = null;
            this.m_lblQuantityToPack.Location = new System.Drawing.Point(754, 0);
            this.m_lblQuantityToPack.Name = "m_lblQuantityToPack";
            this.m_lblQuantityToPack.Size = new System.Drawing.Size(127, 80);
            this.m_lblQuantityToPack.Style = Fensanix.Foundation.WinGui.LabelStyle.EditText;
            this.m_lblQuantityToPack.TabIndex = 0;
            this.m_lblQuantityToPack.Text = "0";
            this.m_lblQuantityToPack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityToPack.UseMnemonic = false;
            this.m_lblQuantityToPack.Click += new System.EventHandler(this.m_lblQuantityToPack_Click);
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(295, 14);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(196, 28);
            this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.EditText;
            this.m_lblBatchNumber.TabIndex = 0;
            this.m_lblBatchNumber.Text = "BatchNumber";
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(295, 39);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(196, 28);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.EditText;
            this.m_lblBestBeforeDate.TabIndex = 0;
            this.m_lblBestBeforeDate.Text = "21/09/2008";
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblTotalQuantity
            // 
            this.m_lblTotalQuantity.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblTotalQuantity.LocalizationKey = null;
            this.m_lblTotalQuantity.Location = new System.Drawing.Point(497, 12);
            this.m_lblTotalQuantity.Name = "m_lblTotalQuantity";
            this.m_lblTotalQuantity.Size = new System.Drawing.Size(185, 30);
            this.m_lblTotalQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Standard;
            this.m_lblTotalQuantity.TabIndex = 0;
            this.m_lblTotalQuantity.Text = "10";
            this.m_lblTotalQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalQuantity.UseMnemonic = false;
            // 
            // m_lblUom
            // 
            this.m_lblUom.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblUom.LocalizationKey = null;
            this.m_lblUom.Location = new System.Drawing.Point(497, 39);
            this.m_lblUom.Name = "m_lblUom";
            this.m_lblUom.Size = new System.Drawing.Size(185, 25);
            this.m_lblUom.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.EditText;
            this.m_lblUom.TabIndex = 2;
            this.m_lblUom.Text = "Box (10 piece)";
            this.m_lblUom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblUom.UseMnemonic = false;
            // 
            // PackingDataCustomVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblUom);
            this.Controls.Add(this.m_pbPlus);
            this.Controls.Add(this.m_pbMinus);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Controls.Add(this.m_lblTotalQuantity);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_lblProduct);
            this.Controls.Add(this.m_lblQuantityToPack);
            this.Name = "PackingDataCustomVisualizer";
            this.Size = new System.Drawing.Size(950, 80);
            this.Load += new System.EventHandler(this.PackingDataVisualizer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMinus)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
