#region

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Button class for touch-screen platform.
    /// </summary>
    public class Button : WinGui.Button
    {
        /// <summary>
        /// Button constructor.
        /// </summary>
        public Button()
        {
            // Font and colours come from the shared style set, so a style change reaches every
            // touch-screen button without touching this class.
            Font = Styles.Me.Button.Font;
            ForeColor = Styles.Me.Button.ForeColor;

            // Flat style lets the focused and unfocused back and border colours below show instead
            // of the system-drawn look.
            FlatStyle = FlatStyle.Flat;
            // With font resizing on, the font can shrink to fit the button but never below 12
            // points, which keeps text readable on small screens.
            MinimumFontSize = 12f;
            AllowResizeOfFont = true;

            // Matches the 48 by 48 sample icon returned by SampleIcon.
            IconSize = new Size(48, 48);
        }

        #region Private properties

        /// <summary>
        /// Background color in focused state.
        /// </summary>
        protected override Color BackColorFocused
        {
            get { return Styles.Me.Button.BackColorFocused; }
        }

        /// <summary>
        /// Background color in unfocused state.
        /// </summary>
        protected override Color BackColorNonFocused
        {
            get { return Styles.Me.Button.BackColorNonFocused; }
        }

        /// <summary>
        /// Default background color is the unfocused background color.
        /// </summary>
        protected override Color DefaultBackColor
        {
            // Same colour as BackColorNonFocused, so a button that never had focus looks like one
            // that lost it.
            get { return Styles.Me.Button.BackColorNonFocused; }
        }

        /// <summary>
        /// Border color in focused state.
        /// </summary>
        protected override Color BorderColorFocused
        {
            get { return Styles.Me.Button.BorderColorFocused; }
        }

        /// <summary>
        /// Border color in non-focused state.
        /// </summary>
        protected override Color BorderColorNonFocused
        {
            get { return Styles.Me.Button.BorderColorNonFocused; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets small sample icon.
        /// </summary>
        public static Image SampleIcon
        {
            // Static, so callers can get the icon without creating a button.
            get { return Properties.Resources.about48; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Get sample icon.
        /// </summary>
        ///<returns>Icon resource.</returns>
        protected override Image GetSampleIcon()
        {
            return SampleIcon;
        }

        /// <summary>
        /// Left margin of the icon.
        /// </summary>
        protected override int IconLeftMargin
        {
            // Fixed pixel gap between the button's left edge and the icon.
            get { return 10; }
        }

        #endregion
    }
}
