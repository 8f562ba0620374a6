/*
 * A dialog where the user picks two databases and the kinds of objects to compare between them,
 * with GetSettings turning the final choices into a CompareDbSettings. Both combo boxes are filled
 * when the form is shown, and the only-WMS check box swaps their list, enables the three file and
 * parameter boxes and shows the version column. Every check box and combo change ends in
 * ActivateStartButton, which enforces the dependencies between boxes and enables Start only for a
 * usable selection. The m_runCheck flag is shared state that stops check boxes set from code from
 * re-running that validation part way through.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public partial class CompareDbSettingsForm : Form
    {
        /// <summary>
        /// True while code itself is setting Checked values; the CheckedChanged handlers this fires
        /// call ActivateStartButton, which then does nothing, so the outer caller evaluates once
        /// with every box in its final state.
        /// </summary>
        private bool m_runCheck = false;

        /// <summary>
        /// Object kinds that can be chosen in either mode.
        /// </summary>
        private List<CheckBox> m_checkBoxMainList = new List<CheckBox>();

        /// <summary>
        /// Boxes usable only in WMS mode; ActivateStartButton counts a check in this list or the
        /// main one as enough to enable Start.
        /// </summary>
        private List<CheckBox> m_checkBoxWmsList = new List<CheckBox>();

        /// <summary>
        /// Cache of version text per database name; entries are only added, so a version read once
        /// is reused while the form lives.
        /// </summary>
        private TordeniaDictionary<string, string> m_dbNameAndVersion = new TordeniaDictionary<string, string>();

        public CompareDbSettingsForm()
        {
            this.InitializeComponent();

            // Filled after InitializeComponent, because the check box fields are null until it has
            // run.
            m_checkBoxMainList.Add(m_chbTables);
            m_checkBoxMainList.Add(m_chbViews);
            m_checkBoxMainList.Add(m_chbColumns);
            m_checkBoxMainList.Add(m_chbKeysAndIndexes);
            m_checkBoxMainList.Add(m_chbStoredProcedures);
            m_checkBoxMainList.Add(m_chbFunctions);
            m_checkBoxMainList.Add(m_chbSynonyms);
            m_checkBoxWmsList.Add(m_chbAddOnFiles);
            m_checkBoxWmsList.Add(m_chbWorkflows);
            m_checkBoxWmsList.Add(m_chbParams);
        }

        /// <summary>
        /// Reads the selected items, so both combos must have a selection; Start, the dialog's OK
        /// button, is enabled only once they do.
        /// </summary>
        public CompareDbSettings GetSettings()
        {
            return new CompareDbSettings
            {
                Db1 = m_cmbFirstDb.SelectedItem.ToString(),
                Db2 = m_cmbSecondDb.SelectedItem.ToString(),
                Tables = m_chbTables.Checked,
                Views = m_chbViews.Checked,
                Columns = m_chbColumns.Checked,
                Keys = m_chbKeysAndIndexes.Checked,
                StoredProcedures = m_chbStoredProcedures.Checked,
                Functions = m_chbFunctions.Checked,
                Synonyms = m_chbSynonyms.Checked,
                AddOnFiles = m_chbAddOnFiles.Checked,
                WfFiles = m_chbWorkflows.Checked,
                ParameterSettings = m_chbParams.Checked,
            };
        }

        private void CompareDbSettingsForm_Shown(object sender, EventArgs e)
        {
            this.SetComboBoxes(MainFormProvider.SboDbs);
            // A comparison needs two databases, so with only one WMS-capable database (Count of 1)
            // the WMS mode stays disabled.
            m_chbOnlyWms.Enabled = MainFormProvider.SboAndWmsDbs.Count > 1;
        }

        private void m_chbOnlyWms_CheckedChanged(object sender, EventArgs e)
        {
            foreach (var chb in m_checkBoxWmsList)
            {
                // Disabled boxes keep their Checked value, which is why leaving WMS mode also
                // clears them below.
                chb.Enabled = m_chbOnlyWms.Checked;
            }

            if (m_chbOnlyWms.Checked)
            {
                // Reloading the combos drops both selections, so the user must choose both
                // databases again from the new list.
                this.SetComboBoxes(MainFormProvider.SboAndWmsDbs);

                m_lblDbVer.Visible = true;
                m_tbFirstDbVer.Visible = true;
                m_tbSecondDbVer.Visible = true;
            }
            else
            {
                foreach (var chb in this.m_checkBoxWmsList)
                {
                    // Clears the WMS boxes so GetSettings cannot report file or parameter
                    // comparisons for boxes that are now disabled.
                    chb.Checked = false;
                }

                this.SetComboBoxes(MainFormProvider.SboDbs);

                m_lblDbVer.Visible = false;
                m_tbFirstDbVer.Visible = false;
                m_tbSecondDbVer.Visible = false;
            }
        }

        /// <summary>
        /// Both combos get the same list and start with nothing selected.
        /// </summary>
        private void SetComboBoxes(List<string> source)
        {
            m_cmbFirstDb.Items.Clear();
            m_cmbSecondDb.Items.Clear();

            foreach (string item in source)
            {
                m_cmbFirstDb.Items.Add(item);
                m_cmbSecondDb.Items.Add(item);
            }

            m_cmbFirstDb.SelectedIndex = -1;
            m_cmbSecondDb.SelectedIndex = -1;
        }

        private void m_chbAll_CheckedChanged(object sender, EventArgs e)
        {
            // Suppresses validation for each box as it changes; the single ActivateStartButton
            // call at the end applies it to the final state.
            m_runCheck = true;

            foreach (CheckBox item in m_checkBoxMainList)
            {
                item.Checked = m_chbAll.Checked;
            }

            // The WMS boxes are touched only in WMS mode, where they are enabled.
            if (m_chbOnlyWms.Checked)
            {
                foreach (CheckBox item in m_checkBoxWmsList)
                {
                    item.Checked = m_chbAll.Checked;
                }
            }

            m_runCheck = false;
            this.ActivateStartButton();
        }

        private void m_chbTables_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbViews_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbColumns_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbKeysAndIndexes_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbStoredProcedures_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbFunctions_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbSynonyms_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbAddOnFiles_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbWorkflows_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_chbParams_CheckedChanged(object sender, EventArgs e)
        {
            this.ActivateStartButton();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void m_cmbFirstDb_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckSelectedDbs();
            this.ActivateStartButton();
        }

        private void m_cmbSecondDb_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckSelectedDbs();
            this.ActivateStartButton();
        }

        private void CheckSelectedDbs()
        {
            // Choosing the same database on both sides clears the second one: First A and Second A
            // leave Second at index -1, which fires its own SelectedIndexChanged.
            if (m_cmbFirstDb.SelectedIndex >= 0 && m_cmbSecondDb.SelectedIndex >= 0 && m_cmbFirstDb.SelectedItem.ToString() == m_cmbSecondDb.SelectedItem.ToString())
            {
                m_cmbSecondDb.SelectedIndex = -1;
            }
            else
            {
                if (m_cmbFirstDb.SelectedIndex >= 0)
                {
                    m_tbFirstDbVer.Text = this.DbVersion(m_cmbFirstDb.SelectedItem.ToString());
                }

                if (m_cmbSecondDb.SelectedIndex >= 0)
                {
                    m_tbSecondDbVer.Text = this.DbVersion(m_cmbSecondDb.SelectedItem.ToString());
                }
            }
        }

        /// <summary>
        /// Returns null outside warehouse mode, which leaves the hidden version boxes empty. Each
        /// database's "DbVersion / BranchVersion" text is read from TORDENIA_DBVE once and then served
        /// from m_dbNameAndVersion.
        /// </summary>
        private string DbVersion(string dbName)
        {
            if (!m_chbOnlyWms.Checked)
            {
                return null;
            }

            if (!m_dbNameAndVersion.ContainsKey(dbName))
            {
                string version = DbConn.GetFieldValue(dbName, "TORDENIA_DBVE", "DbVersion", "Code", "Logex", OrderBy.No).ToString() + " / " + DbConn.GetFieldValue(dbName, "TORDENIA_DBVE", "BranchVersion", "Code", "Logex", OrderBy.No).ToString();
                m_dbNameAndVersion.Add(dbName, version);
            }

            return m_dbNameAndVersion[dbName];
        }

        /// <summary>
        /// Runs only when no outer caller holds m_runCheck, and first adjusts the check boxes
        /// before deciding whether Start is enabled.
        /// </summary>
        private void ActivateStartButton()
        {
            if (!m_runCheck)
            {
                m_runCheck = true;

                // Columns needs Tables or Views; with Columns alone checked, Tables is checked as
                // well. Unchecking Tables while Views stays unchecked re-enters here and checks
                // Tables again.
                if (m_chbColumns.Checked && !m_chbTables.Checked && !m_chbViews.Checked)
                {
                    m_chbTables.Checked = true;
                }

                // Keys need Tables in particular, so Keys plus Views still turns Tables on.
                if (m_chbKeysAndIndexes.Checked && !m_chbTables.Checked)
                {
                    m_chbTables.Checked = true;
                }

                // Reset before the checks below, since only the dependency changes above need the
                // guard.
                m_runCheck = false;

                // Start is disabled first and enabled only on the two success paths, so any early
                // return leaves it off.
                m_btnStart.Enabled = false;

                if (m_cmbFirstDb.SelectedIndex < 0 || m_cmbSecondDb.SelectedIndex < 0)
                {
                    return;
                }

                foreach (CheckBox item in m_checkBoxMainList)
                {
                    if (item.Checked)
                    {
                        m_btnStart.Enabled = true;
                        return;
                    }
                }

                foreach (CheckBox item in m_checkBoxWmsList)
                {
                    if (item.Checked)
                    {
                        m_btnStart.Enabled = true;
                        return;
                    }
                }
            }
        }
    }
}
