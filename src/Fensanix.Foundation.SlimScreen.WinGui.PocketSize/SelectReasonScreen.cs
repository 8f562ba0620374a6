/*
 * Shows a message and a grid of reasons, each with a code and a name, plus a text box that narrows
 * the grid as the user types. The caller sets ReplyChannel, ReasonDS, MessageKey and MessageParams
 * before the screen loads, because OnLoad builds the label text and binds the first table of the
 * dataset. Each keystroke filters a copy of that table, while the full dataset stays unchanged.
 * Forward and Enter send the reason code of the selected row, and Back sends a back request. Both
 * go through PrepareToSendReply first.
 */
using System;
using System.ComponentModel;
using System.Data;

using System.Globalization;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class
	SelectReasonScreen : BaseScreen,
	ISelectReasonScreen,
	IBaseScreen
	{
		#region Private constant and readonly members

		private static readonly ILog s_log =
			LogProvider.GetLogger(System.Reflection.
			MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Private non-static fields
		/// <summary>
		/// Set only through ReplyChannel. Forward and Back call it with no null check.
		/// </summary>
		private ISelectReasonScreenReply m_replyChannel;

		/// <summary>
		/// The key and its parameters are used only in OnLoad, where GetMessage turns them into the
		/// label text that replaces the designer text.
		/// </summary>
		private string m_messageKey;
		private object[] m_messageParams;
		#endregion

		#region Controls

		/// <summary>

		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgReason;
		[ControlCustomization("lblMessage", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMessage;
		[ControlCustomization("txtReason", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtReason;
		#endregion

		public SelectReasonScreen()
		{
			InitializeComponent();

			// The toolbar is set once here, in the constructor. Only Forward and Back are enabled,
			// so this screen offers no Stop.
			EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

			DataGridControlRowRenderer dataGridControlRowRenderer =
				new DataGridControlRowRenderer(typeof(ReasonVisualizer));

			// Each mapping pairs a dataset column name with a ReasonVisualizer property name for
			// the row renderer.
			dataGridControlRowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
				   ReasonDataSet.Columns.REASON_CODE.Name, "ReasonCode"));

			dataGridControlRowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
				ReasonDataSet.Columns.REASON_NAME.Name, "ReasonName"));

			m_dgReason.ControlRowRenderer = dataGridControlRowRenderer;
		}

		#region OnLoad

		protected override void OnLoad(EventArgs e)
		{
			// The label is filled before base.OnLoad runs, so the message is already in place when
			// the base class loads.
			m_lblMessage.Text = GetMessage(m_messageKey, m_messageParams);

			base.OnLoad(e);

			// If ReasonDS was never set, the default empty DataSet leaves the grid unbound.
			if (m_dsReason.Tables.Count > 0)
			{
				m_dgReason.DataSource = m_dsReason.Tables[0];
			}

			m_txtReason.Focus();
		}
		#endregion

		protected override void Forward()
		{
			SendReasonSelected();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid's ProcessKey result decides whether the key counts as handled before the
			// base class sees the event.
			e.Handled = m_dgReason.ProcessKey(e.KeyCode);

			base.InterceptKeyDown(e);
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			// Character 13 is Enter. A reason is sent only when the grid's table holds exactly one
			// row; otherwise Enter is consumed with no effect.
			if ((m_txtReason.Focused) && (e.KeyChar == Convert.ToChar(13)))
			{
				if (m_dgReason.DataSource is DataTable &&
					((DataTable)m_dgReason.DataSource).Rows.Count == 1)
				{
					SendReasonSelected();
				}
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}

		#region ISelectReasonScreen

		public ISelectReasonScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		public string MessageKey
		{
			set
			{
				m_messageKey = value;
			}
		}

		public object[] MessageParams
		{
			set
			{
				m_messageParams = value;
			}
		}

		private DataSet m_dsReason = new DataSet();

		public DataSet ReasonDS
		{
			set
			{
				// The check runs before the field is assigned, so if it throws, the dataset set
				// earlier is kept.
				ReasonDataSet.ValidateMatchesDataSet(value);
				m_dsReason = value;
			}
		}
		#endregion

		#region IBaseScreen

		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				BaseReplyChannel = value;
			}
		}

		Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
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

		#region Private methods

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Needs a selected grid row, and ForwardValidation can stop the reply. The value sent is
		/// the REASON_CODE cell of the first selected row, converted to a string.
		/// </summary>
		private void SendReasonSelected()
		{
			if (m_dgReason.DataGridView.SelectedRows.Count > 0)
			{
				if (!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				
				m_replyChannel.ReasonSelected(m_dgReason.DataGridView.SelectedRows[0].Cells[ReasonDataSet.Columns.REASON_CODE.Name].Value.ToString());
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_dgReason.Focus();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_dgReason = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			m_lblMessage = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			m_txtReason = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.SuspendLayout();
			// 
			// m_dgReason
			// 
			m_dgReason.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			m_dgReason.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			m_dgReason.ColumnHeadersHeight = 23;
			m_dgReason.ColumnHeadersVisible = false;
			m_dgReason.DataSource = null;
			m_dgReason.Location = new System.Drawing.Point(0, 131);
			m_dgReason.MultiSelect = false;
			m_dgReason.Name = "m_dgReason";
			m_dgReason.RowHeight = 50;
			m_dgReason.Size = new System.Drawing.Size(240, 150);
			m_dgReason.TabIndex = 28;
			// 
			// m_lblMessage
			// 
			m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			m_lblMessage.LocalizationKey = null;
			m_lblMessage.Location = new System.Drawing.Point(-3, 35);
			m_lblMessage.Name = "m_lblMessage";
			m_lblMessage.Size = new System.Drawing.Size(247, 75);
			m_lblMessage.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.RegularRed;
			m_lblMessage.TabIndex = 29;
			m_lblMessage.Text = "Gelieve een reden te selecteren waarom u niet de volledige hoeveelheid pickt:";
			m_lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_lblMessage.UseMnemonic = false;
			// 
			// m_txtReason
			// 
			m_txtReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			m_txtReason.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			m_txtReason.Font = new System.Drawing.Font("Verdana", 11.25F);
			m_txtReason.ForeColor = System.Drawing.Color.Black;
			m_txtReason.LocalizationKey = null;
			m_txtReason.Location = new System.Drawing.Point(3, 99);
			m_txtReason.Name = "m_txtReason";
			m_txtReason.Size = new System.Drawing.Size(234, 26);
			m_txtReason.TabIndex = 30;
			m_txtReason.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			m_txtReason.TextChanged += new System.EventHandler(m_txtReason_TextChanged);
			// 
			// SelectReasonScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(m_txtReason);
			this.Controls.Add(m_dgReason);
			this.Controls.Add(m_lblMessage);
			this.Name = "SelectReasonScreen";
			this.Controls.SetChildIndex(m_lblMessage, 0);
			this.Controls.SetChildIndex(m_dgReason, 0);
			this.Controls.SetChildIndex(m_txtReason, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Filters on every text change. For example, a scanned value first goes through
		/// BarcodeHelper.StripAimIds, is then wrapped as *value* and escaped, and rows match when
		/// the code or name is like it.
		/// </summary>
		private void m_txtReason_TextChanged(object sender, EventArgs e)
		{
			if (m_dsReason.Tables.Count == 0)
			{
				return;
			}
			string barcode = m_txtReason.Text;

			string formattedCode = DataSetCommandHelper.FormatAndEscapeColumnValue(
				"*" + BarcodeHelper.StripAimIds(barcode) + "*", CultureInfo.InvariantCulture);

			// Clone copies only the schema. Rows are added with ItemArray because a DataRow cannot
			// belong to two tables.
			DataSet filteredReasonDS = m_dsReason.Clone();
			foreach (DataRow row in m_dsReason.Tables[0].Select(
				ReasonDataSet.Columns.REASON_CODE.Name + " like " + formattedCode + " OR " +
				ReasonDataSet.Columns.REASON_NAME.Name + " like "+ formattedCode))
			{
					filteredReasonDS.Tables[0].Rows.Add(row.ItemArray);
			}

			// The grid is rebound to a new table on each change, so any earlier selection in the
			// grid is dropped.
			m_dgReason.DataSource = filteredReasonDS.Tables[0];
		}

		#endregion
	}
}
