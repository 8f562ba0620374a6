using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Shows the SSCC totals and the linked sales documents, then passes the user's Back or Forward
	/// choice to the reply channel.
	/// </summary>
	public class ShowGlobalSSCCInformationScreen : BaseScreen, IShowGlobalSSCCInformationScreen
    {
        #region Fields

	    /// <summary>
	    /// Instance of class containing methods for communication with SlimScreenGlobalApplication.
	    /// Methods of this instance is called to return results of this screen's work.
	    /// </summary>
	    private IShowGlobalSSCCInformationScreenReply m_replyChannel;

	    /// <summary>
		/// Sets read-only total quantity of sscc from datasource.
		/// </summary>
		private double m_qtySSCC;

        /// <summary>
		/// Sets read-only total number of different items in sscc from datasource.
		/// </summary>
		private double m_qtyItems;

        /// <summary>
        /// Starts as an empty DataSet so that OnLoad works when PicklistDS is never set. Assigning
        /// null through PicklistDS would make OnLoad throw.
        /// </summary>
        private DataSet m_dsPicklist = new DataSet();

	    /// <summary>
	    /// Required designer variable.
	    /// </summary>
	    private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Provides capability for dynamic customization of dummy <c>Label</c>.
	    /// </summary>
	    /// <remarks>Default <c>Visible</c> is false.</remarks>
	    [ControlCustomization("lblDummy", false)]
	    private System.Windows.Forms.Label m_lblDummy;

        /// <summary>
        /// Provides capability for dynamic customization of Total items <c>TransparentStyledLabel</c>.
        /// </summary>
        /// <remarks>Default <c>Visible</c> is true.</remarks>
        [ControlCustomization("lblQtyItems", false)]
        private TransparentStyledLabel m_lblQtyItems;

        /// <summary>
        /// Provides capability for dynamic customization of Total Qty. <c>TransparentStyledLabel</c>.
        /// </summary>
        /// <remarks>Default <c>Visible</c> is true.</remarks>
        [ControlCustomization("lblQtySSCC_lbl", false)]
        private TransparentStyledLabel m_lblQtySSCC_lbl;

        /// <summary>
        /// Provides capability for dynamic customization of Total Qty. <c>TransparentStyledLabel</c>.
        /// </summary>
        /// <remarks>Default <c>Visible</c> is true.</remarks>
        [ControlCustomization("lblQtySSCC", false)]
        private TransparentStyledLabel m_lblQtySSCC;

        /// <summary>
        /// Provides capability for dynamic customization of Total items <c>TransparentStyledLabel</c>.
        /// </summary>
        /// <remarks>Default <c>Visible</c> is true.</remarks>
        [ControlCustomization("lblQtyItems_lbl", false)]
        private TransparentStyledLabel m_lblQtyItems_lbl;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgPicklist;

        /// <summary>
        /// Provides capability for dynamic customization of Linked Sales Documents <c>TransparentStyledLabel</c>.
        /// </summary>
        /// <remarks>Default <c>Visible</c> is true.</remarks>
        [Customization.ControlCustomization("lblLinkedSalesDocuments", false)]
        private TransparentStyledLabel m_lblLinkedSalesDocuments;

        #endregion

        #region Properties

        /// <summary>
		/// Reply channel to forward user action (or lack of them)
		/// </summary>
		public IShowGlobalSSCCInformationScreenReply ReplyChannel
        {
			set { m_replyChannel = value; }
		}

	    /// <summary>
		/// Sets the total quantity shown on load.
		/// </summary>
		public double QtySSCC
        {
		    set { m_qtySSCC = value; }
		}

        /// <summary>
		/// Sets the number of different items shown on load.
		/// </summary>
		public double QtyItems
        {
            set { m_qtyItems = value; }
		}

        /// <summary>
        /// Read only in OnLoad, so it must be set before the screen loads. Later assignments are
        /// not shown.
        /// </summary>
        public DataSet PicklistDS
        {
            set { m_dsPicklist = value; }
        }

		#endregion

		/// <summary>
		/// Constructor of the ShowGlobalSSCCInformationScreen class.
		/// </summary>
		public ShowGlobalSSCCInformationScreen()
        {
			InitializeComponent();
			EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);

			// Each mapping pairs a SalesOrderDataSet column with a SalesOrderVisualizer property
			// given only by its name as a string. Renaming a property there needs the matching
			// string here too.
			var dataGridControlRowRenderer = new DataGridControlRowRenderer(typeof(SalesOrderVisualizer));
		    dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesOrderDataSet.Columns.CUSTOMER_CODE.Name, "CustomerCode"));
		    dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesOrderDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
		    dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesOrderDataSet.Columns.DOC_DUE_DATE.Name, "DocDate"));
		    dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesOrderDataSet.Columns.DOC_NUM.Name, "DocNum"));
		    dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesOrderDataSet.Columns.PICK_LIST_TYPE.Name, "PickListType"));
		    dataGridControlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesOrderDataSet.Columns.NUM_AT_CARD.Name, "NumAtCard"));

		    m_dgPicklist.ControlRowRenderer = dataGridControlRowRenderer;
		    // The handler is attached after InitializeComponent, because m_dgPicklist only exists
		    // from that point on.
		    m_dgPicklist.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
		}

	    /// <summary>
	    /// Enlarges the row height when NumberAtCard and PickListType are both filled.
	    /// </summary>
	    private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
	    {
            // A cell that is null, DBNull or not a string counts as empty here, because "as
            // string" then yields null. The bound table must hold both columns, since the
            // DataGridView indexer throws for an unknown column name.
            if (!string.IsNullOrEmpty(m_dgPicklist.DataGridView[SalesOrderDataSet.Columns.NUM_AT_CARD.Name, e.RowIndex].Value as string) &&
                !string.IsNullOrEmpty(m_dgPicklist.DataGridView[SalesOrderDataSet.Columns.PICK_LIST_TYPE.Name, e.RowIndex].Value as string))
            {
                // Both NumAtCard and PickListType are filled, so the row gets 70 instead of 50 to
                // leave room for the extra text.
                e.Height = 70;
	        }
	        else
	        {
	            e.Height = 50;
	        }
        }

		/// <summary>
		/// Called when screen loads.
		/// </summary>
		/// <param name="e">.NET event arguments.</param>
		protected override void OnLoad(EventArgs e)
        {
		    // These values replace the designer placeholder texts. Convert.ToString uses the
		    // current culture, so 12.5 shows as "12,5" under a comma-decimal culture.
		    m_lblQtySSCC.Text = Convert.ToString(m_qtySSCC);
		    m_lblQtyItems.Text = Convert.ToString(m_qtyItems);

            // Only the first table is shown. With no tables the grid keeps the null DataSource
            // from the designer and shows no rows.
            if (m_dsPicklist.Tables.Count > 0)
            {
                m_dgPicklist.DataSource = m_dsPicklist.Tables[0];
            }

            // The localized captions override the designer texts "Total quantity:" and the others.
            m_lblQtySSCC_lbl.Text = GetMessage("MSG_LBL_TOTAL_QUANTITY");
            m_lblQtyItems_lbl.Text = GetMessage("MSG_LBL_SSCC_NUMBER_OF_DIFFERENT_ITEMS");
            m_lblLinkedSalesDocuments.Text = GetMessage("MSG_LBL_LINKED_SALES_DOCUMENTS");
        }

	    /// <summary>
        /// Sends Forward() method if validation passed 
        /// </summary>
        protected override void Forward()
        {
		    SendForward();
		}

		/// <summary>
		/// Sends BackRequested() method.
		/// </summary>
		protected override void Back()
        {
		    SendBackRequested();
		}

		/// <summary>
		/// Sends BackRequested() method.
		/// </summary>
		private void SendBackRequested()
        {
		    // ReplyChannel must be set before Back or Forward is used, otherwise the call below
		    // throws.
		    PrepareToSendReply();
		    m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Sends Forward() method if validation passed.
		/// </summary>
		private void SendForward()
        {
            // When validation fails, no reply is sent and the screen stays open.
            if (!ForwardValidation())
            {
                return;
            }

            PrepareToSendReply();
		    m_replyChannel.Forward();
		}

		#region Methods

		#region BaseScreen Membres

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Indication whether resources are to be cleaned up.</param>
		protected override void Dispose(bool disposing)
        {
			if (disposing)
            {
				if (components != null)
                {
					components.Dispose();
				}
			}
			// Runs for both disposing and finalizing, so the base class always releases its own
			// resources.
			base.Dispose(disposing);
		}


        #endregion

        #region InitializeComponent - Auto-generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblDummy = new System.Windows.Forms.Label();
            this.m_lblQtyItems = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtySSCC_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtySSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtyItems_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_dgPicklist = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_lblLinkedSalesDocuments = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblDummy
            // 
            this.m_lblDummy.Location = new System.Drawing.Point(0, 139);
            this.m_lblDummy.Name = "m_lblDummy";
            this.m_lblDummy.Size = new System.Drawing.Size(35, 13);
            this.m_lblDummy.TabIndex = 27;
            this.m_lblDummy.Visible = false;
            // 
            // m_lblQtyItems
            // 
            this.m_lblQtyItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtyItems.LocalizationKey = null;
            this.m_lblQtyItems.Location = new System.Drawing.Point(174, 61);
            this.m_lblQtyItems.Name = "m_lblQtyItems";
            this.m_lblQtyItems.Size = new System.Drawing.Size(64, 18);
            this.m_lblQtyItems.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TableDataCell;
            this.m_lblQtyItems.TabIndex = 30;
            this.m_lblQtyItems.Text = "10000";
            this.m_lblQtyItems.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQtyItems.UseMnemonic = false;
            // 
            // m_lblQtySSCC_lbl
            // 
            this.m_lblQtySSCC_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtySSCC_lbl.LocalizationKey = "";
            this.m_lblQtySSCC_lbl.Location = new System.Drawing.Point(3, 40);
            this.m_lblQtySSCC_lbl.Name = "m_lblQtySSCC_lbl";
            this.m_lblQtySSCC_lbl.Size = new System.Drawing.Size(185, 18);
            this.m_lblQtySSCC_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.WizardFieldLabel;
            this.m_lblQtySSCC_lbl.TabIndex = 31;
            this.m_lblQtySSCC_lbl.Text = "Total quantity:";
            this.m_lblQtySSCC_lbl.UseMnemonic = false;
            // 
            // m_lblQtySSCC
            // 
            this.m_lblQtySSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtySSCC.LocalizationKey = null;
            this.m_lblQtySSCC.Location = new System.Drawing.Point(102, 40);
            this.m_lblQtySSCC.Name = "m_lblQtySSCC";
            this.m_lblQtySSCC.Size = new System.Drawing.Size(138, 18);
            this.m_lblQtySSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TableDataCell;
            this.m_lblQtySSCC.TabIndex = 32;
            this.m_lblQtySSCC.Text = "1000";
            this.m_lblQtySSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQtySSCC.UseMnemonic = false;
            // 
            // m_lblQtyItems_lbl
            // 
            this.m_lblQtyItems_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtyItems_lbl.LocalizationKey = "";
            this.m_lblQtyItems_lbl.Location = new System.Drawing.Point(3, 58);
            this.m_lblQtyItems_lbl.Name = "m_lblQtyItems_lbl";
            this.m_lblQtyItems_lbl.Size = new System.Drawing.Size(185, 21);
            this.m_lblQtyItems_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.WizardFieldLabel;
            this.m_lblQtyItems_lbl.TabIndex = 34;
            this.m_lblQtyItems_lbl.Text = "Amount different items:";
            this.m_lblQtyItems_lbl.UseMnemonic = false;
            // 
            // m_dgPicklist
            // 
            this.m_dgPicklist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgPicklist.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgPicklist.ColumnHeadersHeight = 23;
            this.m_dgPicklist.ColumnHeadersVisible = false;
            this.m_dgPicklist.DataSource = null;
            this.m_dgPicklist.Location = new System.Drawing.Point(0, 100);
            this.m_dgPicklist.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgPicklist.MultiSelect = false;
            this.m_dgPicklist.Name = "m_dgPicklist";
            this.m_dgPicklist.RowHeight = 52;
            this.m_dgPicklist.Size = new System.Drawing.Size(240, 181);
            this.m_dgPicklist.TabIndex = 35;
            // 
            // m_lblLinkedSalesDocuments
            // 
            this.m_lblLinkedSalesDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLinkedSalesDocuments.LocalizationKey = "";
            this.m_lblLinkedSalesDocuments.Location = new System.Drawing.Point(2, 82);
            this.m_lblLinkedSalesDocuments.Name = "m_lblLinkedPickLists";
            this.m_lblLinkedSalesDocuments.Size = new System.Drawing.Size(185, 21);
            this.m_lblLinkedSalesDocuments.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TableDataCell;
            this.m_lblLinkedSalesDocuments.TabIndex = 34;
            this.m_lblLinkedSalesDocuments.Text = "Linked pick lists:";
            this.m_lblLinkedSalesDocuments.UseMnemonic = false;
            // 
            // ShowGlobalSSCCInformationScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_dgPicklist);
            this.Controls.Add(this.m_lblLinkedSalesDocuments);
            this.Controls.Add(this.m_lblQtyItems_lbl);
            this.Controls.Add(this.m_lblQtySSCC);
            this.Controls.Add(this.m_lblQtySSCC_lbl);
            this.Controls.Add(this.m_lblQtyItems);
            this.Controls.Add(this.m_lblDummy);
            this.Name = "ShowGlobalSSCCInformationScreen";
            this.Controls.SetChildIndex(this.m_lblDummy, 0);
            this.Controls.SetChildIndex(this.m_lblQtyItems, 0);
            this.Controls.SetChildIndex(this.m_lblQtySSCC_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblQtySSCC, 0);
            this.Controls.SetChildIndex(this.m_lblQtyItems_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblLinkedSalesDocuments, 0);
            this.Controls.SetChildIndex(this.m_dgPicklist, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// Reply channel define.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                // The explicit interface setters only forward to the BaseScreen members of the
                // same name.
                BaseReplyChannel = value;
            }
        }

        /// <summary>
        /// List of Quick Access Buttons parameters.
        /// </summary>
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                ListOfQuickAccessButtons = value;
            }
        }

        /// <summary>
        /// Get/set calling workflow name. This can be used to customize the screen if the same screen is used in various
        /// workflows.
        /// </summary>
        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }

        #endregion

		#endregion
    }
}
