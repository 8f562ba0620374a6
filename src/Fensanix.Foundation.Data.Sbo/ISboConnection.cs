/*
 * Extends ITordeniaDbConnection with SBO company details, connection state, and open, close, clone
 * and database-change operations. Clone returns object, so callers need to cast the result.
 */
using System.Data;

namespace Fensanix.Foundation.Data.Sbo
{
    public interface ISboConnection : ITordeniaDbConnection
    {
        string Database { get; }
        string DataSource { get; }
        bool SboCompanyConnected { get; }
        string SboCompanyDB { get; }
        string SboCompanyName { get; }
        string SboUserName { get; }
        string ServerVersion { get; }
        ConnectionState State { get; }

        void ChangeDatabase(string databaseName);
        void CleanupCompany();
        object Clone();
        void Close();
        void Open();
    }
}
