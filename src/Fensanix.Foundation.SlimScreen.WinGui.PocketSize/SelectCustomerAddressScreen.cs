/*
 * Lets the user pick a customer address from a filterable grid and returns the selected row's
 * values through a reply channel. CustomerAddressDS and ReplyChannel are set by the caller, and
 * OnLoad binds the first table to the grid. Typing rebuilds a filtered copy of the table on each
 * change. Forward, or Enter when exactly one row remains, sends the selection, and Back sends a
 * back request. Both go through PrepareToSendReply first. Focus is kept in the text box, and
 * key-down events go to the grid first for navigation.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using System.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	#pragma warning disable AbCustomizationGuidelines // Invalid ControlCustomizationAttribute on member
	public class SelectCustomerAddressScreen : BaseScreen, ISelectCustomerAddressScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Assigned through ReplyChannel and used by every outgoing action, so it must be set
		/// before the user can act.
		/// </summary>
		private ISelectCustomerAddressScreenReply m_replyChannel;

		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgCustomerAddress;
		[ControlCustomization("txtCustomerAddress", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtCustomerAddress;

		/// <summary>
		/// Starts empty so that the table-count checks in OnLoad and in the filter are valid before
		/// CustomerAddressDS is set.
		/// </summary>
		private DataSet m_dsCustomerAddress = new DataSet();

		public SelectCustomerAddressScreen ()
		{
			InitializeComponent ();
			EnableToolBarButtons (ToolBarButtons.Forward |
			                      ToolBarButtons.Back);

			// Each row is drawn by a CustomerAddressVisualizer filled from the code, name and
			// address columns.
			var rowRenderer = new DataGridControlRowRenderer(typeof(CustomerAddressVisualizer));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CustomerAddressDataSet.Columns.CUSTOMER_CODE.Name, "CardCode"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CustomerAddressDataSet.Columns.CUSTOMER_NAME.Name, "CardName"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CustomerAddressDataSet.Columns.ADDRESS.Name, "Address"));
			
			m_dgCustomerAddress.ControlRowRenderer = rowRenderer;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// With no tables assigned, the grid keeps its null data source and the filter handler
			// returns early.
			if (m_dsCustomerAddress.Tables.Count > 0)
			{
				m_dgCustomerAddress.DataSource = m_dsCustomerAddress.Tables[0];
			}
			m_txtCustomerAddress.Focus();
		}

		protected override void Forward()
		{
			SendCustomerAddressSelected();
		}
		
		protected override void Back()
		{
            SendBackRequested();
        }
		
		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid's ProcessKey result decides whether the key counts as handled; the base
			// handler still runs afterwards.
			e.Handled = m_dgCustomerAddress.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}
		
		//////////////////////////////////////////////////////////
		//
		// ISelectCustomerAddressScreen implementation
		//
		//////////////////////////////////////////////////////////
		
		public ISelectCustomerAddressScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}
		
		
		public DataSet CustomerAddressDS
		{
			set 
			{
				// Checked against the CustomerAddressDataSet definition before it replaces the
				// stored set; it reaches the grid only in OnLoad.
				CustomerAddressDataSet.ValidateMatchesDataSet(value);
				m_dsCustomerAddress = value;
			}
		}
		
		private void SendBackRequested()
		{
			PrepareToSendReply();

			m_replyChannel.BackRequested();
		}
		
		private void SendCustomerAddressSelected()
		{
			// A selected row is required, and ForwardValidation can still cancel the send.
			if (m_dgCustomerAddress.DataGridView.SelectedRows.Count > 0)
			{
				if (!ForwardValidation())
				{
					return;
				}
				
				PrepareToSendReply();

			    // Code, name and address use ToString, so a DBNull cell becomes an empty string.
			    // The address code and move-to-warehouse values use as string, so a DBNull there
			    // arrives as null.
			    m_replyChannel.CustomerAddressSelected(
						m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[CustomerAddressDataSet.Columns.CUSTOMER_CODE.Name].Value.ToString(),
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[CustomerAddressDataSet.Columns.CUSTOMER_NAME.Name].Value.ToString(),
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[CustomerAddressDataSet.Columns.ADDRESS.Name].Value.ToString(),
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[CustomerAddressDataSet.Columns.ADDRESS_CODE.Name].Value as string,
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[CustomerAddressDataSet.Columns.MOVE_TO_WAREHOUSE.Name].Value as string);
			}
			else
			{
				NotifyInvalidInput (GetMessage ("MSG_ERROR_NO_ITEM_SELECTED"), false);
				// Focusing the grid triggers its Enter handler, which puts focus back in the
				// filter box.
				m_dgCustomerAddress.Focus();
			}
		}

		/// <summary>
		/// Copies rows that match the stripped and escaped text into a schema-only clone and binds
		/// that clone, so the full set in m_dsCustomerAddress is never reduced. Example: typing
		/// Main keeps every row whose code, name or address contains Main.
		/// </summary>
		private void m_txtCustomerAddress_TextChanged(object sender, EventArgs e)
		{
			if (m_dsCustomerAddress.Tables.Count == 0)
			{
				return;
			}
			DataSet ds = m_dsCustomerAddress.Clone();

			string filterString = String.Format(" {1} LIKE '*{0}*' OR {2} LIKE '*{0}*' OR {3} LIKE '*{0}*' ", EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCustomerAddress.Text)), 
			                                    CustomerAddressDataSet.Columns.CUSTOMER_CODE.Name,
			                                    CustomerAddressDataSet.Columns.CUSTOMER_NAME.Name,
			                                    CustomerAddressDataSet.Columns.ADDRESS.Name);
			foreach (DataRow row in m_dsCustomerAddress.Tables[0].Select(filterString))
			{
				ds.Tables[0].Rows.Add(row.ItemArray);
			}
			m_dgCustomerAddress.DataSource = ds.Tables[0];
		}

		/// <summary>
		/// Escapes text for a DataTable LIKE pattern: *, %, [ and ] are each wrapped in brackets to
		/// match literally, and a single quote is doubled. Example: 50% off becomes 50[%] off; null
		/// is returned unchanged.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (value == null)
			{
				return null;
			}

			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
				{
					sb.Append('[').Append(c).Append(']');
				}
				else if (c == '\'')
				{
					sb.Append("''");
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
		
		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			if (m_txtCustomerAddress.Focused)
			{
				// Enter is swallowed whenever the text box has focus, but it selects only when the
				// filter has left exactly one row.
				if (e.KeyChar == '\r')
				{
					if (m_dgCustomerAddress.DataSource is DataTable && ((DataTable)m_dgCustomerAddress.DataSource).Rows.Count == 1)
					{
						SendCustomerAddressSelected();
					}

					e.Handled = true;
				}
			}

			base.OnKeyPress(e);
		}
		
		private void m_dgCustomerAddress_Enter(object sender, EventArgs e)
		{
			// Returns focus to the filter box whenever the grid is entered, so typed characters
			// keep refining the list.
			m_txtCustomerAddress.Focus();
		}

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

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_dgCustomerAddress = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_txtCustomerAddress = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.SuspendLayout();
			// 
			// m_dgCustomerAddress
			// 
			this.m_dgCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgCustomerAddress.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgCustomerAddress.ColumnHeadersHeight = 23;
			this.m_dgCustomerAddress.ColumnHeadersVisible = false;
			this.m_dgCustomerAddress.DataSource = null;
			this.m_dgCustomerAddress.Location = new System.Drawing.Point(0, 69);
			this.m_dgCustomerAddress.Margin = new System.Windows.Forms.Padding(2);
			this.m_dgCustomerAddress.MultiSelect = false;
			this.m_dgCustomerAddress.Name = "m_dgCustomerAddress";
			this.m_dgCustomerAddress.RowHeight = 70;
			this.m_dgCustomerAddress.Size = new System.Drawing.Size(240, 210);
			this.m_dgCustomerAddress.TabIndex = 26;
			this.m_dgCustomerAddress.Enter += new System.EventHandler(this.m_dgCustomerAddress_Enter);
			// 
			// m_txtCustomerAddress
			// 
			this.m_txtCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtCustomerAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtCustomerAddress.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_txtCustomerAddress.ForeColor = System.Drawing.Color.Black;
			this.m_txtCustomerAddress.LocalizationKey = null;
			this.m_txtCustomerAddress.Location = new System.Drawing.Point(3, 40);
			this.m_txtCustomerAddress.Name = "m_txtCustomerAddress";
			this.m_txtCustomerAddress.Size = new System.Drawing.Size(234, 26);
			this.m_txtCustomerAddress.TabIndex = 28;
			this.m_txtCustomerAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtCustomerAddress.TextChanged += new System.EventHandler(this.m_txtCustomerAddress_TextChanged);
			// 
			// SelectCustomerAddressScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtCustomerAddress);
			this.Controls.Add(this.m_dgCustomerAddress);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "SelectCustomerAddressScreen";
			this.Controls.SetChildIndex(this.m_dgCustomerAddress, 0);
			this.Controls.SetChildIndex(this.m_txtCustomerAddress, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region IBaseScreen

		/// <inheritdoc/>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			// These explicit IBaseScreen setters pass each value straight to the base screen's
			// property of the same name.
			set { BaseReplyChannel = value; }
		}

		/// <inheritdoc/>
		TordeniaDictionary<string,string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set { ListOfQuickAccessButtons = value; }
		}

		/// <inheritdoc/>
		string IBaseScreen.CallingWorkflow
		{
			set { CallingWorkflow = value; }
		}
		#endregion
	}
}
