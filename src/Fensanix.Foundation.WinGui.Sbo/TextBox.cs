using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Text box that takes FocusColor while it has the focus and the back colour it had before
    /// when it loses it.
    /// </summary>
    public class TextBox : System.Windows.Forms.TextBox, ILocalizable
    {
        private string m_localizationKey;
        private System.Drawing.Color m_focusColor = Definitions.FOCUS_COLOR;
        private System.Drawing.Color m_backColorBeforeFocus;

        /// <summary>
        /// Back colour while the text box has the focus.
        /// </summary>
        [Category("Appearance")]
        public System.Drawing.Color FocusColor
        {
            get { return this.m_focusColor; }
            set { this.m_focusColor = value; }
        }

        protected override void OnEnter(EventArgs e)
        {
            if (!this.ReadOnly)
            {
                this.m_backColorBeforeFocus = this.BackColor;
                this.BackColor = this.m_focusColor;
            }
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (!this.ReadOnly && this.BackColor == this.m_focusColor && !this.m_backColorBeforeFocus.IsEmpty)
            {
                this.BackColor = this.m_backColorBeforeFocus;
            }
            base.OnLeave(e);
        }

        #region ILocalizable Members

        /// <summary>
        /// The key used for ILocalizable property.
        /// </summary>
        [Category("Globalization")]
        [Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return this.m_localizationKey; }
            set { this.m_localizationKey = value; }
        }

        #endregion
    }
}
