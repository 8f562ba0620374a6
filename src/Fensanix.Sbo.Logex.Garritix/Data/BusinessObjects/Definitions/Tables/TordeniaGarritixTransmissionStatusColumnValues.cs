/*
 * Pairs each transmission state's stored one-letter code (VALUE) with a readable label (DESCR).
 * The five codes W, T, E, U and F are distinct, so a stored letter maps back to exactly one state.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGarritixTransmissionStatusColumnValues
    {
        public static class WAITING_TO_TRANSMIT
        {
            /// <summary>
            /// Because each VALUE is const, it can be used as a case label in a switch over the
            /// stored code.
            /// </summary>
            public const string VALUE = "W";
            public const string DESCR = "Waiting to transmit";
        }

        public static class TRANSMITTING_PO
        {
            public const string VALUE = "T";
            public const string DESCR = "Transmitting PO";
        }

        public static class TRANSMISSION_ERROR
        {
            public const string VALUE = "E";
            public const string DESCR = "Transmission error";
        }

        public static class UPLOADING_FILES
        {
            public const string VALUE = "U";
            public const string DESCR = "Uploading files to FTP";
        }

        public static class TRANSMISSION_FINISHED
        {
            public const string VALUE = "F";
            public const string DESCR = "PO transmission finished";
        }
    }
}
