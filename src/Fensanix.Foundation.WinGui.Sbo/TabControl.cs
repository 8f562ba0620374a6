using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Tab control with a localization key.
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl, ILocalizable
    {
        /// <summary>
        /// Instance variable for LocalizationKey property.
        /// </summary>
        private string m_localizationKey;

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
