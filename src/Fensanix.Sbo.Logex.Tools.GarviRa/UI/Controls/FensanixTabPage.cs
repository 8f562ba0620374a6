using System.Windows.Forms;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls
{
    /// <summary>
    /// A tab page carrying the close-button flag and the drawn button bounds that FensanixTabControl
    /// uses for painting and hit-testing.
    /// </summary>
    public class FensanixTabPage : TabPage
    {
        #region Constructor

        /// <summary>
        /// Creates new FensanixTabPage.
        /// </summary>
        public FensanixTabPage(string text, bool hasCloseButton)
        {
            Text = text;
            HasCloseButton = hasCloseButton;
        }

        /// <summary>
        /// Creates new FensanixTabPage.
        /// </summary>
        public FensanixTabPage()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Defaults to false, so a page made with the parameterless constructor has no close
        /// button.
        /// </summary>
        bool m_hasCloseButton;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets bool value which defines if rectangle has close button.
        /// </summary>
        public bool HasCloseButton
        {
            get { return m_hasCloseButton; }
            set { m_hasCloseButton = value; }
        }

        /// <summary>
        /// Gets close button rectangle for the current TabPage.
        /// </summary>
        public Rectangle CloseButtonRect { get; internal set; }

        #endregion
    }
}
