/*
 * Lets the operator filter a list of scales by typing or scanning text, then pick one or more rows
 * to send on. Scale data comes in through ScaleDS, which checks its schema before storing it.
 * OnLoad binds the first table to the grid, and each text change rebinds the grid to a filtered
 * copy. Forward sends the code of each selected row through the reply channel and Back asks it to
 * go back, both after PrepareToSendReply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class SelectScaleScreen : BaseScreen, ISelectScaleScreen
    {
        /// <summary>
        /// Set through ReplyChannel and called by both reply methods, so it is assigned before
        /// Forward or Back runs.
        /// </summary>
        private ISelectScaleScreenReply m_replyChannel;
        private System.ComponentModel.IContainer components;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgScale;
        [ControlCustomization("txtScale", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtScale;
        private System.Windows.Forms.TableLayoutPanel m_tlpScale;
        /// <summary>
        /// Starts as an empty set with no tables, so OnLoad and the text filter skip binding until
        /// ScaleDS supplies data.
        /// </summary>
        private DataSet m_dsScale = new DataSet();

        /// <summary>
        /// These explicit interface members only forward set-only values to the matching BaseScreen
        /// members.
        /// </summary>
        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { ListOfQuickAccessButtons = value; } }
        IBaseScreenReply IBaseScreen.BaseReplyChannel { set { BaseReplyChannel = value; } }
        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }

        public SelectScaleScreen()
        {
            InitializeComponent();
            // Each grid row is drawn by a ScaleVisualizer whose Code and ScaleName properties take
            // the CODE and DESCRIPTION columns.
            DataGridControlRowRenderer dr = new DataGridControlRowRenderer(typeof(ScaleVisualizer));
            dr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ScaleDataSet.Columns.CODE.Name, "Code"));
            dr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ScaleDataSet.Columns.DESCRIPTION.Name, "ScaleName"));
            m_dgScale.ControlRowRenderer = dr;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only these two buttons are enabled; they route to Back and Forward below.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            // A set with no tables leaves the grid unbound.
            if (m_dsScale.Tables.Count > 0)
            {
                m_dgScale.DataSource = m_dsScale.Tables[0];
            }
            // Focus starts in the search box so that typed or scanned input drives the filter at
            // once.
            m_txtScale.Focus();
        }

        protected override void Forward()
        {
            SendScalesSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets each key first, and its result sets Handled before the base sees the
            // event.
            e.Handled = m_dgScale.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        public ISelectScaleScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public DataSet ScaleDS
        {
            set
            {
                // The check runs before the field is replaced. A set assigned after OnLoad is not
                // bound until the search text changes.
                ScaleDataSet.ValidateMatchesDataSet(value);
                m_dsScale = value;
            }
        }

        private void SendBackRequested()
        {
            // PrepareToSendReply always runs before the channel is called, on both reply paths.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendScalesSelected()
        {
            // AllowNoSelection is set on the grid in InitializeComponent, so a count of zero can
            // occur here.
            if (m_dgScale.DataGridView.SelectedRows.Count > 0)
            {
                // A failed check returns before the reply is prepared.
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();
                List<string> succesfullyProcessed = new List<string>();
                foreach (DataGridViewRow row in m_dgScale.DataGridView.SelectedRows)
                {
                    // Only the code column is sent, one entry per selected row, in SelectedRows
                    // order.
                    succesfullyProcessed.Add(row.Cells[ScaleDataSet.Columns.CODE.Name].Value.ToString());
                }
                m_replyChannel.ScalesSelected(succesfullyProcessed.ToArray());
            }
            else
            {
                // With nothing selected the operator is told, and no reply is sent.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgScale.Focus();
            }
        }

        private void m_txtScale_TextChanged(object sender, EventArgs e)
        {
            if (m_dsScale.Tables.Count == 0)
            {
                return;
            }
            // Clone copies only the schema. Rows are re-added from ItemArray because a DataRow can
            // belong to only one table.
            DataSet dsFiltered = m_dsScale.Clone();
            // Matches the text anywhere in either code or description. AIM identifiers are
            // stripped first so a scanned barcode filters the same as typed text.
            DataRow[] rows = m_dsScale.Tables[0]
                .Select(ScaleDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(m_txtScale.Text.StripAimIds()) + "*' OR " +
                        ScaleDataSet.Columns.DESCRIPTION.Name + " like '*" + EscapeLikeValue(m_txtScale.Text.StripAimIds()) + "*'");
            foreach (DataRow row in rows)
            {
                // ItemArray copies the row's values, so the filtered table never shares DataRow
                // objects with the source.
                dsFiltered.Tables[0].Rows.Add(row.ItemArray);
            }
            // The grid is rebound to the filtered copy, so SendScalesSelected reads its selection
            // from these rows.
            m_dgScale.DataSource = dsFiltered.Tables[0];
        }

        /// <summary>
        /// Escapes text for a DataTable LIKE pattern. '[', ']', '*' and '%' are wrapped in brackets
        /// so they match literally, and a single quote is doubled so it cannot close the quoted
        /// literal. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        // Example: 5% becomes 5[%], so the percent sign is matched literally and
                        // does not act as a wildcard.
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        // Example: O'Neil becomes O''Neil, which keeps the quoted pattern in the
                        // Select expression closed correctly.
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Wired to the grid's Enter event in InitializeComponent.
        /// </summary>
        private void m_dgScale_Enter(object sender, EventArgs e)
        {
            // Focus goes back to the search box whenever the grid is entered, so input keeps
            // reaching the filter.
            m_txtScale.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check decides whether it
            // is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the grid in a one-cell table panel below the search box. Because each
        /// SetChildIndex call moves its control to index 0, the final order is m_tlpScale, then
        /// m_txtScale, then m_keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgScale = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtScale = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_tlpScale = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpScale.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgScale
            // 
            this.m_dgScale.AllowNoSelection = true;
            this.m_dgScale.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgScale.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgScale.ColumnHeadersHeight = 23;
            this.m_dgScale.ColumnHeadersVisible = false;
            this.m_dgScale.DataSource = null;
            this.m_dgScale.Location = new System.Drawing.Point(2, 2);
            this.m_dgScale.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgScale.Name = "m_dgScale";
            this.m_dgScale.RowHeight = 80;
            this.m_dgScale.Size = new System.Drawing.Size(1020, 541);
            this.m_dgScale.TabIndex = 26;
            this.m_dgScale.Enter += new System.EventHandler(this.m_dgScale_Enter);
            // 
            // m_txtScale
            // 
            this.m_txtScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtScale.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtScale.ForeColor = System.Drawing.Color.Black;
            this.m_txtScale.LocalizationKey = null;
            this.m_txtScale.Location = new System.Drawing.Point(8, 101);
            this.m_txtScale.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtScale.Name = "m_txtScale";
            this.m_txtScale.Size = new System.Drawing.Size(1008, 40);
            this.m_txtScale.TabIndex = 27;
            this.m_txtScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtScale.TextChanged += new System.EventHandler(this.m_txtScale_TextChanged);
            // 
            // m_tlpScale
            // 
            this.m_tlpScale.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpScale.ColumnCount = 1;
            this.m_tlpScale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpScale.Controls.Add(this.m_dgScale, 0, 0);
            this.m_tlpScale.Location = new System.Drawing.Point(0, 157);
            this.m_tlpScale.Name = "m_tlpScale";
            this.m_tlpScale.RowCount = 1;
            this.m_tlpScale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpScale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpScale.Size = new System.Drawing.Size(1024, 545);
            this.m_tlpScale.TabIndex = 28;
            // 
            // SelectScaleScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpScale);
            this.Controls.Add(this.m_txtScale);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectScaleScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtScale, 0);
            this.Controls.SetChildIndex(this.m_tlpScale, 0);
            this.m_tlpScale.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The logger is named after the declaring type and is created once, when the class is
        /// initialized.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
