/*
 * Weight entry screen that shows item details under the inherited weight input: document number,
 * remaining quantity, description, unit, batch and best-before date. The caller sets the item
 * properties and ReplyChannel before load, and OnLoad copies the item properties into an
 * ItemInfoVisualizer. An info icon toggles the panel between its designer size and a taller size
 * that grows upward. Back, Forward and SelectScale report through ReplyChannel in the same way as
 * the sibling weight screens, and only Forward validates first.
 */
#region using directives


using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Weighing
{
    /// <summary>
    /// Fornecimento de peso numa tela c/ info adicional
    /// </summary>
    public class EnterWeightWithItemInfoScreen : EnterWeightBaseScreen, IEnterWeightWithItemInfoScreen
    {
        #region Private fields


        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IContainer components = null;
        ItemInfoVisualizer m_itemInfoVisualizer;
        Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbInfo;
        /// <summary>
        /// Tracks whether the panel is expanded; it starts false to match the designer layout and
        /// changes only in m_pbInfo_Click.
        /// </summary>
        bool visualizerIsOpen = false;

        #endregion
        #region Public properties


        ///<summary>
        /// Gets or sets the BatchNumber
        ///</summary>
        public string BatchNumber { get; set; }
        ///<summary>
        /// Gets or sets the BestBeforeDate
        ///</summary>
        public DateTime? BestBeforeDate { get; set; }
        ///<summary>
        /// Gets or sets the DocumentNumber
        ///</summary>
        public string DocumentNumber { get; set; }
        ///<summary>
        /// Gets or sets the ItemDescription
        ///</summary>
        public string ItemDescription { get; set; }
        ///<summary>
        /// Gets or sets the UomDecimals
        ///</summary>
        public int? UomDecimals { get; set; }
        /// <summary>
        /// Channel for replies 
        /// </summary>
        public IEnterWeightWithItemInfoScreenReply ReplyChannel { get; set; }
        /// <summary>
        /// Gets or sets the StillToReceiveQuantity
        /// </summary>
        public double? StillToReceiveQuantity { get; set; }
        /// <summary>
        /// Gets or sets the MessageKeyStillQuantity
        /// </summary>
        public string MessageKeyStillQuantity { get; set; }
        /// <summary>
        /// Gets or sets the uom
        /// </summary>
        public string Uom { get; set; }


        #endregion
        #region Constructors


        /// <summary>
        /// Default screen constructor
        /// </summary>
        public EnterWeightWithItemInfoScreen( )
        {
            InitializeComponent();
            EnableToolBarButtons( ToolBarButtons.Back | ToolBarButtons.Forward );
        }


        #endregion
        #region Protected methods

        
        protected override void OnLoad( EventArgs e )
        {
            // The quantity caption is localized from MessageKeyStillQuantity whether or not a
            // quantity is present.
            m_itemInfoVisualizer.MessageQuantity = GetMessage(MessageKeyStillQuantity);
            m_itemInfoVisualizer.DocNum= DocumentNumber;
            // When StillToReceiveQuantity is null, -1 is passed in place of a quantity.
            if (StillToReceiveQuantity.HasValue)
            {
                m_itemInfoVisualizer.MessageQuantity = GetMessage(MessageKeyStillQuantity);
                m_itemInfoVisualizer.Quantity = StillToReceiveQuantity.Value;
            }
            else
                m_itemInfoVisualizer.Quantity = -1;

            m_itemInfoVisualizer.ItemDescription = ItemDescription;
            m_itemInfoVisualizer.ItemUOM = Uom;
            m_itemInfoVisualizer.BatchNumber = BatchNumber;
            m_itemInfoVisualizer.BestBeforeDate = BestBeforeDate;
            // This screen never shows an SSCC, so the field is cleared on every load.
            m_itemInfoVisualizer.SSCC = null;
            // All item fields are set before base.OnLoad runs.
            base.OnLoad(e);
        }

        protected override void Forward()
        {
            // When validation fails, no reply is sent.
            if (!ForwardValidation())
                return;
            PrepareToSendReply();
            ReplyChannel.WeightEntered(Weight);
        }

        protected override void Back()
        {
            // Back skips validation and only calls PrepareToSendReply before the reply.
            SendBackRequested();
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            ReplyChannel.BackRequested();
        }


        protected override void SelectScale()
        {
            // Scale selection is sent without validating the current weight.
            PrepareToSendReply();
            ReplyChannel.SelectScale();
        }


        #endregion
        #region Component Designer generated code


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
		}


        #region Windows Form Designer generated code


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.m_itemInfoVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.ItemInfoVisualizer();
            this.m_pbInfo = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 223);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 60);
            this.m_itemInfoVisualizer.TabIndex = 1;
            // 
            // m_pbInfo
            // 
            this.m_pbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbInfo.BackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            this.m_pbInfo.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.about32;
            this.m_pbInfo.LocalizationKey = null;
            this.m_pbInfo.Location = new System.Drawing.Point(213, 227);
            this.m_pbInfo.Name = "m_pbInfo";
            this.m_pbInfo.Size = new System.Drawing.Size(24, 24);
            this.m_pbInfo.TabIndex = 30;
            this.m_pbInfo.TabStop = false;
            this.m_pbInfo.Click += new System.EventHandler(this.m_pbInfo_Click);
            // 
            // EnterWeightWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pbInfo);
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Name = "EnterWeightWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.Controls.SetChildIndex(this.m_pbInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

        /// <summary>
        /// Expanding adds 77 to the panel height and subtracts 77 from its top, so its bottom edge
        /// stays fixed and it grows upward; the icon moves by the same 77. For example, the
        /// designer panel with top 223 and height 60 becomes top 146 and height 137, still ending
        /// at 283, and the icon moves from 227 to 150.
        /// </summary>
        private void m_pbInfo_Click(object sender, EventArgs e)
        {
            // Collapsing undoes exactly the same 77 pixel shifts, so the layout returns to its
            // designer state only if nothing else has moved these controls between clicks.
            if (visualizerIsOpen)
            {
                //change top, height and locations
                this.m_pbInfo.Top = this.m_pbInfo.Top + 77;
                this.m_itemInfoVisualizer.Height = this.m_itemInfoVisualizer.Height - 77;
                this.m_itemInfoVisualizer.Top = this.m_itemInfoVisualizer.Top + 77;
                visualizerIsOpen = false;
            }
            else
            {
                // The height grows before the top moves up; both change by the same amount, so the
                // bottom edge ends where it started.
                this.m_itemInfoVisualizer.Height = this.m_itemInfoVisualizer.Height + 77;
                this.m_itemInfoVisualizer.Top = this.m_itemInfoVisualizer.Top - 77;
                this.m_pbInfo.Top = this.m_pbInfo.Top - 77;
                visualizerIsOpen = true;
            }
        }
    }
}
