//---------------------------------------------------------------------------

using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Shipping;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;

//---------------------------------------------------------------------------

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Shipping
{
	/// <summary>
	/// Shows a touch screen where an SSCC is scanned or typed, looks it up in a caller-supplied
	/// data set by the row's own SSCC or its master SSCC, and reports the result through a reply
	/// channel. The caller sets ReplyChannel, SSCCDS, the button keys and AllowUnknownSsccToEnter
	/// before OnLoad runs. OnLoad binds the first table to the grid and sets up the two optional
	/// buttons. Both Forward and a scan go through SendSSCCEntered, which replies SSCCEntered for a
	/// match, UnknownSSCCEntered when unknown codes are allowed, and otherwise shows an error. Back
	/// sends BackRequested, and a button click sends ButtonClicked with the button's key.
	/// </summary>
	public class IdentifySSCCScreen : BarcodeBaseScreen, IIdentifySSCCScreen
	{
		//---------------------------------------------------------------------------

		private bool m_allowUnknownSsccToEnter = false;

		/// <summary>
		/// Starts with no tables, so grid binding and lookups find nothing until SSCCDS supplies a
		/// data set.
		/// </summary>
		private System.Data.DataSet m_dsSSCC = new DataSet();

		private IIdentifySSCCScreenReply m_replyChannel;

		private string m_buttonKey;

		/// <summary>
		/// In OnLoad a non-empty ButtonKey replaces whatever was set here with a one-element array.
		/// </summary>
		private string[] m_buttonKeys;

		/// <summary>
		/// Slot order fixes which key goes to which button: the first non-empty key goes to m_btn1
		/// and the second to m_btn2.
		/// </summary>
		private Button[] m_listOfButtons;

		private System.ComponentModel.IContainer components = null;

		private DataGrid m_dgPossibleSSCC;

		[ControlCustomization("btn1", false)]
		private Button m_btn1;

		private System.Windows.Forms.TableLayoutPanel m_tlpSSCC;

		[ControlCustomization("btn2", false)]
		private Button m_btn2;

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		//---------------------------------------------------------------------------

		#region Constructor

		public IdentifySSCCScreen()
		{
			InitializeComponent();
			// Must come after InitializeComponent, because the array takes the button references
			// as they are at this point.
			this.LoadListOfButtons();
			this.EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

			// Each grid row is drawn by an SSCCVisualizerShipping, with each listed data set
			// column copied into the named visualizer property.
			DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(SSCCVisualizerShipping));
			renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSetForShipping.Columns.SSCC.Name, "SSCC"));
			renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSetForShipping.Columns.MASTER_SSCC.Name, "MasterSSCC"));
			renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSetForShipping.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
			renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSetForShipping.Columns.CARD_CODE.Name, "CardCode"));
			renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSetForShipping.Columns.CARD_NAME.Name, "CardName"));
			this.m_dgPossibleSSCC.ControlRowRenderer = renderer;

			this.m_dgPossibleSSCC.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
		}

		#endregion

		#region Event handlers

		private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			e.Height = this.m_dgPossibleSSCC.RowHeight;

			// With the designer's RowHeight of 82, a row whose master SSCC is non-empty gets 82 +
			// 24 = 106 pixels, which leaves room for the extra line.
			if (!String.IsNullOrEmpty(this.m_dgPossibleSSCC.DataGridView[SSCCDataSetForShipping.Columns.MASTER_SSCC.Name, e.RowIndex].Value as String))
			{
				e.Height += 24;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// enable parsing SSCC as GS1-128 code, even if it does not have FNC1 char encoded
			base.ForceGS1_128 = true;

			base.OnLoad(e);
			
			// Only the first table is shown and searched. Any other tables in the data set are
			// ignored.
			if (this.m_dsSSCC.Tables.Count > 0)
			{
				this.m_dgPossibleSSCC.DataSource = this.m_dsSSCC.Tables[0];
			}

			// The single key wins over any ButtonKeys array, because this runs after both setters.
			if (!String.IsNullOrEmpty(this.m_buttonKey))
			{
				this.m_buttonKeys = new string[] { m_buttonKey };
			}

			this.SetButtonVisibility();
		}

		protected override void Forward()
		{
			SendSSCCEntered();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		protected override void BarCodeScanned()
		{
			SendSSCCEntered();
		}

		public string ButtonKey { set { this.m_buttonKey = value; } }

		public string[] ButtonKeys { set { this.m_buttonKeys = value; } }

		public IIdentifySSCCScreenReply ReplyChannel { set { this.m_replyChannel = value; } }

		public System.Data.DataSet SSCCDS
		{
			set
			{
				SSCCDataSetForShipping.ValidateMatchesDataSet(value);
				this.m_dsSSCC = value;
			}
		}
		public bool AllowUnknownSsccToEnter { set { this.m_allowUnknownSsccToEnter = value; } }

		#endregion

		//---------------------------------------------------------------------------

		private void SetButtonVisibility()
		{
			// i counts only the non-empty keys, so empty keys leave no gap. For keys { "", "A" },
			// m_btn1 shows "A" and m_btn2 is hidden.
			int i = 0;

			if (this.m_buttonKeys != null)
			{
				foreach (var key in this.m_buttonKeys)
				{
					if (!String.IsNullOrEmpty(key))
					{
						this.m_listOfButtons[i].Visible = true;
						// The key is kept on the button so the click handler can pass it back
						// through ButtonClicked.
						this.m_listOfButtons[i].Tag = key;
						ButtonExtensions.SetHideKeyAndButtonText(this.m_listOfButtons[i], this, base.GetMessage(key), null);
						i++;
					}
				}
				// hide rest of the buttons
				for (; i < this.m_listOfButtons.Length; i++)
				{
					this.m_listOfButtons[i].Visible = false;
				}
			}

			if (this.m_buttonKeys != null && this.m_buttonKeys.Length != 0)
			{
				// The button row takes 25 percent of the table height when keys are given and
				// collapses to 0 otherwise. With exactly one key, the first button spans both
				// middle columns.
				m_tlpSSCC.RowStyles[1].Height = 25;

				if (this.m_buttonKeys.Length == 1)
				{
					this.m_tlpSSCC.SetColumnSpan(this.m_listOfButtons[0], 2);
				}
			}
			else
			{
				m_tlpSSCC.RowStyles[1].Height = 0;
			}
		}

		private void LoadListOfButtons()
		{
			this.m_listOfButtons = new Button[]
			{
				this.m_btn1,
				this.m_btn2
			};
		}

		//---------------------------------------------------------------------------

		private void SendBackRequested()
		{
			PrepareToSendReply();
			this.m_replyChannel.BackRequested();
		}

		private void SendSSCCEntered()
		{
			GS1Data gs1DataOnBarcode = this.BarcodeContainerObject.GS1DataObject;

			// A barcode with no SSCC element is rejected before any lookup. The text is reselected
			// so the next scan replaces it.
			if (gs1DataOnBarcode.Sscc == null)
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), true);

				m_txtBarCode.Focus();
				m_txtBarCode.SelectAll();
				return;
			}

			// Single quotes are doubled so the value can sit inside the quoted literal of the
			// DataTable.Select filter.
			string filterSscc = Convert.ToString(gs1DataOnBarcode.Sscc).Replace("'", "''");

			// A scan matches a row by its own SSCC or by its master SSCC. Without a table in SSCCDS
			// nothing matches.
			DataRow[] rows = this.m_dsSSCC.Tables.Count == 0 ? new DataRow[0] : this.m_dsSSCC.Tables[0].Select(
				SSCCDataSetForShipping.Columns.SSCC.Name + " = '" + filterSscc + "' OR " +
				SSCCDataSetForShipping.Columns.MASTER_SSCC.Name + " = '" + filterSscc + "'");

			// Any number of matching rows counts as one match. The reply carries the scanned SSCC,
			// not data from the rows.
			if (rows != null && rows.Length >= 1)
			{
				// If validation fails, the method returns without sending a reply and without
				// showing this screen's own error.
				if (!ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				this.m_replyChannel.SSCCEntered(gs1DataOnBarcode.Sscc);
			}
			else
			{
				if (m_allowUnknownSsccToEnter)
				{
					if (!ForwardValidation())
					{
						return;
					}

					PrepareToSendReply();
					m_replyChannel.UnknownSSCCEntered(gs1DataOnBarcode.Sscc);
				}
				else
				{
					NotifyInvalidInput(GetMessage("MSG_ERROR_SSCC_NO_CORRECT_SHIPPING"), true);
					m_txtBarCode.Focus();
					m_txtBarCode.SelectAll();
				}
				return;
			}
		}

		private void m_btnShipLoadedSSCCs_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			// The Tag holds the key that SetButtonVisibility stored on the button.
			m_replyChannel.ButtonClicked(((System.Windows.Forms.Button)sender).Tag.ToString(), null);
		}

		private void m_dgPossibleSSCC_Enter(object sender, EventArgs e)
		{
			// Focus is sent back to the barcode box so keyboard and scanner input keep going
			// there, even when the grid is touched.
			m_txtBarCode.Focus();
		}

		//---------------------------------------------------------------------------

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
			this.m_dgPossibleSSCC = new DataGrid();
			this.m_btn1 = new Button();
			this.m_tlpSSCC = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn2 = new Button();
			this.m_tlpSSCC.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_txtBarCode
			// 
			this.m_txtBarCode.Location = new System.Drawing.Point(22, 96);
			// 
			// m_dgPossibleSSCC
			// 
			this.m_dgPossibleSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgPossibleSSCC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_dgPossibleSSCC.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgPossibleSSCC.ColumnHeadersHeight = 23;
			this.m_dgPossibleSSCC.ColumnHeadersVisible = false;
			this.m_tlpSSCC.SetColumnSpan(this.m_dgPossibleSSCC, 4);
			this.m_dgPossibleSSCC.DataSource = null;
			this.m_dgPossibleSSCC.Location = new System.Drawing.Point(0, 0);
			this.m_dgPossibleSSCC.Margin = new System.Windows.Forms.Padding(0);
			this.m_dgPossibleSSCC.MultiSelect = false;
			this.m_dgPossibleSSCC.Name = "m_dgPossibleSSCC";
			this.m_dgPossibleSSCC.RowHeight = 82;
			this.m_dgPossibleSSCC.Size = new System.Drawing.Size(1024, 417);
			this.m_dgPossibleSSCC.TabIndex = 25;
			this.m_dgPossibleSSCC.Enter += new System.EventHandler(this.m_dgPossibleSSCC_Enter);
			// 
			// m_btn1
			// 
			this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(156, 445);
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(352, 84);
			this.m_btn1.TabIndex = 26;
			this.m_btn1.Text = "Ship";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.m_btnShipLoadedSSCCs_Click);
			// 
			// m_tlpSSCC
			// 
			this.m_tlpSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlpSSCC.ColumnCount = 4;
			this.m_tlpSSCC.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.m_tlpSSCC.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
			this.m_tlpSSCC.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
			this.m_tlpSSCC.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.m_tlpSSCC.Controls.Add(this.m_dgPossibleSSCC, 0, 0);
			this.m_tlpSSCC.Controls.Add(this.m_btn1, 1, 1);
			this.m_tlpSSCC.Controls.Add(this.m_btn2, 2, 1);
			this.m_tlpSSCC.Location = new System.Drawing.Point(0, 151);
			this.m_tlpSSCC.Margin = new System.Windows.Forms.Padding(2);
			this.m_tlpSSCC.Name = "m_tlpSSCC";
			this.m_tlpSSCC.RowCount = 2;
			this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
			this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.m_tlpSSCC.Size = new System.Drawing.Size(1024, 557);
			this.m_tlpSSCC.TabIndex = 27;
			// 
			// m_btn2
			// 
			this.m_btn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_btn2.LocalizationKey = null;
			this.m_btn2.Location = new System.Drawing.Point(514, 445);
			this.m_btn2.Name = "m_btn2";
			this.m_btn2.Icon = Button.SampleIcon;
			this.m_btn2.Size = new System.Drawing.Size(352, 84);
			this.m_btn2.TabIndex = 26;
			this.m_btn2.Text = "Ship";
			this.m_btn2.UseVisualStyleBackColor = false;
			this.m_btn2.Click += new System.EventHandler(this.m_btnShipLoadedSSCCs_Click);
			// 
			// IdentifySSCCScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlpSSCC);
			this.Name = "IdentifySSCCScreen";
			this.Controls.SetChildIndex(this.m_keyboard, 0);
			this.Controls.SetChildIndex(this.m_txtBarCode, 0);
			this.Controls.SetChildIndex(this.m_tlpSSCC, 0);
			this.m_tlpSSCC.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
