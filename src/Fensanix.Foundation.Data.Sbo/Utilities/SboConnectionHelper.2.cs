using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Threading;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public static class SboConnectionHelper
    {
        private static class Definitions
        {
            /// <summary>
            /// With the loop below, 10 allows 9 connection attempts with a 15 s wait after each
            /// failure, about 2 min 15 s at most.
            /// </summary>
            public const int MAX_RETRY_LICENSE_SERVER = 10;
            public const int WAITING_TIME_IN_MILLISECONDS = 15000;
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool TestLicenseServer(string sboConnectionString)
        {
            return TestLicenseServer(sboConnectionString, SboConnectionHelper.Definitions.MAX_RETRY_LICENSE_SERVER, SboConnectionHelper.Definitions.WAITING_TIME_IN_MILLISECONDS);
        }

        /// <summary>
        /// Test license server if it is available.
        /// When the License Service is just started, it performs an overall check of the license data stored in the License Store.
        /// This involves comparing the HW keys, DB server details, and other critical fields.
        /// The process also includes allocating system resources on your machine to handle the license management.
        /// This initialization step can delay the server's ability to serve license requests promptly.
        /// Typically, this can take up from two seconds up to two minutes before it is ready to handle requests. :-O
        /// https://userhelp.opentext.com/SAPBUSINESSONE/10.0_PL2405/en-US/3c49dd64478546f69a18a5cbbfaad539.html#UserGuid-7147b72b-f9c0-44d9-a2aa-66b00762532f
        /// </summary>
        /// <param name="sboConnectionString"></param>
        /// <param name="maxRetryLicenseServer"></param>
        /// <param name="millisecondsBetweenRetry"></param>
        /// <returns></returns>
        public static bool TestLicenseServer(string sboConnectionString, int maxRetryLicenseServer, int millisecondsBetweenRetry)
        {
            s_log.Debug($"TestLicenseServer -- Checking if the license server is active");
            int retryAttempt = 1;
            // Since retryAttempt starts at 1 and the test is strict, at most maxRetryLicenseServer
            // - 1 attempts are made. A value of 1 or less makes no attempt and returns false.
            while (retryAttempt < maxRetryLicenseServer)
            {
                try
                {
                    // A real connection is opened only to probe the server. It is disposed as soon
                    // as the probe succeeds.
                    using (SboConnection sboTestConnection = new SboConnection(sboConnectionString))
                    {
                        sboTestConnection.Open();
                        s_log.Debug("TestLicenseServer -- Done testing license server -- The license server is active.");
                        return true; // Success in the hope that the License server went up in the meantime
                    }
                }
                catch (FensanixException e)
                {
                    // Only error 41093, the startup case, is retried. Any other Fensanix error
                    // propagates at once, and other exception types are not caught.
                    if (e.Error.ErrorCode == 41093)
                    {
                        s_log.WarnFormat("TestLicenseServer -- The license server is starting up. Tried already '{0}' time(s). Will test maximum '{1}' times. Sleeping '{2}' milliseconds", retryAttempt, maxRetryLicenseServer, millisecondsBetweenRetry);
                        Thread.Sleep(millisecondsBetweenRetry);
                        retryAttempt++;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            s_log.Info("TestLicenseServer -- Done testing license server -- The license server is still NOT active.");
            return false;
        }
    }
}
