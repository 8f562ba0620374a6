/*
 * Shows a grid of SSCC rows supplied by the workflow, plus a barcode box for GS1-128 scans, and
 * turns each user action into one call on the reply channel. OnLoad installs a fresh GS1Data
 * object as the parse target and binds the first table of the supplied DataSet to the grid. It
 * enables Forward only when that table has rows. A scan whose parsed data holds a non-blank SSCC
 * is passed on as SSCCScanned; any other scan shows an error and returns focus to the text box.
 * What Forward sends depends on ForceDataEntry: the selected row's SSCC when it is true, otherwise
 * an empty string.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using GS1Data = Fensanix.Foundation.GS1.GS1Data;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;


namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
	/// <summary>
	/// Screen for scanning multiple input SSCCs
	/// </summary>
	public class IdentifyMultipleSSCCScreen : BarcodeBaseScreen, IIdentifyMultipleSSCCScreen, IBaseScreen
	{
		#region Class Variables
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private IIdentifyMultipleSSCCScreenReply m_replyChannel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgSSCC;
		/// <summary>
		/// Starts as an empty DataSet, so OnLoad's table-count check handles the case where SSCCDS
		/// was never set.
		/// </summary>
		private DataSet m_dsSSCC = new DataSet();
		private GS1Data m_gs1DataObject = new GS1Data();
		/// <summary>
		/// Defaults to false, so Forward replies with an empty string and does not need a row to be
		/// selected.
		/// </summary>
		private bool m_forceDataEntry = false;
		#endregion


		#region Constructor

		/// <summary>
		/// Construnctor
		/// </summary>
		public IdentifyMultipleSSCCScreen() : base()
		{
			InitializeComponent();

			this.EnableToolBarButtons(ToolBarButtons.Back);
			// The renderer builds one SSCCVisualizer per grid row and copies each mapped column
			// value into the named visualizer property.
			DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(SSCCVisualizer));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.SSCC.Name, "SSCC"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name, "WarehouseCode"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name, "WarehouseName"));
			m_dgSSCC.ControlRowRenderer = rowRenderer;
		}
		#endregion

		#region Overrides and event handlers

		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnLoad(EventArgs e)
		{
			//reset the GS1Data object in barcodecontainer
			this.BarcodeContainerObject.GS1DataObject = m_gs1DataObject;
			this.ForceGS1_128 = true;

			base.OnLoad(e);

			// Only the first table is bound. Setting SSCCDS after load does not rebind the grid.
			if (m_dsSSCC.Tables.Count > 0)
			{
				m_dgSSCC.DataSource = m_dsSSCC.Tables[0];

				if (m_dsSSCC.Tables[0].Rows.Count > 0)
				{
					// With an empty table, only the Back button enabled in the constructor
					// applies.
					this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
				}
			}

			m_txtBarCode.Focus();
		}

		/// <summary>
		/// Called when the Forward button is clicked
		/// </summary>
		protected override void Forward()
		{
			this.SendForward();
		}

		/// <summary>
		/// Called when the Back button is clicked
		/// </summary>
		protected override void Back()
		{
			this.SendBackRequested();
		}

		protected override void BarCodeScanned()
		{
			this.SendGS1DataEntered();
		}

		public override void ShowTextBoxNotificationIconIfNeeded()
		{
			this.m_txtBarCode.SecondaryNotificationImage = Properties.Resources.barcode32;
			this.m_txtBarCode.ShowSecondaryNotification = true;
		}

		#endregion

		#region Public Methods

		public IIdentifyMultipleSSCCScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		public DataSet SSCCDS
		{
			set
			{
				// The incoming DataSet is checked against the SSCC data set definition before it
				// replaces the current one.
				KnownDataSets.SSCCDataSet.ValidateMatchesDataSet(value);

				m_dsSSCC = value;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// sends back reply
		/// </summary>
		private void SendBackRequested()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.BackRequested();
		}


		/// <summary>
		/// sends forward reply
		/// </summary>
		private void SendForward()
		{
			// When entry is forced but no row is selected, Forward does nothing: it sends no reply
			// and shows no message.
			if (m_forceDataEntry)
			{
				if (m_dgSSCC.DataGridView.SelectedRows.Count > 0)
				{
					if (!this.ForwardValidation())
					{
						return;
					}

					PrepareToSendReply();
					// MultiSelect is false, so the first selected row is the only one. Its "SSCC"
					// cell is sent as text.
					this.m_replyChannel.ForwardRequested(m_dgSSCC.DataGridView.SelectedRows[0].Cells["SSCC"].Value.ToString());
				}
			}
			else
			{
				//empty data entry required by calling workflow
				PrepareToSendReply();
				this.m_replyChannel.ForwardRequested(string.Empty);
			}
		}

		/// <summary>
		/// sends GS1DataEntered reply
		/// </summary>
		private void SendGS1DataEntered()
		{
			GS1Data gs1Data = this.BarcodeContainerObject.GS1DataObject;
			// Parsed data that has a null, empty or whitespace-only SSCC takes the error branch.
			if (gs1Data.Sscc != null && gs1Data.Sscc.Trim() != String.Empty)
			{
				this.PrepareToSendReply();
				this.m_replyChannel.SSCCScanned(gs1Data.Sscc);
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);
				m_txtBarCode.Focus();
				m_txtBarCode.SelectAll();
			}
		}

		private void m_dgSSCC_Click(object sender, EventArgs e)
		{
			m_txtBarCode.Focus();
			m_txtBarCode.SelectAll();
		}

		/// <summary>
		/// Entering the grid sends focus back to the barcode box, so the next scan lands there and
		/// replaces the selected text.
		/// </summary>
		private void m_dgSSCC_Enter(object sender, EventArgs e)
		{
			m_txtBarCode.Focus();
			m_txtBarCode.SelectAll();
		}
		#endregion

		public bool ForceDataEntry
		{
			set
			{
				m_forceDataEntry = value;
			}
		}

		#region Designer code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			this.m_dgSSCC = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.tlpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_txtBarCode
			// 
			this.m_txtBarCode.Location = new System.Drawing.Point(3, 42);
			// 
			// tlpButtons
			// 
			this.tlpButtons.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tlpButtons.ColumnCount = 1;
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.Controls.Add(this.m_dgSSCC, 0, 0);
			this.tlpButtons.Location = new System.Drawing.Point(2, 73);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 1;
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpButtons.Size = new System.Drawing.Size(237, 207);
			this.tlpButtons.TabIndex = 28;
			// 
			// m_dgSSCC
			// 
			this.m_dgSSCC.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_dgSSCC.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgSSCC.ColumnHeadersHeight = 23;
			this.m_dgSSCC.ColumnHeadersVisible = false;
			this.m_dgSSCC.DataSource = null;
			this.m_dgSSCC.Location = new System.Drawing.Point(0, 0);
			this.m_dgSSCC.Margin = new System.Windows.Forms.Padding(0);
			this.m_dgSSCC.MultiSelect = false;
			this.m_dgSSCC.Name = "m_dgSSCC";
			this.m_dgSSCC.RowHeight = 52;
			this.m_dgSSCC.Size = new System.Drawing.Size(237, 207);
			this.m_dgSSCC.TabIndex = 26;
			this.m_dgSSCC.TabStop = false;
			this.m_dgSSCC.Enter += new EventHandler(this.m_dgSSCC_Enter);
			// 
			// IdentifyMultipleSSCCScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tlpButtons);
			this.Name = "IdentifyMultipleSSCCScreen";
			this.Controls.SetChildIndex(this.m_txtBarCode, 0);
			this.Controls.SetChildIndex(this.tlpButtons, 0);
			this.tlpButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		#region IBaseScreen Members

		/// <summary>
		/// The explicit interface members forward to the base screen's properties.
		/// </summary>
		Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				BaseReplyChannel = value;
			}
		}

		Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				ListOfQuickAccessButtons = value;
			}
		}

		string IBaseScreen.CallingWorkflow
		{
			set
			{
				CallingWorkflow = value;
			}
		}

		#endregion
	}
}
