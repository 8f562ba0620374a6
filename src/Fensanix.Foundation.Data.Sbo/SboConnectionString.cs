using System;
using System.Data.Common;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Connection string for an SBO db connection.
    /// </summary>
    public class SboConnectionString : IComparable
    {
        /// <summary>
        /// Logger shared by all instances, used to report parsing failures of connection strings.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cache for the current hashcode.
        /// </summary>
        private int m_hashCode = 0;

        // ConnectionString values.
        private string m_server;
        private string m_companyDB;
        private string m_extraDB;
        private bool m_useTrusted;
        private string m_dbPassword;
        private string m_dbUserName;
        private string m_userName;
        private string m_password;
        private bool m_pooling;
        private int m_minPoolSize;
        private int m_maxPoolSize;
        private SboServerType m_serverType;

        /// <summary>
        /// Define if the hashcode should be recalculated.
        /// </summary>
        private bool m_recalculateHashCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="SboConnectionString"/> class.
        /// </summary>       
        public SboConnectionString()
        {
            // Defaults used when a parsed string omits a key: pooling on with 2 to 10 connections,
            // trusted authentication, and the MSSQL server type.
            m_pooling = true;
            m_useTrusted = true;
            m_minPoolSize = 2;
            m_maxPoolSize = 10;
            m_serverType = SboServerType.MSSQL;
            // Start dirty so the first GetHashCode computes the hash instead of returning the
            // initial zero.
            m_recalculateHashCode = true;
            
            // These three are plain auto-properties, so changing them never marks the hash for
            // recalculation even though ToString includes them.
            this.DbCultureInfo = CultureInfo.InvariantCulture;
            this.LicenseServer = "";
            this.AddonIdentifier = "";
        }

        /// <summary>
        /// Gets the hashcode.
        /// </summary>
        /// <returns>
        /// 32-bit signed integer hash value.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is cached and rebuilt only after a tracked setter has set the dirty flag.
            if (m_recalculateHashCode)
            {
                // Hashes the text with real passwords, so two instances that differ only in a
                // password hash differently, matching what CompareTo treats as equal.
                m_hashCode = this.ToString(true, false).GetHashCode();
                m_recalculateHashCode = false;
            }

            return m_hashCode;
        }

        /// <summary>
        /// Equals the specified obj.
        /// </summary>
        /// <param name="obj">The obj on which to compare.</param>
        /// <returns><c>true</c> if it is equal; otherwise <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Equality is ordinal equality of the full text with passwords, so key order and
            // casing as written by ToString decide the result.
            return this.CompareTo(obj) == 0;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the SQL server name.
        /// </summary>
        /// <value>The SQL server name.</value>
        public string Server
        {
            get
            {
                return m_server;
            }

            set
            {
                // Every tracked setter marks the cached hash stale; a new tracked field needs the
                // same line or GetHashCode returns an outdated value.
                m_recalculateHashCode = true;
                m_server = value;
            }
        }

        /// <summary>
        /// Gets or sets the company database association with this SBO connection.
        /// </summary>
        /// <value>The company database.</value>
        public string CompanyDB
        {
            get
            {
                return m_companyDB;
            }

            set
            {
                m_recalculateHashCode = true;
                m_companyDB = value;
            }
        }

        /// <summary>
        /// Gets or sets the add-on's own database kept beside the company database (ExtraDb=).
        /// </summary>
        public string ExtraDB
        {
            get
            {
                return m_extraDB;
            }

            set
            {
                m_recalculateHashCode = true;
                m_extraDB = value;
            }
        }

        /// <summary>
        /// The schema of ExtraDB, as CompanyDBSchema is that of CompanyDB.
        /// </summary>
        public DatabaseSchema ExtraDBSchema
        {
            get
            {
                return this.ServerType == SboServerType.HANA
                    ? new DatabaseSchema((Identifier)(string)null, (Identifier)this.ExtraDB)
                    : new DatabaseSchema((Identifier)this.ExtraDB, (Identifier)"dbo");
            }
        }

        /// <summary>
        /// Gets the name of the company database schema depending on database server type:
        /// - for MSSQL servers it returns "[company_db_name].dbo" string
        /// - for HANA servers it returns "\"company_db_name\"" string
        /// </summary>
        public DatabaseSchema CompanyDBSchema
        {
            get
            {
                // Only the listed server types have a schema; any other value throws, so a new
                // enum member must be added here too.
                switch (this.ServerType)
                {
                    case SboServerType.MSSQL:
                    case SboServerType.MSSQL2005:
                    case SboServerType.MSSQL2008:
                    case SboServerType.MSSQL2012:
                    case SboServerType.MSSQL2014:
                    case SboServerType.MSSQL2016:
                    case SboServerType.MSSQL2017:
                    case SboServerType.MSSQL2019:
                    case SboServerType.MSSQL2022:
                        // For MSSQL the company database is the catalog and the schema is dbo.
                        return new DatabaseSchema((Identifier)this.CompanyDB, (Identifier)"dbo");
                    case SboServerType.HANA:
                        // On HANA there is no catalog part; the company database name is the
                        // schema itself.
                        return new DatabaseSchema((Identifier)(string)null, (Identifier)this.CompanyDB);
                    default:
                        throw new InvalidOperationException("CompanyDBSchema undefined for " + this.ServerType);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether trusted authentication should be used with the MS SQL Server database.
        /// This property is only relevant when SBO is connecting to a MS SQL Server database.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use trusted]; otherwise, <c>false</c>.
        /// </value>
        public bool UseTrusted
        {
            get
            {
                return m_useTrusted;
            }

            set
            {
                m_recalculateHashCode = true;
                m_useTrusted = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the user account to use when connecting to the SQL server.
        /// </summary>
        /// <value>The name of the SQL user.</value>
        public string DbUserName
        {
            get
            {
                return m_dbUserName;
            }

            set
            {
                m_recalculateHashCode = true;
                m_dbUserName = value;
            }
        }

        /// <summary>
        /// Gets or sets the password of the user account to use when connecting to the SQL server.
        /// </summary>
        /// <value>The password of the SQL user.</value>
        public string DbPassword
        {
            get
            {
                return m_dbPassword;
            }

            set
            {
                m_recalculateHashCode = true;
                m_dbPassword = value;
            }
        }

        /// <summary>
        /// Gets or sets the SBO login's user name associated with this connection.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            get
            {
                return m_userName;
            }

            set
            {
                m_recalculateHashCode = true;
                m_userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the SBO login's passoword associated with this connection
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                return m_password;
            }

            set
            {
                m_recalculateHashCode = true;
                m_password = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the connection is pooling
        /// </summary>
        /// <value><c>true</c> if pooling is enabled; otherwise, <c>false</c>.</value>
        public bool Pooling
        {
            get
            {
                return m_pooling;
            }

            set
            {
                m_recalculateHashCode = true;
                m_pooling = value;
            }
        }

        /// <summary>
        /// Gets or sets the min pool size.
        /// </summary>
        /// <value>The min number of connections the pool maintains.</value>
        public int MinPoolSize
        {
            get
            {
                return m_minPoolSize;
            }

            set
            {
                m_recalculateHashCode = true;
                m_minPoolSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the max pool size.
        /// </summary>
        /// <value>The max number of connection the pool maintains.</value>
        public int MaxPoolSize
        {
            get
            {
                return m_maxPoolSize;
            }

            set
            {
                m_recalculateHashCode = true;
                m_maxPoolSize = value;
            }
        }

        /// <summary>
        /// Defines the SBO Server type.
        /// Possible values are: MSSQL, MSSQL2005, MSSQL2008, MSSQL2012, MSSQL2014, MSSQL2016, MSSQL2017, MSSQL2019, MSSQL2022, HANA
        /// </summary>
        /// <value>The SBO server type.</value>
        public SboServerType ServerType
        {
            get
            {
                return m_serverType;
            }

            set
            {
                m_recalculateHashCode = true;
                m_serverType = value;
            }
        }

        /// <summary>
        /// Gets or sets the DB culture info.
        /// </summary>
        /// <value>The DB culture info.</value>
        public CultureInfo DbCultureInfo { get; set; }

        /// <summary>
        /// Gets or sets the license server.
        /// </summary>
        /// <value>The license server.</value>
        public string LicenseServer { get; set; }

        /// <summary>
        /// Gets or sets identifier for distinguishing different addons.
        /// </summary>
        public string AddonIdentifier { get; set; }

        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return this.ToString(false, false);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="viewPassword">if set to <c>true</c> [view password].</param>
        /// <param name="encryptPasswords">if set to <c>true</c> [encrypt passwords].</param>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public string ToString(bool viewPassword, bool encryptPasswords = false)
        {
            // The builder takes care of quoting values that contain separators, so the output can
            // be read back by ParseStringToObject.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            var encrypter = new TordeniaStringEncryptionConvertor();

            builder.Add("Server", this.Server);
            builder.Add("ServerType", Utilities.SboServerTypeHelper.SboServerTypeEnumToString(this.ServerType));
            builder.Add("CompanyDB", this.CompanyDB);
            builder.Add("UseTrusted", this.UseTrusted);
            builder.Add("DbUserName", this.DbUserName);
            // Three outcomes: "*" when hidden, the encrypted text when both flags are set,
            // otherwise plain text. The default ToString() hides both passwords.
            builder.Add("DbPassword", viewPassword ? encryptPasswords ? encrypter.PasswordEncrypt(this.DbPassword) : this.DbPassword : "*");
            builder.Add("UserName", this.UserName);
            builder.Add("Password", viewPassword ? encryptPasswords ? encrypter.PasswordEncrypt(this.Password) : this.Password : "*");
            builder.Add("LicenseServer", this.LicenseServer);
            // Throws if DbCultureInfo has been set to null.
            builder.Add("DBCultureInfo", this.DbCultureInfo.Name);
            builder.Add("Pooling", this.Pooling);
            builder.Add("MinPoolSize", this.MinPoolSize);
            builder.Add("MaxPoolSize", this.MaxPoolSize);

            // The key is left out when empty, so a parse followed by ToString keeps the same text
            // for strings that did not have it.
            if (!string.IsNullOrEmpty(this.AddonIdentifier))
            {
                builder.Add("AddonIdentifier", this.AddonIdentifier);
            }

            if (!string.IsNullOrEmpty(this.ExtraDB))
            {
                builder.Add("ExtraDb", this.ExtraDB);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Parses the string to object.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="decryptPasswords">if set to <c>true</c> [decrypt passwords].</param>
        /// <returns>
        /// Parsed connection string fo SboConnectionString object.
        /// </returns>
        /// <exception cref="FensanixException">Thrown if there is any error.</exception>
        public static SboConnectionString ParseStringToObject(string connectionString, bool decryptPasswords = true)
        {
            var decrypter = new TordeniaStringEncryptionConvertor();
            // Null or empty input is rejected before any splitting happens.
            Validate.IsNotNullOrEmpty(connectionString, "ConvertTo.ConnectionString");
            SboConnectionString result = new SboConnectionString();
            // Splitting on ';' skips separators inside a quoted value; a trailing ';' gives an
            // empty piece that fails the check below.
            string[] sboConnStringParameters = SplitParameters(connectionString);
            foreach (string param in sboConnStringParameters)
            {
                string[] keyValue = param.Split('=');
                // Every piece needs at least one '='; "Server" alone or an empty piece throws.
                if (keyValue.Length < 2)
                {
                    throw new FensanixException(FensanixErrors.ConnectionStringError(s_log, connectionString));
                }

                // Keys are matched ignoring case and surrounding spaces, so " server =x" sets
                // Server.
                string key = keyValue[0].Trim().ToUpper(CultureInfo.InvariantCulture);
                string value = keyValue[1];

                // if the value is in the double quotes we need to support the option to have '=' sign in the value. We will concatenate those values together.
                for (int i = 2; i < keyValue.Length; i++)
                {
                    value = value + "=" + keyValue[i];
                }

                // Outer spaces and double quotes are stripped; quotes inside the value stay.
                value = value.Trim().Trim('"');

                try
                {
                    // Password values are masked in the debug log; all other values are written as
                    // given.
                    if (key.Equals("DBPASSWORD") || key.Equals("PASSWORD"))
                    {
                        s_log.DebugFormat("Key={0},Value=*", key);
                    }
                    else
                    {
                        s_log.DebugFormat("Key={0},Value={1}", key, value);
                    }

                    switch (key)
                    {
                        case "SERVER":
                            result.Server = value;
                            break;
                        case "COMPANYDB":
                            result.CompanyDB = value;
                            break;
                        case "USETRUSTED":
                            result.UseTrusted = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                            break;
                        case "DBUSERNAME":
                            result.DbUserName = value;
                            break;
                        case "DBPASSWORD":
                            // By default the stored text is expected to be encrypted, matching
                            // ToString(true, true); pass false for plain-text passwords.
                            result.DbPassword = decryptPasswords ? decrypter.PasswordDecrypt(value) : value;
                            break;
                        case "USERNAME":
                            result.UserName = value;
                            break;
                        case "PASSWORD":
                            result.Password = decryptPasswords ? decrypter.PasswordDecrypt(value) : value;
                            break;
                        case "POOLING":
                            result.Pooling = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                            break;
                        case "MINPOOLSIZE":
                            result.MinPoolSize = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            break;
                        case "MAXPOOLSIZE":
                            result.MaxPoolSize = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            break;
                        case "SERVERTYPE":
                            result.ServerType = Utilities.SboServerTypeHelper.SboServerTypeStringToEnum(value);
                            break;
                        case "DBCULTUREINFO":
                            // An unknown culture name throws CultureNotFoundException, which is
                            // not a FormatException and is therefore not wrapped below.
                            result.DbCultureInfo = new CultureInfo(value);
                            break;
                        case "LICENSESERVER":
                            result.LicenseServer = value;
                            break;
                        case "ADDONIDENTIFIER":
                            result.AddonIdentifier = value;
                            break;
                        case "EXTRADB":
                            result.ExtraDB = value;
                            break;
                        default:
                            // Unknown keys fail the whole parse rather than being ignored.
                            throw new FensanixException(FensanixErrors.NotSupportedParameterInConnectionString(s_log, connectionString, key));
                    }
                }
                catch (FormatException formatEx)
                {
                    throw new FensanixException(FensanixErrors.ErrorWhenParsingConnectionString(s_log, connectionString, key, value, formatEx));
                }
            }

            return result;
        }

        /// <summary>
        /// Splits a connection string on ';' characters that are not inside a quoted value.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The key/value pieces.</returns>
        private static string[] SplitParameters(string connectionString)
        {
            var parts = new System.Collections.Generic.List<string>();
            int start = 0;
            char quote = '\0';
            bool inValue = false;
            bool atValueStart = false;
            for (int i = 0; i < connectionString.Length; i++)
            {
                char c = connectionString[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        if (i + 1 < connectionString.Length && connectionString[i + 1] == quote)
                        {
                            i++;
                        }
                        else
                        {
                            quote = '\0';
                        }
                    }
                }
                else if (c == ';')
                {
                    parts.Add(connectionString.Substring(start, i - start));
                    start = i + 1;
                    inValue = false;
                    atValueStart = false;
                }
                else if (!inValue)
                {
                    if (c == '=')
                    {
                        inValue = true;
                        atValueStart = true;
                    }
                }
                else if (atValueStart && !char.IsWhiteSpace(c))
                {
                    atValueStart = false;
                    if (c == '"' || c == '\'')
                    {
                        quote = c;
                    }
                }
            }

            parts.Add(connectionString.Substring(start));
            return parts.ToArray();
        }

        /// <summary>
        /// Implements IComparable to make SboConnectionString unique in a hashtable.        
        /// </summary>
        /// <param name="obj">The specified SboConnectionString.</param>
        /// <returns>Zero if connection strings are equal, otherwise -1.</returns>
        public int CompareTo(object obj)
        {
            // A null argument throws instead of returning a sign; a non-connection-string object
            // compares as -1.
            Validate.IsNotNull(obj, "SboConnectionString");
            SboConnectionString value = obj as SboConnectionString;
            if (value == null)
            {
                return -1;
            }

            // Compares the text with real passwords in plain form, so all password differences
            // count.
            return String.Compare(this.ToString(true, false), value.ToString(true, false), StringComparison.Ordinal);
        }
    }
}
