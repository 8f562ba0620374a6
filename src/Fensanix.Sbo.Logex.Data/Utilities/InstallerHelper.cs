/*
 * Builds SAP Business One connection strings from installer parameters, and reads the connection
 * strings in the application configuration. The two builders fill the same key list from the same
 * parameters, and the ExtraDb variant adds one more key. In both, any parameter that is exactly an
 * empty string is replaced by a fixed default. A missing parameter is null, which does not equal
 * "", so it is not replaced and String.Format writes it as empty text.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Configuration;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    public static class InstallerHelper {
        /// <summary>
        /// Pooling, pool sizes and DBCultureInfo are fixed in the template and do not come from
        /// parameters.
        /// </summary>
        public static string GetConnectionStringWithExtraDB(InstallContext context) {
            // The placeholders are not in order: {8} is ServerType and {7} is ExtraDb. Keep the
            // argument list in step with the indexes. ExtraDb is the company database name with a
            // "TORDENIA_" prefix, so Database "ACME" gives ExtraDb "TORDENIA_ACME".
            return String.Format("Server={0};CompanyDB={1};UseTrusted=False;DbUserName={2};DbPassword={3};UserName={4};" +
                                         "Password={5};Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType={8};DBCultureInfo=en-US;LicenseServer={6};ExtraDb={7}",
                context.Parameters["Server"] == "" ? "localhost" : context.Parameters["Server"],
                context.Parameters["Database"] == "" ? "SBODemo_US" : context.Parameters["Database"],
                context.Parameters["DBUserName"] == "" ? "sa" : context.Parameters["DBUserName"],
                context.Parameters["DBPassword"] == "" ? "B1Admin" : context.Parameters["DBPassword"],
                context.Parameters["SAPUserName"] == "" ? "manager" : context.Parameters["SAPUserName"],
                context.Parameters["SAPPassword"] == "" ? "manager" : context.Parameters["SAPPassword"],
                context.Parameters["LicenseServer"] == "" ? "localhost:30000" : context.Parameters["LicenseServer"],
                context.Parameters["Database"] == "" ? "TORDENIA_SBODemo_US" : "TORDENIA_" + context.Parameters["Database"],
                context.Parameters["ServerType"] == "" ? "MSSQL2005" : context.Parameters["ServerType"]);
        }

        /// <summary>
        /// Same as the method above but without ExtraDb, so ServerType moves to index {7} and the
        /// list has eight arguments.
        /// </summary>
        public static string GetConnectionString(InstallContext context) {
            return String.Format("Server={0};CompanyDB={1};UseTrusted=False;DbUserName={2};DbPassword={3};UserName={4};" +
                                         "Password={5};Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType={7};DBCultureInfo=en-US;LicenseServer={6}",
                context.Parameters["Server"] == "" ? "localhost" : context.Parameters["Server"],
                context.Parameters["Database"] == "" ? "SBODemo_US" : context.Parameters["Database"],
                context.Parameters["DBUserName"] == "" ? "sa" : context.Parameters["DBUserName"],
                context.Parameters["DBPassword"] == "" ? "B1Admin" : context.Parameters["DBPassword"],
                context.Parameters["SAPUserName"] == "" ? "manager" : context.Parameters["SAPUserName"],
                context.Parameters["SAPPassword"] == "" ? "manager" : context.Parameters["SAPPassword"],
                context.Parameters["LicenseServer"] == "" ? "localhost:30000" : context.Parameters["LicenseServer"],
                context.Parameters["ServerType"] == "" ? "MSSQL2005" : context.Parameters["ServerType"]);
        }

        /// <summary>
        /// Returns every configured connection string except the one named LocalSqlServer, in
        /// configuration order.
        /// </summary>
        public static List<ConnectionStringSettings> GetConnectionStrings() {
            try {
                List<ConnectionStringSettings> connectionStrings = new List<ConnectionStringSettings>();
                foreach (ConnectionStringSettings connectionString in ConfigurationManager.ConnectionStrings) {
                    // ToUpper makes the name test ignore case, so "LocalSqlServer" and
                    // "LOCALSQLSERVER" are both skipped.
                    if (connectionString.Name.ToUpper() != "LOCALSQLSERVER")
                        connectionStrings.Add(connectionString);
                }
                return connectionStrings;
            } catch (Exception ex) {
                const String ERR_MSG = "Connection String(s) can not be parsed.";
                s_log.Error(ERR_MSG, ex);
                // A bare throw rethrows the same exception with its stack trace after logging, so
                // callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Static field initialisers run before any static member of the class can use the logger,
        /// so it is safe to declare it at the end.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
