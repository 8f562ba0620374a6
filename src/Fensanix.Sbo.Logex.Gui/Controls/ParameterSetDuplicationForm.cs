/*
 * A dialog that copies the parameter values of an existing parameter set into a new one. The
 * caller passes the source set's name to ShowDialogUsing, which shows it read-only, and the user
 * types the new name. OK is enabled only while that name is not blank. Clicking OK clones the
 * values and records the new name, and the button's OK dialog result then closes the form.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public partial class ParameterSetDuplicationForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        #region Ctor

        public ParameterSetDuplicationForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Public API

        /// <summary>
        /// Sets the read-only source name before the form is shown modally, then returns the user's
        /// OK or Cancel choice.
        /// </summary>
        public DialogResult ShowDialogUsing(string originalParameterSetToDuplicate)
        {
            m_txtOriginalParameterSet.Text = originalParameterSetToDuplicate;
            return this.ShowDialog();
        }

        /// <summary>
        /// Set only after a successful clone on OK; after a Cancel it keeps its earlier value,
        /// which is null by default.
        /// </summary>
        public string NewDuplicatedParameterSet { get; set; }

        #endregion

        #region Helpers

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            if (DuplicateParameterSet())
            {
                NewDuplicatedParameterSet = m_txtNewParameterSet.Text;
            }
        }

        private bool DuplicateParameterSet()
        {
            // The new name is passed first and the source name second; any exception from the
            // clone leaves this method before it returns true.
            TordeniaDbVersionUpdaterProvider.CloneParameterValues(m_txtNewParameterSet.Text, m_txtOriginalParameterSet.Text);
            return true;
        }

        #endregion

        private void m_txtNewParameterSet_TextChanged(object sender, EventArgs e)
        {
            m_btnOK.Enabled = !String.IsNullOrWhiteSpace(m_txtNewParameterSet.Text);
        }

        private void ParameterSetDuplicationForm_Load(object sender, EventArgs e)
        {
            ScreenLocalizer.LocalizeControl(this);
        }
    }
}
