/*
 * Resolves form background colors, finds controls on open forms and converts numbers between text
 * and double or int using the company's separators. Two pieces of static state are cached for the
 * whole process: the back color, read from the database on the first GetBackColor call, and the
 * GUI culture built by SetGUICulture. The conversion methods read that culture, so SetGUICulture
 * must run before them; until it does, the provider is null and the current thread culture is
 * used.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.Resources;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.SboGui.Utilities
{
    /// <summary>
    /// Helper class for a SBO form.
    /// </summary>
    public static class SboFormHelper
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This cached value is shared by all callers and stays Classic when neither query returns
        /// a row.
        /// </summary>
        private static SboBackColors m_sboBackColor = SboBackColors.Classic;
        private static bool m_alreadyGotColor = false;

        /// <summary>
        /// Gets the back color of the form.
        /// </summary>
        /// <param name="dbConn">The TordeniaDbConnection</param>
        /// <returns>The color of the form.</returns>
        public static Color GetBackColor(TordeniaDbConnection dbConn)
        {
            // Only the first call queries the database. Later calls ignore dbConn and reuse the
            // cached value, even for another user.
            if (!m_alreadyGotColor)
            {
                m_sboBackColor = SboBackColors.Classic;
                string sqlQuery = SboCommands.GetUserFormColor(dbConn.InternalKeySboUser, dbConn.DbCultureInfo);
                using (ISboRecordset xrsColor = SboRecordsetHelper.RunQuery(s_log, sqlQuery, dbConn))
                {
                    // A user-specific color row wins, and the general form color query runs only
                    // when that row is missing.
                    if (!xrsColor.EoF)
                    {
                        m_sboBackColor = (SboBackColors)xrsColor.GetTypedValue<int>("Color");
                    }
                    else
                    {
                        sqlQuery = SboCommands.GetFormColor(dbConn.DbCultureInfo);
                        using (ISboRecordset xrsNetworkColor = SboRecordsetHelper.RunQuery(s_log, sqlQuery, dbConn))
                        {
                            if (!xrsNetworkColor.EoF)
                            {
                                m_sboBackColor = (SboBackColors)xrsNetworkColor.GetTypedValue<int>("Color");
                            }
                        }
                    }
                }
                // The flag is set even when no row was found, so an empty lookup is not repeated
                // and Classic is kept.
                m_alreadyGotColor = true;
            }

            return GetBackColor(m_sboBackColor);
        }

        /// <summary>
        /// Gets the color of the SBO form from back color.
        /// </summary>
        /// <param name="sboBackColor">The SBO back color.</param>
        /// <returns>The color of the form.</returns>
        public static Color GetBackColor(SboBackColors sboBackColor)
        {
            // An int from the database that matches no listed member falls to the default case and
            // yields the system control color.
            switch (sboBackColor)
            {
                case SboBackColors.Classic:
                    return Color.FromArgb(247, 247, 247);
                case SboBackColors.CoolGray:
                    return Color.FromArgb(243, 243, 243);
                case SboBackColors.Violet:
                    return Color.FromArgb(241, 238, 250);
                case SboBackColors.Turquoise:
                    return Color.FromArgb(240, 255, 249);
                case SboBackColors.Mint:
                    return Color.FromArgb(240, 249, 228);
                case SboBackColors.Lemon:
                    return Color.FromArgb(255, 248, 238);
                case SboBackColors.Cream:
                    return Color.FromArgb(234, 241, 219);
                case SboBackColors.Pink:
                    return Color.FromArgb(248, 232, 241);
                case SboBackColors.Coffee:
                    return Color.FromArgb(241, 234, 225);
                default:
                    return SystemColors.Control;
            }
        }

        /// <summary>
        /// Gets a control what is on a specified form in SAP.
        /// </summary>
        /// <param name="addOn">The SboAddOn object which is using.</param>
        /// <param name="formID">The UniqueID of the form</param>
        /// <param name="itemID">The UID of the control</param>
        /// <returns>The control on the form</returns>
        public static SboControl GetSboControlOnAnyForm(SboAddOn addOn, string formID, string itemID)
        {
            SboForm form = addOn.GetSboFormByUID(formID);
            // When the form is not registered and its id starts with a dash, the user-defined
            // fields menu is activated and the lookup is retried once.
            if (form == null && formID.StartsWith("-"))
            {
                addOn.ActivateMenuItem(SboMenuUID.USER_DEFINED_FIELDS);
                form = addOn.GetSboFormByUID(formID);
            }
            if (form == null)
            {
                throw new FensanixException("No form found for ID: " + formID);
            }
            return form.Controls.Get<SboControl>(itemID);
        }


        private static CultureInfo m_fmtProvGui = null;

        public static CultureInfo SetGUICulture(SboAddOn addOn)
        {
            if (m_fmtProvGui == null)
            {
                // Clone gives a writable copy, so the separator changes below leave the add-on's
                // language culture untouched.
                m_fmtProvGui = (CultureInfo)addOn.Language.Clone();
                string sqlQuery = SboCommands.GetAdminInfo();
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null))
                {
                    using (ISboRecordset xrs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, dbConn))
                    {
                        // Only the first row is read; if there is none, the cloned culture keeps
                        // its own separators.
                        if (!xrs.EoF)
                        {
                            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = xrs.GetTypedValue<string>("DecSep");
                            m_fmtProvGui.NumberFormat.NumberGroupSeparator = xrs.GetTypedValue<string>("ThousSep");
                        }
                    }
                }
            }
            // Later calls return the same cached culture, even when a different add-on is passed.
            return m_fmtProvGui;
        }

        public static string ConvertDoubleToStringValueGUI(double value)
        {
            return value.ToString(m_fmtProvGui);
        }

        public static double? ConvertStringValueFromGridToDoubleGUI(string value)
        {
            double ret;
            // NumberStyles.Number allows a sign, whitespace, group separators and a decimal
            // separator. With decimal ',' and group '.', the text "1.234,5" gives 1234.5, while
            // empty or unparsable text gives null.
            return double.TryParse(value,
                System.Globalization.NumberStyles.Number,
                m_fmtProvGui,
                out ret)
                ? ret : null;
        }

        public static int? ConvertStringValueFromGridToIntGUI(string value)
        {
            int ret;
            // This uses the same style as the double parser. A decimal part is accepted only when
            // its digits are zero, so "12,00" gives 12 and "12,5" gives null.
            return int.TryParse(value,
                System.Globalization.NumberStyles.Number,
                m_fmtProvGui,
                out ret)
                ? ret : null;
        }
    }
}
