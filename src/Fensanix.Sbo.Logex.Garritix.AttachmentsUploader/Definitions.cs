namespace Fensanix.Sbo.Logex.Garritix.AttachmentsUploader
{
    /// <summary>
    /// A class containing various definitions to be used in the application.
    /// </summary>
    public static class Definitions
    {
        /// <summary>
        /// Configuration file .NET AppSettings key: FTP connection address
        /// </summary>
        public const string FTP_CONNECTION_ADDRESS = "FTPConnection.Address";
        /// <summary>
        /// Configuration file .NET AppSettings key: FTP connection mode
        /// </summary>
        public const string FTP_CONNECTION_MODE = "FTPConnection.Mode";
        /// <summary>
        /// Configuration file .NET AppSettings key: FTP connection user
        /// </summary>
        public const string FTP_CONNECTION_USER = "FTPConnection.User";
        /// <summary>
        /// Configuration file .NET AppSettings key: FTP connection password
        /// </summary>
        public const string FTP_CONNECTION_PASSWORD = "FTPConnection.Password";
        /// <summary>
        /// Code for 'ECC' as a business partner interface, used in the Purchase Order Transmission.
        /// </summary>
        public const string DB_OCRD_INTEGRATION_PARTNER_ECC = "ECC";
    } // class Definitions
}
