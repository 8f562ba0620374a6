namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    /// <summary>
    /// Define the view and its columns for the 'TordeniaTestSboSPTransactionNotificationViewDefinition' view.
    /// </summary>
    public static class TordeniaTestSboSPTransactionNotificationViewDefinition
    {
        /// <summary>
        /// The name of the view in the database.
        /// </summary>
        public const string NAME = "TORDENIA_TEST_SBO_SP_TransactionNotification";
        
        /// <summary>
        /// Define the columns available in the 'TordeniaTestSboSPTransactionNotificationViewDefinition' view.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Column names are nested classes so each column can later carry more constants beside
            /// its NAME.
            /// </summary>
            public static class CharIndex
            {
                /// <summary>
                /// Constant holds the column name as it appears in the database view; changing it
                /// breaks lookups by name.
                /// </summary>
                public const string NAME = "CharIndex";
            }
        }
    }
}
