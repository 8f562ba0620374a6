using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;


namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.CycleCounting
{
	/// <summary>
	/// Represents a screen which shows the counted items.
	/// </summary>
	public class ShowCountedItemsScreen :
		BaseScreen, Interfaces.CycleCounting.IShowCountedItemsScreen
	{
		/// <summary>
		/// log
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// reply channel
		/// </summary>
		private Interfaces.CycleCounting.IShowCountedItemsScreenReply m_replyChannel;

		/// <summary>
		/// Key of the first button.
		/// </summary>
		private string m_buttonKey;

		/// <summary>
		/// Key of the second button.
		/// </summary>
		private string m_buttonKey2;

		/// <summary>
		/// Ticket item list dataset
		/// </summary>
		private System.Data.DataSet m_dsCount = new System.Data.DataSet();

		/// <summary>
		/// Whether to show location code or warehouse code
		/// </summary>
		private bool m_showLocationCode;

		/// <summary>
		/// Initializes a new instance of the ShowCountedItemsScreen class.
		/// </summary>
		public ShowCountedItemsScreen()
		{
			this.InitializeComponent();

			// Only Back and Forward are enabled. The item actions go through the two on-screen
			// buttons.
			this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);

			// Each mapping ties a data set column to a visualizer property. A mapped column name
			// must exist in the bound table.
			DataGridControlRowRenderer dgRenderer = new DataGridControlRowRenderer(typeof(ItemsToCountVisualizer));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.QUANTITY.Name, nameof(ItemsToCountVisualizer.Quantity)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.ITEM_DESCRIPTION.Name, nameof(ItemsToCountVisualizer.ItemDescription)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.ITEMCODE.Name, nameof(ItemsToCountVisualizer.ItemCode)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.UOM.Name, nameof(ItemsToCountVisualizer.Uom)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.INTERNAL_KEY.Name, nameof(ItemsToCountVisualizer.InternalKey)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.BATCHNUMBER.Name, nameof(ItemsToCountVisualizer.BatchNumber)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.BATCHNUMBER2.Name, nameof(ItemsToCountVisualizer.BatchNumber2)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.BESTBEFOREDATE.Name, nameof(ItemsToCountVisualizer.BestBeforeDate)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.QUANTITY_UOM2.Name, nameof(ItemsToCountVisualizer.QuantityUom2)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.UOM2.Name, nameof(ItemsToCountVisualizer.Uom2)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.SSCC.Name, nameof(ItemsToCountVisualizer.SSCC)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.MASTER_SSCC.Name, nameof(ItemsToCountVisualizer.MasterSSCC)));
			dgRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.STORAGE_LOCATION.Name, nameof(ItemsToCountVisualizer.LocationCode)));
			this.m_dgCountedItems.ControlRowRenderer = dgRenderer;
		}

		#region overriden methods from base class

		/// <summary>
		/// OnLoad event handler.
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The grid is bound, and the height handler attached, only when the data set holds a
			// table. The handler reads cells by column name, so it would have nothing to read
			// without one.
			if (this.m_dsCount.Tables.Count > 0)
			{
				this.m_dgCountedItems.DataSource = this.m_dsCount.Tables[0];
				this.m_dgCountedItems.DataGridView.RowHeightInfoNeeded += this.DataGridView_RowHeightInfoNeeded;
			}

			// The field is static, so the value from the most recently loaded screen applies to
			// every visualizer instance.
			ItemsToCountVisualizer.S_showLocationCode = this.m_showLocationCode;

			// Button 2 is considered only when button 1 has a key. Without a first key both
			// buttons are hidden, even if a second key is set.
			if (!string.IsNullOrEmpty(this.m_buttonKey))
			{
				// The click handlers read the key back from Tag. Tag is set only on buttons that
				// stay visible.
				this.m_btn1.Tag = this.m_buttonKey;
				this.m_btn1.SetHideKeyAndButtonText(this, this.m_buttonKey);
				if (!string.IsNullOrEmpty(this.m_buttonKey2))
				{
					this.m_btn2.Tag = this.m_buttonKey2;
					this.m_btn2.SetHideKeyAndButtonText(this, this.m_buttonKey2);
				}
				else
				{
					//button2 not in use
					this.m_tlpButtons.ColumnStyles[1].Width = 0f;
					// With column 1 at zero width, button 1 takes the whole button row.
					this.m_btn2.Visible = false;
				}
			}
			else
			{
				//both buttons not in use
				this.m_tlpMain.RowStyles[1].Height = 0f;
				// With the button row at zero height, the grid takes the full height of the main
				// layout.
				this.m_btn1.Visible = false;
				this.m_btn2.Visible = false;
			}

			// Queued so it runs only after OnLoad returns and queued messages before it are
			// handled, which lets it undo any row selection the grid makes while the data is
			// bound. The screen then opens with nothing selected.
			this.BeginInvoke(new MethodInvoker(delegate { this.AfterLoad(); }));
		}

		/// <summary>
		/// AfterLoad action
		/// </summary>
		private void AfterLoad()
		{
			this.m_dgCountedItems.DataGridView.ClearSelection();
		}

		/// <summary>
		/// Takes care of the different heights of the rows depending on availability of information in specific rows
		/// </summary>
		/// <param name="sender">.</param>
		/// <param name="e">e</param>
		private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			// Every row starts at RowHeight (84 px) and gains 18 px for each pallet code it shows.
			// A row with both SSCC and master SSCC is 84 + 18 + 18 = 120 px; a row with neither
			// stays at 84.
			e.Height = this.m_dgCountedItems.RowHeight;

			if (!string.IsNullOrEmpty(this.m_dgCountedItems.DataGridView[Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.MASTER_SSCC.Name, e.RowIndex].Value as string))
			{
				e.Height += 18; // 18 px for master sscc
			}

			if (!string.IsNullOrEmpty(Convert.ToString(this.m_dgCountedItems.DataGridView[Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.SSCC.Name, e.RowIndex].Value)))
			{
				e.Height += 18;     // 18 px for sscc
			}
		}

		/// <summary>
		/// Called from the base class when Forward action is requested.
		/// </summary>
		protected override void Forward()
		{
			this.SendForwardRequested();
		}

		/// <summary>
		/// Called from the base class when Back action is requested.
		/// </summary>
		protected override void Back()
		{
			this.SendBackRequested();
		}

		/// <summary>
		/// Handles keyboard input.
		/// </summary>
		/// <param name="e">key event arguments.</param>
		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid gets the key first. The base class still runs and sees whether the grid
			// handled it.
			e.Handled = this.m_dgCountedItems.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}
		#endregion

		#region controls behaviour
		/// <summary>
		/// Handles the click event of the first button.
		/// </summary>
		/// <param name="sender">object sender.</param>
		/// <param name="e">event arguments.</param>
		private void m_btn1_Click(object sender, EventArgs e)
		{
			this.SendStockItemSelected(this.m_btn1.Tag.ToString());
		}

		/// <summary>
		/// Handles the click event of the second button.
		/// </summary>
		/// <param name="sender">object sender.</param>
		/// <param name="e">event arguments.</param>
		private void m_btn2_Click(object sender, EventArgs e)
		{
			this.SendStockItemSelected(this.m_btn2.Tag.ToString());
		}
		#endregion

		#region IShowCountedItemsScreen Members
		/// <summary>
		/// Gets or sets the reference to the reply channel.
		/// </summary>
		public Interfaces.CycleCounting.IShowCountedItemsScreenReply ReplyChannel
		{
			set { this.m_replyChannel = value; }
		}

		/// <summary>
		/// Gets or sets the data set of items to be displayed on the screen.
		/// </summary>
		public System.Data.DataSet ItemsForCycleCountingDS
		{
			set
			{
				// Validation runs before the assignment, so a data set that fails it is not
				// stored. The data must be set before OnLoad, which binds it only once.
				Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.ValidateMatchesDataSet(value, Interfaces.Definitions.KnownDataSets.AlternateItemDataSet.Columns.CYCLE_COUNT);
				this.m_dsCount = value;
			}
		}

		/// <summary>
		/// Gets or sets the first button's key.
		/// </summary>
		public string ButtonKey
		{
			set { this.m_buttonKey = value; }
		}

		/// <summary>
		/// Gets or sets the second button's key.
		/// </summary>
		public string ButtonKey2
		{
			set { this.m_buttonKey2 = value; }
		}

		/// <summary>
		/// Gets or sets whether to show location code or warehouse code
		/// </summary>
		public bool ShowLocationCode
		{
			set { this.m_showLocationCode = value; }
		}

		/// <summary>
		/// Notifies the host about the Back button being pressed.
		/// </summary>
		private void SendBackRequested()
		{
			// PrepareToSendReply comes before every reply. ReplyChannel must already be set, or
			// the call throws a NullReferenceException.
			this.PrepareToSendReply();

			this.m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Notifies the host about the Forward button being pressed.
		/// </summary>
		private void SendForwardRequested()
		{
			// If validation fails, no reply is sent and the screen stays open.
			if (!this.ForwardValidation())
			{
				return;
			}

			this.PrepareToSendReply();

			this.m_replyChannel.ForwardRequested();
		}

		/// <summary>
		/// Notifies the host about the item being selected.
		/// </summary>
		/// <param name="buttonKey">Button's key.</param>
		private void SendStockItemSelected(string buttonKey)
		{
			// With rows present the user must pick one first. An empty grid is let through and
			// reports a null key instead.
			if (this.m_dgCountedItems.DataGridView.RowCount > 0 && this.m_dgCountedItems.DataGridView.SelectedRows.Count == 0)
			{
				this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				this.m_dgCountedItems.Focus();
				return;
			}

			this.PrepareToSendReply();

			object val = null;

			// When the grid is empty, val stays null and ButtonClicked receives a null internal
			// key.
			if (this.m_dgCountedItems.DataGridView.RowCount > 0)
			{
				// The value is boxed as an int, so the later cast to int? unboxes it directly.
				val = Convert.ToInt32(this.m_dgCountedItems.DataGridView.SelectedRows[0].Cells[Interfaces.Definitions.KnownDataSets.StockItemDataSet.Columns.INTERNAL_KEY.Name].Value);
			}

			this.m_replyChannel.ButtonClicked(buttonKey, (int?)val);
		}
		#endregion

		#region IBaseScreen Members

		/// <summary>
		/// Sets the reply channel to call when some action is typically done.
		/// Implemented by child screens.
		/// </summary>
		Interfaces.IBaseScreenReply Interfaces.IBaseScreen.BaseReplyChannel
		{
			set { this.BaseReplyChannel = value; }
		}

		/// <summary>
		/// The list of qauick access buttons.
		/// </summary>
		Foundation.Collections.TordeniaDictionary<string, string[]> Interfaces.IBaseScreen.ListOfQuickAccessButtons
		{
			set { this.ListOfQuickAccessButtons = value; }
		}

		/// <summary>
		/// The name of the workflow that called this screen
		/// </summary>
		string Interfaces.IBaseScreen.CallingWorkflow
		{
			set { this.CallingWorkflow = value; }
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">disposing</param>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_dgCountedItems = new global::Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.m_tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn2 = new global::Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn1 = new global::Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_tlpMain.SuspendLayout();
			this.m_tlpButtons.SuspendLayout();
			this.SuspendLayout();

			// 
			// m_dgCountedItems
			// 
			this.m_dgCountedItems.AllowNoSelection = true;
			this.m_dgCountedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgCountedItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgCountedItems.ColumnHeadersHeight = 23;
			this.m_dgCountedItems.ColumnHeadersVisible = false;
			this.m_dgCountedItems.DataSource = null;
			this.m_dgCountedItems.Location = new System.Drawing.Point(0, 0);
			this.m_dgCountedItems.Margin = new System.Windows.Forms.Padding(0);
			this.m_dgCountedItems.MultiSelect = false;
			this.m_dgCountedItems.Name = "m_dgCountedItems";
			this.m_dgCountedItems.RowHeight = 84;
			this.m_dgCountedItems.Size = new System.Drawing.Size(240, 194);
			this.m_dgCountedItems.TabIndex = 25;
			// 
			// m_tlpMain
			// 
			this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlpMain.ColumnCount = 1;
			this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpMain.Controls.Add(this.m_dgCountedItems, 0, 0);
			this.m_tlpMain.Controls.Add(this.m_tlpButtons, 0, 1);
			this.m_tlpMain.Location = new System.Drawing.Point(0, 37);
			this.m_tlpMain.Name = "m_tlpMain";
			this.m_tlpMain.RowCount = 2;
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.m_tlpMain.Size = new System.Drawing.Size(240, 244);
			this.m_tlpMain.TabIndex = 29;
			// 
			// m_tlpButtons
			// 
			this.m_tlpButtons.ColumnCount = 2;
			this.m_tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tlpButtons.Controls.Add(this.m_btn2, 1, 0);
			this.m_tlpButtons.Controls.Add(this.m_btn1, 0, 0);
			this.m_tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tlpButtons.Location = new System.Drawing.Point(0, 194);
			this.m_tlpButtons.Margin = new System.Windows.Forms.Padding(0);
			this.m_tlpButtons.Name = "m_tlpButtons";
			this.m_tlpButtons.RowCount = 1;
			this.m_tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tlpButtons.Size = new System.Drawing.Size(240, 50);
			this.m_tlpButtons.TabIndex = 26;
			// 
			// m_btn2
			// 
			this.m_btn2.AllowResizeOfFont = true;
			this.m_btn2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn2.ForeColor = System.Drawing.Color.Black;
			this.m_btn2.HideKey = null;
			this.m_btn2.LocalizationKey = null;
			this.m_btn2.Location = new System.Drawing.Point(122, 2);
			this.m_btn2.Margin = new System.Windows.Forms.Padding(2);
			this.m_btn2.MinimumFontSize = 8F;
			this.m_btn2.Name = "m_btn2";
			this.m_btn2.Size = new System.Drawing.Size(116, 46);
			this.m_btn2.TabIndex = 1;
			this.m_btn2.Text = "button2";
			this.m_btn2.UseVisualStyleBackColor = false;
			this.m_btn2.Click += new System.EventHandler(this.m_btn2_Click);
			this.m_btn2.SupportsIcon = false;
			// 
			// m_btn1
			// 
			this.m_btn1.AllowResizeOfFont = true;
			this.m_btn1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.HideKey = null;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(2, 2);
			this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
			this.m_btn1.MinimumFontSize = 8F;
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Size = new System.Drawing.Size(116, 46);
			this.m_btn1.TabIndex = 0;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
			this.m_btn1.SupportsIcon = false;
			// 
			// ShowCountedItemsScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlpMain);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "ShowCountedItemsScreen";
			this.Controls.SetChildIndex(this.m_tlpMain, 0);
			this.m_tlpMain.ResumeLayout(false);
			this.m_tlpButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The list of all the counted items
		/// </summary>
		private global::Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgCountedItems;

		/// <summary>
		/// The main layout
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel m_tlpMain;

		/// <summary>
		/// The buttons tableLayout
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel m_tlpButtons;

		/// <summary>
		/// The second button on the screen.
		/// </summary>
		private global::Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;

		/// <summary>
		/// The first button on the screen.
		/// </summary>
		private global::Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
		#endregion
	}
}
