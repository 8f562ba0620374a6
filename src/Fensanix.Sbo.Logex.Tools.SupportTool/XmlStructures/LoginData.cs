using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// The database servers the user has logged on to, with the user name and, when asked for,
    /// the password of each, and the server chosen last.
    /// </summary>
    public class XmlLoginData : IXMLStorage
    {
        public XmlLoginData()
        {
            this.Connections = new BindingList<ConnectionData>();
        }

        public string LastSelectedServer { get; set; }

        /// <summary>
        /// A binding list, so a combo box bound to it follows added and removed servers.
        /// </summary>
        public BindingList<ConnectionData> Connections { get; set; }

        /// <summary>
        /// The stored entry of the given server, or null.
        /// </summary>
        public ConnectionData this[string serverName]
        {
            get { return this.Connections.FirstOrDefault(c => c.ServerName == serverName); }
        }

        /// <summary>
        /// The database server type this build of the tool works with.
        /// </summary>
        public static string GetServerType()
        {
            return ConstDefinitions.BUILD_TYPE;
        }

        /// <summary>
        /// The system user of the database server type: sa on MS SQL Server, SYSTEM on HANA.
        /// </summary>
        public static string GetDefaultSystemUser()
        {
            return ConstDefinitions.BUILD_TYPE == "MsSql" ? "sa" : "SYSTEM";
        }

        public string GetFilename()
        {
            return "LoginData.xml";
        }
    }

    /// <summary>
    /// One database server of the login list. The password is only ever stored encrypted.
    /// </summary>
    public class ConnectionData
    {
        private string m_encryptedPassword;

        public string ServerName { get; set; }

        public string UserName { get; set; }

        public bool RememberPassword { get; set; }

        /// <summary>
        /// Assigning a plain password stores it encrypted; null removes it.
        /// </summary>
        [XmlIgnore]
        public string EncryptedPassword
        {
            get { return m_encryptedPassword; }
            set { m_encryptedPassword = value == null ? null : new TordeniaStringEncryptionConvertor().PasswordEncrypt(value); }
        }

        /// <summary>
        /// The encrypted password as written to the file.
        /// </summary>
        [XmlElement("EncryptedPassword")]
        public string StoredPassword
        {
            get { return m_encryptedPassword; }
            set { m_encryptedPassword = value; }
        }

        public string GetDecryptedPassword()
        {
            return m_encryptedPassword == null ? null : new TordeniaStringEncryptionConvertor().PasswordDecrypt(m_encryptedPassword);
        }

        /// <summary>
        /// The server name, as the login list shows it.
        /// </summary>
        public override string ToString()
        {
            return this.ServerName;
        }
    }
}
