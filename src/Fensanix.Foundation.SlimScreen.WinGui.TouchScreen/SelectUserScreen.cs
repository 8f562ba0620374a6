/*
 * Lets the operator pick one or several users from a supplied user dataset and reports the choice
 * through a reply interface. The caller sets UserDS, AllowMultiSelect and ReplyChannel, and OnLoad
 * reads the first two. Typing in the text box rebuilds the grid's source from rows whose user name
 * contains the typed text. Forward sends the USER_SIGN value of the selected row, or of every
 * selected row in multiselect mode. Back sends a back request.
 */
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Screen used to select one or more users.
    /// </summary>
    public class SelectUserScreen : BaseScreen, ISelectUserScreen
    {
        /// <summary>
        /// Interface for logs.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reply interface handler
        /// </summary>
        private ISelectUserScreenReply m_replyChannel;

        /// <summary>
        ///  Dataset for users
        /// </summary>
        private DataSet m_dsUser = new DataSet();

        /// <summary>
        /// Allow multiselect of the table for users
        /// </summary>
        private bool m_allowMultiSelect;

        private System.ComponentModel.IContainer components;

        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgUsers;

        [ControlCustomization("txtUser", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtUser;

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectUserScreen()
        {
            InitializeComponent();

            this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward
                    | ToolBarButtons.Keyboard | ToolBarButtons.Settings);

            // Set control row renderer for DataGrid

            var crr = new DataGridControlRowRenderer(typeof(UserVisualizer));
            // Each grid row is drawn by a UserVisualizer, with the user name column's value mapped
            // onto its UserName property.
            crr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.UserDataSet.Columns.USER_NAME.Name, "UserName"));
            this.m_dgUsers.ControlRowRenderer = crr;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Both grid options follow the same flag and are read only here, so AllowMultiSelect
            // must be set before the form loads to take effect.
            this.m_dgUsers.MultiSelect = m_allowMultiSelect;
            this.m_dgUsers.AllowNoSelection = m_allowMultiSelect;
            base.OnLoad(e);
            // If no table was supplied, the grid keeps the null DataSource set in
            // InitializeComponent.
            if (this.m_dsUser.Tables.Count > 0)
            {
                this.m_dgUsers.DataSource = this.m_dsUser.Tables[0];
            }

            // Queued with BeginInvoke, so AfterLoad runs after OnLoad returns and after the
            // messages already waiting ahead of it.
            this.BeginInvoke(new MethodInvoker(AfterLoad));
            this.m_txtUser.Focus();
        }

        private void AfterLoad()
        {
            if(m_allowMultiSelect)
            {
                // In multiselect mode no row starts selected, so every selection is made by the
                // operator; single-select mode keeps the grid's own selection.
                m_dgUsers.DataGridView.ClearSelection();
            }
        }

        protected override void Forward()
        {
            this.SendUserSelected();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }
        #region Events processing

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Handled records whether the grid consumed the key, and the base class still receives
            // the event afterwards.
            e.Handled = this.m_dgUsers.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        private void m_txtUsers_TextChanged(object sender, EventArgs e)
        {
            // Until UserDS supplies a table there is nothing to filter.
            if (this.m_dsUser.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema without rows, so m_dsUser keeps the full list and every
            // keystroke filters from all users again.
            DataSet dsClone = this.m_dsUser.Clone();

            // The text is passed through StripAimIds and then escaped; for example "ab*c" becomes
            // the filter "<user name column> like '*ab[*]c*'", a contains-match on the literal
            // text.
            var dataRows = this.m_dsUser.Tables[0].Select(
                        KnownDataSets.UserDataSet.Columns.USER_NAME.Name + " like '*" +
                        EscapeFilterValue(BarcodeHelper.StripAimIds(this.m_txtUser.Text)) + "*'");

            foreach (var datarow in dataRows)
            {
                // Values are copied through ItemArray into a new row because a DataRow cannot
                // belong to two tables.
                dsClone.Tables[0].Rows.Add(datarow.ItemArray);
            }

            this.m_dgUsers.DataSource = dsClone.Tables[0];
        }

        private void m_dgUsers_Enter(object sender, EventArgs e)
        {
            // Focus goes back to the text box so that typing keeps changing the filter.
            this.m_txtUser.Focus();
        }
        #endregion

        #region ISelectUserScreen Members

        /// <summary>
        /// The reply channel.
        /// </summary>
        public ISelectUserScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        /// <summary>
        /// User Dataset for screen
        /// </summary>
        public DataSet UserDS
        {
            set
            {
                // The value is checked against the known user dataset layout before it is stored.
                KnownDataSets.UserDataSet.ValidateMatchesDataSet(value);
                this.m_dsUser = value;
            }
        }

        /// <summary>
        /// Sets if screen is able to select multiple users or only one
        /// </summary>
        public bool AllowMultiSelect
        {
            set
            {
                this.m_allowMultiSelect = value;
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Use reply interface to notify workflow.
        /// </summary>
        private void SendBackRequested()
        {
            // PrepareToSendReply runs before each reply call in both send methods.
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Use reply interface to notify workflow.
        /// </summary>
        private void SendUserSelected()
        {
            // With no selected row, an error message is shown and nothing is sent.
            if (this.m_dgUsers.DataGridView.SelectedRows.Count > 0)
            {
                // If the base class's ForwardValidation fails, no reply is sent.
                if (!ForwardValidation())
                {
                    return;
                }

                this.PrepareToSendReply();

                if (this.m_allowMultiSelect)
                {
                    // The ids come from the USER_SIGN cell of each selected row, in SelectedRows
                    // order, converted with Convert.ToInt32.
                    List<int> selectedUsers = new List<int>();
                    for (int i = 0; i < m_dgUsers.DataGridView.SelectedRows.Count; i++)
                    {
                        selectedUsers.Add(Convert.ToInt32(m_dgUsers.DataGridView.SelectedRows[i].Cells[KnownDataSets.UserDataSet.Columns.USER_SIGN.Name].Value));
                    }

                    this.m_replyChannel.UsersSelected(selectedUsers.ToArray());
                    return;
                }

                // In single-select mode only the first selected row is reported.
                this.m_replyChannel.UserSelected(
                        Convert.ToInt32(this.m_dgUsers.DataGridView.SelectedRows[0].Cells[KnownDataSets.UserDataSet.Columns.USER_SIGN.Name].Value));
            }
            else
            {
                this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                this.m_dgUsers.Focus();
            }
        }

        /// <summary>
        /// Escapes a value so it is taken literally inside a LIKE filter expression.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // A null or empty value is returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        // Wrapping a wildcard or bracket in brackets makes it literal, so "50%"
                        // becomes "50[%]".
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        // A quote is doubled so that it does not end the quoted literal, so
                        // "O'Neil" becomes "O''Neil".
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }

            return sb.ToString();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer container's components before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) call moves a control to the front, so the keyboard ends up on
        /// top, then the text box, then the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgUsers = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtUser = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_keyboard
            // 
            this.m_keyboard.Location = new System.Drawing.Point(1, 345);
            // 
            // m_dgUsers
            // 
            this.m_dgUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgUsers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgUsers.ColumnHeadersHeight = 23;
            this.m_dgUsers.ColumnHeadersVisible = false;
            this.m_dgUsers.DataSource = null;
            this.m_dgUsers.Location = new System.Drawing.Point(1, 142);
            this.m_dgUsers.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgUsers.MultiSelect = false;
            this.m_dgUsers.Name = "m_dgUsers";
            this.m_dgUsers.RowHeight = 50;
            this.m_dgUsers.Size = new System.Drawing.Size(1020, 561);
            this.m_dgUsers.TabIndex = 26;
            this.m_dgUsers.Enter += new System.EventHandler(this.m_dgUsers_Enter);
            // 
            // m_txtUser
            // 
            this.m_txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtUser.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtUser.ForeColor = System.Drawing.Color.Black;
            this.m_txtUser.LocalizationKey = null;
            this.m_txtUser.Location = new System.Drawing.Point(8, 88);
            this.m_txtUser.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtUser.Name = "m_txtUser";
            this.m_txtUser.Size = new System.Drawing.Size(1008, 40);
            this.m_txtUser.TabIndex = 27;
            this.m_txtUser.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtUser.TextChanged += new System.EventHandler(this.m_txtUsers_TextChanged);
            // 
            // SelectUserScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtUser);
            this.Controls.Add(this.m_dgUsers);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectUserScreen";
            this.Controls.SetChildIndex(this.m_dgUsers, 0);
            this.Controls.SetChildIndex(this.m_txtUser, 0);
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface members forward each value to the base class property of the
        /// same name.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { this.BaseReplyChannel = value; }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { this.ListOfQuickAccessButtons = value; } }

        string IBaseScreen.CallingWorkflow
        {
            set { this.CallingWorkflow = value; }
        }

        #endregion
    }
}
