/*
 * Shows one production order in a status visualizer and offers up to two action buttons, each
 * labelled by a key from AllowedButtons. The caller sets ProductionInfo, AllowedButtons and
 * ReplyChannel, and the screen reads them only when it loads. The constructor builds the controls,
 * enables the Back toolbar button and gathers the two buttons into an array. On load,
 * SetButtonVisibility shows, tags and sizes a button for each allowed key, and the order's values
 * are then copied into the visualizer. A button click or Back calls PrepareToSendReply and then
 * tells the reply channel, and a click passes the clicked button's key.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    /// <summary>
    /// Shows one production order and up to two action buttons. A click reports the button's key
    /// from AllowedButtons.
    /// </summary>
    public class ShowProductionInfoScreen : BaseScreen, IShowProductionInfoScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IShowProductionInfoScreenReply m_replyChannel;
        /// <summary>
        /// Position matters: entry 0 goes to m_btn1 and entry 1 to m_btn2. Each key is both the
        /// value sent on click and the key passed to SetHideKeyAndButtonText.
        /// </summary>
        private string[] m_allowedButtons;
        private ProductionInfo m_productionInfo;
        /// <summary>
        /// Always two entries once the constructor has run. Its length caps how many AllowedButtons
        /// keys SetButtonVisibility can use.
        /// </summary>
        private Button[] m_listOfButtons;

        public ShowProductionInfoScreen()
        {
            s_log.Debug(".ctor -- Start");
            InitializeComponent();
                       
            EnableToolBarButtons(ToolBarButtons.Back);

            // Must run after InitializeComponent, because that call creates the buttons.
            LoadListOfButtons();
            s_log.Debug(".ctor -- End");
        }

        public ProductionInfo ProductionInfo
        {
            set { m_productionInfo = value; }
        }

        public IShowProductionInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }
        
        public string[] AllowedButtons
        {
            set { m_allowedButtons = value;}
        }

        /// <summary>
        /// ProductionInfo must be set before load because its members are read here. AllowedButtons
        /// may be null, which hides both buttons.
        /// </summary>
        private void SelectButtonScreen_Load(object sender, EventArgs e)
        {
            // Sets Visible and Tag on both buttons before the check below reads m_btn1.Visible.
            SetButtonVisibility();

            // Focuses the first action only when at least one button is allowed.
            if (m_btn1.Visible)
            {
                m_btn1.Focus();
            }

            // Values are copied once, at load. Assigning ProductionInfo after that does not change
            // what is shown.
            m_productionOrderVisualizer.QuantityToProduce = m_productionInfo.StillToProduce;
            m_productionOrderVisualizer.ItemDescription = m_productionInfo.ItemNameToProduce;
                    m_productionOrderVisualizer.Customer = m_productionInfo.Customer;
                    m_productionOrderVisualizer.DueDate = m_productionInfo.DueDate;
            // Uses the string doc number when there is one, otherwise the numeric number.
            m_productionOrderVisualizer.DocNum = m_productionInfo.ProductionOrderNumberAsString ?? m_productionInfo.ProductionOrderNumber.ToString();
                    m_productionOrderVisualizer.Comments = m_productionInfo.ProductionComments;
                    m_productionOrderVisualizer.CommentsLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_COMMENTS");
                    m_productionOrderVisualizer.DueDateLabelText = GetMessage("MSG_LBL_DUE_DATE");
                    m_productionOrderVisualizer.ItemCode = m_productionInfo.ItemCodeToProduce;
                    m_productionOrderVisualizer.Uom = m_productionInfo.Uom;
                    m_productionOrderVisualizer.CustomerAddress = m_productionInfo.CustomerAddress;
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // Runs before every reply on this screen, for both button clicks and Back.
            PrepareToSendReply();
            // Tag holds the AllowedButtons key set in SetButtonVisibility. Only visible buttons
            // can be clicked, so it is always set here.
            m_replyChannel.ButtonClicked(Convert.ToString((sender as System.Windows.Forms.Button).Tag));
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Button i is shown only if AllowedButtons has an entry i, and entries beyond two are
        /// ignored. Rows are percent-sized, so a lone visible button gets 25 of 25, i.e. the whole
        /// panel, while two visible buttons split it 50/50.
        /// </summary>
        private void SetButtonVisibility()
        {
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                // For example, AllowedButtons {"A"} passes at i=0 (length 1 > 0) and fails at i=1
                // (1 > 1 is false). Only m_btn1 is shown, tagged "A", and row 1 collapses to 0.
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    // The same key that goes into Tag also picks the button's text, so what the
                    // operator sees matches the value that is reported.
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i]);
                    tlpButtons.RowStyles[i].Height = 25;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0;
                }                
            }
        }

        
        /// <summary>
        /// Array index must equal the button's row in tlpButtons (m_btn1 row 0, m_btn2 row 1).
        /// SetButtonVisibility uses the same index for RowStyles.
        /// </summary>
        private void LoadListOfButtons()
        {
            // The fixed size of 2 matches tlpButtons' RowCount. Adding a button needs a new row
            // style as well, or the RowStyles[i] lookup in SetButtonVisibility fails.
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts with two 20 percent rows in the designer. SetButtonVisibility replaces these
        /// weights before the screen is shown.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        [ControlCustomization("btn2", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
        /// <summary>
        /// The designer's placeholder values, such as DocNum "0" and a zero DueDate, are
        /// overwritten in the Load handler.
        /// </summary>
        private Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production.ProductionOrderStatusVisualizer m_productionOrderVisualizer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_productionOrderVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production.ProductionOrderStatusVisualizer();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(26, 183);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(189, 98);
            this.tlpButtons.TabIndex = 25;
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(5, 54);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(5);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(179, 39);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            this.m_btn2.SupportsIcon = false;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(5, 5);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(5);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(179, 39);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            this.m_btn1.SupportsIcon = false;
            // 
            // m_productionOrderVisualizer
            // 
            this.m_productionOrderVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_productionOrderVisualizer.Comments = "";
            this.m_productionOrderVisualizer.CommentsLabelText = null;
            this.m_productionOrderVisualizer.Customer = null;
            this.m_productionOrderVisualizer.CustomerAddress = "";
            this.m_productionOrderVisualizer.DocNum = "0";
            this.m_productionOrderVisualizer.DueDate = new System.Nullable<System.DateTime>(new System.DateTime(((long)(0))));
            this.m_productionOrderVisualizer.DueDateLabelText = null;
            this.m_productionOrderVisualizer.ItemCode = null;
            this.m_productionOrderVisualizer.ItemDescription = null;
            this.m_productionOrderVisualizer.Location = new System.Drawing.Point(0, 34);
            this.m_productionOrderVisualizer.Name = "m_productionOrderVisualizer";
            this.m_productionOrderVisualizer.QuantityToProduce = 0D;
            this.m_productionOrderVisualizer.Size = new System.Drawing.Size(240, 151);
            this.m_productionOrderVisualizer.TabIndex = 29;
            this.m_productionOrderVisualizer.Uom = null;
            // 
            // ShowProductionInfoScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_productionOrderVisualizer);
            this.Controls.Add(this.tlpButtons);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ShowProductionInfoScreen";
            this.Load += new System.EventHandler(this.SelectButtonScreen_Load);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_productionOrderVisualizer, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region IShowProductionInfoScreen Members


        /// <summary>
        /// These explicit IBaseScreen setters pass each value to the matching BaseScreen property,
        /// so a caller holding only the interface can still configure the base screen.
        /// </summary>
        Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        #endregion
    }
}
