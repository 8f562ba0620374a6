namespace Fensanix.Foundation.Licensing
{
    using System;

    /// <summary>
    /// Licensing codes are reserved within First..Last. New codes must stay inside that range.
    /// </summary>
    public static class FensanixErrorCodes
    {
        /// <summary>
        /// First error code that may occure in the licensing system.
        /// </summary>
        public const int First = 52000;

        /// <summary>
        /// Last error code that may occure in the licensing system.
        /// </summary>
        public const int Last = 52999;


        #region Licensing Errors
        /// <summary>
        /// The error code is thrown when server is not ready.
        /// Client black lists the server based on this code and fails over to another sever if available.
        /// </summary>
        public const int ServerNotReady = 52000;

        /// <summary>
        /// The error code is thrown when the server fails to load license data.
        /// </summary>
        public const int ServerHasInvalidLicenseFile = 52001;

        /// <summary>
        /// The error code is thrown when client asks for particular license type that is not available in license file.
        /// </summary>
        public const int LicenseTypeNotAvailable = 52002;

        /// <summary>
        /// The error is thrown when client asks for license requiring name, and does not specify the name.
        /// </summary>
        public const int LicenseRequiresAssignedName = 52003;

        /// <summary>
        /// The error is thrown when there are licenses exhausted.
        /// </summary>
        public const int LicensesExhausted = 52004;

        /// <summary>
        /// If session is not ReadyAndLicensed, but IsValid = true, SessionNotLicensed error is send from the server when the client asks for actions without acquired license.
        /// </summary>
        public const int SessionNotLicensed = 52005;

        /// <summary>
        /// If thrown when license has expired.
        /// </summary>
        public const int LicenseHasExpired = 52006;

        /// <summary>
        /// If thrown when license is not yet active.
        /// </summary>
        public const int LicenseNotYetActive = 52006;

        /// <summary>
        /// Thrown when client receives unknown exception on server communication.
        /// </summary>
        public const int ExceptionOnServerCommunication = 52007;

        /// <summary>
        /// Version mismatch for license service installed on license file server
        /// </summary>
        public const int LicenseServiceVersionMismatch = 52008; 
        
        /// <summary>
        /// Application version not allowed by product license
        /// </summary>
        public const int ApplicationVersionNotAllowed = 52009;
        #endregion
    }
}
