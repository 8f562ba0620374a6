/*
 * Names the view that lists pick lists to create, and its columns, as constants for code that
 * queries it. The setup program builds the view from the TORDENIA_TT_CREATE_PICK_LISTS embedded
 * script, and the PR-CPL extension parameter defaults to that name. Several columns carry the
 * names of user fields that the setup program adds to OCRD and ORDR.
 */
namespace Fensanix.Sbo.Logex.LanroNix.ViewObjects.Definitions.Views {
    /// <summary>
    /// The view that holds information about the pick lists that can be created
    /// </summary>
    public static class TordeniaCreatePickListsTT {
        public const string NAME = "TORDENIA_TT_CREATE_PICK_LISTS";
        public const string DESCR = "The pick lists that can be created";

        /// <summary>
        /// Each nested class holds the column's name in NAME; only OpenQty also carries a DESCR.
        /// </summary>
        public static class Columns {
            /// <summary>
            /// The quantity that is still open on the line
            /// </summary>
            public class OpenQty {
                public const string NAME = "OpenQty";
                public const string DESCR = "The quantity that is still open on the line";
            }

            public static class CardCode {
                public const string NAME = "CardCode";
            }

            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class Quantity {
                public const string NAME = "Quantity";
            }

            public static class ShipToAddress {
                public const string NAME = "ShipToAddress";
            }

            /// <summary>
            /// Business partner field created as numeric with size 3, like U_EVBERA_Complete and
            /// U_EVBERA_NotReqd.
            /// </summary>
            public static class U_EVBERA_AsPossible {
                public const string NAME = "U_EVBERA_AsPossible";
            }

            /// <summary>
            /// Numeric business partner field of size 5 in the setup program.
            /// </summary>
            public static class U_EVBERA_BO_Min {
                public const string NAME = "U_EVBERA_BO_Min";
            }

            public static class U_EVBERA_Complete {
                public const string NAME = "U_EVBERA_Complete";
            }

            public static class U_EVBERA_NotReqd {
                public const string NAME = "U_EVBERA_NotReqd";
            }

            /// <summary>
            /// Numeric business partner field of size 20 in the setup program.
            /// </summary>
            public static class U_EVBERA_ShipFrequency  {
                public const string NAME = "U_EVBERA_ShipFrequency";
            }

            /// <summary>
            /// Sales order header field, stored as 30-character alpha text by the setup program.
            /// </summary>
            public static class U_completion {
                public const string NAME = "U_completion";
            }

            public static class soCompletion {
                public const string NAME = "soCompletion";
            }

            public static class soDocEntry {
                public const string NAME = "soDocEntry";
            }
        }
    }
}
