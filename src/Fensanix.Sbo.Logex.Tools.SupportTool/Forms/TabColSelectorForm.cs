using Fensanix.Foundation.WinGui.Sbo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public partial class TabColSelectorForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Name of database
        /// </summary>
        private static string s_dbName;

        /// <summary>
        /// Name of database
        /// </summary>
        private string m_dbName;
        /// <summary>
        /// Selected SAP object from last objects list
        /// </summary>
        private string m_selectedTableName;
        /// <summary>
        /// List of last selected objects names
        /// </summary>
        private static List<string> s_lastObjects = new List<string>();
        /// <summary>
        /// List of object names of database
        /// </summary>
        private static List<string> s_tablesAndViews = new List<string>();
        /// <summary>
        /// Aliases of last tables
        /// </summary>
        private static Dictionary<string, string> s_tableAliases = new Dictionary<string, string>();
        /// <summary>
        /// Columns of database tables indexd by table/view names
        /// </summary>
        private static Dictionary<string, List<string>> s_columns = new Dictionary<string, List<string>>();

        /// <summary>
        /// Result of query building
        /// </summary>
        public string GetResult { get; private set; }

        /// <summary>
        /// Create instance of TabColSelectorForm
        /// </summary>
        public TabColSelectorForm(string dbName)
        {
            InitializeComponent();
            m_dbName = dbName;
        }

        /// <summary>
        /// Load contents of FORM
        /// </summary>
        void TabColSelectorForm_Shown(object sender, EventArgs e)
        {
            // The table, view and column caches are static and tied to one database, so they are
            // rebuilt whenever the dialog is opened for a database name other than s_dbName.
            if (string.IsNullOrEmpty(s_dbName) || s_dbName != m_dbName)
            {
                s_columns.Clear();
                s_tablesAndViews.Clear();

                foreach (DataRow row in DbConn.GetTablesAndViewsOfDatabase(m_dbName).Rows)
                {
                    s_tablesAndViews.Add(row.ItemArray[0].ToString());
                }
                // Missing names are collected first and removed afterwards, because removing from
                // s_lastObjects while enumerating it would throw.
                List<string> nonexisting = new List<string>();
                foreach (string lo in s_lastObjects)
                {
                    if (!s_tablesAndViews.Contains(lo))
                    {
                        nonexisting.Add(lo);
                    }
                }
                foreach (string tn in nonexisting)
                {
                    s_lastObjects.Remove(tn);
                }
                // Tables that have only a stored alias are put back into the recent list, but only
                // if the current database has them. This keeps the "Last objects" list limited to
                // names that exist.
                foreach (KeyValuePair<string, string> ta in s_tableAliases)
                {
                    if (!s_lastObjects.Contains(ta.Key) && s_tablesAndViews.Contains(ta.Key))
                    {
                        s_lastObjects.Add(ta.Key);
                    }
                }
            }

            // Setting Checked raises CheckedChanged, which fills the combo box. An empty recent
            // list disables that choice and falls back to all tables and views.
            if (s_lastObjects.Count > 0)
            {
                m_rbLast.Checked = true;
            }
            else
            {
                m_rbLast.Enabled = false;
                m_rbTablesAndViews.Checked = true;
            }
        }

        /// <summary>
        /// Decorating last objects 
        /// </summary>
        public static void InitiateLastObjects(List<LastObject> lastObjects)
        {
            // This replaces all state kept for recent objects. Call it before the first dialog is
            // shown so that the Shown filter sees the loaded names.
            s_lastObjects.Clear();
            s_tableAliases.Clear();

            foreach (LastObject lastObject in lastObjects)
            {
                s_lastObjects.Add(lastObject.TableName);
                if (!string.IsNullOrEmpty(lastObject.Alias))
                {
                    // Add throws if lastObjects holds the same table name twice with a non-empty
                    // alias.
                    s_tableAliases.Add(lastObject.TableName, lastObject.Alias);
                }
            }
        }

        /// <summary>
        /// List of last objects as a collection for serialize for saving to file
        /// </summary>
        /// <returns></returns>
        public static List<LastObject> GetLastObjectList()
        {
            List<LastObject> lastObjectList = new List<LastObject>();
            foreach (string lastObjectName in s_lastObjects)
            {
                // A table without an alias is saved with an empty alias. On load,
                // InitiateLastObjects stores no alias for it.
                lastObjectList.Add(new LastObject { TableName = lastObjectName, Alias = s_tableAliases.TryGetValue(lastObjectName, out string result) ? result : string.Empty, });
            }
            // Aliases are kept even for tables that were dropped from the recent list while they
            // were missing from a database. Writing them out here lets them survive being saved
            // and loaded again.
            foreach (KeyValuePair<string, string> namesAndAliases in s_tableAliases)
            {
                if (!s_lastObjects.Contains(namesAndAliases.Key))
                {
                    lastObjectList.Add(new LastObject { TableName = namesAndAliases.Key, Alias = namesAndAliases.Value });
                }
            }
            return lastObjectList;
        }

        /// <summary>
        /// Fill ComboBox control with list of table and view names
        /// </summary>
        void m_rbTablesAndViews_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbTablesAndViews.Checked)
            {
                // Switching the source list clears the alias and the current object, so
                // LoadColumns reloads on the next pick.
                m_cbxTableSet.DataSource = s_tablesAndViews;
                m_tbTableAlias.Text = string.Empty;
                // SelectedIndex -1 leaves nothing chosen, which keeps the table button disabled
                // through SelectedIndexChanged.
                m_cbxTableSet.SelectedIndex = -1;
                m_cbxTableSet.Focus();
                m_selectedTableName = string.Empty;
            }
        }

        /// <summary>
        /// Fill ComboBox control with list of last selected tables
        /// </summary>
        void m_rbLast_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbLast.Checked)
            {
                m_cbxTableSet.DataSource = s_lastObjects;
                m_tbTableAlias.Text = string.Empty;
                m_cbxTableSet.SelectedIndex = -1;
                m_cbxTableSet.Focus();
                m_selectedTableName = string.Empty;
            }
        }

        /// <summary>
        /// Enable table selection if a SAP object is selected
        /// </summary>
        void m_cbxTableSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_btnTabSelect.Enabled = m_cbxTableSet.SelectedIndex >= 0;
        }

        /// <summary>
        /// Show columns of selected SAP object with keyboard
        /// </summary>
        void m_cbxTableSet_KeyUp(object sender, KeyEventArgs e)
        {
            m_btnTabSelect.Enabled = m_cbxTableSet.SelectedIndex >= 0;
            // Return loads the columns instead of confirming the dialog. Escape cancels even when
            // nothing is selected.
            if (m_cbxTableSet.SelectedIndex >= 0 && e.KeyCode == Keys.Return)
            {
                LoadColumns(m_cbxTableSet.SelectedItem.ToString());
            }
            else if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Load columns of database table
        /// </summary>
        /// <param name="oName">Name of SAP object</param>
        private void LoadColumns(string oName)
        {
            // This skips reloading when the same object is picked again, so columns the user
            // already selected and an alias they typed are not reset.
            if (string.IsNullOrEmpty(m_selectedTableName) || m_selectedTableName != oName)
            {
                // Column lists are fetched from the database once per object and then served from
                // s_columns.
                if (!s_columns.ContainsKey(oName))
                {
                    s_columns.Add(oName, DbConn.GetFieldList(m_dbName, oName));
                }
                m_lbxColumnSet.DataSource = s_columns[oName];
                m_lbxColumnSet.SelectedIndex = -1;
                m_selectedTableName = oName;
                // A stored alias fills the alias box. Without one, the text already in the box is
                // kept.
                if (s_tableAliases.ContainsKey(oName))
                {
                    m_tbTableAlias.Text = s_tableAliases[oName];
                }
            }
        }

        /// <summary>
        /// Show columns of selected SAP object with mouse
        /// </summary>
        void m_cbxTableSet_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_cbxTableSet.SelectedIndex >= 0)
            {
                LoadColumns(m_cbxTableSet.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Move selected SAP object alias and name to the top of last objects list
        /// </summary>
        void SetLast()
        {
            // Removing first keeps each name in the recent list once and moves it to the front.
            if (s_lastObjects.Contains(m_selectedTableName))
            {
                s_lastObjects.Remove(m_selectedTableName);
            }
            s_lastObjects.Insert(0, m_selectedTableName);

            // An empty alias box never clears an alias that is already stored.
            if (!string.IsNullOrEmpty(m_tbTableAlias.Text))
            {
                if (s_tableAliases.ContainsKey(m_selectedTableName))
                {
                    s_tableAliases[m_selectedTableName] = m_tbTableAlias.Text;
                }
                else
                {
                    s_tableAliases.Add(m_selectedTableName, m_tbTableAlias.Text);
                }
            }
        }

        /// <summary>
        /// Click on ok button
        /// </summary>
        void m_btnTabSelect_Click(object sender, EventArgs e)
        {
            // SetLast runs before the result is built. Both read m_selectedTableName and the alias
            // box, and both need to happen before Close.
            if (m_cbxTableSet.SelectedIndex >= 0)
            {
                m_selectedTableName = m_cbxTableSet.SelectedItem.ToString();
            }
            SetLast();
            GetResult = TableAndAlias();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Create string for close sql phrase - selected SAP object and alias
        /// </summary>
        private string TableAndAlias()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(ManageQueryForm.EscapeString(m_selectedTableName));
            if (!string.IsNullOrEmpty(m_tbTableAlias.Text))
            {
                sb.Append(" AS " + ManageQueryForm.EscapeString(m_tbTableAlias.Text));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Return the alias of table if it has a stored one. Otherwise the name of the table is returned.
        /// </summary>
        /// <returns>The name of table identifier</returns>
        private string TableOrAlias()
        {
            // The alias has priority so that column prefixes match the "AS" alias written by
            // TableAndAlias.
            if (!string.IsNullOrEmpty(m_tbTableAlias.Text))
            {
                return ManageQueryForm.EscapeString(m_tbTableAlias.Text);
            }

            return ManageQueryForm.EscapeString(m_selectedTableName);
        }

        /// <summary>
        /// Concatenate row from selected collumns
        /// </summary>
        /// <param name="useTableName">Use SAP object name in column names</param>
        private void SetResultWithColumns(bool useTableName)
        {
            StringBuilder sb = new StringBuilder();
            // With no columns selected the result is only the optional SELECT/JOIN frame, for
            // example "SELECT  FROM Tbl".
            foreach (object item in m_lbxColumnSet.SelectedItems)
            {
                if (sb.Length > 0)
                {
                    if (m_chbCreateJoin.Checked)
                    {
                        // In JOIN mode each column after the first is joined with " =  AND ", and
                        // a trailing " = " is added below, so the user fills in the right-hand
                        // sides. For columns A and B with alias t the result is "LEFT JOIN Tbl AS
                        // t ON t.A =  AND t.B = ".
                        sb.Append(" =  AND ");
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                }
                if (useTableName)
                {
                    sb.Append(TableOrAlias() + ".");
                }

                //Collects the column Name and divides to two part uses \t as delimiter
                var columnNameSplit = item.ToString().Split('\t');
                sb.Append(ManageQueryForm.EscapeString(columnNameSplit[0].ToString()));
            }
            // SELECT wins over JOIN if both were checked, but the two CheckedChanged handlers keep
            // at most one checked. With neither checked, only the column list is returned.
            if (m_chbCreateSelect.Checked)
            {
                // The insert has to come after the loop, because the loop tests sb.Length to
                // decide when to add a separator.
                sb.Insert(0, "SELECT ");
                sb.Append(" FROM " + TableAndAlias());
            }
            else if (m_chbCreateJoin.Checked)
            {
                sb.Insert(0, "LEFT JOIN " + TableAndAlias() + " ON ");
                sb.Append(" = ");
            }
            GetResult = sb.ToString();
        }

        /// <summary>
        /// Decide what happens if the user clicks in Table/View Selection
        /// </summary>
        void m_btnTabColSelect_Click(object sender, EventArgs e)
        {
            SetLast();
            SetResultWithColumns(true);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Add selected columns to query
        /// </summary>
        void m_btnColSelect_Click(object sender, EventArgs e)
        {
            SetLast();
            SetResultWithColumns(false);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handling different properties if columns are selected in collumn list
        /// </summary>
        void m_lbxColumnSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_btnColSelect.Enabled = m_lbxColumnSet.SelectedIndex >= 0;
            m_btnTabColSelect.Enabled = m_lbxColumnSet.SelectedIndex >= 0;
        }

        /// <summary>
        /// Selecting another checkBox will remain current chekbox checked only
        /// </summary>
        void m_chbCreateJoin_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking Select here raises its handler again, but at that point the condition is
            // false, so the handlers do not loop.
            if (m_chbCreateJoin.Checked && m_chbCreateSelect.Checked)
            {
                m_chbCreateSelect.Checked = false;
            }
        }

        /// <summary>
        /// Selecting another checkBox will remain current chekbox checked only
        /// </summary>
        void m_chbCreateSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (m_chbCreateJoin.Checked && m_chbCreateSelect.Checked)
            {
                m_chbCreateJoin.Checked = false;
            }
        }
    }
}
