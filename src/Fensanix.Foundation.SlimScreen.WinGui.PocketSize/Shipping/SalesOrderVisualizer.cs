/*
 * Displays a sales order's header in a small WinForms control, laid out as a four-row table: date
 * and document number on row 0, customer code and name on row 1, the number at card on row 2 and
 * the pick list type on row 3. The properties only store values. LoadLabelText, which EndInit
 * calls, copies those values into the labels and collapses rows 2 and 3 when their values are null
 * or empty. The Load handler then makes extra room when both of those values are present.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping
{
    public class SalesOrderVisualizer : VisualizerBase, ISupportInitialize
    {
        #region Private fields

        private string m_customerName;
        private string m_customerCode;
        private string m_numAtCard;
        private string m_pickListType;
        private DateTime m_date;
        private int m_docNum;

        #endregion

        #region Public properties

        public SalesOrderVisualizer()
        {
        }

        /// <summary>
        /// Builds the table and labels. LoadLabelText writes to those labels, so this has to run
        /// before it.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        public Int32 DocNum
        {
            get
            {
                return this.m_docNum;
            }
            set
            {
                this.m_docNum = value;
            }
        }

        public string CustomerName
        {
            get
            {
                return this.m_customerName;
            }
            set
            {
                m_customerName = value;
            }
        }

        public DateTime DocDate
        {
            get
            {
                return this.m_date;
            }
            set
            {
                this.m_date = value;
            }
        }

        public string CustomerCode
        {
            get
            {
                return this.m_customerCode;
            }
            set
            {
                this.m_customerCode = value;
            }
        }

        public string NumAtCard
        {
            get
            {
                return this.m_numAtCard;
            }
            set
            {
                this.m_numAtCard = value;
            }
        }

        public string PickListType
        {
            get
            {
                return this.m_pickListType;
            }
            set
            {
                this.m_pickListType = value;
            }
        }


        #endregion

        #region Private methods


        protected override void LoadLabelText()
        {
            // Code and name are concatenated, so code "C1" with name "North" gives "C1 - North". A
            // null part becomes empty, so a missing code shows " - North".
            this.m_lblSalesOrderDescription.Text = this.m_customerCode + " - " + this.m_customerName;
            this.m_lblDate.Text = FormattingHelper.BuildDate(this.m_date);
            // An unset number shows "0", because the field defaults to zero.
            this.m_lblDocNum.Text = this.m_docNum.ToString();
            this.m_lblNumAtCard.Text = this.m_numAtCard;
            this.m_lblPickListType.Text = this.m_pickListType;
            
            // Row 2 holds m_lblNumAtCard. All four rows start as 25 percent styles, so a zero
            // height gives this row no share of the 68 pixels. Nothing in this class restores the
            // height if a value is set later.
            if (string.IsNullOrEmpty(this.m_numAtCard))
            {
                this.m_tlpSalesOrder.RowStyles[2].Height = 0;
            }

            // Row 3 holds m_lblPickListType and is collapsed in the same way.
            if (string.IsNullOrEmpty(this.m_pickListType))
            {
                this.m_tlpSalesOrder.RowStyles[3].Height = 0;
            }
        }
        #endregion

        #region Private event handlers

        private void SalesOrderVisualizer_Load(object sender, EventArgs e)
        {
            // Runs only when both optional rows are shown. With the designer's 16-pixel numAtCard
            // label, the pick list label moves 17 pixels along X and the control grows from 68 to
            // 85 pixels.
            if (!string.IsNullOrEmpty(this.m_numAtCard) && !string.IsNullOrEmpty(this.m_pickListType))
            {
                this.m_lblPickListType.Location = new Point(this.m_lblPickListType.Location.X + this.m_lblNumAtCard.Height + 1, this.m_lblPickListType.Location.Y);
                this.Height += this.m_lblNumAtCard.Height + 1;
            }
        }
        #endregion

        /// <summary>
        /// Does nothing, because label text is only loaded at EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Values assigned between BeginInit and EndInit reach the labels here.
            LoadLabelText();
        }

        #region Designer generated code
        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        [ControlCustomization("lblSalesOrderDescription", false)] private TransparentStyledLabel m_lblSalesOrderDescription;

        [ControlCustomization("lblDate", false)] private TransparentStyledLabel m_lblDate;

        [ControlCustomization("lblDocNum", false)] private TransparentStyledLabel m_lblDocNum;

        [ControlCustomization("lblNumAtCard", false)] private TransparentStyledLabel m_lblNumAtCard;

        [ControlCustomization("lblPickListType", false)] private TransparentStyledLabel m_lblPickListType;

        /// <summary>
        /// Two columns: the first takes the remaining width and the second is fixed at 95 pixels
        /// for the right-aligned document number.
        /// </summary>
        private TableLayoutPanel m_tlpSalesOrder;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tlpSalesOrder = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblSalesOrderDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblPickListType = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblNumAtCard = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDocNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_tlpSalesOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tlpSalesOrder
            // 
            this.m_tlpSalesOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpSalesOrder.BackColor = System.Drawing.Color.Transparent;
            this.m_tlpSalesOrder.ColumnCount = 2;
            this.m_tlpSalesOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpSalesOrder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tlpSalesOrder.Controls.Add(this.m_lblSalesOrderDescription, 0, 1);
            this.m_tlpSalesOrder.Controls.Add(this.m_lblPickListType, 0, 3);
            this.m_tlpSalesOrder.Controls.Add(this.m_lblDate, 0, 0);
            this.m_tlpSalesOrder.Controls.Add(this.m_lblNumAtCard, 0, 2);
            this.m_tlpSalesOrder.Controls.Add(this.m_lblDocNum, 1, 0);
            this.m_tlpSalesOrder.Location = new System.Drawing.Point(0, 0);
            this.m_tlpSalesOrder.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpSalesOrder.Name = "m_tlpSalesOrder";
            this.m_tlpSalesOrder.RowCount = 4;
            this.m_tlpSalesOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpSalesOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpSalesOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpSalesOrder.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpSalesOrder.Size = new System.Drawing.Size(200, 68);
            this.m_tlpSalesOrder.TabIndex = 31;
            // 
            // m_lblSalesOrderDescription
            // 
            this.m_lblSalesOrderDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpSalesOrder.SetColumnSpan(this.m_lblSalesOrderDescription, 2);
            this.m_lblSalesOrderDescription.LocalizationKey = null;
            this.m_lblSalesOrderDescription.Location = new System.Drawing.Point(0, 17);
            this.m_lblSalesOrderDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblSalesOrderDescription.Name = "m_lblSalesOrderDescription";
            this.m_lblSalesOrderDescription.Size = new System.Drawing.Size(200, 17);
            this.m_lblSalesOrderDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HighlighthedText;
            this.m_lblSalesOrderDescription.TabIndex = 1;
            this.m_lblSalesOrderDescription.Text = "SalesDeliveryNoteDescription";
            this.m_lblSalesOrderDescription.UseMnemonic = false;
            // 
            // m_lblPickListType
            // 
            this.m_lblPickListType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpSalesOrder.SetColumnSpan(this.m_lblPickListType, 2);
            this.m_lblPickListType.LocalizationKey = null;
            this.m_lblPickListType.Location = new System.Drawing.Point(0, 51);
            this.m_lblPickListType.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblPickListType.Name = "m_lblPickListType";
            this.m_lblPickListType.Size = new System.Drawing.Size(200, 16);
            this.m_lblPickListType.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.NormalText;
            this.m_lblPickListType.TabIndex = 4;
            this.m_lblPickListType.Text = "picklisttype";
            this.m_lblPickListType.UseMnemonic = false;
            // 
            // m_lblDate
            // 
            this.m_lblDate.LocalizationKey = null;
            this.m_lblDate.Location = new System.Drawing.Point(0, 0);
            this.m_lblDate.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDate.Name = "m_lblDate";
            this.m_lblDate.Size = new System.Drawing.Size(105, 16);
            this.m_lblDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HighlighthedText;
            this.m_lblDate.TabIndex = 1;
            this.m_lblDate.Text = "01/01/2000";
            this.m_lblDate.UseMnemonic = false;
            // 
            // m_lblNumAtCard
            // 
            this.m_lblNumAtCard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpSalesOrder.SetColumnSpan(this.m_lblNumAtCard, 2);
            this.m_lblNumAtCard.LocalizationKey = null;
            this.m_lblNumAtCard.Location = new System.Drawing.Point(0, 34);
            this.m_lblNumAtCard.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblNumAtCard.Name = "m_lblNumAtCard";
            this.m_lblNumAtCard.Size = new System.Drawing.Size(200, 16);
            this.m_lblNumAtCard.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.NormalText;
            this.m_lblNumAtCard.TabIndex = 3;
            this.m_lblNumAtCard.Text = "numAtCard";
            this.m_lblNumAtCard.UseMnemonic = false;
            // 
            // m_lblDocNum
            // 
            this.m_lblDocNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDocNum.LocalizationKey = null;
            this.m_lblDocNum.Location = new System.Drawing.Point(105, 0);
            this.m_lblDocNum.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDocNum.Name = "m_lblDocNum";
            this.m_lblDocNum.Size = new System.Drawing.Size(95, 17);
            this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldText;
            this.m_lblDocNum.TabIndex = 2;
            this.m_lblDocNum.Text = "1234567";
            this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDocNum.UseMnemonic = false;
            // 
            // SalesOrderVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpSalesOrder);
            this.Name = "SalesOrderVisualizer";
            this.Size = new System.Drawing.Size(200, 68);
            this.Load += new System.EventHandler(this.SalesOrderVisualizer_Load);
            this.m_tlpSalesOrder.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
    }
}
