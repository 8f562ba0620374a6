/*
 * Lets the user pick one PO line from a grid of product rows, or go back. Callers set POLineDS,
 * AllowNoSelection, ReplyChannel and ButtonKey before the screen loads. OnLoad binds the grid to
 * the dataset's first table and shows or hides the optional button. Text typed or scanned into the
 * filter box narrows the grid to the rows that match any of seven columns. Forward, Enter with a
 * single remaining row, Back and the button each send their answer through the reply channel, so
 * that channel must be set before the user can act.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
	/// <summary>
	/// Implementation of the <see cref="ISelectPOLineScreen"/> interface for the touch screen.
	/// </summary>
	public partial class SelectPOLineScreen : BaseScreen, ISelectPOLineScreen
	{
         private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectPOLineScreen"/> class.
		/// </summary>
		public SelectPOLineScreen()
		{
			InitializeComponent();
			EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

			// Grid rows are built from POLineVisualizer; each mapping feeds a dataset column into
			// the named visualizer property.
			DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(POLineVisualizer));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.PRODUCT_CODE.Name, "ItemCode"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name, "ItemName"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.GTIN.Name, "GTIN"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.BATCH1.Name, "Batch1"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.BATCH2.Name, "Batch2"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.BEST_BEFORE_DATE.Name, "BestBeforeDate"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.SERIAL_NUMBER_INFO.Name, "SerialNumber"));
			m_dgProduct.ControlRowRenderer = rowRenderer;
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// A dataset with no tables leaves the grid unbound, and the filter handler then does
			// nothing either.
			if(m_dsProduct.Tables.Count > 0)
			{
				m_dgProduct.DataSource = m_dsProduct.Tables[0];
			}

            // Without a button key, the grid row takes all of the panel's height and the button
            // row collapses to zero, so no empty band is left. With a key, the button text comes
            // from the key and the key is kept in Tag.
            if (string.IsNullOrEmpty(m_buttonKey))
            {
                tlpProduct.RowStyles[0].Height = 100f;
                tlpProduct.RowStyles[1].Height = 0f;
                m_btn1.Visible = false;
            }
            else
            {
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey, null);
                m_btn1.Tag = m_buttonKey;
            }

			m_txtFilter.Focus();
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			// Enter only auto-submits when the filter has narrowed the grid to exactly one row. It
			// is marked handled either way so the text box does not act on it.
			if(m_txtFilter.Focused && e.KeyChar == '\r')
			{
				if(m_dgProduct.DataSource is DataTable && ((DataTable)m_dgProduct.DataSource).Rows.Count == 1)
				{
					SendPOLineSelected();
				}

				e.Handled = true;
			}

			base.OnKeyPress(e);
		}

		#endregion

		#region Eventhandlers

		private void m_txtProduct_TextChanged(object sender, EventArgs e)
		{
			if(m_dsProduct.Tables.Count == 0)
			{
				return;
			}
			// The search text is wrapped in wildcards for a "contains" match after barcode AIM
			// identifiers are stripped, then escaped for the Select expression; typing "123" tests
			// each column against the pattern *123*.
			string filter = DataSetCommandHelper.FormatAndEscapeColumnValue(
				"*" + BarcodeHelper.StripAimIds(m_txtFilter.Text) + "*",
				CultureInfo.InvariantCulture);

            // Clone copies only the schema, so matches are copied into a fresh table and
            // m_dsProduct keeps every row, which lets a shorter filter bring rows back.
            DataSet ds = m_dsProduct.Clone();
            foreach(DataRow row in m_dsProduct.Tables[0].Select(ProductDataSet.Columns.PRODUCT_CODE.Name + " like " + filter + " OR "
			                                                    + ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name + " like " + filter + " OR "
			                                                    + ProductDataSet.Columns.GTIN.Name + " like " + filter + " OR "
			                                                    + ProductDataSet.Columns.BATCH1.Name + " like " + filter + " OR "
			                                                    + ProductDataSet.Columns.BATCH2.Name + " like " + filter + " OR "
			                                                    + ProductDataSet.Columns.BEST_BEFORE_DATE.Name + " like " + filter + " OR "
			                                                    + ProductDataSet.Columns.SERIAL_NUMBER_INFO.Name + " like " + filter))
            {
                // A DataRow cannot be added to a second table, so its values are copied through
                // ItemArray.
                ds.Tables[0].Rows.Add(row.ItemArray);
            }
            m_dgProduct.DataSource = ds.Tables[0];
		}

		protected override void Forward()
		{
			SendPOLineSelected();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked();
        }

		/// <summary>
		/// Keeping focus in the filter box sends typing and scans to the filter; arrow keys still
		/// reach the grid through InterceptKeyDown.
		/// </summary>
		private void m_dgProduct_Enter(object sender, EventArgs e)
		{
			m_txtFilter.Focus();
		}

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid's ProcessKey decides whether the key was used for grid navigation.
			e.Handled = m_dgProduct.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}

		#endregion

		#region Control fields

		private DataSet m_dsProduct = new DataSet();
		/// <summary>
		/// Sets the Product Dataset to the screen, and displays it in the grid.
		/// </summary>
		public DataSet POLineDS
		{
			set
			{
				// The dataset is validated before it is assigned, so a rejected value leaves the
				// previous dataset in place.
				ProductDataSet.ValidateMatchesDataSetForPoLines(value);
				m_dsProduct = value;
			}
		}

		/// <summary>
		/// Defaults to false, so Forward with no selected row shows an error instead of replying.
		/// </summary>
		private bool m_allowNoSelection;
		/// <summary>
		/// Sets whether the screen allows the no POLine select or not.
		/// </summary>
		public bool AllowNoSelection
		{
			set
			{
				m_allowNoSelection = value;
			}
		}

		private ISelectPOLineScreenReply m_replyChannel;
		/// <summary>
		/// Sets the channel responsible for sending the
		/// screens reply.
		/// </summary>
		public ISelectPOLineScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

        /// <summary>
        /// The empty default means OnLoad hides the button.
        /// </summary>
        private string m_buttonKey = string.Empty;
        /// <summary>
        /// Sets a button key on the screen.
        /// </summary>
        public string ButtonKey
        {
            set
            {
                m_buttonKey = value;
            }
        }

		#endregion

		#region Send reply

		/// <summary>
		/// Sends the back requested reply.
		/// </summary>
		private void SendBackRequested()
		{
			// Every reply path calls PrepareToSendReply before it calls the reply channel.
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Sends the reply telling which PO line has been selected.
		/// </summary>
		private void SendPOLineSelected()
		{
			// The first selected row wins; its LINE_NUMBER cell is converted to an int and sent. A
			// failed ForwardValidation returns without sending any reply.
			if(m_dgProduct.DataGridView.SelectedRows.Count > 0)
			{
				if(!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				m_replyChannel.POLineSelected(Convert.ToInt32(m_dgProduct.DataGridView.SelectedRows[0].Cells[ProductDataSet.Columns.LINE_NUMBER.Name].Value));
			}
			else if(m_allowNoSelection)
			{
				if(!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				// A null line number is sent only when AllowNoSelection was set to true.
				m_replyChannel.POLineSelected(null);
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				// Focusing the grid fires m_dgProduct_Enter, which moves focus on to the filter
				// box.
				m_dgProduct.Focus();
			}
		}

		#endregion
    }
}
