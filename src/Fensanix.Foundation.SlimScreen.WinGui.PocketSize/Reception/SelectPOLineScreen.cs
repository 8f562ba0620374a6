/*
 * Shows purchase order lines from a dataset in a grid, narrows them as the user types or scans
 * into a filter box, and reports the chosen line number, a back request or an extra button click
 * through the reply channel. Callers set POLineDS, AllowNoSelection, ReplyChannel and ButtonKey
 * before the form loads, because OnLoad binds the first table and decides whether the extra button
 * is shown. Forward, and Enter in the filter box when exactly one row remains, both go through
 * SendPOLineSelected. Every reply calls PrepareToSendReply before calling the reply channel.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	/// <summary>
	/// Slim Screen for input of the Purchase Order Line.
	/// </summary>
	public class SelectPOLineScreen : BaseScreen, ISelectPOLineScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger ( System.Reflection.MethodBase.GetCurrentMethod ( ).DeclaringType );

		/// <summary>
		/// This screen's reply channel.
		/// </summary>
		ISelectPOLineScreenReply m_replyChannel;

		/// <summary>
		/// When true, SendPOLineSelected replies with null instead of showing an error when no row
		/// is selected; it stays false unless AllowNoSelection is set.
		/// </summary>
		private bool m_allowNoSelection;
		/// <summary>
		/// A null or empty value makes OnLoad hide the extra button; otherwise the value becomes
		/// the button's key and Tag.
		/// </summary>
		private string m_buttonKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectPOLineScreen"/> class.
		/// </summary>
		public SelectPOLineScreen ( )
		{
			// Must run first, because the steps below configure m_dgProduct, which it creates.
			InitializeComponent( );

			EnableToolBarButtons( ToolBarButtons.Back | ToolBarButtons.Forward );

			// Each grid row is drawn by a POLineVisualizer; every mapping copies one dataset
			// column into the named visualizer property, for example PRODUCT_CODE into ItemCode.
			DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer( typeof ( POLineVisualizer ) );

			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.PRODUCT_CODE.Name, "ItemCode" ) );
			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name, "ItemName" ) );
			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.GTIN.Name, "GTIN" ) );
			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.BATCH1.Name, "Batch1" ) );
			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.BATCH2.Name, "Batch2" ) );
			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.BEST_BEFORE_DATE.Name, "BestBeforeDate" ) );
			controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping ( ProductDataSet.Columns.SERIAL_NUMBER_INFO.Name, "SerialNumber" ) );

			m_dgProduct.ControlRowRenderer = controlRowRenderer;
		}

		/// <inheritdoc />
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad ( e );

			// m_dsProduct starts as an empty DataSet with no tables, so if POLineDS was never set,
			// the grid stays unbound instead of failing on Tables[0].
			if ( m_dsProduct.Tables.Count > 0 )
			{
				m_dgProduct.DataSource = m_dsProduct.Tables[0];
			}

			if ( string.IsNullOrEmpty ( m_buttonKey ) )
			{
				// Without a button key, the grid row takes all of the panel's height and the
				// button row gets none, so the grid fills the space the button would use.
				tlpProduct.RowStyles[ 0 ].Height = 100f;
				tlpProduct.RowStyles[ 1 ].Height = 0f;
				m_btn1.Visible = false;
			}
			else
			{
				m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);

				m_btn1.Tag = m_buttonKey;
			}

			// Puts the focus in the filter box so typed or scanned text lands there straight away.
			m_txtFilter.Focus ( );
		}

		/// <inheritdoc />
		public override void InterceptKeyPress ( System.Windows.Forms.KeyPressEventArgs e )
		{
			Fensanix.Foundation.Validate.IsNotNull ( e, "e" );

			// Enter in the filter box selects only when the bound table holds exactly one row, for
			// example after a scan matched a single line; in every case Enter is marked handled.
			if ( m_txtFilter.Focused && e.KeyChar == (char)System.Windows.Forms.Keys.Enter )
			{
				//If there is only 1 item in the list
				if ( m_dgProduct.DataSource is System.Data.DataTable && ( m_dgProduct.DataSource as System.Data.DataTable ).Rows.Count == 1 )
				{
					SendPOLineSelected ( );
				}

				e.Handled = true;
			}

			base.OnKeyPress ( e );
		}

		private void m_txtProduct_TextChanged ( object sender, EventArgs e )
		{
			// With no table loaded there is nothing to filter or rebind.
			if ( m_dsProduct.Tables.Count == 0 )
			{
				return;
			}
			// AIM identifiers are stripped from the input and the text is wrapped in asterisks so
			// it matches anywhere in a column; typing 123 gives the pattern *123*, which is then
			// formatted and escaped for the filter expression.
			string filterValue = Fensanix.Foundation.Data.DataSetClient.DataSetCommandHelper.FormatAndEscapeColumnValue ( "*" + Fensanix.Foundation.Barcode.BarcodeHelper.StripAimIds ( m_txtFilter.Text ) + "*", System.Globalization.CultureInfo.InvariantCulture );

			// Clone copies only the schema, so the filtered table has the same columns the grid
			// and the row renderer mappings expect, but no rows.
			System.Data.DataSet filteredData = m_dsProduct.Clone ( );

			// A row is kept if any one of the seven columns matches the pattern.
			foreach ( System.Data.DataRow row in
				m_dsProduct.Tables[0].Select (
						ProductDataSet.Columns.PRODUCT_CODE.Name + " like " + filterValue + " OR " +
				ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name + " like " + filterValue + " OR " +
				ProductDataSet.Columns.GTIN.Name + " like " + filterValue + " OR " +
				ProductDataSet.Columns.BATCH1.Name + " like " + filterValue + " OR " +
				ProductDataSet.Columns.BATCH2.Name + " like " + filterValue + " OR " +
				ProductDataSet.Columns.BEST_BEFORE_DATE.Name + " like " + filterValue + " OR " +
				ProductDataSet.Columns.SERIAL_NUMBER_INFO.Name + " like " + filterValue ) )
			{
				// Values are copied through ItemArray into a new row, because a DataRow cannot
				// belong to two tables.
				filteredData.Tables[0].Rows.Add(row.ItemArray);
			}

			// Only the grid is rebound; m_dsProduct keeps every row, so each keystroke filters
			// again from the full set rather than from the last result.
			m_dgProduct.DataSource = filteredData.Tables[0];
		}

		/// <inheritdoc />
		protected override void Forward ( )
		{
			SendPOLineSelected ( );
		}

		/// <inheritdoc />
		protected override void Back ( )
		{
			SendBackRequested ( );
		}

		private void btn_Click ( object sender, EventArgs e )
		{
			PrepareToSendReply ( );

			m_replyChannel.ButtonClicked ( );
		}

		private void m_dgProduct_Enter ( object sender, EventArgs e )
		{
			// Entering the grid sends the focus back to the filter box, so keystrokes keep
			// reaching the filter; moving through the grid happens through InterceptKeyDown.
			m_txtFilter.Focus ( );
		}

		/// <inheritdoc />
		public override void InterceptKeyDown ( System.Windows.Forms.KeyEventArgs e )
		{
			// The grid's ProcessKey reports whether it used the key, and that result decides
			// whether the key counts as handled before the base class sees it.
			e.Handled = m_dgProduct.ProcessKey ( e.KeyCode );

			base.InterceptKeyDown ( e );
		}

		/// <summary>
		/// Sets the dataset with purchase order lines.
		/// </summary>
		public System.Data.DataSet POLineDS
		{
			set
			{
				// Validation runs before the assignment, so a dataset that fails it is never
				// stored; the value must be set before OnLoad for the grid to be bound.
				ProductDataSet.ValidateMatchesDataSetForPoLines ( value );

				m_dsProduct = value;
			}
		}

		/// <summary>
		/// Set Allow no selection for this screen.
		/// <value>
		/// If <c>true</c> the screen may be confirmed without a selected line, otherwise <c>false</c>.
		/// </value>
		/// </summary>
		public bool AllowNoSelection
		{
			set
			{
				m_allowNoSelection = value;
			}
		}

		/// <summary>
		/// Sets this screen's reply channel.
		/// </summary>
		public ISelectPOLineScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		/// <summary>
		/// Sets the key of the optional extra button.
		/// </summary>
		/// <value>
		///   The button key; if empty, the button is hidden.
		/// </value>
		public string ButtonKey
		{
			set
			{
				m_buttonKey = value;
			}
		}

		private void SendBackRequested ( )
		{
			PrepareToSendReply ( );

			m_replyChannel.BackRequested ( );
		}

		/// <summary>
		/// Has three outcomes: reply with the selected line's number, reply with null when no
		/// selection is allowed, or show an error and send no reply.
		/// </summary>
		private void SendPOLineSelected ( )
		{
			if ( m_dgProduct.DataGridView.SelectedRows.Count > 0 )
			{
				// A failed ForwardValidation aborts with no reply and without calling
				// PrepareToSendReply.
				if ( !ForwardValidation ( ) )
				{
					return;
				}
				PrepareToSendReply ( );

				// MultiSelect is false, so the first selected row is the only one; its LINE_NUMBER
				// cell is converted to an int for the reply.
				m_replyChannel.POLineSelected ( Convert.ToInt32 ( m_dgProduct.DataGridView.SelectedRows[ 0 ].Cells[ ProductDataSet.Columns.LINE_NUMBER.Name ].Value ) );
			}
			else if ( m_allowNoSelection )
			{
				PrepareToSendReply ( );

				// The null line number tells the receiver that the screen was confirmed with
				// nothing selected.
				m_replyChannel.POLineSelected ( null );
			}
			else
			{
				NotifyInvalidInput ( GetMessage ( @"MSG_ERROR_NO_ITEM_SELECTED" ), false );

				// Focusing the grid raises m_dgProduct_Enter, which moves the focus on to the
				// filter box.
				m_dgProduct.Focus ( );
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"> True if managed resources should be disposed; otherwise, false. </param>
		protected override void Dispose ( bool disposing )
		{
			// InitializeComponent never assigns components, so this check is what keeps the call
			// from failing.
			if ( disposing && ( components != null ) )
			{
				components.Dispose ( );
			}
			base.Dispose ( disposing );
		}

		#region Code by VS Designer
		void InitializeComponent ( )
		{
			this.m_dgProduct = new Fensanix.Foundation.WinGui.PocketSize.DataGrid ( );
			this.m_txtFilter = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint ( );
			this.tlpProduct = new System.Windows.Forms.TableLayoutPanel ( );
			this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button ( );
			this.tlpProduct.SuspendLayout ( );
			this.SuspendLayout ( );
			// 
			// m_dgProduct
			// 
			this.m_dgProduct.Anchor = (( (System.Windows.Forms.AnchorStyles)(( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ));
			this.m_dgProduct.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgProduct.ColumnHeadersHeight = 23;
			this.m_dgProduct.ColumnHeadersVisible = false;
			this.m_dgProduct.DataSource = null;
			this.m_dgProduct.Location = new System.Drawing.Point ( 0, 0 );
			this.m_dgProduct.Margin = new System.Windows.Forms.Padding ( 0 );
			this.m_dgProduct.MultiSelect = false;
			this.m_dgProduct.Name = "m_dgProduct";
			this.m_dgProduct.RowHeight = 95;
			this.m_dgProduct.Size = new System.Drawing.Size ( 240, 154 );
			this.m_dgProduct.TabIndex = 25;
			this.m_dgProduct.Enter += new EventHandler ( this.m_dgProduct_Enter );
			// 
			// m_txtFilter
			// 
			this.m_txtFilter.Anchor = (( (System.Windows.Forms.AnchorStyles)(( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ));
			this.m_txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtFilter.Font = new System.Drawing.Font ( "Verdana", 11.25F );
			this.m_txtFilter.ForeColor = System.Drawing.Color.Black;
			this.m_txtFilter.LocalizationKey = null;
			this.m_txtFilter.Location = new System.Drawing.Point ( 3, 44 );
			this.m_txtFilter.Name = "m_txtFilter";
			this.m_txtFilter.Size = new System.Drawing.Size ( 234, 26 );
			this.m_txtFilter.TabIndex = 26;
			this.m_txtFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtFilter.TextChanged += new EventHandler ( this.m_txtProduct_TextChanged );
			// 
			// tlpProduct
			// 
			this.tlpProduct.Anchor = (( (System.Windows.Forms.AnchorStyles)(( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ));
			this.tlpProduct.ColumnCount = 1;
			this.tlpProduct.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.tlpProduct.Controls.Add ( this.m_btn1, 0, 1 );
			this.tlpProduct.Controls.Add ( this.m_dgProduct, 0, 0 );
			this.tlpProduct.Location = new System.Drawing.Point ( 0, 76 );
			this.tlpProduct.Name = "tlpProduct";
			this.tlpProduct.RowCount = 2;
			// These percentages apply only while a button key is set; OnLoad overwrites them with
			// 100 and 0 when there is none.
			this.tlpProduct.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Percent, 74.67812F ) );
			this.tlpProduct.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Percent, 25.32189F ) );
			this.tlpProduct.Size = new System.Drawing.Size ( 240, 207 );
			this.tlpProduct.TabIndex = 27;
			// 
			// m_btn1
			// 
			this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font ( "Verdana", 11.25F );
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point ( 23, 159 );
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size ( 194, 45 );
			this.m_btn1.TabIndex = 5;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new EventHandler( this.btn_Click );
			// 
			// SelectPOLineScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add ( this.tlpProduct );
			this.Controls.Add ( this.m_txtFilter );
			this.Name = "SelectPOLineScreen";
			this.Controls.SetChildIndex ( this.m_txtFilter, 0 );
			this.Controls.SetChildIndex ( this.tlpProduct, 0 );
			this.tlpProduct.ResumeLayout ( false );
			this.ResumeLayout ( false );
			this.PerformLayout ( );

		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		System.ComponentModel.IContainer components;
		Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProduct;
        [ControlCustomizationAttribute ( "txtFilter", false )]
		Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtFilter;
		/// <summary>
		/// Starts empty and tableless until POLineDS replaces it; the filter handler and OnLoad
		/// both check Tables.Count for this case.
		/// </summary>
		System.Data.DataSet m_dsProduct = new System.Data.DataSet ( );
		System.Windows.Forms.TableLayoutPanel tlpProduct;
        [ControlCustomizationAttribute ( "btn1", false )]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
		#endregion

		#region IBaseScreen members

		/// <summary>
		/// The explicit IBaseScreen setters each forward the value unchanged to the base class.
		/// </summary>
		Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.BaseReplyChannel
		{
			set
			{
				base.BaseReplyChannel = value;
			}
		}

		Foundation.Collections.TordeniaDictionary<string, string[]> Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				base.ListOfQuickAccessButtons = value;
			}
		}

        string Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

		#endregion
	}
}
