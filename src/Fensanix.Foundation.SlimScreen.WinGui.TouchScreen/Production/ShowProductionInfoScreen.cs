/*
 * Shows a production order's details together with up to three buttons whose captions and tags
 * come from AllowedButtons, and reports the tag of the clicked button to the creating module. The
 * constructor gathers the three designer buttons into an array. On Load, SetButtonVisibility shows
 * one button for each allowed entry, in order, and collapses the rest. Production info is then
 * copied into the visualizer. A click sends the button's tag through ButtonClicked, and Back sends
 * BackRequested. Both call PrepareToSendReply first, so ReplyChannel and ProductionInfo must be
 * set before the screen loads or is used.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Represents an interactive screen for displaying production information and allowing user interactions
    /// through dynamically assigned buttons. Inherits from <see cref="BaseScreen"/> and implements <see cref="IShowProductionInfoScreen"/>.
    /// </summary>
    public class ShowProductionInfoScreen : BaseScreen, IShowProductionInfoScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IShowProductionInfoScreenReply m_replyChannel;
        private string[] m_allowedButtons;
        private ProductionInfo m_productionInfo;
        private Button[] m_listOfButtons;
        
        /// <summary>
        /// This is the class constructor
        /// </summary>
        public ShowProductionInfoScreen()
        {
            s_log.Debug(".ctor -- Start");
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back);
            // Must follow InitializeComponent, which creates the button fields this array
            // collects; called earlier, the array would hold only nulls.
            LoadListOfButtons();

            s_log.Debug(".ctor -- End");
        }

        /// <summary>
        /// Production info
        /// </summary>
        public ProductionInfo ProductionInfo
        {
            set { m_productionInfo = value; }
        }

        /// <summary>
        /// Communication channel with the module that created this screen
        /// </summary>
        public IShowProductionInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Buttons to show on the screen
        /// </summary>
        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        /// <summary>
        /// This method gets called after all the elements of the screen are loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectButtonScreen_Load(object sender, EventArgs e)
        {
            // Runs as the Load handler wired in InitializeComponent. Visibility is applied first
            // so that m_btn1.Visible reflects AllowedButtons, and focus moves only when at least
            // one button is allowed.
            SetButtonVisibility();
            if (m_btn1.Visible)
            {
                m_btn1.Focus();
            }

            m_productionOrderVisualizer.QuantityToProduce = m_productionInfo.StillToProduce;
            m_productionOrderVisualizer.ItemDescription = m_productionInfo.ItemNameToProduce;
            m_productionOrderVisualizer.Customer = m_productionInfo.Customer;
            m_productionOrderVisualizer.DueDate = m_productionInfo.DueDate;
            // Prefers the string form of the order number and falls back to the numeric value's
            // ToString only when the string is null.
            m_productionOrderVisualizer.DocNum = m_productionInfo.ProductionOrderNumberAsString ?? m_productionInfo.ProductionOrderNumber.ToString();
            m_productionOrderVisualizer.Comments = m_productionInfo.ProductionComments;
            m_productionOrderVisualizer.CommentsLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_COMMENTS");
            m_productionOrderVisualizer.DueDateLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_DUE_DATE");
            m_productionOrderVisualizer.ItemCode = m_productionInfo.ItemCodeToProduce;
            m_productionOrderVisualizer.Uom = m_productionInfo.Uom;
            // After this field the batch text is set: only when NrOfBatches has a value above 1
            // are the current batch and total, e.g. "2" and "3", passed to MSG_PRD_BATCH_INFO; a
            // null count or a single batch clears it to an empty string.
            m_productionOrderVisualizer.IsDisassembly = m_productionInfo.IsDisassembly;

            //PMDOP-776 Disassembly variant with batches
            if (m_productionInfo.NrOfBatches.HasValue && m_productionInfo.NrOfBatches.Value > 1)
                m_productionOrderVisualizer.ProdBatchInformation = GetMessage(
                    "MSG_PRD_BATCH_INFO", new string[] { 
                        m_productionInfo.CurrentProdBatch.ToString(), m_productionInfo.NrOfBatches.Value.ToString()});
            else
                m_productionOrderVisualizer.ProdBatchInformation = "";
        }

        /// <summary>
        /// User has clicked some button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The handler is attached only to the three screen buttons, which this cast treats as
            // System.Windows.Forms.Button; any other sender would make it throw.
            System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;
            // The tag holds the AllowedButtons entry assigned in SetButtonVisibility;
            // Convert.ToString turns a null tag into an empty string.
            m_replyChannel.ButtonClicked(Convert.ToString(btn.Tag));
        }

        /// <see cref="BaseScreen.Back"/>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// If back was requested
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            // The reply channel is used without a null check, so it must be assigned before Back
            // is pressed.
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Set the buttons to be visible or not from m_allowedButtons array
        /// </summary>
        private void SetButtonVisibility()
        {
            // E.g. AllowedButtons {"A","B"} shows buttons 0 and 1 tagged "A" and "B" with row
            // heights of 25, and hides button 2 with a row height of 0; a null array hides all
            // three, and entries beyond the third are ignored.
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                if ((m_allowedButtons != null) && (m_allowedButtons.Length > i))
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i], null); 
                    tlpButtons.RowStyles[i].Height = 25;
                }
                else //hide others
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0;
                }
            }
        }

        /// <summary>
        /// Load list of buttons to the list to be able to loop them
        /// </summary>
        private void LoadListOfButtons()
        {
            // Index i must match both row i of tlpButtons and AllowedButtons[i].
            // SetButtonVisibility indexes RowStyles with the same i, so adding a button also needs
            // another row style.
            m_listOfButtons = new Button[3];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
            m_listOfButtons[2] = m_btn3;
        }

        /// <summary>
        /// Release the resources used by this class
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and the call comes from Dispose
            // rather than a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        [ControlCustomization("btn1", false)]
        private Button m_btn1;

        [ControlCustomization("btn2", false)]
        private Button m_btn2;

        [ControlCustomization("btn3", false)]
        private Button m_btn3;

        private TableLayoutPanel tlpButtons;

        private ProductionOrderStatusVisualizer m_productionOrderVisualizer;

        #region Designer generated code

        /// <summary>
        /// This method is required for Windows.Forms Designer support -
        /// do not modify the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tlpButtons = new TableLayoutPanel();
            m_btn1 = new Button();
            m_btn2 = new Button();
            m_btn3 = new Button();
            m_productionOrderVisualizer = new ProductionOrderStatusVisualizer();
            tlpButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tlpButtons
            // 
            tlpButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tlpButtons.ColumnCount = 1;
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpButtons.Controls.Add(m_btn1, 0, 0);
            tlpButtons.Controls.Add(m_btn2, 0, 1);
            tlpButtons.Controls.Add(m_btn3, 0, 2);
            tlpButtons.Location = new System.Drawing.Point(365, 384);
            tlpButtons.Margin = new Padding(2);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 3;
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tlpButtons.Size = new System.Drawing.Size(294, 307);
            tlpButtons.TabIndex = 25;
            // 
            // m_btn1
            // 
            m_btn1.Anchor = AnchorStyles.None;
            m_btn1.FlatStyle = FlatStyle.Flat;
            m_btn1.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_btn1.LocalizationKey = null;
            m_btn1.Location = new System.Drawing.Point(10, 13);
            m_btn1.Margin = new Padding(10);
            m_btn1.Name = "m_btn1";
            m_btn1.Icon = Button.SampleIcon;
            m_btn1.Size = new System.Drawing.Size(274, 75);
            m_btn1.TabIndex = 4;
            m_btn1.Text = "button1";
            m_btn1.UseVisualStyleBackColor = false;
            m_btn1.Click += btn_Click;
            m_btn1.SupportsIcon = false;
            // 
            // m_btn2
            // 
            m_btn2.Anchor = AnchorStyles.None;
            m_btn2.FlatStyle = FlatStyle.Flat;
            m_btn2.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_btn2.LocalizationKey = null;
            m_btn2.Location = new System.Drawing.Point(10, 115);
            m_btn2.Margin = new Padding(10);
            m_btn2.Name = "m_btn2";
            m_btn2.Icon = Button.SampleIcon;
            m_btn2.Size = new System.Drawing.Size(274, 75);
            m_btn2.TabIndex = 5;
            m_btn2.Text = "button2";
            m_btn2.UseVisualStyleBackColor = false;
            m_btn2.Click += btn_Click;
            m_btn2.SupportsIcon = false;
            // 
            // m_btn3
            // 
            m_btn3.Anchor = AnchorStyles.None;
            m_btn3.FlatStyle = FlatStyle.Flat;
            m_btn3.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_btn3.LocalizationKey = null;
            m_btn3.Location = new System.Drawing.Point(10, 218);
            m_btn3.Margin = new Padding(10);
            m_btn3.Name = "m_btn3";
            m_btn3.Icon = Button.SampleIcon;
            m_btn3.Size = new System.Drawing.Size(274, 75);
            m_btn3.TabIndex = 6;
            m_btn3.Text = "button3";
            m_btn3.UseVisualStyleBackColor = false;
            m_btn3.Click += btn_Click;
            m_btn3.SupportsIcon = false;
            // 
            // m_productionOrderVisualizer
            // 
            m_productionOrderVisualizer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_productionOrderVisualizer.Comments = "";
            m_productionOrderVisualizer.CommentsLabelText = null;
            m_productionOrderVisualizer.Customer = null;
            m_productionOrderVisualizer.DocNum = "0";
            m_productionOrderVisualizer.DueDate = new DateTime?(new DateTime(0L));
            m_productionOrderVisualizer.ItemDescription = null;
            m_productionOrderVisualizer.Location = new System.Drawing.Point(0, 80);
            m_productionOrderVisualizer.Name = "m_productionOrderVisualizer";
            m_productionOrderVisualizer.QuantityToProduce = 0.0;
            m_productionOrderVisualizer.Size = new System.Drawing.Size(1025, 259);
            m_productionOrderVisualizer.TabIndex = 29;
            // 
            // ShowProductionInfoScreen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_productionOrderVisualizer);
            Controls.Add(tlpButtons);
            Margin = new Padding(2);
            Name = "ShowProductionInfoScreen";
            Load += SelectButtonScreen_Load;
            Controls.SetChildIndex(tlpButtons, 0);
            Controls.SetChildIndex(m_productionOrderVisualizer, 0);
            tlpButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
