using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Combo box that takes FocusColor as back colour while it has the focus. LinkedLabelID names
    /// the label that captions it.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox, ILocalizable
    {
        private string m_localizationKey;
        private Color m_focusColor = Definitions.FOCUS_COLOR;
        private Color m_backColorBeforeFocus;

        /// <summary>
        /// Back colour while the combo box has the focus.
        /// </summary>
        [Category("Appearance")]
        public Color FocusColor
        {
            get { return this.m_focusColor; }
            set { this.m_focusColor = value; }
        }

        /// <summary>
        /// Identifier of the label that captions this combo box.
        /// </summary>
        [Category("Behavior")]
        public string LinkedLabelID { get; set; }

        /// <summary>
        /// Raises SelectionChangeCommitted as a user's choice would, for a selection made in code.
        /// </summary>
        public void RaiseSelectionChangeCommitted()
        {
            this.OnSelectionChangeCommitted(EventArgs.Empty);
        }

        protected override void OnEnter(EventArgs e)
        {
            this.m_backColorBeforeFocus = this.BackColor;
            this.BackColor = this.m_focusColor;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (this.BackColor == this.m_focusColor && !this.m_backColorBeforeFocus.IsEmpty)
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
