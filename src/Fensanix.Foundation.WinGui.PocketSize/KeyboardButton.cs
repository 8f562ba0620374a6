/*
 * Styles an on-screen keyboard button for the pocket-size platform from the shared
 * Styles.Me.KeyboardButton settings. Font and fore color come from the overridden defaults, while
 * the back colors are applied by SetColors at construction and again whenever Highlighted changes,
 * so the hover and pressed colors follow the current state.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// On screen keyboard button for pocket-size platform.
    /// </summary>
    public class KeyboardButton : WinGui.KeyboardButton
    {
        #region Public methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public KeyboardButton()
        {
            // Flat style is needed for the FlatAppearance hover and pressed colors set in
            // SetColors to take effect.
            FlatStyle = FlatStyle.Flat;

            SetColors();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Gets default font.
        /// </summary>
        protected override Font DefaultFont
        {
            get
            {
                return Styles.Me.KeyboardButton.Font;
            }
        }

        /// <summary>
        /// Gets default fore color.
        /// </summary>
        protected override Color DefaultForeColor
        {
            get
            {
                return Styles.Me.KeyboardButton.ForeColor;
            }
        }

        /// <summary>
        /// On Highlighted changed eventargs.
        /// </summary>
        ///<param name="e">Event argument.</param>
        protected override void OnHighlightedChanged(EventArgs e)
        {
            base.OnHighlightedChanged(e);
            // Reapply the colors so the button shows the new Highlighted value.
            SetColors();
        }

        #endregion

        #region Private methods

        private void SetColors()
        {
            if (!Highlighted)
            {
                // Unhighlighted: hovering keeps the normal color, and only pressing shows the
                // pushed color.
                BackColor = Styles.Me.KeyboardButton.BackColorNonPushed;

                FlatAppearance.MouseOverBackColor = Styles.Me.KeyboardButton.BackColorNonPushed;
                FlatAppearance.MouseDownBackColor = Styles.Me.KeyboardButton.BackColorPushed;
            }
            else
            {
                // Highlighted: normal, hover and press all use the highlight color, so the button
                // shows no separate pushed feedback.
                BackColor = Styles.Me.KeyboardButton.BackColorHighlighted;

                FlatAppearance.MouseOverBackColor = Styles.Me.KeyboardButton.BackColorHighlighted;
                FlatAppearance.MouseDownBackColor = Styles.Me.KeyboardButton.BackColorHighlighted;
            }
        }

        #endregion
    }
}
