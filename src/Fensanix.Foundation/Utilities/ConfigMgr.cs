/*
 * Layers app settings from extra exe config files, keyed by an integer level, on top of the
 * process's own app config. AddConfig merges a file's appSettings into one NameValueCollection per
 * level, held in a SortedList under a lock. GetAppSetting checks the levels from highest to lowest
 * and consults ConfigurationManager.AppSettings only when no level has the key. The typed
 * properties read through helpers that turn a missing or unparsable value into false or 0, and two
 * of them also OR in a flag that can be set at runtime. GI is the shared instance.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation;
using System.Configuration;
using System.Collections.Specialized;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Pils everything into one config system (the app config)
    /// Allows injecting additional ones. (additional entries are overriden when app config key exist)
    /// </summary>

    public class ConfigMgr
    {
        public ConfigMgr()
        {
            m_AppSettings = new SortedList<int, NameValueCollection>();
            // Version starts at 1 and goes up by one on each AddConfig call that loads at least
            // one setting.
            Version = 1;
        }

        public int Version { get; private set; }

        /// <summary>
        /// The configuration levels AddConfig is called with.
        /// </summary>
        public static class ConfigType
        {
            public const int LogEx = 1;
        }

        public void AddConfig(int level, String assemblyFileName)
        {
            // Level 0 and below are rejected; ConfigType.LogEx is the only level named here, and
            // it is 1.
            if (level < 1)
            {
                throw new ArgumentOutOfRangeException("level", level, "Must be 1 (one) or higher");
            }

            Configuration config = ConfigurationManager.OpenExeConfiguration(assemblyFileName);
            KeyValueConfigurationCollection configFile = config.AppSettings.Settings;

            // A file with an empty appSettings section changes nothing, not even Version.
            if (configFile.Count > 0)
            {
                lock (m_AppSettings)
                {
                    NameValueCollection nvc = null;
                    // Calling AddConfig twice with the same level merges into the existing
                    // collection instead of adding a new layer.
                    if (!m_AppSettings.TryGetValue(level, out nvc))
                    {
                        //CAPACITY: initial capacity
                        nvc = new NameValueCollection(configFile.AllKeys.Length);
                        m_AppSettings.Add(level, nvc);
                    }
                    foreach (KeyValueConfigurationElement element in configFile)
                    {
                        // Setting through the indexer replaces any earlier value for the key, so
                        // the later file wins within a level.
                        nvc[element.Key] = element.Value;
                    }
                    Version++;
                }
            }
        }

        public String GetAppSetting(string key)
        {
            lock (m_AppSettings)
            {
                // SortedList keeps levels in ascending order, so counting down from the last index
                // checks the highest level first. For example, if a key is in levels 1 and 3, the
                // value from level 3 is returned. The NameValueCollection indexer returns null for
                // a missing key, which moves the loop on to the next level.
                for (int i = m_AppSettings.Values.Count - 1; i >= 0; --i)
                {
                    String value = m_AppSettings.Values[i][key];
                    if (value != null)
                    {
                        return value;
                    }
                }
            }
            // This runs outside the lock and returns null if the process app config also lacks the
            // key.
            return ConfigurationManager.AppSettings[key];
        }

        private bool GetAppSettingBool(string key)
        {
            bool tmp;
            // The TryParse result is ignored: tmp is false for a missing key or for any text
            // bool.TryParse rejects, so such values read as false.
            bool.TryParse(GetAppSetting(key), out tmp);
            return tmp;
        }

        private Int32 GetAppSettingInt(String key)
        {
            Int32 tmp;
            // A missing key or non-integer text yields 0.
            Int32.TryParse(GetAppSetting(key), out tmp);
            return tmp;
        }

        #region Properties

        private bool m_dontCheckSAPUIConnection = false;
        private bool m_searchForOnlyPicklistNumberOnSelectPicklistScreens = false;

        /// <summary>
        /// The shared instance starts with no levels until AddConfig is called on it.
        /// </summary>
        public readonly static ConfigMgr GI = new ConfigMgr();
        private readonly SortedList<int, NameValueCollection> m_AppSettings;

        const string DEBUGLOCALIZATION = "DebugLocalization";
        const string SHOWANDCOPYMOBILECLIENTBUTTONIDS = "ShowAndCopyMobileClientButtonIDs";
        const string DEBUGLICENSESERVERCLIENTCOMM = "DebugLicenseServerClientComm";
        const string DONTCHECKSAPUICONNECTION = "DontCheckSAPUIConnection";
        const string USEMGRDFLT = "UseMgrDflt";
        const string SEARCHFORONLYPICKLISTNUMBERONSELECTPICKLISTSCREENS = "SearchForOnlyPicklistNumberOnSelectPicklistScreens";
        const string MEMORYCLEANERFREQUENCYINSECONDS = "MemoryCleanerFrequencyInSeconds";


        public bool DebugLocalization
        {
            get { return GetAppSettingBool(DEBUGLOCALIZATION); }
        }

        public bool ShowAndCopyMobileClientButtonIDs
        {
            get { return GetAppSettingBool(SHOWANDCOPYMOBILECLIENTBUTTONIDS); }
        }

        public bool DebugLicenseServerClientComm
        {
            get { return GetAppSettingBool(DEBUGLICENSESERVERCLIENTCOMM); }
        }

        public bool DontCheckSAPUIConnection
        {
            // The result is true if either the setting or the runtime flag is true. Setting the
            // property to false cannot override a true value from config.
            get { return GetAppSettingBool(DONTCHECKSAPUICONNECTION) || m_dontCheckSAPUIConnection; }
            set { m_dontCheckSAPUIConnection = value; }
        }

        public bool LoginWithoutCredentialsIntoMobileClientWhenManagerPasswordIsManagerAndDebuggerIsAttached
        {
            get { return GetAppSettingBool(USEMGRDFLT); }
        }

        /// <summary>
        /// Used only when hosting obviously
        /// </summary>
        public Int32 MemoryCleanerFrequencyInSeconds
        {
            // Reads 0 when the key is unset or not an integer.
            get { return GetAppSettingInt(MEMORYCLEANERFREQUENCYINSECONDS); }
        }

        public bool SearchForOnlyPicklistNumberOnSelectPicklistScreens
        {
            // This is an OR, as in DontCheckSAPUIConnection: a configured true wins over a false
            // set at runtime.
            get { return GetAppSettingBool(SEARCHFORONLYPICKLISTNUMBERONSELECTPICKLISTSCREENS) || m_searchForOnlyPicklistNumberOnSelectPicklistScreens; }
            set { m_searchForOnlyPicklistNumberOnSelectPicklistScreens = value; }
        }
        #endregion
    }
}
