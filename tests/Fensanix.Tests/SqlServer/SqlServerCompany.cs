using System;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Tests.SqlServer
{
    /// <summary>
    /// A company of stubs/db/setup.sh served as SQL Server: the DI API stand-in in SQL Server mode and the SQL Server
    /// endpoint (SqlServerStandIn, started by CI; FENSANIX_MSSQL_PORT, default 1433) for the direct connection, with the
    /// company's role and FENSANIX_DB_PASSWORD.
    /// </summary>
    internal static class SqlServerCompany
    {
        internal static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        private static string Server => "127.0.0.1," + Setting("FENSANIX_MSSQL_PORT", "1433");

        private static string Password => Setting("FENSANIX_DB_PASSWORD", "fensanix");

        /// <summary>The test company (FENSANIX_COMPANY_DB, else SBOTEST).</summary>
        internal static string Company => Setting("FENSANIX_COMPANY_DB", "SBOTEST");

        /// <summary>The UI API connection string the client opens the company with.</summary>
        internal static string UiConnectionString(string company) =>
            "Server=" + Server + ";Database=" + company + ";DbServerType=dst_MSSQL2016;UserName=manager;CompanyName=Test;DbUserName=" + company + ";DbPassword=" + Password;

        /// <summary>The data layer's connection string (its direct connection through SqlClient; port: another endpoint's).</summary>
        internal static string ConnectionString(string company, int? port = null) =>
            "Server=" + (port != null ? "127.0.0.1," + port : Server) + ";CompanyDB=" + company + ";DbUserName=" + company + ";DbPassword=FIXED_" + Password + ";UseTrusted=false;UserName=" +
            Setting("FENSANIX_SBO_USER", "manager") + ";Password=FIXED_" + Setting("FENSANIX_SBO_PASSWORD", "manager") + ";ServerType=MSSQL2016";

        /// <summary>The company opened through the data layer, as the programs open theirs.</summary>
        internal static SboConnection Open(string company)
        {
            var connection = new SboConnection(ConnectionString(company));
            connection.Open();
            return connection;
        }
    }
}
