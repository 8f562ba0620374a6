/*
 * Shows, for every column the loader expects, whether the connected database has it in a usable
 * form, and lets the user update the database and save database credentials through an
 * AddOnLoader. The constructor lays out all controls in code and finishes by calling RefreshState,
 * which reads the loader's reference columns and the columns it found in the database. Both
 * buttons hand their work to the loader and show any exception in an error message box instead of
 * letting it escape the click handler.
 */
namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Fensanix.Foundation.Sbo.AddOnLoader.DataObjects;

    /// <summary>
    /// The add-on manager: lists the loader's table columns with whether the database holds them in a
    /// usable form, creates the missing tables, and stores the database credentials the add-on is
    /// downloaded with.
    /// </summary>
    public class AddOnManagerForm : Form
    {
        /// <summary>
        /// Shared by RefreshState and both click handlers; every state shown on the form comes from
        /// this loader.
        /// </summary>
        private readonly AddOnLoader m_loader;
        private readonly ListView m_lstColumns;
        private readonly Label m_lblState;
        private readonly TextBox m_txtUserName;
        private readonly TextBox m_txtPassword;

        public AddOnManagerForm(AddOnLoader loader)
        {
            m_loader = loader;
            Text = "Fensanix AddOn Manager";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterScreen;

            m_lblState = new Label { Location = new Point(10, 10), Size = new Size(500, 20) };
            m_lstColumns = new ListView { Location = new Point(10, 35), Size = new Size(500, 200), View = View.Details, FullRowSelect = true };
            m_lstColumns.Columns.Add("Table", 150);
            m_lstColumns.Columns.Add("Column", 150);
            m_lstColumns.Columns.Add("State", 180);

            var btnUpdate = new Button { Location = new Point(10, 245), Size = new Size(150, 24), Text = "Update database" };
            btnUpdate.Click += btnUpdate_Click;

            var lblUserName = new Label { Location = new Point(10, 285), Size = new Size(110, 20), Text = "Db user name" };
            m_txtUserName = new TextBox { Location = new Point(125, 282), Size = new Size(200, 20) };
            var lblPassword = new Label { Location = new Point(10, 310), Size = new Size(110, 20), Text = "Db password" };
            m_txtPassword = new TextBox { Location = new Point(125, 307), Size = new Size(200, 20), UseSystemPasswordChar = true };
            var btnSave = new Button { Location = new Point(335, 305), Size = new Size(120, 24), Text = "Save credentials" };
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { m_lblState, m_lstColumns, btnUpdate, lblUserName, m_txtUserName, lblPassword, m_txtPassword, btnSave });
            // Must run after the controls exist, because it fills m_lblState and m_lstColumns.
            RefreshState();
        }

        private void RefreshState()
        {
            m_lblState.Text = m_loader.DatabaseUpToDate ? "The database is up to date." : "The database needs an update.";
            // Clearing first keeps repeated refreshes from adding duplicate rows.
            m_lstColumns.Items.Clear();
            foreach (var pair in m_loader.ReferenceTableColumnInfos)
            {
                TableColumnInfo fromDb;
                // The database column is looked up under the reference column's key: no entry
                // gives "missing", CanBeUsedFor true gives "ok", otherwise the database type is
                // shown, for example "not usable (" + DataType + ")".
                string state = !m_loader.TableColumnInfos.TryGetValue(pair.Key, out fromDb) ? "missing"
                    : fromDb.CanBeUsedFor(pair.Value) ? "ok" : "not usable (" + fromDb.DataType + ")";
                m_lstColumns.Items.Add(new ListViewItem(new[] { pair.Value.TableName, pair.Value.ColumnName, state }));
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                m_loader.UpdateDatabase();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after a failed update too, so the list shows whatever state the database
            // reached.
            RefreshState();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                m_loader.SetDbCredentials(m_txtUserName.Text, m_txtPassword.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
