using System;
using System.Net;


namespace Fensanix.Foundation.Licensing.Controllers
{
    /// <summary>
    /// Download license from Elderix.
    /// </summary>
    public class ElderixLicenseDownloadController
    {
        /// <summary>
        /// Accesses license server and downloads the encrypted license from the Elderix server.
        /// </summary>
        /// <param name="input">Parameters that are necessary for the license request.</param>
        /// <returns>The encrypted license as a Base64 encoded string.</returns>
        /// <exception cref="WebException">Thrown when either the Elderix server or the local server would've send an error response. Will also thrown and error when the response data is not valid.</exception>
        public static string DownloadLicense(ElderixLicenseParameters input)
        {
            string data;
            string licenseUrl = input.GenerateUrl();

            HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(licenseUrl);
            // Timeout is in milliseconds: 30000 is 30 seconds before GetResponse gives up.
            webreq.Timeout = 30000;
            HttpWebResponse response = (HttpWebResponse)webreq.GetResponse();

            System.IO.Stream streamLicense = response.GetResponseStream();
            System.IO.StreamReader readerLicense = new System.IO.StreamReader(streamLicense);
            // Trimmed so trailing whitespace or line breaks from the server do not reach the
            // decrypt check or the saved file.
            data = readerLicense.ReadToEnd().Trim();

            try
            {
                // Test whether the data is a valid license data
                SBOLicense.LicenseController.Decrypt(data);
            }
            catch (Exception e)
            {
                // Any decrypt failure is rethrown as a WebException, so callers only need to catch
                // one exception type for both network and content errors.
                throw new System.Net.WebException("Unexpected data: " + e.Message);
            }
            finally
            {
                // Always clean up the network resources.
                response.Close();
                streamLicense.Close();
                readerLicense.Close();

                // Free memory
                GC.Collect();
            }

            // The still-encrypted text is returned, not the decrypted license; decryption happens
            // again in the caller.
            return data;
        }
    }
}
