/*
 * Shows the details of the next item to pick and waits for the user to identify it by scanning or
 * typing a barcode, or to choose Back or one of up to two configurable buttons. The caller fills
 * the write-only properties and ReplyChannel before the screen loads. OnLoad copies those values
 * into the item visualizer and builds the buttons from AllowedButtons. Forward and a scan both go
 * through SendBarcodeEntered. Every reply to the channel is preceded by PrepareToSendReply.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using Fensanix.Foundation.Barcode;
#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <exclude/>
    public class IdentifyBarcodePickingScreen : BarcodeBaseScreen, IIdentifyBarcodePickingScreen
    {
        #region [ Static Readonly ]

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region [ Fields ]
        /// <summary>
        /// Receives every reply from this screen; it is dereferenced without a check, so it must be
        /// assigned before any button, Forward, Back or scan can fire.
        /// </summary>
        IIdentifyBarcodePickingScreenReply m_replyChannel;
        /// <summary>
        /// Button keys in display order; key i goes to m_listOfButtons[i], and a null or shorter
        /// array hides the buttons it does not cover.
        /// </summary>
        string[] m_allowedButtons;
        Button[] m_listOfButtons = null;
        string m_itemBarcode;
        string m_itemCode;
        string m_itemDescription;
        string m_uom;
        string m_batchNumber;
        DateTime? m_bestBeforeDate;
        string m_locationCode;
        /// <summary>
        /// Remaining quantity, shown as the visualizer's Quantity, while m_totalQuantityToPick
        /// feeds its separate total field.
        /// </summary>
        Double m_stillToPick;
        Double m_totalQuantityToPick;
        string m_sscc;
        string m_imagePath;
        bool m_isAlternate;

        #endregion

        #region [ Constructors ]

        public IdentifyBarcodePickingScreen()
        {
            // Must run before LoadListOfButtons, because m_btn1 and m_btn2 are created here and
            // would otherwise be stored as null.
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Keyboard | ToolBarButtons.Back);
            LoadListOfButtons();

            // Enable returning the value scanned back as sender argument
            ReturnScannedValue = true;
        }


        #endregion

        #region [ Properties ]

        #region [ IIdentifyBarcodePickingScreen ]

        /// <summary>
        /// The properties in this region only store values; they are read in OnLoad, so values set
        /// after the screen has loaded are not shown.
        /// </summary>
        public IIdentifyBarcodePickingScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }

        public string Uom
        {
            set { m_uom = value; }
        }

        public string ItemDescription
        {
            set { m_itemDescription = value; }
        }

        public string BatchNumber
        {
            set { m_batchNumber = value; }
        }

        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        public string LocationCode
        {
            set { m_locationCode = value; }
        }

        public double StillToPick
        {
            set { m_stillToPick = value; }
        }

        public double TotalQuantityToPick
        {
            set { m_totalQuantityToPick = value; }
        }

        public string SSCC
        {
            set { m_sscc = value; }
        }

        public bool IsAlternate
        {
            set { m_isAlternate = value; }
        }

        public string ImagePath
        {
            set { m_imagePath = value; }
        }

        #endregion

        #endregion

        #region [ Methods ]

        #region [ Event Handlers ]
        
        private void m_nextItemVisualizer_Click(object sender, EventArgs e)
        {
            // Clicking the item details returns focus to the barcode box and selects its text, so
            // the next scan or keystroke replaces the old value.
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        /// <devdoc>
        /// <para>Handles the <see cref="E:System.Windows.Forms.ButtonBase.Click"/> event for a button.</para>
        /// </devdoc>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The Tag holds the key that SetButtonVisibility gave this button; Convert.ToString
            // turns a null Tag into an empty string.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        /// <summary>
        /// Raising the <see cref="E:System.Windows.Forms.Control.Load"/> event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Each load creates a new BarcodeContainer and registers it through
            // BarcodeContainerObject before the base load runs.
            m_barcodeContainer = new BarcodeContainer();
            BarcodeContainerObject = m_barcodeContainer;
            base.OnLoad(e);

            // Runs after the base load, when m_allowedButtons has already been set by the caller.
            SetButtonVisibility();
            m_nextItemVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER");
            m_nextItemVisualizer.BestBeforeDateLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
            m_nextItemVisualizer.TotalQuantityToPickLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_TOTAL_QUANTITY");
            m_nextItemVisualizer.SSCCLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_SSCC");
            m_nextItemVisualizer.TotalQuantityToPick = m_totalQuantityToPick;
            m_nextItemVisualizer.BatchNumber = m_batchNumber;
            m_nextItemVisualizer.BestBeforeDate = m_bestBeforeDate;
            m_nextItemVisualizer.ItemDescription = m_itemDescription;
            m_nextItemVisualizer.ItemCode = m_itemCode;
            m_nextItemVisualizer.ItemBarcode = m_itemBarcode;
            m_nextItemVisualizer.ItemUOM = m_uom;
            m_nextItemVisualizer.SSCC = m_sscc;
            m_nextItemVisualizer.IsAlternate = m_isAlternate;
            m_nextItemVisualizer.ImagePath = m_imagePath;
            // A null or empty location is replaced by a localized "no pick location" message
            // instead of being shown blank.
            if (!String.IsNullOrEmpty(m_locationCode))
            {
                m_nextItemVisualizer.StorageLocation = m_locationCode;
            }
            else
            {
                m_nextItemVisualizer.StorageLocation = GetMessage("MSG_NO_PICK_LOCATION_AVAILABLE");
            }
            // Quantity shows what is still to pick; for example, 6 still to pick out of 10 shows 6
            // here and 10 as the total.
            m_nextItemVisualizer.Quantity = m_stillToPick;
            m_nextItemVisualizer.BeasReservedLabel = string.Empty;
        }

        /// <summary>
        /// Nofity that the Forward button was pressed
        /// </summary>
        protected override void Forward()
        {
            SendBarcodeEntered();
        }

        /// <summary>
        /// Notify that the Back button was pressed
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void BarCodeScanned()
        {
            SendBarcodeEntered();
        }
        #endregion

        #region [ Private Methods ]

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendBarcodeEntered()
        {
            // AIM identifiers are stripped before the emptiness check, so input that holds nothing
            // but an identifier sends no reply and shows no error.
            if (!String.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtBarCode.Text)))
            {
                // When validation fails, the method returns without calling PrepareToSendReply or
                // the channel.
                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                m_replyChannel.DataEntered(BarcodeHelper.StripAimIds(m_txtBarCode.Text));
            }
        }

        /// <summary>
        /// Update the buttons visibility, text, icon and set the current tag property to correspond to the button key
        /// </summary>
        private void SetButtonVisibility()
        {
            // Example: with AllowedButtons {"A"}, m_btn1 becomes visible with Tag "A" and row 0
            // gets 50, while m_btn2 is hidden and row 1 gets 0, so the hidden button takes no
            // space.
            for (Int32 i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    ButtonExtensions.SetHideKeyAndButtonText(m_listOfButtons[i], this, m_allowedButtons[i]);
                    // The first two row styles are percent-sized, so 50 means half of the panel.
                    // The third, absolute 20-pixel style is never changed by this loop.
                    tlpButtons.RowStyles[i].Height = 50;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0;
                }
            }
        }

        private void LoadListOfButtons()
        {
            // The array order fixes which allowed key each button receives: index 0 is m_btn1 and
            // index 1 is m_btn2.
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose, then lets the base
            // class release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region [ Windows Designer Region ]

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        [ControlCustomization("btn2")]
        private Button m_btn2;
        [ControlCustomization("btn1")]
        private Button m_btn1;
        private NextItemStatusVisualizer m_nextItemVisualizer;

        /// <summary>
        /// The two buttons sit in rows 0 and 1 of tlpButtons, both wired to btn_Click. The item
        /// visualizer is anchored to the bottom, and its Click moves focus back to the barcode box.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_nextItemVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking.NextItemStatusVisualizer();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(3, 38);
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpButtons.BackColor = System.Drawing.Color.Transparent;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(20, 66);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(200, 96);
            this.tlpButtons.TabIndex = 31;
            // 
            // m_nextItemVisualizer
            // 
            this.m_nextItemVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nextItemVisualizer.Location = new System.Drawing.Point(0, 162);
            this.m_nextItemVisualizer.Name = "m_nextItemVisualizer";
            this.m_nextItemVisualizer.Size = new System.Drawing.Size(240, 122);
            this.m_nextItemVisualizer.TabIndex = 32;
            this.m_nextItemVisualizer.Click += new System.EventHandler(this.m_nextItemVisualizer_Click);
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(3, 51);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(194, 42);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 3);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 42);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // IdentifyBarcodePickingScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_nextItemVisualizer);
            this.Controls.Add(this.tlpButtons);
            this.Name = "IdentifyBarcodePickingScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_nextItemVisualizer, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface setters forward to the base-class members of the same name.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }

        #endregion
    }
}
