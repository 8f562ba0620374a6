using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Picture box control with a key used for localizing its properties.
    /// </summary>
    public class PictureBox : System.Windows.Forms.PictureBox, ILocalizable
    {
        /// <summary>
        /// Stored exactly as given, including null or empty.
        /// </summary>
        private string m_localizationKey;

        /// <summary>
        /// Creates new instance of the picture box control.
        /// </summary>
        public PictureBox()
        {
        }

        /// <summary>
        /// Gets or sets the key used for localizing properties. If the key consists of multiple words
        /// separated by dot ('.') then empty words will be ignored e.g. "key1..key2" is equivalent to
        /// "key1.key2".
        /// </summary>
        [Category("Globalization"), Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return m_localizationKey; }
            // No splitting or dot handling happens on set.
            set { m_localizationKey = value; }
        }
    }
}
