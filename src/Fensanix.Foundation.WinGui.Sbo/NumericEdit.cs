using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Text box for numbers of the kind InputType names. Keys that can't make such a number are
    /// dropped; GetValue reads the number in the current culture, 0 when the box is empty.
    /// </summary>
    public class NumericEdit : TextBox
    {
        private NumEditType m_inputType = NumEditType.Integer;

        /// <summary>
        /// Kind of number accepted.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(NumEditType.Integer)]
        public NumEditType InputType
        {
            get { return this.m_inputType; }
            set { this.m_inputType = value; }
        }

        private bool AcceptsDecimals
        {
            get { return this.m_inputType == NumEditType.Decimal || this.m_inputType == NumEditType.Money; }
        }

        /// <summary>
        /// The number shown: an int for the whole-number kinds, a double for the others. Empty text
        /// gives 0; text that is no number of the kind throws FormatException.
        /// </summary>
        public object GetValue()
        {
            string text = this.Text.Trim();
            if (this.AcceptsDecimals)
            {
                return text.Length == 0 ? 0d : double.Parse(text, NumberStyles.Number, CultureInfo.CurrentCulture);
            }
            return text.Length == 0 ? 0 : int.Parse(text, NumberStyles.Integer, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Shows the value in the current culture.
        /// </summary>
        public void SetValue(object value)
        {
            this.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !this.IsAccepted(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        private bool IsAccepted(char c)
        {
            if (char.IsDigit(c))
            {
                return true;
            }

            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (this.AcceptsDecimals && c.ToString() == separator)
            {
                // One separator only, and not in the part that typing replaces.
                string rest = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                return !rest.Contains(separator);
            }

            if (c == '-' && this.m_inputType != NumEditType.NonNegativeInteger)
            {
                // Only as the first character.
                return this.SelectionStart == 0 && !this.Text.Remove(this.SelectionStart, this.SelectionLength).StartsWith("-");
            }

            return false;
        }
    }
}
