#region

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Label with a localization key.
    /// </summary>
    public class Label : System.Windows.Forms.Label, Fensanix.Foundation.Globalization.ILocalizable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Label()
        {
        }

        #region ILocalizable Members

        /// <summary>
        /// Only stores the key; nothing in this class reads it or sets Text from it.
        /// </summary>
        private string m_localizationKey;
        /// <summary>
        /// Key under which the localized resource can be found.
        /// </summary>
        [Category("Globalization"), Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get
            {
                return m_localizationKey;
            }
            set
            {
                // Any string is accepted, including null or empty.
                m_localizationKey = value;
            }
        }

        #endregion
    }
}
