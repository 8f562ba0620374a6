/*
 * Lets a screen control be customized for one chosen target. Each entry in m_targets pairs with
 * the combo box item at the same index. Changing the selection loads the values stored for that
 * target into the check boxes and timeout box. OK writes the shown values back for the selected
 * target. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.SlimScreen.WinGui.Providers;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Opened in customize mode when a control of a screen is clicked: sets, for all users, a user
    /// group or the logged in user, whether the control is visible and, for a button, whether it is
    /// the screen's default button and after how many seconds it is clicked. The changes are kept in
    /// the client's start-up values through the CustomizationProvider.
    /// </summary>
    public class CustomizationWindow : Form
    {
        private readonly string m_workflowId;
        private readonly string m_screenId;
        private readonly string m_customControlId;
        private readonly bool m_isButton;
        private readonly CustomizationProvider m_customizationProvider = new CustomizationProvider();
        /// <summary>
        /// Key is the user-group id and Value is the user id. "All users" has both null. AddTarget
        /// adds to this list and to the combo box together, so an index is valid for both.
        /// </summary>
        private readonly List<KeyValuePair<int?, int?>> m_targets = new List<KeyValuePair<int?, int?>>();

        private Label m_lblControl;
        private ComboBox m_cbTarget;
        private CheckBox m_chkVisible;
        private CheckBox m_chkDefaultButton;
        private NumericUpDown m_nudTimeout;
        private Button m_btnOk;
        private Button m_btnCancel;

        public CustomizationWindow(string workflowId, string screenId, string customControlId, Control sender)
        {
            m_workflowId = workflowId;
            m_screenId = screenId;
            m_customControlId = customControlId;
            // ButtonBase also covers check boxes and radio buttons, so the default-button and
            // timeout inputs are enabled for those controls as well.
            m_isButton = sender is ButtonBase;
            InitializeComponent();

            m_lblControl.Text = customControlId;
            m_chkDefaultButton.Enabled = m_isButton;
            m_nudTimeout.Enabled = m_isButton;

            // Targets: all users (no group, no user), each user group, the logged in user.
            StartUpValues startUpValues = StartUpValues.GetStartUpValuesForClient();
            AddTarget("All users", null, null);
            if (startUpValues.UserGroups != null)
            {
                foreach (KeyValuePair<int, string> userGroup in startUpValues.UserGroups)
                {
                    AddTarget(userGroup.Value, userGroup.Key, null);
                }
            }
            AddTarget(string.IsNullOrEmpty(startUpValues.LoggedInUser) ? "Current user" : startUpValues.LoggedInUser, null, startUpValues.LoggedInUserId);
            // The handler is attached before the index is set to 0. Moving the index from -1 to 0
            // raises SelectedIndexChanged, which loads the stored values for "All users".
            // Reversing these two lines would leave the inputs unloaded.
            m_cbTarget.SelectedIndexChanged += m_cbTarget_SelectedIndexChanged;
            m_cbTarget.SelectedIndex = 0;
        }

        private void AddTarget(string text, int? userGroupId, int? userId)
        {
            m_targets.Add(new KeyValuePair<int?, int?>(userGroupId, userId));
            m_cbTarget.Items.Add(text);
        }

        private KeyValuePair<int?, int?> SelectedTarget
        {
            // DropDownList style and the index set in the constructor keep SelectedIndex at 0 or
            // above, so this lookup stays in range.
            get { return m_targets[m_cbTarget.SelectedIndex]; }
        }

        /// <summary>
        /// Shows the customization stored for the chosen target.
        /// </summary>
        private void m_cbTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            KeyValuePair<int?, int?> target = SelectedTarget;
            m_chkVisible.Checked = m_customizationProvider.GetVisibility(m_workflowId, m_screenId, m_customControlId, target.Key, target.Value);
            if (m_isButton)
            {
                m_chkDefaultButton.Checked = m_customizationProvider.GetIsDefaultButton(m_workflowId, m_screenId, m_customControlId, target.Key, target.Value);
                // A missing timeout shows as 0. Values are clamped because NumericUpDown rejects a
                // Value outside its range. For example, -4 shows 0 and 5000 shows 3600.
                m_nudTimeout.Value = Math.Min(m_nudTimeout.Maximum, Math.Max(0, m_customizationProvider.GetTimeOut(m_workflowId, m_screenId, m_customControlId, target.Key, target.Value) ?? 0));
            }
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            KeyValuePair<int?, int?> target = SelectedTarget;
            m_customizationProvider.ChangeVisibility(m_workflowId, m_screenId, m_customControlId, target.Key, target.Value, m_chkVisible.Checked);
            if (m_isButton)
            {
                // The timeout box has no decimal places, so the cast keeps the whole number the
                // user entered. The default-button settings are written only for button controls.
                m_customizationProvider.ChangeDefaultButton(m_workflowId, m_screenId, m_customControlId, target.Key, target.Value, m_chkDefaultButton.Checked, (int)m_nudTimeout.Value);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            m_lblControl = new Label();
            m_cbTarget = new ComboBox();
            m_chkVisible = new CheckBox();
            m_chkDefaultButton = new CheckBox();
            m_nudTimeout = new NumericUpDown();
            m_btnOk = new Button();
            m_btnCancel = new Button();
            SuspendLayout();
            m_lblControl.Location = new Point(9, 9);
            m_lblControl.Name = "m_lblControl";
            m_lblControl.Size = new Size(222, 20);
            m_lblControl.UseMnemonic = false;
            m_cbTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbTarget.Location = new Point(9, 35);
            m_cbTarget.Name = "m_cbTarget";
            m_cbTarget.Size = new Size(222, 21);
            m_chkVisible.Location = new Point(9, 65);
            m_chkVisible.Name = "m_chkVisible";
            m_chkVisible.Size = new Size(222, 24);
            m_chkVisible.Text = "Visible";
            m_chkDefaultButton.Location = new Point(9, 95);
            m_chkDefaultButton.Name = "m_chkDefaultButton";
            m_chkDefaultButton.Size = new Size(150, 24);
            m_chkDefaultButton.Text = "Default button";
            m_nudTimeout.Location = new Point(165, 97);
            m_nudTimeout.Maximum = 3600;
            m_nudTimeout.Name = "m_nudTimeout";
            m_nudTimeout.Size = new Size(66, 20);
            m_btnOk.Location = new Point(9, 183);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Size = new Size(80, 45);
            m_btnOk.Text = "OK";
            m_btnOk.Click += m_btnOk_Click;
            m_btnCancel.Location = new Point(151, 183);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new Size(80, 45);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Click += m_btnCancel_Click;
            AcceptButton = m_btnOk;
            CancelButton = m_btnCancel;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(240, 240);
            Controls.Add(m_lblControl);
            Controls.Add(m_cbTarget);
            Controls.Add(m_chkVisible);
            Controls.Add(m_chkDefaultButton);
            Controls.Add(m_nudTimeout);
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CustomizationWindow";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Customization";
            ResumeLayout(false);
        }
    }
}
