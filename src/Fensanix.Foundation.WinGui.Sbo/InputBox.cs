/*
 * Builds a small fixed-border modal form with a prompt label, a text box prefilled with the
 * default value and OK/Cancel buttons, then shows it. It returns the DialogResult of the button
 * pressed and passes back the typed text only on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Asks the user for one line of text in a small modal dialog.
    /// </summary>
    public static class InputBox
    {
        /// <summary>
        /// Shows the dialog; result holds the entered text on OK and the default value otherwise.
        /// </summary>
        public static DialogResult Show(string caption, string text, string defaultValue, out string result)
        {
            // ShowDialog does not dispose the form when it closes, so the using block does that,
            // and the four child controls added to it are disposed along with the form.
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
                System.Windows.Forms.Button buttonOk = new System.Windows.Forms.Button();
                System.Windows.Forms.Button buttonCancel = new System.Windows.Forms.Button();

                form.Text = caption;
                label.Text = text;
                textBox.Text = defaultValue;
                buttonOk.Text = "OK";
                buttonCancel.Text = "Cancel";
                // A DialogResult on each button closes the modal form with that value when the
                // button is clicked, so no Click handlers are needed.
                buttonOk.DialogResult = DialogResult.OK;
                buttonCancel.DialogResult = DialogResult.Cancel;

                label.SetBounds(9, 10, 372, 40);
                textBox.SetBounds(12, 56, 372, 20);
                buttonOk.SetBounds(228, 88, 75, 23);
                buttonCancel.SetBounds(309, 88, 75, 23);
                textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
                buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

                // The size leaves a 12 px margin to the right of Cancel: 309 + 75 = 384, and 396 −
                // 384 = 12.
                form.ClientSize = new Size(396, 123);
                form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                DialogResult dialogResult = form.ShowDialog();
                // Pressing Cancel or Esc, or closing with the title-bar button, gives a result
                // other than OK, so result falls back to defaultValue.
                result = (dialogResult == DialogResult.OK) ? textBox.Text : defaultValue;
                return dialogResult;
            }
        }
    }
}
