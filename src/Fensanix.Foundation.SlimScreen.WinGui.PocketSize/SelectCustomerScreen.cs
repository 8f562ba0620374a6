/*
 * Shows a grid of customers, each with a code and a name, and a text box that narrows the grid as
 * the user types. The caller sets ReplyChannel, CustomerDS and ShowStopButton before the screen
 * loads, because OnLoad reads the stop flag and binds the first table of the dataset. Each
 * keystroke builds a filtered copy of that table and shows it in the grid, while the full dataset
 * stays unchanged. Forward, Back, Stop and Enter all end in PrepareToSendReply followed by a call
 * on the reply channel. A customer selection passes the customer code of the grid's selected row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Barcode;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class
	SelectCustomerScreen : BaseScreen,
	ISelectCustomerScreen,
	IBaseScreen
	{
		#region Private constant and readonly members

		private static readonly ILog s_log =
			LogProvider.GetLogger(System.Reflection.
			MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Private non-static fields
		/// <summary>
		/// Set only through ReplyChannel. Forward, Back and Stop call it with no null check, so it
		/// must be set before the user can act.
		/// </summary>
		private ISelectCustomerScreenReply m_replyChannel;
		/// <summary>
		/// Read only in OnLoad, so changing it after the screen has loaded does not change the
		/// toolbar.
		/// </summary>
		private bool m_showStopButton;
		#endregion
		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgCustomer;
		[ControlCustomization("txtCustomerCode", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtCustomerCode;


		public SelectCustomerScreen()
		{
			InitializeComponent();

			//Data grid initializ
			DataGridControlRowRenderer dataGridControlRowRenderer =
					new DataGridControlRowRenderer(typeof(CustomerVisualizer));
			// Each mapping pairs a dataset column name with a CustomerVisualizer property name, so
			// the row renderer knows which column fills which property.
			dataGridControlRowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping
				(CustomerDataSet.Columns.CUSTOMER_CODE.Name, "CustomerCode"));
			dataGridControlRowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping
				(CustomerDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
			m_dgCustomer.ControlRowRenderer = dataGridControlRowRenderer;
            
		}

		#region OnLoad

		protected override void OnLoad(EventArgs e)
		{
			if (m_showStopButton)
			{
				this.EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back | ToolBarButtons.Stop);
			}
			else
			{
				this.EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
			}

			base.OnLoad(e);

			// The default value is an empty DataSet, so if CustomerDS was never set, the grid
			// stays unbound and no filtering happens.
			if (m_dsCustomers.Tables.Count > 0)
			{
				m_dgCustomer.DataSource = m_dsCustomers.Tables[0];
			}

			m_txtCustomerCode.Focus();
		}
		#endregion

		/// <summary>
		/// Rebuilds the grid contents from the full dataset on every text change. For example,
		/// typing AB wraps the text as *AB*, escapes it, and selects rows whose code or name is
		/// like that value.
		/// </summary>
		private void m_CustomerCode_TextChanged(object sender, System.EventArgs e)
		{
			if (m_dsCustomers.Tables.Count == 0)
			{
				return;
			}
			string formattedCode = DataSetCommandHelper.FormatAndEscapeColumnValue(
				"*" + BarcodeHelper.StripAimIds(m_txtCustomerCode.Text) + "*", CultureInfo.InvariantCulture);

			// Clone copies only the schema, so the result starts empty and has the same columns as
			// the source.
			DataSet filteredCustomerDS = m_dsCustomers.Clone();
			foreach (DataRow row in m_dsCustomers.Tables[0].Select(
				CustomerDataSet.Columns.CUSTOMER_CODE.Name + " like " + formattedCode +
				" OR " +
				CustomerDataSet.Columns.CUSTOMER_NAME.Name + " like " + formattedCode))
			{
				// Copies the values with ItemArray because a DataRow cannot be added to a second
				// table.
				filteredCustomerDS.Tables[0].Rows.Add(row.ItemArray);
			}

			m_dgCustomer.DataSource = filteredCustomerDS.Tables[0];
		}

		protected override void Forward()
		{
			SendCustomerSelected();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		protected override void Stop()
		{
			PrepareToSendReply();
			m_replyChannel.StopRequested();
		}

		/// <summary>
		/// Sends focus back to the text box, so typing always keeps filtering. The grid is
		/// navigated through InterceptKeyDown instead.
		/// </summary>
		private void m_dgCustomer_Enter(object sender, System.EventArgs e)
		{
			m_txtCustomerCode.Focus();
		}
		#region InputHandling

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid decides whether it used the key, and that result is set before the base
			// class sees the event.
			e.Handled = m_dgCustomer.ProcessKey(e.KeyCode);

			base.InterceptKeyDown(e);
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			// Character 13 is Enter. A selection is sent only when the grid's table holds exactly
			// one row; otherwise Enter is consumed with no effect.
			if ((m_txtCustomerCode.Focused) && (e.KeyChar == Convert.ToChar(13)))
			{
				if (m_dgCustomer.DataSource is DataTable &&
					((DataTable)m_dgCustomer.DataSource).Rows.Count == 1)
				{
					SendCustomerSelected();
				}
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}
		#endregion InputHandling

		#region ISelectCustomerScreen

		public ISelectCustomerScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		private DataSet m_dsCustomers = new DataSet();

		public DataSet CustomerDS
		{
			set
			{
				// The check runs before the field is assigned, so if it throws, the dataset set
				// earlier is kept.
				CustomerDataSet.ValidateMatchesDataSet(value);
				m_dsCustomers = value;
			}
		}

		public bool ShowStopButton
		{
			set
			{
				m_showStopButton = value;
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

		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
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
		/// Needs a selected grid row, and ForwardValidation can stop the reply. The code is read
		/// from the CUSTOMER_CODE cell of the first selected row.
		/// </summary>
		private void SendCustomerSelected()
		{
			if (m_dgCustomer.DataGridView.SelectedRows.Count > 0)
			{
				if (!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				m_replyChannel.CustomerSelected(m_dgCustomer.DataGridView.SelectedRows[0].Cells[CustomerDataSet.Columns.CUSTOMER_CODE.Name].Value.ToString());
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_dgCustomer.Focus();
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
			this.m_dgCustomer = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_txtCustomerCode = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.SuspendLayout();
			// 
			// m_dgCustomer
			// 
			this.m_dgCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgCustomer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.m_dgCustomer.DataSource = null;
			this.m_dgCustomer.Location = new System.Drawing.Point(0, 81);
			this.m_dgCustomer.Margin = new System.Windows.Forms.Padding(6);
			this.m_dgCustomer.MultiSelect = false;
			this.m_dgCustomer.Name = "m_dgCustomer";
			this.m_dgCustomer.Size = new System.Drawing.Size(240, 202);
			this.m_dgCustomer.TabIndex = 25;
			this.m_dgCustomer.Enter += new System.EventHandler(this.m_dgCustomer_Enter);
			// 
			// m_txtCustomerCode
			// 
			this.m_txtCustomerCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtCustomerCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtCustomerCode.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_txtCustomerCode.ForeColor = System.Drawing.Color.Black;
			this.m_txtCustomerCode.LocalizationKey = null;
			this.m_txtCustomerCode.Location = new System.Drawing.Point(3, 46);
			this.m_txtCustomerCode.Name = "m_txtCustomerCode";
			this.m_txtCustomerCode.Size = new System.Drawing.Size(234, 26);
			this.m_txtCustomerCode.TabIndex = 26;
			this.m_txtCustomerCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtCustomerCode.TextChanged += new System.EventHandler(this.m_CustomerCode_TextChanged);
			// 
			// SelectCustomerScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtCustomerCode);
			this.Controls.Add(this.m_dgCustomer);
			this.Name = "SelectCustomerScreen";
			this.Controls.SetChildIndex(this.m_dgCustomer, 0);
			this.Controls.SetChildIndex(this.m_txtCustomerCode, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #endregion
	}
}
