/*
 * Checks whether an SBO connection can be opened, retrying only while opening fails with one
 * specific error code, which the log treats as the license server still starting up. The short
 * overload passes the default retry count and delay from the nested constants to the full
 * overload. The full overload opens and disposes a new SboConnection on each attempt and blocks
 * the calling thread between attempts.
 */
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using System.Data.SqlClient;
using System.Threading;
using System.Net.NetworkInformation;
using Fensanix.Foundation;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public static class SboConnectionHelper
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Definitions
        {
            public const int MAX_RETRY_LICENSE_SERVER = 10;
            /// <summary>
            /// This is the delay between attempts in milliseconds, so each retried failure costs
            /// fifteen seconds of Thread.Sleep.
            /// </summary>
            public const int WAITING_TIME_IN_MILLISECONDS = 15000;
        }

        public static bool TestLicenseServer(string sboConnectionString)
        {
            return TestLicenseServer(sboConnectionString, Definitions.MAX_RETRY_LICENSE_SERVER, Definitions.WAITING_TIME_IN_MILLISECONDS);
        }

        /// <summary>
        /// Returns true on the first attempt that opens and false once the attempts run out, and
        /// rethrows any other FensanixException. If maxRetryLicenseServer is 1 or less, no attempt
        /// is made and the result is false.
        /// </summary>
        public static bool TestLicenseServer(string sboConnectionString, int maxRetryLicenseServer, int millisecondsBetweenRetry)
        {
            s_log.Debug("TestLicenseServer -- Checking if the license server is active");
            FensanixException exception;

            for (int retry = 1; retry < maxRetryLicenseServer; retry++)
            {
                try
                {
                    // The connection only serves as a probe and is disposed before true is
                    // returned.
                    using (var conn = new SboConnection(sboConnectionString))
                    {
                        conn.Open();
                        SboConnectionHelper.s_log.Debug("TestLicenseServer -- Done testing license server -- The license server is active.");
                        return true;
                    }
                }
                catch (FensanixException ex)
                {
                    exception = ex;
                    // Only this error code is retried. Any other FensanixException propagates at
                    // once, and non-Fensanix exceptions are not caught here.
                    if (exception.Error.ErrorCode == 41093)
                    {
                        SboConnectionHelper.s_log.WarnFormat("TestLicenseServer -- The license server is starting up. Tried already '{0}' time(s). Will test maximum '{1}' times. Sleeping '{2}' milliseconds",
                                                             retry, maxRetryLicenseServer, millisecondsBetweenRetry);
                        // The sleep also runs after the final failed attempt, so false comes back
                        // one full delay after the last try.
                        Thread.Sleep(millisecondsBetweenRetry);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            SboConnectionHelper.s_log.Info("TestLicenseServer -- Done testing license server -- The license server is still NOT active.");
            return false;
        }
    }
}
