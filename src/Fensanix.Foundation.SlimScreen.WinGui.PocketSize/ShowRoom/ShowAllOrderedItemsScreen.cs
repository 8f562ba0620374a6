/*
 * Lists the sales order lines of a DataSet in a grid whose rows are each drawn by a
 * ProductPriceListVisualizer, and shows their total price under the grid. The caller sets
 * OrderedItemsDS and ReplyChannel before the screen is used: OnLoad binds the first table and
 * computes the total, and Back and Forward hand the same DataSet back through the reply channel.
 * DeleteContent removes the selected line from that table, rebinds the grid and recomputes the
 * total. Any deletions made here therefore reach the receiver of the reply as changes on the
 * DataSet it gets back.
 */
#region using directives
using System;
using System.Windows.Forms;

using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

using Fensanix.Foundation.SlimScreen.Interfaces.ShowRoom;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Data;
using Fensanix.Foundation.Utilities;
using System.ComponentModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Customization;
using System.Drawing;
using StyledLabel = Fensanix.Foundation.WinGui.PocketSize.StyledLabel;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.ShowRoom
{
    /// <summary>
    /// Displays a form with all ordered ietms so far
    /// </summary>
    public class ShowAllOrderedItemsScreen : BaseScreen, IShowAllOrderedItemsScreen
    {
        #region Private members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Starts as an empty DataSet so OnLoad's table count check finds no table when none was
        /// assigned; OrderedItemsDS replaces the whole instance.
        /// </summary>
        private DataSet m_dsOrderedItems = new DataSet();

        /// <summary>
        /// Must be set before Back or Forward, because both send methods call it without a null
        /// check.
        /// </summary>
        private IShowAllOrderedItemsScreenReply m_replyChannel;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgOrderedItems;
        [ControlCustomization("lblTotalLabel", false)]
        private TransparentStyledLabel m_lblTotalLabel;
        [ControlCustomization("lblTotal", false)]
        private StyledLabel m_lblTotal;
        /// <summary>
        /// Keeps the currency read by the last CalculatePrice run; if every row has been deleted
        /// the loop reads nothing and the previous currency is shown with a zero total.
        /// </summary>
        private string m_currency = "";
        #endregion
        #region Public properties

        /// <summary>
        /// channel for replies
        /// </summary>
        public IShowAllOrderedItemsScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }
        /// <summary>
        /// DataSet containing data for scanned items.
        /// </summary>
        public DataSet OrderedItemsDS
        {
            set
            {
                // The schema check runs before the assignment, so the field changes only once the
                // check has returned.
                KnownDataSets.SalesOrderLineDataSet.ValidateMatchesDataSet(value);
                m_dsOrderedItems = value;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShowAllOrderedItemsScreen()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.DeleteContent | ToolBarButtons.Forward);

            // Each mapping pairs a column name of the sales order line table with a property name
            // on the visualizer, for example the INTERNAL_KEY column with "InternalKey".
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(ProductPriceListVisualizer));

            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.INTERNAL_KEY.Name, "InternalKey"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.CURRENCY.Name, "Currency"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.ITEMCODE.Name, "ItemCode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.PRICE.Name, "Price"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.QUANTITY.Name, "Quantity"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SalesOrderLineDataSet.Columns.UOM.Name, "Uom"));

            // The renderer is attached in the constructor, before OnLoad sets any DataSource.
            m_dgOrderedItems.ControlRowRenderer = rowRenderer;
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only the first table is bound; with no table the grid stays empty.
            if (m_dsOrderedItems.Tables.Count > 0)
                m_dgOrderedItems.DataSource = m_dsOrderedItems.Tables[0];

            // Replaces the designer text "Total:" with the localized message.
            m_lblTotalLabel.Text = GetMessage("MSG_LABEL_ORDERED_ITEMS_TOTAL_PRICE");
            // Overwrites the designer placeholder "3000 EUR" with the computed total.
            CalculatePrice();
        }

        /// <summary>
        /// Forwards.
        /// </summary>
        protected override void Forward()
        {
            SendForwardRequested();
        }
        /// <summary>
        /// Backs this instance.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Deletes the content.
        /// </summary>
        protected override void DeleteContent()
        {
            // Does nothing unless a row is selected; only the first selected row is used.
            if (m_dgOrderedItems.DataGridView.SelectedRows.Count > 0)
            {
                // The grid row identifies its line by the value in the INTERNAL_KEY column,
                // converted to int.
                var internalKey = Convert.ToInt32(m_dgOrderedItems.DataGridView.SelectedRows[0].Cells[KnownDataSets.SalesOrderLineDataSet.Columns.INTERNAL_KEY.Name].Value);
                // Builds a filter such as "<key column> = 42" and deletes the first matching row;
                // ADO.NET marks an existing row Deleted but removes a newly added row outright.
                m_dsOrderedItems.Tables[0].Select(KnownDataSets.SalesOrderLineDataSet.Columns.INTERNAL_KEY.Name + " = " + internalKey.ToString())[0].Delete();
                // Assigns the same table again so the grid rebuilds its rows without the deleted
                // line.
                m_dgOrderedItems.DataSource = m_dsOrderedItems.Tables[0];

                CalculatePrice();
            }
        }
        /// <summary>
        /// Calculates product total price
        /// </summary>
        private void CalculatePrice()
        {
            // Sums price times quantity over the rows of the first table that are not deleted. For
            // example, rows of 10.5 × 2 and 3 × 4 give 33. Only the currency of the last row is
            // shown, so rows in mixed currencies are added as if they shared it.
            double price = 0;
            foreach (System.Data.DataRow row in m_dsOrderedItems.Tables[0].Rows)
            {
                // Deleted rows are skipped because ADO.NET throws when the current values of a
                // deleted row are read.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                // The "as" cast gives null for a DBNull currency instead of throwing.
                m_currency = row[KnownDataSets.SalesOrderLineDataSet.Columns.CURRENCY.Name] as String;
                price += System.Convert.ToDouble(row[KnownDataSets.SalesOrderLineDataSet.Columns.PRICE.Name]) * System.Convert.ToDouble(row[KnownDataSets.SalesOrderLineDataSet.Columns.QUANTITY.Name]);
            }
            m_lblTotal.Text = FormattingHelper.BuildPrice(price, m_currency);
        }
        private void SendBackRequested()
        {
            // PrepareToSendReply is called before the reply in each send method.
            PrepareToSendReply();
            m_replyChannel.BackRequested(m_dsOrderedItems);
        }

        private void SendForwardRequested()
        {
            // Forward stops silently when validation fails; Back does not validate.
            if (!ForwardValidation())
                return;
            PrepareToSendReply();
            // Passes the DataSet along with its rows marked Deleted.
            m_replyChannel.ForwardRequested(m_dsOrderedItems);
        }

        #endregion

        #region Component Designer generated code


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
		}


        #region Windows Form Designer generated code


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_dgOrderedItems = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_lblTotalLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblTotal = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.SuspendLayout();
            // 
            // m_dgOrderedItems
            // 
            this.m_dgOrderedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgOrderedItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgOrderedItems.ColumnHeadersHeight = 23;
            this.m_dgOrderedItems.ColumnHeadersVisible = false;
            this.m_dgOrderedItems.DataSource = null;
            this.m_dgOrderedItems.Location = new System.Drawing.Point(0, 37);
            this.m_dgOrderedItems.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgOrderedItems.MultiSelect = false;
            this.m_dgOrderedItems.Name = "m_dgOrderedItems";
            this.m_dgOrderedItems.RowHeight = 65;
            this.m_dgOrderedItems.Size = new System.Drawing.Size(240, 213);
            this.m_dgOrderedItems.TabIndex = 25;
            // 
            // m_lblTotalLabel
            // 
            this.m_lblTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblTotalLabel.LocalizationKey = null;
            this.m_lblTotalLabel.Location = new System.Drawing.Point(3, 257);
            this.m_lblTotalLabel.Name = "m_lblTotalLabel";
            this.m_lblTotalLabel.Size = new System.Drawing.Size(86, 21);
            this.m_lblTotalLabel.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Caption;
            this.m_lblTotalLabel.TabIndex = 27;
            this.m_lblTotalLabel.Text = "Total:";
            this.m_lblTotalLabel.UseMnemonic = false;
            // 
            // m_lblTotal
            // 
            this.m_lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotal.LocalizationKey = null;
            this.m_lblTotal.Location = new System.Drawing.Point(77, 257);
            this.m_lblTotal.Name = "m_lblTotal";
            this.m_lblTotal.Size = new System.Drawing.Size(160, 21);
            this.m_lblTotal.Style = Fensanix.Foundation.WinGui.LabelStyle.TransparentBackground;
            this.m_lblTotal.TabIndex = 27;
            this.m_lblTotal.Text = "3000 EUR";
            this.m_lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblTotal.UseMnemonic = false;
            // 
            // ShowAllOrderedItemsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblTotal);
            this.Controls.Add(this.m_lblTotalLabel);
            this.Controls.Add(this.m_dgOrderedItems);
            this.Name = "ShowAllOrderedItemsScreen";
            this.Controls.SetChildIndex(this.m_dgOrderedItems, 0);
            this.Controls.SetChildIndex(this.m_lblTotalLabel, 0);
            this.Controls.SetChildIndex(this.m_lblTotal, 0);
            this.ResumeLayout(false);
        }
        #endregion
		#endregion
    }
}
