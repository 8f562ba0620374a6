/*
 * Holds the settings shared across a configuration file: license server, database server,
 * credentials, culture and a list of company connections. It becomes the single general
 * configuration of a parent through the Parent setter. Only an encrypted form of the database
 * password is written to XML.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

    public class GeneralConfiguration : Configuration
    {
        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralConfiguration"/> class.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        public GeneralConfiguration(string configurationName)
            : base(configurationName)
        {
            // Both constructors create an empty connection list, so a freshly built or
            // deserialized instance never has a null list.
            this.SboConnectionConfigurations = new List<SboConnectionConfiguration>();
        }

        /// <summary>
        /// This constructor should only be used for serialization.
        /// </summary>
        private GeneralConfiguration()
        {
            this.SboConnectionConfigurations = new List<SboConnectionConfiguration>();
        }

        /// <summary>
        /// Sets the parent and registers this instance as its general configuration.
        /// </summary>
        /// <param name="parent">FensanixConfiguration</param>
        protected override void SetParent(FensanixConfiguration parent)
        {
            // The old parent's slot is cleared only while it still points to this instance, so
            // another general configuration already placed there is kept.
            if (m_Parent != null && m_Parent.GeneralConfiguration == this)
            {
                m_Parent.GeneralConfiguration = null;
            }
            m_Parent = parent;
            if (m_Parent != null)
            {
                // Attaching makes this instance the parent's general configuration, replacing any
                // previous one; a null parent only detaches.
                m_Parent.GeneralConfiguration = this;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        ///  IP Address/Name of the SAP License Server
        /// </summary>
        public string SAPLicenseServerAddress { get; set; }

        public string InstallationNumber { get; set; }

        public string DatabaseServer { get; set; }

        public SboServerType SAPDbServerType { get; set; }

        public string DbUserName { get; set; }

        /// <summary>
        /// Excluded from XML, so the plain password is never serialized; the encrypted property
        /// below carries it instead.
        /// </summary>
        [XmlIgnore]
        public string DbPassword { get; set; }
        
        /// <summary>
        /// The getter encrypts the current plain password on each read, which is the value XML
        /// serialization writes; the setter decrypts on load and fills the plain property.
        /// </summary>
        public string DbEncryptedPassword
        {
            get
            {
                TordeniaStringEncryptionConvertor stringEncryption = new TordeniaStringEncryptionConvertor();
                return stringEncryption.PasswordEncrypt(this.DbPassword);
            }
            set
            {
                TordeniaStringEncryptionConvertor stringEncryption = new TordeniaStringEncryptionConvertor();
                this.DbPassword = stringEncryption.PasswordDecrypt(value);
            }
        }

        public string DbCultureInfo { get; set; }

        public List<SboConnectionConfiguration> SboConnectionConfigurations { get; set; }
        #endregion Properties
    }
}
