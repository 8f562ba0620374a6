using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    /// <summary>
    /// Asks the user for one value: a prompt, the label of the field, an optional list to pick
    /// from and the starting value.
    /// </summary>
    public class PopUpForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        private readonly System.Windows.Forms.Label m_lblPrompt;
        private readonly System.Windows.Forms.Label m_lblField;
        private readonly ComboBox m_cbValue;

        public PopUpForm()
        {
            m_lblPrompt = new System.Windows.Forms.Label { Location = new Point(12, 12), Size = new Size(360, 20) };
            m_lblField = new System.Windows.Forms.Label { Location = new Point(12, 42), Size = new Size(100, 20) };
            m_cbValue = new ComboBox { Location = new Point(115, 40), Size = new Size(257, 21) };
            var btnOk = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 75) };
            var btnCancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 75) };
            this.Controls.AddRange(new Control[] { m_lblPrompt, m_lblField, m_cbValue, btnOk, btnCancel });
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(384, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Sets the prompt, the field label, the values to pick from (free input when null) and the
        /// starting value.
        /// </summary>
        public void SetFormControls(string prompt, string fieldLabel, string[] values, string value)
        {
            this.Text = prompt;
            m_lblPrompt.Text = prompt;
            m_lblField.Text = fieldLabel;
            m_cbValue.Items.Clear();
            if (values != null)
                m_cbValue.Items.AddRange(values);
            m_cbValue.DropDownStyle = values != null ? ComboBoxStyle.DropDownList : ComboBoxStyle.Simple;
            m_cbValue.Text = value;
        }

        public string GetEnteredValue()
        {
            return m_cbValue.Text.Trim();
        }
    }
}
