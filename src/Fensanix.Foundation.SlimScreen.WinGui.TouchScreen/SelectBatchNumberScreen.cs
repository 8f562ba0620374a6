/*
 * Shows a touch-screen list of batches from a batch-number DataSet, narrows it as the operator
 * types or scans into a text box, and reports the chosen row through a reply channel. The three
 * setters hand the screen its data: OnLoad binds the grid and configures the optional button from
 * the DataSet and button key, so both have to be assigned before the screen loads. Each text
 * change rebuilds a filtered copy of the first table and rebinds the grid to it. Forward, or Enter
 * when one row remains, sends the selected row's values; Back sends a back request.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Customization;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
	/// <summary>
	/// Implements <see cref="ISelectBatchNumberScreen"/>
	/// </summary>
	public class SelectBatchNumberScreen : BaseScreen, ISelectBatchNumberScreen
	{
		/// <summary>
		/// Used in this class only to log exceptions raised while parsing scanned barcode text.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// Receives BackRequested and BatchNumberSelected; both send methods call it directly, so
		/// it has to be set before Forward or Back is handled.
		/// </summary>
		private ISelectBatchNumberScreenReply m_replyChannel = null;

		/// <summary>
		/// Starts as an empty DataSet, so the Tables.Count checks in OnLoad and the text handler
		/// see zero tables instead of null until BatchNumberDS is assigned.
		/// </summary>
		private DataSet m_dsBatchNumber = new DataSet();

		/// <summary>
		/// Null or empty means OnLoad hides the extra button and collapses its layout row.
		/// </summary>
		private string m_buttonKey = null;

		#region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectBatchNumberScreen()
		{
			InitializeComponent();

			EnableToolBarButtons( ToolBarButtons.Back | ToolBarButtons.Forward );

			// Each grid row is drawn by a BatchNumberVisualizer. The mappings below copy four
			// columns into its properties; quantity and the item transactional info key are not
			// shown but are read from the cells when the selection is sent.
			DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer( typeof( BatchNumberVisualizer ) );

			DataGridControlRowRendererPropertyMapping propertyMapping = new DataGridControlRowRendererPropertyMapping( KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER.Name, "BatchNumber" );
			controlRowRenderer.PropertyMappings.Add( propertyMapping );

			propertyMapping = new DataGridControlRowRendererPropertyMapping( KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER2.Name, "BatchNumber2" );
			controlRowRenderer.PropertyMappings.Add( propertyMapping );

			propertyMapping = new DataGridControlRowRendererPropertyMapping( KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name, "BestBeforeDate" );
			controlRowRenderer.PropertyMappings.Add( propertyMapping );

			propertyMapping = new DataGridControlRowRendererPropertyMapping( KnownDataSets.BatchNumberDataSet.Columns.QUALITY_STATUS_CODE.Name, "QualityStatusCode" );
			controlRowRenderer.PropertyMappings.Add( propertyMapping );

			m_dgBatchNumber.ControlRowRenderer = controlRowRenderer;
		}

		#endregion Construction

		#region Member Functions

		/// <summary>
		/// Called when the screen is loaded.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// The full first table is bound here; with no tables the grid stays unbound until a
			// later assignment and text change.
			if ( m_dsBatchNumber.Tables.Count > 0 )
			{
				m_dgBatchNumber.DataSource = m_dsBatchNumber.Tables[0];
			}

			if ( !string.IsNullOrEmpty( m_buttonKey ) )
			{
				m_btn1.Tag = m_buttonKey;

				m_btn1.SetHideKeyAndButtonText( this, m_buttonKey );
			}
			else
			{
				// The button sits in row 2 of the layout, so a zero height removes that row and
				// the percent-sized grid row takes the space.
				m_tlpMain.RowStyles[2].Height = 0;
				m_btn1.Visible = false;
			}

			// Starts in the text box so typed or scanned input goes straight to the filter.
			m_txtBatchNumber.Focus();
		}

		/// <summary>
		/// Fires on forward
		/// </summary>
		protected override void Forward()
		{
			SendBatchNumberSelected();
		}

		/// <summary>
		/// Fires on back
		/// </summary>
		protected override void Back()
		{
			SendBackRequested();
		}

		/// <summary>
		/// Method for keyboard interception
		/// </summary>
		/// <param name="e">key press parameter</param>
		public override void InterceptKeyPress( KeyPressEventArgs e )
		{
			Fensanix.Foundation.Validate.IsNotNull( e, "e" );

			// Enter in the text box only sends a selection when the filter has left exactly one
			// row. It is marked handled either way, so it does not travel further as a key press.
			if ( m_txtBatchNumber.Focused && e.KeyChar == ( char ) Keys.Enter )
			{
				if ( ( m_dgBatchNumber.DataSource is DataTable ) && ( (DataTable) m_dgBatchNumber.DataSource ).Rows.Count == 1 )
				{
					SendBatchNumberSelected();
				}
				e.Handled = true;
			}
			base.OnKeyPress( e );
		}

		/// <summary>
		/// Method for keyboard interception
		/// </summary>
		/// <param name="e">keyboard params</param>
		public override void InterceptKeyDown( KeyEventArgs e )
		{
			// The grid gets the key first, and its result decides whether the event counts as
			// handled.
			e.Handled = m_dgBatchNumber.ProcessKey( e.KeyCode );
			base.InterceptKeyDown( e );
		}

		#endregion Member Functions

		#region Member Variables

		/// <summary>
		/// Implementation of <see cref="ISelectBatchNumberScreen.ReplyChannel"/>.
		/// </summary>
		public ISelectBatchNumberScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		/// <summary>
		/// Implementation of <see cref="ISelectBatchNumberScreen.BatchNumberDS"/>.
		/// </summary>
		public DataSet BatchNumberDS
		{
			set
			{
                // The incoming set is checked against the known batch-number dataset shape before
                // it replaces the current one.
                KnownDataSets.BatchNumberDataSet.ValidateMatchesDataSet( value );

				m_dsBatchNumber = value;
			}
		}

		public string ButtonKey
		{
			set
			{
				m_buttonKey = value;
			}
		}

		#endregion Member Variables

		#region GUI Event Handlers

		private void m_btn1_Click( object sender, EventArgs e )
		{
		}

		#endregion EventHandlers

		#region Private Methods

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		private void SendBatchNumberSelected()
		{
			// MultiSelect is off on the grid, so at most one row is selected and row 0 is the
			// operator's choice.
			if ( m_dgBatchNumber.DataGridView.SelectedRows.Count > 0 )
			{
				// Base validation can cancel before PrepareToSendReply runs and before anything
				// reaches the reply channel.
				if ( !ForwardValidation() )
				{
					return;
				}

				PrepareToSendReply();

				// Only a cell holding a DateTime becomes a best-before value; DBNull or any other
				// type is sent as null.
				DateTime? bestBefore = null;
				if ( m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name].Value is DateTime )
				{
					bestBefore = Convert.ToDateTime( m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name].Value );
				}

				double quantity = 0;

				quantity = Convertor.ConvertToDouble( m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[KnownDataSets.BatchNumberDataSet.Columns.QUANTITY.Name].Value );
				int? itemTransactionalInfoKey = Convertor.ConvertToInt32Nullable( m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[ KnownDataSets.BatchNumberDataSet.Columns.ITEMTRANSACTIONALINFOKEY.Name].Value );
                
				// The last argument is the DataRow behind the grid row. After any filtering it
				// belongs to the cloned table from the text handler, not to the DataSet passed in
				// through BatchNumberDS.
				m_replyChannel.BatchNumberSelected( m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER.Name].Value as string,
													m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER2.Name].Value as string,
													bestBefore,
													quantity,
                                                    m_dgBatchNumber.DataGridView.SelectedRows[0].Cells[KnownDataSets.BatchNumberDataSet.Columns.QUALITY_STATUS_CODE.Name].Value.ToString(),
													itemTransactionalInfoKey,
													( (DataRowView) m_dgBatchNumber.DataGridView.SelectedRows[0].DataBoundItem ).Row );
			}
			else
			{
				// The grid's Enter handler moves focus back to the text box, so focus ends up
				// there after this message.
				NotifyInvalidInput( GetMessage( "MSG_ERROR_NO_ITEM_SELECTED" ), false );
				m_dgBatchNumber.Focus();
			}
		}

		#endregion Private Methods

		#region ISelectBatchNumberScreen Members

		/// <summary>
		/// Implementation of <see cref="IBaseScreen.BaseReplyChannel"/>.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				// This and the other explicit IBaseScreen setters only forward the value to the
				// base class member of the same name.
				BaseReplyChannel = value;
			}
		}

		[ControlCustomization( "btn1", false )]
		private Button m_btn1;
		[ControlCustomization( "txtBatchNumber", false )]
		private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtBatchNumber;

		#endregion

		#region IBaseScreen Members

		/// <summary>
		/// Implementation of <see cref="IBaseScreen.ListOfQuickAccessButtons"/>.
		/// </summary>
		Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				ListOfQuickAccessButtons = value;
			}
		}

		/// <summary>
		/// Implementation of <see cref="IBaseScreen.CallingWorkflow"/>.
		/// </summary>
		string IBaseScreen.CallingWorkflow
		{
			set
			{
				CallingWorkflow = value;
			}
		}

		#endregion



		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgBatchNumber;
		private System.Windows.Forms.TableLayoutPanel m_tlpMain;
		private Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard alphaNumericKeyboard1;

		/// <summary> 
		/// Visszaadja a felhasznált erőforrásokat.
		/// </summary>
		/// <param name="disposing">true esetén kezelt erőforrás is bezárásra kerül; egyébként csak nem kezelt</param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer
			// call.
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Creates and lays out the controls of the screen.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_dgBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.alphaNumericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            this.m_txtBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgBatchNumber
            // 
            this.m_dgBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgBatchNumber.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgBatchNumber.ColumnHeadersHeight = 23;
            this.m_dgBatchNumber.ColumnHeadersVisible = false;
            this.m_dgBatchNumber.DataSource = null;
            this.m_dgBatchNumber.Location = new System.Drawing.Point(0, 0);
            this.m_dgBatchNumber.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgBatchNumber.MultiSelect = false;
            this.m_dgBatchNumber.Name = "m_dgBatchNumber";
            this.m_dgBatchNumber.RowHeight = 50;
            this.m_dgBatchNumber.Size = new System.Drawing.Size(1024, 165);
            this.m_dgBatchNumber.TabIndex = 27;
            this.m_dgBatchNumber.Enter += new System.EventHandler(this.m_dgBatchNumber_Enter);
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_btn1, 0, 2);
            this.m_tlpMain.Controls.Add(this.m_dgBatchNumber, 0, 0);
            this.m_tlpMain.Controls.Add(this.alphaNumericKeyboard1, 0, 1);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 153);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 3;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpMain.Size = new System.Drawing.Size(1024, 557);
            this.m_tlpMain.TabIndex = 28;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(241, 476);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Size = new System.Drawing.Size(541, 69);
            this.m_btn1.TabIndex = 28;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // alphaNumericKeyboard1
            // 
            this.alphaNumericKeyboard1.Location = new System.Drawing.Point(3, 168);
            this.alphaNumericKeyboard1.Name = "alphaNumericKeyboard1";
            this.alphaNumericKeyboard1.Size = new System.Drawing.Size(1004, 280);
            this.alphaNumericKeyboard1.TabIndex = 29;
            // 
            // m_txtBatchNumber
            // 
            this.m_txtBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtBatchNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtBatchNumber.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.m_txtBatchNumber.LocalizationKey = null;
            this.m_txtBatchNumber.Location = new System.Drawing.Point(19, 100);
            this.m_txtBatchNumber.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_txtBatchNumber.Name = "m_txtBatchNumber";
            this.m_txtBatchNumber.Size = new System.Drawing.Size(986, 40);
            this.m_txtBatchNumber.TabIndex = 31;
            this.m_txtBatchNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtBatchNumber.TextChanged += new System.EventHandler(this.m_txtBatchNumber_TextChanged);
            // 
            // SelectBatchNumberScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtBatchNumber);
            this.Controls.Add(this.m_tlpMain);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "SelectBatchNumberScreen";
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtBatchNumber, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

        #endregion Windows Form Designer generated code

        private void m_txtBatchNumber_TextChanged( object sender, EventArgs e )
        {
            // Without a table there is nothing to filter, and the grid is left as it is.
            if ( m_dsBatchNumber.Tables.Count == 0 )
            {
                return;
            }
            string quickSearchBatchNumber = m_txtBatchNumber.Text;

            #region Barcode scanning
            // With a barcode controller the text is parsed as a scan, and a lot number found in it
            // replaces the raw text as the search term. On a parsing exception the error is logged
            // and the raw text is used.
            if ( m_barcodeController != null )
            {
                try
                {
                    // reset lot numbers
                    if ( m_barcodeContainer?.GS1DataObject != null )
                    {
                        // The lot numbers are cleared because the container is passed back into
                        // GetScannedData, so values from an earlier scan cannot leak into this
                        // one.
                        m_barcodeContainer.GS1DataObject.LotNumber = null;
                        m_barcodeContainer.GS1DataObject.LotNumber0 = null;
                        m_barcodeContainer.GS1DataObject.LotNumber1 = null;
                    }

                    m_barcodeContainer = m_barcodeController.GetScannedData( quickSearchBatchNumber, false, m_barcodeContainer );

                    if ( m_barcodeContainer != null )
                    {
                        // Lot number priority is LotNumber, then LotNumber0, then LotNumber1; if
                        // all are empty the raw text stays the search term.
                        if ( !string.IsNullOrEmpty( m_barcodeContainer.GS1DataObject.LotNumber ) )
                        {
                            quickSearchBatchNumber = m_barcodeContainer.GS1DataObject.LotNumber;
                        }
                        else if ( !string.IsNullOrEmpty( m_barcodeContainer.GS1DataObject.LotNumber0 ) )
                        {
                            quickSearchBatchNumber = m_barcodeContainer.GS1DataObject.LotNumber0;
                        }
                        else if ( !string.IsNullOrEmpty( m_barcodeContainer.GS1DataObject.LotNumber1 ) )
                        {
                            quickSearchBatchNumber = m_barcodeContainer.GS1DataObject.LotNumber1;
                        }
                    }
                }
                catch ( Exception ex )
                {
                    s_log.Error( "Error during barcode parsing", ex );
                }
            }

            #endregion

            // The term is wrapped in wildcards so it matches anywhere in a value. For example,
            // typing A12 gives the pattern *A12*, which matches XA123. It is escaped into a
            // literal with the invariant culture.
            string whereClause = DataSetCommandHelper.FormatAndEscapeColumnValue( "*" + BarcodeHelper.StripAimIds( quickSearchBatchNumber ) + "*", System.Globalization.CultureInfo.InvariantCulture );

            //The batch number dataset contains all the batches selectable.
            //If there are too many rows in this dataset the UI starts to freeze during filtering
            //perfromance is greatly increased by only filtering the physical contents of the datagrid, therefor slicing the input
            DataSet filteredBatchNumberDataSet = m_dsBatchNumber.Clone();

            // Any row matching in batch number, second batch number, quality status or the
            // best-before date converted to a string is kept. Clone copied only the schema, so the
            // new table holds just these copied rows.
            foreach ( var filteredBatch in m_dsBatchNumber.Tables[0].Select( KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER.Name + " like " + whereClause + " OR " +
                                                                KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER2.Name + " like " + whereClause + " OR " +
                                                                "Convert(" + KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name + ", 'System.String') like " + whereClause + " OR " +
                                                                KnownDataSets.BatchNumberDataSet.Columns.QUALITY_STATUS_CODE.Name + " like " + whereClause ) )
            {
                filteredBatchNumberDataSet.Tables[0].Rows.Add( filteredBatch.ItemArray );
            }



            // The grid is rebound on every change while m_dsBatchNumber stays unfiltered, so
            // shortening or clearing the text widens the list again.
            m_dgBatchNumber.DataSource = filteredBatchNumberDataSet.Tables[0];
        }

        private void m_dgBatchNumber_Enter( object sender, EventArgs e )
        {
            // Entering the grid sends focus back to the text box, so further keystrokes and scans
            // keep driving the filter.
            m_txtBatchNumber.Focus();
        }
    }
}
