/*
 * Holds the settings for opening a data server connection as public fields with no checks, so
 * unset fields keep defaults such as null, false and zero.
 */
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Connection parameters.
    /// </summary>
    public class ConnectionParams
    {
        public string Server;
        public string CompanyDB;
        public bool UseTrusted;
        public string DbPassword;
        public string DbUserName;
        public string UserName;
        public string Password;
        public bool Pooling;
        public int MinPoolSize;
        public int MaxPoolSize;
        public DataServerTypes ServerType;
    }
}
