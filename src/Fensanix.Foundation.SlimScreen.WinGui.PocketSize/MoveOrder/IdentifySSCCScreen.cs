using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using System.Data;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.GS1;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
	/// <summary>
	/// Pocket size implementation of the Identify SSCC Screen.
	/// </summary>
	public partial class IdentifySSCCScreen : BarcodeBaseScreen, IIdentifySSCCScreen
	{
		#region Member variables

		/// <summary>
		/// Log object for the class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Determines if the stop button is visible or not
		/// </summary>
		private bool m_showStopButton;

		/// <summary>
		/// Reply to all events.
		/// </summary>
		private IIdentifySSCCScreenReply m_replyChannel;

		/// <summary>
		/// Stores the Move Orders table.
		/// </summary>
		private DataSet m_dsMO = new DataSet();

		/// <summary>
		/// dataobject of GS1 barcode
		/// </summary>
		private GS1Data m_gs1DataObject = new GS1Data();

		#endregion

		#region Interface implementation

		/// <summary>
		/// Reply to all events.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				base.BaseReplyChannel = value;
			}
		}

		/// <summary>
		/// Gets or sets the quick access buttons.
		/// </summary>
		/// <value>The quick access buttons.</value>
		Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				base.ListOfQuickAccessButtons = value;
			}
		}

		/// <summary>
		/// Reply to all events.
		/// </summary>
		public IIdentifySSCCScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		/// <summary>
		/// Stores the Move Orders table.
		/// </summary>
		public DataSet MODS
		{
			set
			{
				// The set is checked against the move order layout before it replaces the stored
				// one, since the grid renderer binds by column name.
				MoveOrderDataSet.ValidateMatchesDataSet(value);

				m_dsMO = value;
			}
		}

		/// <summary>
		/// Determines if the stop button is visible or not
		/// </summary>
		public bool ShowStopButton
		{
			set
			{
				m_showStopButton = value;
			}
		}

		/// <summary>
		/// Name of the current screen stored in the database and then in the User Profile.
		/// </summary>
		string IBaseScreen.CallingWorkflow
		{
			set
			{
				base.CallingWorkflow = value;
			}
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="T:Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder.IdentifySSCCScreen"/> class.
		/// </summary>
		public IdentifySSCCScreen(): base()
		{
			InitializeComponent();

			// Each mapping binds a MoveOrderDataSet column to a property of MOVisualizerSSCC, so
			// the names on both sides must exist.
			DataGridControlRowRenderer mORenderer = new DataGridControlRowRenderer(typeof(MOVisualizerSSCC));
			mORenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(MoveOrderDataSet.Columns.SSCC.Name, "SSCC"));
			mORenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(MoveOrderDataSet.Columns.ITEMCODE.Name, "ItemCode"));
			mORenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(MoveOrderDataSet.Columns.GTIN.Name, "ItemBarCode"));
			mORenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(MoveOrderDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription"));
			m_dgMO.ControlRowRenderer = mORenderer;
		}

		#region WinGui events

		/// <summary>
		/// Raises the load event.
		/// </summary>
		/// <param name="e">Arguments.</param>
		protected override void OnLoad(EventArgs e)
		{
			if (m_showStopButton)
            {
				EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.Stop);
			}
            else
            {
				EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
			}

			// SendGS1DataEntered reads the SSCC back from BarcodeContainerObject.GS1DataObject, so
			// this screen's own object is installed before base.OnLoad runs.
			BarcodeContainerObject.GS1DataObject = m_gs1DataObject;
			ForceGS1_128 = true;
			base.OnLoad(e);

			// Only the first table is shown. An empty data set leaves the grid without a source.
			if (m_dsMO.Tables.Count > 0)
			{
				m_dgMO.DataSource = m_dsMO.Tables[0];
			}
		}
		#endregion

		#region Sending

		/// <summary>
		/// Sends notification when the forward key is pressed.
		/// </summary>
		protected override void Forward()
		{
			SendGS1DataEntered();
		}

		/// <summary>
		/// Sends back signal.
		/// </summary>
		protected override void Back()
		{
			SendBackRequested();
		}

		/// <summary>
		/// Sends the entered barcode to the reply channel.
		/// </summary>
		protected override void BarCodeScanned()
		{
			SendGS1DataEntered();
		}

		#endregion

		/// <summary>
		/// Stops the identify sscc screen and goes to the previous screen
		/// </summary>
		protected override void Stop()
		{
			PrepareToSendReply();
			m_replyChannel.StopRequested();
		}

		/// <summary>
		/// Sends a back requested event to the reply.
		/// </summary>
		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Sends a SSCC entered event to the reply.
		/// </summary>
		private void SendGS1DataEntered()
		{
			GS1Data GS1Data = BarcodeContainerObject.GS1DataObject; 
			// A barcode without an SSCC, or with one that is only whitespace, is rejected. The
			// SSCC that is sent is not trimmed.
			if (GS1Data.Sscc != null && GS1Data.Sscc.Trim() != String.Empty)
			{
				if (ForwardValidation() == false)
				{
					return;
				}

				PrepareToSendReply();
				m_replyChannel.SSCCScanned(GS1Data.Sscc);
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);
				// Focusing and selecting the scan field lets the next scan overwrite the rejected
				// one.
				m_txtBarCode.Focus();
				m_txtBarCode.SelectAll();
			}
		}

		/// <summary>
		/// The grid is not a tab stop. Entering it returns focus to the barcode field so scans keep
		/// landing there.
		/// </summary>
		private void m_dgMO_Enter(object sender, EventArgs e)
		{
			m_txtBarCode.Focus();
			m_txtBarCode.SelectAll();
		}

		/// <summary>
		/// A tap on a row likewise sends focus back to the barcode field.
		/// </summary>
		private void m_dgMO_Click(object sender, EventArgs e)
		{
			m_txtBarCode.Focus();
			m_txtBarCode.SelectAll();
		}
	}
}
