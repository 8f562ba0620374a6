/*
 * Extension helpers that look up strings in a Localizer's ResourceStore and fall back to the key
 * when no entry is found. GetDefaultCulture caches the localizer's default culture in a static
 * field. SetDefaultCulture can overwrite that field, and it is read back when no localizer is
 * given.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Globalization;
using System.Threading;

namespace Fensanix.Foundation.Utilities
{
    public static class LocalizerHelper
    {
        /// <summary>
        /// Starts as the UI culture of whichever thread first touches this class.
        /// </summary>
        private static CultureInfo s_lastCultureInfo = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Returns the key unchanged when the localizer or key is null or the store has no entry.
        /// Args are applied only when at least one is given, so without args a stored value is
        /// returned as is, braces included.
        /// </summary>
        public static String GetMessage(this Localizer localizer, string localizationKey, params object[] args)
        {
            if (localizer != null && localizationKey != null)
            {
                var result = localizer.ResourceStore.GetValue<String>(localizationKey);
                if (result == null)
                {
                    return localizationKey;
                }
                else
                {
                    if (args != null && args.Length > 0)
                    {
                        return String.Format(result, args);
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            else
            {
                return localizationKey;
            }
        }

        /// <summary>
        /// The key is formatted with args before the lookup. For example, "Error{0}" with 5 looks
        /// up "Error5", and "Error5" itself is returned if no entry exists.
        /// </summary>
        public static String GetMessageWithParameterizedKey(this Localizer localizer, string localizationKey, params object[] args)
        {
            if (localizer != null)
            {
                var result = localizer.ResourceStore.GetValue<String>(String.Format(localizationKey, args));
                if (result == null)
                {
                    return String.Format(localizationKey, args);
                }
                else
                {
                    return result;
                }
            }
            else
            {
                return String.Format(localizationKey, args);
            }
        }

        public static CultureInfo GetDefaultCulture(Localizer localizer)
        {
            // Passes false, so without a localizer the current thread's UI culture is returned
            // rather than the cached one.
            return GetDefaultCulture(localizer, false);
        }

        public static void SetDefaultCulture(CultureInfo ci)
        {
            s_lastCultureInfo = ci;
        }

        public static CultureInfo GetDefaultCulture(Localizer localizer, bool getLastCultureWhenLocalizerIsNull)
        {
            if (localizer == null)
            {
                if (getLastCultureWhenLocalizerIsNull)
                    return s_lastCultureInfo;
                else
                    return Thread.CurrentThread.CurrentUICulture;
            }
            else
            {
                // Refreshes the cache on every call that has a localizer.
                s_lastCultureInfo = localizer.ResourceStore.DefaultCulture;
                return localizer.ResourceStore.DefaultCulture;
            }
        }
    }
}
