/*
 * Shows the next item to pick and offers up to three extra action buttons. The property setters
 * only store values. OnLoad copies them into the NextItemStatusVisualizer once, so callers must
 * set them, and ButtonKeys, before the screen loads. Later changes do not show. Button clicks,
 * Forward and Back are all reported through the reply channel, so ReplyChannel must be set before
 * the user can act. Each reply is preceded by PrepareToSendReply.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Collections;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
	public class ShowNextItemScreen : BaseScreen, IShowNextItemScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// LoadListOfButtons must run after InitializeComponent, because it reads the button
		/// fields, which are still null before that.
		/// </summary>
		public ShowNextItemScreen()
		{
			this.InitializeComponent();
			this.EnableToolBarButtons(ToolBarButtons.Forward);
			this.LoadListOfButtons();
		}

		#region IShowNextItemScreen implementation
		public IShowNextItemScreenReply ReplyChannel
		{
			set
			{
				this.m_replyChannel = value;
			}
		}

		/// <summary>
		/// Key i configures button i. A null array hides all three buttons, and any keys beyond the
		/// third are ignored by SetButtonVisibility.
		/// </summary>
		public string[] ButtonKeys
		{
			set
			{
				this.m_buttonKeys = value;
			}
		}

		public string ItemCode
		{
			set
			{
				this.m_itemCode = value;
			}
		}

		public string ItemBarcode
		{
			set
			{
				this.m_itemBarcode = value;
			}
		}

		public string Uom
		{
			set
			{
				this.m_uom = value;
			}
		}

		public string ItemDescription
		{
			set
			{
				this.m_itemDescription = value;
			}
		}

		public string BatchNumber
		{
			set
			{
				this.m_batchNumber = value;
			}
		}

		public DateTime? BestBeforeDate
		{
			set
			{
				this.m_bestBeforeDate = value;
			}
		}

		public string LocationCode
		{
			set
			{
				this.m_locationCode = value;
			}
		}

		public double StillToPick
		{
			set
			{
				this.m_stillToPick = value;
			}
		}

		public double TotalQuantityToPick
		{
			set
			{
				this.m_totalQuantityToPick = value;
			}
		}

		public string SSCC
		{
			set
			{
				m_sscc = value;
			}
		}

		public bool IsAlternate
		{
			set
			{
				m_isAlternate = value;
			}
		}
		#endregion

		#region IBaseScreen implementation
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				this.BaseReplyChannel = value;
			}
		}

		/// <summary>
		/// These explicit interface members only pass values on to the base screen's own
		/// properties.
		/// </summary>
		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				this.ListOfQuickAccessButtons = value;
			}
		}

		string IBaseScreen.CallingWorkflow
		{
			set
			{
				this.CallingWorkflow = value;
			}
		}
		#endregion IBaseScreen

		#region Private/protected/public methods
		/// <summary>
		/// The caption labels are localized first, then the stored values are pushed into the
		/// visualizer. An empty or null location is replaced by a localized "no pick location"
		/// message instead of showing blank.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.m_nextItemVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER");
			this.m_nextItemVisualizer.BestBeforeDateLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
			this.m_nextItemVisualizer.TotalQuantityToPickLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_TOTAL_QUANTITY");
			this.m_nextItemVisualizer.SSCCLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_SSCC");

			this.m_nextItemVisualizer.TotalQuantityToPick = m_totalQuantityToPick;
			this.m_nextItemVisualizer.BatchNumber = m_batchNumber;
			this.m_nextItemVisualizer.BestBeforeDate = m_bestBeforeDate;
			this.m_nextItemVisualizer.ItemDescription = m_itemDescription;
			this.m_nextItemVisualizer.ItemCode = m_itemCode;
			this.m_nextItemVisualizer.ItemBarcode = m_itemBarcode;
			this.m_nextItemVisualizer.ItemUOM = m_uom;
			this.m_nextItemVisualizer.SSCC = m_sscc;
			this.m_nextItemVisualizer.IsAlternate = m_isAlternate;
			this.m_nextItemVisualizer.BeasReservedLabel = string.Empty;

			if (!string.IsNullOrEmpty(m_locationCode))
				this.m_nextItemVisualizer.StorageLocation = m_locationCode;
			else
				this.m_nextItemVisualizer.StorageLocation = GetMessage("MSG_NO_PICK_LOCATION_AVAILABLE");

			this.m_nextItemVisualizer.Quantity = m_stillToPick;

			SetButtonVisibility();

			// Focus goes to the first button only when at least one key exists, because button 1
			// is visible exactly when ButtonKeys has an element.
			if (this.m_btn1.Visible)
				this.m_btn1.Focus();
		}

		/// <summary>
		/// All three buttons share this handler. The key sent back is the Tag that
		/// SetButtonVisibility gave the clicked button.
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			this.PrepareToSendReply();
			this.m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
		}

		protected override void Forward()
		{
			this.SendForwardRequested();
		}

		protected override void Back()
		{
			this.SendBackRequested();
		}

		private void SendBackRequested()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.BackRequested();
		}

		/// <summary>
		/// If ForwardValidation fails, nothing is sent and the screen stays as it is.
		/// </summary>
		private void SendForwardRequested()
		{
			if (!this.ForwardValidation())
				return;

			this.PrepareToSendReply();
			this.m_replyChannel.ForwardRequested();
		}

		/// <summary>
		/// The row Height is a percent weight, because the designer creates these rows as
		/// SizeType.Percent. With keys {"A","B"}, the rows become 25, 25 and 0, so the two visible
		/// buttons split the panel and the hidden third row takes no space. The loop relies on the
		/// panel having at least three row styles, as the designer creates.
		/// </summary>
		private void SetButtonVisibility()
		{
			for (int i = 0; i < this.m_listOfButtons.Length; i++)
			{
				if (m_buttonKeys != null && m_buttonKeys.Length > i)
				{
					this.m_listOfButtons[i].Visible = true;
					this.m_listOfButtons[i].Tag = m_buttonKeys[i];
					this.m_listOfButtons[i].SetHideKeyAndButtonText(this, m_buttonKeys[i]);
					this.tlpButtons.RowStyles[i].Height = 25;
				}
				else
				{
					this.m_listOfButtons[i].Visible = false;
					this.tlpButtons.RowStyles[i].Height = 0;
				}
			}
		}

		/// <summary>
		/// The array index matches the panel row and the ButtonKeys index: btn1 is row 0, btn2 is
		/// row 1 and btn3 is row 2.
		/// </summary>
		private void LoadListOfButtons()
		{
			m_listOfButtons = new Fensanix.Foundation.WinGui.PocketSize.Button[3];
			m_listOfButtons[0] = m_btn1;
			m_listOfButtons[1] = m_btn2;
			m_listOfButtons[2] = m_btn3;
		}
		#endregion Private/protected/public methods

		#region Protected fields
		#region Descendants' specific fields
		private IShowNextItemScreenReply m_replyChannel;
		private string[] m_buttonKeys;
		private Fensanix.Foundation.WinGui.PocketSize.Button[] m_listOfButtons;
		private string m_itemCode;
		private string m_itemBarcode;
		private string m_itemDescription;
		private string m_uom;
		private string m_batchNumber;
		private DateTime? m_bestBeforeDate;
		private string m_locationCode;

		private double m_stillToPick;
		private double m_totalQuantityToPick;

		private string m_sscc;
		private bool m_isAlternate;

		#endregion Descendants' specific fields
		#endregion Protected fields

		#region Designer generated Fields
		private System.ComponentModel.IContainer components;
		#endregion Designer generated Fields

		#region Designer generated code
		private NextItemStatusVisualizer m_nextItemVisualizer;
		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		[ControlCustomization("btn1")]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
		[ControlCustomization("btn2")]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
		[ControlCustomization("btn3")]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn3;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The designer texts and sample icons are only defaults. The buttons are told apart at
		/// click time solely by their Tag.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_nextItemVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking.NextItemStatusVisualizer();
			this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn3 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.tlpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_nextItemVisualizer
			// 
			this.m_nextItemVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_nextItemVisualizer.Location = new System.Drawing.Point(0, 163);
			this.m_nextItemVisualizer.Name = "m_nextItemVisualizer";
			this.m_nextItemVisualizer.Size = new System.Drawing.Size(240, 122);
			this.m_nextItemVisualizer.TabIndex = 25;
			// 
			// tlpButtons
			// 
			this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.tlpButtons.ColumnCount = 1;
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.Controls.Add(this.m_btn3, 0, 2);
			this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
			this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
			this.tlpButtons.Location = new System.Drawing.Point(20, 38);
			this.tlpButtons.Margin = new System.Windows.Forms.Padding(0);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 3;
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpButtons.Size = new System.Drawing.Size(200, 124);
			this.tlpButtons.TabIndex = 27;
			// 
			// m_btn3
			// 
			this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn3.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn3.ForeColor = System.Drawing.Color.Black;
			this.m_btn3.LocalizationKey = null;
			this.m_btn3.Location = new System.Drawing.Point(3, 84);
			this.m_btn3.Margin = new System.Windows.Forms.Padding(2);
			this.m_btn3.Name = "m_btn3";
			this.m_btn3.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn3.Size = new System.Drawing.Size(194, 38);
			this.m_btn3.TabIndex = 6;
			this.m_btn3.Text = "button3";
			this.m_btn3.UseVisualStyleBackColor = false;
			this.m_btn3.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn1
			// 
			this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(3, 2);
			this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(194, 37);
			this.m_btn1.TabIndex = 4;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn2
			// 
			this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn2.ForeColor = System.Drawing.Color.Black;
			this.m_btn2.LocalizationKey = null;
			this.m_btn2.Location = new System.Drawing.Point(3, 43);
			this.m_btn2.Margin = new System.Windows.Forms.Padding(2);
			this.m_btn2.Name = "m_btn2";
			this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn2.Size = new System.Drawing.Size(194, 37);
			this.m_btn2.TabIndex = 5;
			this.m_btn2.Text = "button2";
			this.m_btn2.UseVisualStyleBackColor = false;
			this.m_btn2.Click += new System.EventHandler(this.btn_Click);
			// 
			// ShowNextItemScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_nextItemVisualizer);
			this.Controls.Add(this.tlpButtons);
			this.Name = "ShowNextItemScreen";
			this.Controls.SetChildIndex(this.tlpButtons, 0);
			this.Controls.SetChildIndex(this.m_nextItemVisualizer, 0);
			this.tlpButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		#endregion
	}
}
