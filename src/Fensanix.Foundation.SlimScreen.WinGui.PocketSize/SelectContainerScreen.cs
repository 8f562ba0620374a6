/*
 * Lets the user pick one container from a filterable grid and reports the choice through a reply
 * channel. The caller sets ContainerDS, ButtonKey and ReplyChannel before the screen loads. OnLoad
 * then binds the first table to the grid and shows or hides the optional button. Each text change
 * rebuilds a filtered copy of that table. Enter with exactly one match, Forward, Back, Refresh and
 * the optional button each call PrepareToSendReply before one reply-channel method. Focus stays in
 * the text box, and key-down events are offered to the grid first.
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
	public class SelectContainerScreen : BaseScreen, ISelectContainerScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Set through ReplyChannel; every outgoing action calls a method on it, so it must be
		/// assigned before the user can act.
		/// </summary>
		private ISelectContainerScreenReply m_replyChannel;

		/// <summary>
		/// Key of the optional button. When it is empty or null, OnLoad hides the button; otherwise
		/// it becomes the button's Tag and is sent back by m_btn1_Click.
		/// </summary>
		private string m_buttonKey;

		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgContainer;
		[ControlCustomization("txtContainer", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtContainer;
		private System.Windows.Forms.TableLayoutPanel m_tlpMain;
		[ControlCustomization("btn1", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
		
		public SelectContainerScreen ()
		{
			InitializeComponent ();
			EnableToolBarButtons (ToolBarButtons.Forward |
			                      ToolBarButtons.Back |
			                      ToolBarButtons.RefreshContent);

			// Each grid row is drawn by a ContainerVisualizer whose named properties are filled
			// from the mapped data columns.
			var rowRenderer = new DataGridControlRowRenderer(typeof(ContainerVisualizer));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ContainerDataSet.Columns.CONTAINER_CODE.Name, "ContainerCode"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ContainerDataSet.Columns.DESCRIPTION.Name, "ContainerDescription"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ContainerDataSet.Columns.DOC_ENTRY.Name, "DocEntry"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ContainerDataSet.Columns.ETA.Name, "ETA"));
			
			m_dgContainer.ControlRowRenderer = rowRenderer;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The data set starts empty, so when no ContainerDS was assigned the grid keeps its
			// null data source.
			if (m_dsContainer.Tables.Count > 0)
			{
				m_dgContainer.DataSource = m_dsContainer.Tables[0];
			}

			if (!String.IsNullOrEmpty(m_buttonKey))
			{
				m_btn1.Tag = m_buttonKey;
				// set hide key and button text through extension of control
				m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
			}
			else 
			{
				// Row 1 of the layout is the fixed 46-pixel button row; setting it to 0 lets the
				// 100-percent grid row take the freed space.
				m_tlpMain.RowStyles[1].Height = 0;
				m_btn1.Visible = false;
			}

			m_txtContainer.Focus();
		}
		
		protected override void RefreshContent()
		{
			// Refresh does not reload anything locally; it only hands the request to the reply
			// channel.
			PrepareToSendReply();
			
			m_replyChannel.RefreshRequested();
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			if (m_txtContainer.Focused)
			{
				// Enter in the filter box confirms only when the filter has narrowed the list to
				// exactly one row. With zero or several rows, the key is still marked handled.
				if (e.KeyChar == '\r')
				{
					if (m_dgContainer.DataSource is DataTable && ((DataTable)m_dgContainer.DataSource).Rows.Count == 1)
					{
						SendContainerSelected();
					}

					e.Handled = true;
				}
			}

			base.OnKeyPress(e);
		}

		/// <summary>
		/// Filters on every keystroke by copying matching rows into a schema-only clone, leaving
		/// m_dsContainer untouched so that clearing the text shows all rows again. Any AIM barcode
		/// prefix is stripped first. Example: typing 12 gives " A LIKE '*12*' OR B LIKE '*12*' OR C
		/// LIKE '*12*' ", where A, B and C are the code, description and doc-entry text columns.
		/// </summary>
		private void m_txtContainer_TextChanged(object sender, EventArgs e)
		{
			if (m_dsContainer.Tables.Count == 0)
			{
				return;
			}
			DataSet ds = m_dsContainer.Clone();

			string filterString = String.Format(" {1} LIKE '*{0}*' OR {2} LIKE '*{0}*' OR {3} LIKE '*{0}*' ", EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtContainer.Text)), 
			                                    ContainerDataSet.Columns.CONTAINER_CODE.Name,
			                                    ContainerDataSet.Columns.DESCRIPTION.Name,
			                                    ContainerDataSet.Columns.DOC_ENTRY_AS_STRING.Name);
			foreach (DataRow row in m_dsContainer.Tables[0].Select(filterString))
			{
				ds.Tables[0].Rows.Add(row.ItemArray);
			}
			m_dgContainer.DataSource = ds.Tables[0];
		}

		/// <summary>
		/// Makes typed text literal inside a DataTable LIKE pattern: the wildcards * and %, and the
		/// brackets, are each wrapped in brackets, and a quote is doubled so it stays inside the
		/// string literal. Example: a*b'c becomes a[*]b''c; null stays null.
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

		protected override void Forward()
		{
			SendContainerSelected();
		}
		
		protected override void Back()
		{
            SendBackRequested();
        }

		/// <summary>
		/// Whenever the grid gains focus, focus is handed back to the text box so that typing
		/// always reaches the filter. This also happens after SendContainerSelected focuses the
		/// grid.
		/// </summary>
		private void m_dgContainer_Enter(object sender, EventArgs e)
		{
			m_txtContainer.Focus();
		}
		
		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid sees each key first and reports whether it used it, for example to move the
			// selection; the base handler runs either way.
			e.Handled = m_dgContainer.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}
		
		private void m_btn1_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			
			// The Tag holds the button key set in OnLoad, and the button is visible only when that
			// key exists.
			m_replyChannel.ButtonClicked(m_btn1.Tag.ToString());
		}
		
		//////////////////////////////////////////////////////////
		//
		// ISelectContainerScreen implementation
		//
		//////////////////////////////////////////////////////////
		
		public ISelectContainerScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}
		
		/// <summary>
		/// The button key, from configuration
		/// </summary>
		/// <value>The button key.</value>
		public string ButtonKey
		{
			set { m_buttonKey = value; }
		}

		public DataSet ContainerDS
		{
			set 
			{
				// The set is checked against the ContainerDataSet definition before it replaces
				// the current one; it is bound to the grid only in OnLoad.
				ContainerDataSet.ValidateMatchesDataSet(value);
				m_dsContainer = value;
			}
		}
		
		private void SendBackRequested()
        {
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

		private void SendContainerSelected()
		{
			// Sends the doc entry of the first selected row, converted to an int, only after
			// ForwardValidation passes. With no selection, it shows the no-item message and
			// focuses the grid, whose Enter handler moves focus back to the filter box.
			if (m_dgContainer.DataGridView.SelectedRows.Count > 0)
			{
				if (!ForwardValidation())
				{
					return;
				}
				
				PrepareToSendReply();
			    m_replyChannel.ContainerSelected(Convert.ToInt32(m_dgContainer.DataGridView.SelectedRows[0].Cells[ContainerDataSet.Columns.DOC_ENTRY.Name].Value));
			}
			else
			{
				NotifyInvalidInput (GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_dgContainer.Focus();
			}
		}

		/// <summary>
		/// Starts as an empty set so that the table-count checks in OnLoad and in the filter hold
		/// before ContainerDS is set.
		/// </summary>
		private DataSet m_dsContainer = new DataSet();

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
			this.m_dgContainer = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_txtContainer = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_tlpMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_dgContainer
			// 
			this.m_dgContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgContainer.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgContainer.ColumnHeadersHeight = 23;
			this.m_dgContainer.ColumnHeadersVisible = false;
			this.m_dgContainer.DataSource = null;
			this.m_dgContainer.Location = new System.Drawing.Point(0, 0);
			this.m_dgContainer.Margin = new System.Windows.Forms.Padding(0);
			this.m_dgContainer.MultiSelect = false;
			this.m_dgContainer.Name = "m_dgContainer";
			this.m_dgContainer.RowHeight = 50;
			this.m_dgContainer.Size = new System.Drawing.Size(240, 164);
			this.m_dgContainer.TabIndex = 25;
			this.m_dgContainer.Enter += new System.EventHandler(this.m_dgContainer_Enter);
			// 
			// m_txtContainer
			// 
			this.m_txtContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtContainer.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_txtContainer.ForeColor = System.Drawing.Color.Black;
			this.m_txtContainer.LocalizationKey = null;
			this.m_txtContainer.Location = new System.Drawing.Point(3, 40);
			this.m_txtContainer.Name = "m_txtContainer";
			this.m_txtContainer.Size = new System.Drawing.Size(234, 26);
			this.m_txtContainer.TabIndex = 26;
			this.m_txtContainer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtContainer.TextChanged += new System.EventHandler(this.m_txtContainer_TextChanged);
			// 
			// m_tlpMain
			// 
			this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlpMain.ColumnCount = 1;
			this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpMain.Controls.Add(this.m_btn1, 0, 1);
			this.m_tlpMain.Controls.Add(this.m_dgContainer, 0, 0);
			this.m_tlpMain.Location = new System.Drawing.Point(0, 69);
			this.m_tlpMain.Name = "m_tlpMain";
			this.m_tlpMain.RowCount = 2;
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.m_tlpMain.Size = new System.Drawing.Size(240, 210);
			this.m_tlpMain.TabIndex = 27;
			// 
			// m_btn1
			// 
			this.m_btn1.AllowResizeOfFont = true;
			this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(23, 167);
			this.m_btn1.MinimumFontSize = 8F;
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(194, 40);
			this.m_btn1.TabIndex = 26;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseMnemonic = false;
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
			// 
			// SelectContainerScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlpMain);
			this.Controls.Add(this.m_txtContainer);
			this.Name = "SelectContainerScreen";
			this.Controls.SetChildIndex(this.m_txtContainer, 0);
			this.Controls.SetChildIndex(this.m_tlpMain, 0);
			this.m_tlpMain.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    
		#endregion

		#region IBaseScreen

		/// <inheritdoc/>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			// The explicit IBaseScreen members forward to the base screen's own properties.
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
