using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Date and time picker with a localization key; with OnlyReturnDate (the default) its value is
    /// the date alone, a time picker turns it off.
    /// </summary>
    public class DateTimePicker : System.Windows.Forms.DateTimePicker, ILocalizable
    {
        /// <summary>
        /// Instance variable for LocalizationKey property.
        /// </summary>
        private string m_localizationKey;

        /// <summary>
        /// Whether Value gives the date without its time of day.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool OnlyReturnDate { get; set; } = true;

        /// <summary>
        /// The value picked; the date alone while OnlyReturnDate is set.
        /// </summary>
        public new DateTime Value
        {
            get { return this.OnlyReturnDate ? base.Value.Date : base.Value; }
            set { base.Value = value; }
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
