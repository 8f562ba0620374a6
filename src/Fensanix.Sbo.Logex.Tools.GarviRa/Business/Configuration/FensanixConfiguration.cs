namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    public class FensanixConfiguration
    {
        #region Methods

        /// <summary>
        /// Private because instances come from LoadFensanixConfiguration, either deserialized from
        /// file or new when the file is missing.
        /// </summary>
        private FensanixConfiguration()
        {
            this.SystemConfigurations = new List<SystemConfiguration>();
        }

        /// <summary>
        /// Reads the specified file and tries to read the GeneralConfiguration and the SystemConfiguration values
        /// </summary>
        /// <param name="filePath">Path to XML file.</param>
        public static FensanixConfiguration LoadFensanixConfiguration(string filePath)
        {
            // A missing file produces an empty configuration with no GeneralConfiguration, instead
            // of an error.
            if (File.Exists(filePath))
            {
                using (FileStream fileStream = File.OpenRead(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof (FensanixConfiguration));
                    var loadedConfiguration = (FensanixConfiguration)serializer.Deserialize(fileStream);

                    // ******* remove unknown configurations ********
                    foreach (SystemConfiguration systemConfiguration in loadedConfiguration.SystemConfigurations)
                    {
                        // The loop runs backwards so removing an entry does not shift the indexes
                        // still to be checked.
                        for (int i = systemConfiguration.Components.Count - 1; i >= 0; i--)
                        {
                            if (!FensanixComponentCodes.FensanixComponentCodesList.Contains(systemConfiguration.Components[i].Code))
                            {
                                systemConfiguration.Components.Remove(systemConfiguration.Components[i]);
                            }
                        }
                    }
                    return loadedConfiguration;
                }
            }
            else
            {
                return new FensanixConfiguration();
            }
        }

        /// <summary>
        /// Saves the specified file with the GeneralConfiguration and the SystemConfiguration values
        /// </summary>
        /// <param name="filePath">Path to XML file.</param>
        /// <param name="config"></param>
        public static void SaveFensanixConfiguration(string filePath, FensanixConfiguration config)
        {
            // File.Create truncates any existing file, so a failed serialization can leave it
            // partly written.
            using (FileStream fileStream = File.Create(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof (FensanixConfiguration));
                serializer.Serialize(fileStream, config);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// General connection configuration properties for the Enterprise Suite.
        /// </summary>
        public GeneralConfiguration GeneralConfiguration { get; set; }

        /// <summary>
        /// Collection of system configurations to be deployed across the enterprise.
        /// </summary>
        public List<SystemConfiguration> SystemConfigurations { get; set; }

        #endregion Properties
    }
}
