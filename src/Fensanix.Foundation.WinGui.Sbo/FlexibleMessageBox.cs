/*
 * Builds a modal dialog on each call, with a read-only text box that scrolls and wraps above a
 * bottom row of buttons, and returns the DialogResult of the button that closed it. The form and
 * its controls are disposed when Show returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// A message box that can be resized and scrolls its text, for messages too long for the
    /// standard box.
    /// </summary>
    public static class FlexibleMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
                FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

                textBox.Multiline = true;
                textBox.ReadOnly = true;
                textBox.ScrollBars = ScrollBars.Both;
                textBox.WordWrap = true;
                // Null text shows as empty. Each "\r\n" is first collapsed to "\n" so the second
                // Replace does not double it; every "\n" then becomes Environment.NewLine, which a
                // multiline TextBox needs to break lines. For example, "a\r\nb" and "a\nb" both
                // end as "a\r\nb".
                textBox.Text = (text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                textBox.Dock = DockStyle.Fill;

                buttonPanel.FlowDirection = FlowDirection.RightToLeft;
                buttonPanel.Dock = DockStyle.Bottom;
                buttonPanel.Height = 36;

                // Added right to left: the last button of the standard box comes first.
                DialogResult[] results;
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: results = new[] { DialogResult.Cancel, DialogResult.OK }; break;
                    case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort }; break;
                    case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes }; break;
                    case MessageBoxButtons.YesNo: results = new[] { DialogResult.No, DialogResult.Yes }; break;
                    case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Cancel, DialogResult.Retry }; break;
                    // OK and any value not listed above give a single OK button.
                    default: results = new[] { DialogResult.OK }; break;
                }
                foreach (DialogResult result in results)
                {
                    System.Windows.Forms.Button button = new System.Windows.Forms.Button();
                    // The caption is the enum name, such as "Retry".
                    button.Text = result.ToString();
                    button.DialogResult = result;
                    buttonPanel.Controls.Add(button);
                }
                // With right-to-left flow, the last button added (OK, Abort, Yes or Retry) is the
                // Enter button, and the first one added is the Escape button. With OK alone, both
                // are the same button.
                form.AcceptButton = (IButtonControl)buttonPanel.Controls[buttonPanel.Controls.Count - 1];
                form.CancelButton = (IButtonControl)buttonPanel.Controls[0];

                form.Text = caption;
                form.ClientSize = new Size(480, 260);
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                // Docking runs from the last control added, so the panel takes its bottom strip
                // first and the text box fills the rest.
                form.Controls.Add(textBox);
                form.Controls.Add(buttonPanel);

                return form.ShowDialog(owner);
            }
        }
    }
}
