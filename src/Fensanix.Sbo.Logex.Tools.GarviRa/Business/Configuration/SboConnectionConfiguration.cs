/*
 * Describes one company database connection with its user credentials and target environment; only
 * the encrypted password is written to XML.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration
{
    using System;
    using System.Xml.Serialization;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

    [Serializable]
    public class SboConnectionConfiguration
    {

        #region Properties

        public string Alias { get; set; }

        public string CompanyDb { get; set; }

        public string SAPUserName { get; set; }

        /// <summary>
        /// Kept out of XML so the plain password is not written.
        /// </summary>
        [XmlIgnore]
        public string SAPPassword { get; set; }

        /// <summary>
        /// Serialization reads this, which encrypts the plain password each time; loading sets it,
        /// which decrypts into the plain property.
        /// </summary>
        public string SAPEncryptedPassword
        {
            get
            {
                TordeniaStringEncryptionConvertor tordeniaStringEncryptionConvertor = new TordeniaStringEncryptionConvertor();
                return tordeniaStringEncryptionConvertor.PasswordEncrypt(this.SAPPassword);
            }
            set
            {
                TordeniaStringEncryptionConvertor tordeniaStringEncryptionConvertor = new TordeniaStringEncryptionConvertor();
                this.SAPPassword = tordeniaStringEncryptionConvertor.PasswordDecrypt(value);
            }
        }

        public InstallEnvironment Environment { get; set; }
        #endregion Properties
    }
}
