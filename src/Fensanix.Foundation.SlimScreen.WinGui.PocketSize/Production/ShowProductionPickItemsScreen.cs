/*
 * Lists the items to pick for a production order, with each row drawn by ItemsToPickVisualizer
 * from the quantity, description, code and unit columns. The caller assigns
 * PickItemsForProductionDS and ReplyChannel before load. OnLoad binds the first table and then
 * queues a call that clears the grid selection. Back and Forward are the only toolbar buttons
 * enabled, and both reply through the channel after PrepareToSendReply.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
	public class ShowProductionPickItemsScreen : BaseScreen, IShowProductionPickItemsScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private IShowProductionPickItemsScreenReply m_replyChannel;
		/// <summary>
		/// Starts as an empty data set, so OnLoad skips binding when no data set was assigned.
		/// </summary>
		private DataSet m_dsPickItemsForProduction = new DataSet();
		private IContainer components;

		#region IBaseScreen implementation

		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set { base.BaseReplyChannel = value; }
		}

		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set { base.ListOfQuickAccessButtons = value; }
		}

		string IBaseScreen.CallingWorkflow
		{
			set { base.CallingWorkflow = value; }
		}

		#endregion

		public ShowProductionPickItemsScreen()
		{
			InitializeComponent();
			EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);

			// Each mapping copies a data set column into the named ItemsToPickVisualizer property
			// for every row.
			var dataGridVisualizerInitializer = new DataGridControlRowRenderer(typeof(ItemsToPickVisualizer));

			dataGridVisualizerInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.QUANTITY.Name, "Quantity"));
			dataGridVisualizerInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription"));
			dataGridVisualizerInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.ITEMCODE.Name, "ItemCode"));
			dataGridVisualizerInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.UOM.Name, "Uom"));

			m_dgProductionPickItems.ControlRowRenderer = dataGridVisualizerInitializer;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_dsPickItemsForProduction.Tables.Count > 0)
				m_dgProductionPickItems.DataSource = m_dsPickItemsForProduction.Tables[0];

			// BeginInvoke queues AfterLoad to run after OnLoad returns and the message loop
			// reaches it, so the clearing happens after the binding done here.
			BeginInvoke(new MethodInvoker(AfterLoad));
		}

		void AfterLoad()
		{
			// The grid is configured with AllowNoSelection, so it can show the list with no row
			// selected.
			m_dgProductionPickItems.DataGridView.ClearSelection();
		}

		protected override void Forward()
		{
			SendForwardRequested();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		/// <summary>
		/// The grid gets the key first, and its result decides Handled before the base class sees
		/// the event.
		/// </summary>
		public override void InterceptKeyDown(KeyEventArgs e)
		{
			e.Handled = m_dgProductionPickItems.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}

		#region IShowProductionPickItemsScreen implementation

		public IShowProductionPickItemsScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		public DataSet PickItemsForProductionDS
		{
			set
			{
				// ValidateMatchesDataSet runs before the assignment, so if it throws, the previous
				// data set is kept.
				PickItemsForProductionDataSet.ValidateMatchesDataSet(value);
				m_dsPickItemsForProduction = value;
			}
		}

		#endregion

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Forward needs no selected row; it only requires ForwardValidation to pass.
		/// </summary>
		private void SendForwardRequested()
		{
			if (!ForwardValidation())
				return;

			PrepareToSendReply();
			m_replyChannel.ForwardRequested();
		}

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
			m_dgProductionPickItems = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			SuspendLayout();
			// 
			// dgProductionPickItems
			// 
			m_dgProductionPickItems.AllowNoSelection = true;
			m_dgProductionPickItems.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			m_dgProductionPickItems.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			m_dgProductionPickItems.ColumnHeadersHeight = 23;
			m_dgProductionPickItems.ColumnHeadersVisible = false;
			m_dgProductionPickItems.DataSource = null;
			m_dgProductionPickItems.Location = new System.Drawing.Point(0, 37);
			m_dgProductionPickItems.Margin = new Padding(2);
			m_dgProductionPickItems.MultiSelect = false;
			m_dgProductionPickItems.Name = "m_dgProductionPickItems";
			m_dgProductionPickItems.RowHeight = 50;
			m_dgProductionPickItems.Size = new System.Drawing.Size(240, 244);
			m_dgProductionPickItems.TabIndex = 25;
			// 
			// ShowProductionPickItemsScreen
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(m_dgProductionPickItems);
			Margin = new Padding(2);
			Name = "ShowProductionPickItemsScreen";
			Controls.SetChildIndex(m_dgProductionPickItems, 0);
			ResumeLayout(false);
		}

		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProductionPickItems;
	}
}
