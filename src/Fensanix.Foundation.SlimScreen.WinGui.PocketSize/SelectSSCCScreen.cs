namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	using System;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Windows.Forms;
	using Fensanix.Foundation.Barcode;
	using Fensanix.Foundation.Collections;
	using Fensanix.Foundation.Data.DataSetClient;
	using Fensanix.Foundation.Diagnostics;
	using Fensanix.Foundation.SlimScreen.Interfaces;
	using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
	using Fensanix.Foundation.WinGui;
	using Fensanix.Foundation.WinGui.PocketSize;

	using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
	using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

	/// <summary>
	/// SelectSSCCScreen implementation
	/// </summary>
	public partial class SelectSSCCScreen : BaseScreen, ISelectSSCCScreen, IBaseScreen
	{
		#region Private Constants

		/// <summary>
		/// Logger
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Private Fields

		/// <summary>
		/// Data used in the SSCC view
		/// </summary>
		private DataSet m_dsSSCC = new DataSet();

		/// <summary>
		/// Reply communication interface
		/// </summary>
		private ISelectSSCCScreenReply m_replyChannel;

		/// <summary>
		/// Display NO SSCC button
		/// </summary>
		private bool m_showButtonNoSSCC;

		/// <summary>
		/// Name of the button displayed on the screen
		/// </summary>
		private string m_btnKey;

		/// <summary>
		/// Has quantity
		/// </summary>
		private bool m_hasQuantity;

		#endregion

		#region ISelectSSCCScreen Members

		/// <summary>
		/// Get the comunication channel for sending the replies.
		/// </summary>
		public ISelectSSCCScreenReply ReplyChannel { set => this.m_replyChannel = value; }

		/// <summary>
		/// Sets the key of the additional button displayed on the screen.
		/// </summary>
		public string ButtonKey { set => this.m_btnKey = value; }

		/// <summary>
		/// Gets or sets DataSet with SSCC Data Set.
		/// </summary>
		/// <value>DataSet with SSCC informations</value>
		public DataSet SSCCDS
		{
			set
			{
				// The dataset is checked against the SSCC schema before it is stored. The grid
				// mappings and the filter rely on its column names.
				KnownDataSets.SSCCDataSet.ValidateMatchesDataSet(value);
				this.m_dsSSCC = value;
			}
		}

		/// <summary>
		/// Gets or sets flag indicating if NO SSCC button should be visible.
		/// </summary>
		/// <value>Flag indicating if NO SSCC button should be visible.</value>
		public bool ShowButtonNoSSCC { set => this.m_showButtonNoSSCC = value; }

		/// <summary>
		/// Gets or sets a value indicating whether has quantity
		/// </summary>
		public bool HasQuantity { set => this.m_hasQuantity = value; }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes custom part opf screen. Adds data bindings to the components.
		/// </summary>
		public SelectSSCCScreen()
		{
			// This must run first, because m_dgSSCC is created here.
			this.InitializeComponent();

			// SelectSSCC screen class needs to enable toolbar buttons only for "Back" and "Ok".
			this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);

			// Adding data bindings to SSCC grids.
			DataGridControlRowRenderer dataGridControlRowRenderer = new DataGridControlRowRenderer(typeof(SSCCVisualizer));
			dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.SSCC.Name, "SSCC"));
			dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
			dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name, "WarehouseCode"));
			dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name, "WarehouseName"));
			this.m_dgSSCC.ControlRowRenderer = dataGridControlRowRenderer;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Increase row height for quantity
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		[ExcludeFromCodeCoverage]
		private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			e.Height = this.m_dgSSCC.RowHeight;
			// The QUANTITY cell must hold a decimal. A row with a positive quantity grows by 20,
			// for example from 50 to 70.
			if ((decimal)this.m_dgSSCC.DataGridView[KnownDataSets.SSCCDataSet.Columns.QUANTITY.Name, e.RowIndex].Value > 0)
			{
				e.Height += 20;
			}
		}

		/// <summary>
		/// Called when shown to user.  
		/// </summary>
		/// <param name="e">The System.EventArgs associated with this event.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (this.m_hasQuantity)
			{
				// The mapping and handler are added here rather than in the constructor because
				// HasQuantity is set after construction.
				this.m_dgSSCC.ControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.QUANTITY.Name, "Quantity"));
				this.m_dgSSCC.DataGridView.RowHeightInfoNeeded += this.DataGridView_RowHeightInfoNeeded;
			}

			// With no table, the grid keeps the empty source from the designer.
			if (this.m_dsSSCC.Tables.Count > 0)
			{
				this.m_dgSSCC.DataSource = this.m_dsSSCC.Tables[0];
			}

			if (this.m_showButtonNoSSCC)
			{
				this.m_btn1.Visible = true;
				this.m_btn1.SetHideKeyAndButtonText(this, "MSG_BUTTON_NO_SSCC");
				// A row height of 0 collapses the button's row, and the grid row at 100% takes the
				// freed space.
				this.m_tlpSSCC.RowStyles[1].Height = 46;
			}
			else
			{
				this.m_btn1.Visible = false;
				this.m_tlpSSCC.RowStyles[1].Height = 0;
			}

			if (!string.IsNullOrEmpty(this.m_btnKey))
			{
				this.m_btn2.Visible = true;
				this.m_btn2.SetHideKeyAndButtonText(this, this.m_btnKey);
				// The key is kept on the button so ButtonClicked reports it back.
				this.m_btn2.Tag = this.m_btnKey;
				this.m_tlpSSCC.RowStyles[2].Height = 46;
			}
			else
			{
				this.m_btn2.Visible = false;
				this.m_tlpSSCC.RowStyles[2].Height = 0;
			}

			// The text box gets focus so that scans and typing filter the list straight away.
			this.m_txtSscc.Focus();
		}

		/// <summary>
		/// Go back to the parent window
		/// </summary>
		protected override void Back()
		{
			this.SendBackRequested();
		}

		/// <summary>
		/// Sends the selected SSCC.
		/// </summary>
		protected override void Forward()
		{
			this.SendSSCCSelected();
		}

		/// <summary>
		/// No SSCC button click event handler.
		/// </summary>
		/// <param name="sender">Source of event.</param>
		/// <param name="e">Event arguments.</param>
		private void m_btn1_Click(object sender, EventArgs e)
		{
			this.SendNoSSCC();
		}

		/// <summary>
		/// SSCC button click event handler.
		/// </summary>
		/// <param name="sender">Source of event.</param>
		/// <param name="e">Event arguments.</param>
		private void m_btn2_Click(object sender, EventArgs e)
		{
			this.SendButtonClicked();
		}

		/// <summary>
		/// Process a CmdKey.
		/// In this class, this method intercepts the Enter key in the SSCC text box. If exactly one
		/// SSCC is listed, it is selected.
		/// CAUTION: Do not call this method in your code, only call the base version if overridden in custom code!
		/// </summary>
		/// <param name="e">Event arguments.</param>
		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, nameof(e));
			if (this.m_txtSscc.Focused && e.KeyChar == '\r')
			{
				// Enter confirms only when the filter leaves exactly one row. The selection itself
				// is still read from the grid's selected rows.
				if (this.m_dgSSCC.DataSource is DataTable && ((DataTable)this.m_dgSSCC.DataSource).Rows.Count == 1)
				{
					this.SendSSCCSelected();
				}

				// Enter is consumed in the text box even when nothing is sent.
				e.Handled = true;
			}

			// The base handler runs even when Enter was consumed.
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Called when text is changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void m_txtSscc_TextChanged(object sender, EventArgs e)
		{
			if (this.m_dsSSCC.Tables.Count == 0)
			{
				return;
			}
			string sscc = null;

			if (m_barcodeController != null)
			{
				try
				{
					// Clear the SSCC left from the previous keystroke. The container is passed
					// back into the parser, so a stale value would otherwise survive a parse that
					// finds none.
					if (this.m_barcodeContainer?.GS1DataObject != null)
					{
						this.m_barcodeContainer.GS1DataObject.Sscc = null;
					}

					this.m_barcodeContainer = this.m_barcodeController.GetScannedData(this.m_txtSscc.Text, false, this.m_barcodeContainer);

					// The parser may return null. In that case, or with an empty SSCC, the raw
					// text is used below.
					if (this.m_barcodeContainer != null && !string.IsNullOrEmpty(this.m_barcodeContainer.GS1DataObject.Sscc))
					{
						sscc = this.m_barcodeContainer.GS1DataObject.Sscc;
					}
				}
				catch (Exception ex)
				{
					s_log.Error("Error during barcode parsing", ex);
				}
			}

			if (string.IsNullOrEmpty(sscc))
			{
				// This fallback is used when there is no barcode controller or parsing gave no
				// SSCC.
				sscc = BarcodeHelper.StripAimIds(this.m_txtSscc.Text);
				// Text longer than 18 characters that starts with "00" is taken to carry the GS1
				// application identifier 00, which is dropped. For example, a 20-character "00" +
				// SSCC becomes the bare 18 characters.
				if (sscc.Length > 18 && sscc.StartsWith("00"))
				{
					sscc = sscc.Substring(2);
				}
			}

			// The asterisks make this a contains-match. Escaping keeps quotes or wildcards typed
			// by the user from breaking the filter expression.
			sscc = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + sscc + "*", CultureInfo.InvariantCulture);

			// Clone copies only the schema. m_dsSSCC keeps the full list, and each keystroke
			// filters from it again.
			var filteredDataSet = this.m_dsSSCC.Clone();

			// Tables[0] is read directly. The check at the top has returned if m_dsSSCC holds no
			// table.
			var rows = this.m_dsSSCC.Tables[0].Select(KnownDataSets.SSCCDataSet.Columns.SSCC.Name + " like " + sscc + " OR " + KnownDataSets.SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name + " like " + sscc + " OR " + KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name + " like " + sscc + " OR " + KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name + " like " + sscc);
			foreach (DataRow row in rows)
			{
				// The values are copied because a DataRow can belong to only one table.
				filteredDataSet.Tables[0].Rows.Add(row.ItemArray);
			}

			this.m_dgSSCC.DataSource = filteredDataSet.Tables[0];
		}

		/// <summary>
		/// Build reply and send BackRequested
		/// </summary>
		private void SendBackRequested()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Build reply and send SSCCSelected
		/// </summary>
		private void SendSSCCSelected()
		{
			// With no selected row, an error is shown and focus moves to the grid.
			if (this.m_dgSSCC.DataGridView.SelectedRows.Count > 0)
			{
				if (!this.ForwardValidation())
				{
					return;
				}

				this.PrepareToSendReply();
				// The SSCC and LUID are read from the first selected row; LUID must convert to an
				// int.
				this.m_replyChannel.SSCCSelected(this.m_dgSSCC.DataGridView.SelectedRows[0].Cells[KnownDataSets.SSCCDataSet.Columns.SSCC.Name].Value.ToString(), Convert.ToInt32(this.m_dgSSCC.DataGridView.SelectedRows[0].Cells[KnownDataSets.SSCCDataSet.Columns.LUID.Name].Value));
			}
			else
			{
				this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				this.m_dgSSCC.Focus();
			}
		}

		/// <summary>
		/// Build reply and send NO SSCC
		/// </summary>
		private void SendNoSSCC()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.NoSSCC();
		}

		/// <summary>
		/// Build reply and send Button Clicked
		/// </summary>
		private void SendButtonClicked()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.ButtonClicked(this.m_btn2.Tag.ToString());
		}

		#endregion

		#region IBaseScreen Members

		/// <summary>
		/// Sets the communication channel for transfering information to the backend
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				base.BaseReplyChannel = value;
			}
		}

		/// <summary>
		/// Gets or sets the list of quick access buttons, their text and assigned method.
		/// </summary>
		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				base.ListOfQuickAccessButtons = value;
			}
		}

		/// <summary>
		/// Gets or sets an information about the calling workflow context
		/// </summary>
		string IBaseScreen.CallingWorkflow
		{
			set
			{
				base.CallingWorkflow = value;
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Dispose of components.
		/// </summary>
		/// <param name="disposing">Disposing flag.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
