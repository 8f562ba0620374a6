/*
 * Shows a DataTable of remarks inside a bordered panel and lets the user page through it with up
 * and down buttons. The caller sets ReplyChannel, RemarksTable and EnabledToolBarButtons through
 * write-only properties. OnLoad hands the table to the DataTableView and queues AfterLoad.
 * AfterLoad and every panel resize call SetScrollbars, which shows the buttons only when the view
 * reports that it can scroll. The buttons change m_locV, and ScrollMessage moves the view by that
 * offset. Forward and Back call PrepareToSendReply and then report to the reply channel, and
 * Forward does so only after validation passes.
 */
namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.SlimScreen.Customization;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Foundation.WinGui.PocketSize;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
using Panel = System.Windows.Forms.Panel;

    /// <summary>
    /// Shows a remarks table in a framed panel, with up and down buttons shown only while the table
    /// overflows.
    /// </summary>
    public class ShowRemarksScreen : BaseScreen, IShowRemarksScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Forward and Back call this, so it must be set before the user can navigate.
        /// </summary>
        private IShowRemarksScreenReply m_replyChannel;
        /// <summary>
        /// Read only in OnLoad, so a table assigned after the screen has loaded is not shown.
        /// </summary>
        private DataTable m_remarksTable;
        /// <summary>
        /// Vertical scroll offset in pixels, counted downward from the top of the table.
        /// </summary>
        private int m_locV;
        /// <summary>
        /// Pixels moved by each press of the up or down button.
        /// </summary>
        private int m_scrollStep = 120;
        /// <summary>
        /// Stored by the int setter and applied once, in OnLoad.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;

        #region declarations

        private IContainer components;
        private Panel m_pnlRemarks;
        private Panel m_pnlTop;
        private Panel m_pnlLeft;
        private Panel m_pnlRight;
        private Panel m_pnlBottom;
        private TableLayoutPanel m_tlp;
        [ControlCustomization("btnUp", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnUp;
        [ControlCustomization("btnDown", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnDown;
        private Panel m_pnl;
        private DataTableView m_dataTableView;

        #endregion declarations

        #region Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShowRemarksScreen()
        {
            // Builds the controls with both scroll buttons hidden until SetScrollbars finds that
            // the table overflows.
            this.InitializeComponent();
        }

        #endregion Constructors and destructors

        #region Public Properties

        /// <summary>
        /// These setters only store values. RemarksTable and EnabledToolBarButtons take effect only
        /// if set before OnLoad runs.
        /// </summary>
        public IShowRemarksScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }
        public DataTable RemarksTable
        {
            set { m_remarksTable = value; }
        }
        public int EnabledToolBarButtons
        {
            // The int is cast straight to the ToolBarButtons enum.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        #endregion Public Properties

        #region IBaseScreen

        /// <summary>
        /// Explicit interface setters that pass each value through to the matching base-class
        /// property.
        /// </summary>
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

        #endregion IBaseScreen

        #region Event Handling

        /// <summary>
        /// OnLoad.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Replaces the fixed background color from InitializeComponent with the base screen's
            // MessageBackColor.
            m_pnlRemarks.BackColor = this.MessageBackColor;
            this.EnableToolBarButtons(m_enabledToolBarButtons);
            // The table must be assigned before AfterLoad checks whether it can be scrolled.
            m_dataTableView.DataTableToShow = m_remarksTable;
            base.OnLoad(e);
            // Posting AfterLoad to the message queue lets OnLoad and the pending layout finish
            // first, so SetScrollbars measures the table at its final size.
            this.BeginInvoke(new MethodInvoker(this.AfterLoad));
        }

        /// <summary>
        /// Runs once per load, from the message queue, after the layout has settled.
        /// </summary>
        private void AfterLoad()
        {
            SetScrollbars();
        }

        private void m_btnUp_Click(object sender, EventArgs e)
        {
            // Never scrolls above the top. A press at 100 moves to 0, not -20.
            m_locV = Math.Max(m_locV - m_scrollStep, 0);
            ScrollMessage();
        }

        private void m_btnDown_Click(object sender, EventArgs e)
        {
            // Clamps at the table height less the panel height minus 60, so the last rows stay in
            // view. With TableHeight 500 and panel height 274 the limit is 286, and a press at 240
            // moves to 286, not 360.
            m_locV = Math.Min(m_locV + m_scrollStep, m_dataTableView.TableHeight - (m_pnl.Height - 60));
            ScrollMessage();
        }

        private void ScrollMessage()
        {
            // The view is moved up by the offset, so an offset of 120 gives ScrollTo(0, -120).
            m_dataTableView.ScrollTo(0, -m_locV);
        }

        /// <summary>
        /// Panel size changes can make the table fit or overflow, so button visibility is
        /// re-evaluated.
        /// </summary>
        private void m_pnl_Resize(object sender, EventArgs e)
        {
            SetScrollbars();
        }

        protected override void Forward()
        {
            // Forward stops here if validation fails. Back skips validation.
            if (!ForwardValidation())
            {
                return;
            }
            // The same preparation runs before either reply is sent.
            this.PrepareToSendReply();
            m_replyChannel.ForwardRequested();
        }

        protected override void Back()
        {
            this.PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        #endregion Event Handling

        #region Private Methods

        private void SetScrollbars()
        {
            // Whether the table overflows is decided by the view itself, from its own content and
            // size.
            if (m_dataTableView.DataTableCanBeScrolled)
            {
                this.m_btnDown.Visible = true;
                this.m_btnUp.Visible = true;
                // Redraws the view after the buttons become visible.
                this.m_dataTableView.Refresh();
            }
            else
            {
                this.m_btnDown.Visible = false;
                this.m_btnUp.Visible = false;
                // With the buttons hidden the user cannot scroll back, so a leftover offset is
                // cleared. The view only moves if it was actually scrolled.
                if (m_locV != 0)
                {
                    m_locV = 0;
                    ScrollMessage();
                }
            }
        }

        #endregion  Private Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing)
                if (this.components != null)
                    this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the remarks panel with four one-pixel border panels and a three-column table
        /// layout. In it, m_pnl spans the first two columns and both rows, and the up and down
        /// buttons stack in the third column. Both buttons fill their cells.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pnlRemarks = new System.Windows.Forms.Panel();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnDown = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnUp = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_pnl = new System.Windows.Forms.Panel();
            this.m_dataTableView = new Fensanix.Foundation.WinGui.PocketSize.DataTableView();
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_pnlRight = new System.Windows.Forms.Panel();
            this.m_pnlLeft = new System.Windows.Forms.Panel();
            this.m_pnlTop = new System.Windows.Forms.Panel();
            this.m_pnlRemarks.SuspendLayout();
            this.m_tlp.SuspendLayout();
            this.m_pnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlRemarks
            // 
            this.m_pnlRemarks.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.m_pnlRemarks.BackColor = System.Drawing.ColorTranslator.FromHtml("#ECECEE");
            this.m_pnlRemarks.Controls.Add(this.m_tlp);
            this.m_pnlRemarks.Controls.Add(this.m_pnlBottom);
            this.m_pnlRemarks.Controls.Add(this.m_pnlRight);
            this.m_pnlRemarks.Controls.Add(this.m_pnlLeft);
            this.m_pnlRemarks.Controls.Add(this.m_pnlTop);
            this.m_pnlRemarks.Location = new System.Drawing.Point(0, 0);
            this.m_pnlRemarks.Name = "m_pnlRemarks";
            this.m_pnlRemarks.Size = new System.Drawing.Size(236, 283);
            this.m_pnlRemarks.TabIndex = 51;
            // 
            // m_tlp
            // 
            this.m_tlp.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.m_tlp.ColumnCount = 3;
            this.m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.m_tlp.ColumnStyles.Add(new ColumnStyle());
            this.m_tlp.Controls.Add(this.m_btnDown, 2, 1);
            this.m_tlp.Controls.Add(this.m_btnUp, 2, 0);
            this.m_tlp.Controls.Add(this.m_pnl, 0, 0);
            this.m_tlp.Location = new System.Drawing.Point(4, 4);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 3;
            this.m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.m_tlp.RowStyles.Add(new RowStyle());
            this.m_tlp.Size = new System.Drawing.Size(229, 274);
            this.m_tlp.TabIndex = 60;
            this.m_tlp.Resize += new EventHandler(this.m_btnUp_Click);
            // 
            // m_btnDown
            // 
            this.m_btnDown.AllowResizeOfFont = true;
            this.m_btnDown.BackgroundImageLayout = ImageLayout.None;
            this.m_btnDown.Dock = DockStyle.Fill;
            this.m_btnDown.FlatStyle = FlatStyle.Flat;
            this.m_btnDown.Font = new Font("Verdana", 11.25F);
            this.m_btnDown.ForeColor = Color.Black;
            this.m_btnDown.Image = Properties.Resources.nav_down;
            this.m_btnDown.RoundedCorners = RoundedCorners.BottomLeft | RoundedCorners.BottomRight;
            this.m_btnDown.LocalizationKey = null;
            this.m_btnDown.Location = new Point(194, 137);
            this.m_btnDown.Margin = new Padding(0);
            this.m_btnDown.MinimumFontSize = 8f;
            this.m_btnDown.Name = "m_btnDown";
            this.m_btnDown.Selectable = false;
            this.m_btnDown.Size = new Size(35, 137);
            this.m_btnDown.TabIndex = 55;
            this.m_btnDown.UseVisualStyleBackColor = false;
            this.m_btnDown.Visible = false;
            this.m_btnDown.Click += new EventHandler(this.m_btnDown_Click);
            // 
            // m_btnUp
            // 
            this.m_btnUp.AllowResizeOfFont = true;
            this.m_btnUp.BackgroundImageLayout = ImageLayout.None;
            this.m_btnUp.Dock = DockStyle.Fill;
            this.m_btnUp.FlatStyle = FlatStyle.Flat;
            this.m_btnUp.Font = new Font("Verdana", 11.25F);
            this.m_btnUp.ForeColor = Color.Black;
            this.m_btnUp.Image = Properties.Resources.nav_up;
            this.m_btnUp.RoundedCorners = RoundedCorners.TopLeft | RoundedCorners.TopRight;
            this.m_btnUp.LocalizationKey = null;
            this.m_btnUp.Location = new Point(194, 0);
            this.m_btnUp.Margin = new Padding(0);
            this.m_btnUp.MinimumFontSize = 8f;
            this.m_btnUp.Name = "m_btnUp";
            this.m_btnUp.Selectable = false;
            this.m_btnUp.Size = new Size(35, 137);
            this.m_btnUp.TabIndex = 54;
            this.m_btnUp.UseVisualStyleBackColor = false;
            this.m_btnUp.Visible = false;
            this.m_btnUp.Click += new EventHandler(this.m_btnUp_Click);
            // 
            // m_pnl
            // 
            this.m_tlp.SetColumnSpan(this.m_pnl, 2);
            this.m_pnl.Controls.Add(this.m_dataTableView);
            this.m_pnl.Dock = DockStyle.Fill;
            this.m_pnl.Location = new System.Drawing.Point(0, 0);
            this.m_pnl.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnl.Name = "m_pnl";
            this.m_tlp.SetRowSpan(this.m_pnl, 2);
            this.m_pnl.Size = new System.Drawing.Size(194, 274);
            this.m_pnl.TabIndex = 58;
            this.m_pnl.Resize += new EventHandler(this.m_pnl_Resize);
            // 
            // m_dataTableView
            // 
            this.m_dataTableView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.m_dataTableView.Location = new System.Drawing.Point(5, 6);
            this.m_dataTableView.Margin = new Padding(3, 0, 3, 0);
            this.m_dataTableView.Name = "m_dataTableView";
            this.m_dataTableView.Size = new System.Drawing.Size(184, 261);
            this.m_dataTableView.TabIndex = 0;
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.m_pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlBottom.Location = new System.Drawing.Point(3, 278);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(230, 1);
            this.m_pnlBottom.TabIndex = 59;
            // 
            // m_pnlRight
            // 
            this.m_pnlRight.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Right)));
            this.m_pnlRight.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlRight.Location = new System.Drawing.Point(232, 3);
            this.m_pnlRight.Name = "m_pnlRight";
            this.m_pnlRight.Size = new System.Drawing.Size(1, 277);
            this.m_pnlRight.TabIndex = 58;
            // 
            // m_pnlLeft
            // 
            this.m_pnlLeft.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)));
            this.m_pnlLeft.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlLeft.Location = new System.Drawing.Point(2, 3);
            this.m_pnlLeft.Name = "m_pnlLeft";
            this.m_pnlLeft.Size = new System.Drawing.Size(1, 277);
            this.m_pnlLeft.TabIndex = 55;
            // 
            // m_pnlTop
            // 
            this.m_pnlTop.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlTop.Location = new System.Drawing.Point(2, 3);
            this.m_pnlTop.Name = "m_pnlTop";
            this.m_pnlTop.Size = new System.Drawing.Size(230, 1);
            this.m_pnlTop.TabIndex = 54;
            // 
            // ShowRemarksScreen
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_pnlRemarks);
            this.Name = "ShowRemarksScreen";
            this.Size = new System.Drawing.Size(236, 320);
            this.Controls.SetChildIndex(this.m_pnlRemarks, 0);
            this.m_pnlRemarks.ResumeLayout(false);
            this.m_tlp.ResumeLayout(false);
            this.m_pnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
