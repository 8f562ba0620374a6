/*
 * Imports business partners by opening an SBO connection from the stored connection string,
 * handing it to the business partner provider and calling its import. The connection lives only
 * for one ImportBusinessPartner call. It is disposed at the end of the using block, even when the
 * import throws.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
    public class ImportBusinessPartnersTool
    { 
        string m_connectionString;

        public ImportBusinessPartnersTool(string connectionString)
        {
            m_connectionString = connectionString;
        }

        public void ImportBusinessPartner()
        {
            try
            {
                using (var dbConnection = GetOpenSboDbConnection())
                {
                    var provider = new TordeniaBusinessPartnerProvider(dbConnection);
                    provider.ImportBusinessPatner(null);
                }
            }
            catch (Exception ex)
            {
                // Exceptions stop here: they are logged and the method returns as if it had
                // succeeded.
                s_log.Error("Error importing business partner", ex);
            }
        }

        SboConnection GetOpenSboDbConnection()
        {
            var connection = new SboConnection(m_connectionString);

            connection.Open();

            return connection;
        }

        /// <summary>
        /// GetCurrentMethod inside a static field initializer runs in the type initializer, so
        /// DeclaringType is this class and the logger is named after it.
        /// </summary>
        static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
