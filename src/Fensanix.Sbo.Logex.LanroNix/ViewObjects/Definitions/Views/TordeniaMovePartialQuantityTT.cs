/*
 * Names the view of partial quantities to move and its columns; the view name is also the default
 * value of extension parameter PR-MPQ.
 */
namespace Fensanix.Sbo.Logex.LanroNix.ViewObjects.Definitions.Views {
    /// <summary>
    /// The view that holds information about the partial quantity that can be moved
    /// </summary>
    public static class TordeniaMovePartialQuantityTT {
        public const string NAME = "TORDENIA_TT_MOVE_PARTIAL_QUANTITY";
        public const string DESCR = "The partial quantity that can be moved";

        public static class Columns {
            public static class InternalKey {
                public const string NAME = "InternalKey";
            }

            public static class LogUnitIdentKey {
                public const string NAME = "LogUnitIdentKey";
            }

            public static class SSCC {
                public const string NAME = "SSCC";
            }

            /// <summary>
            /// This NAME is plain text with spaces rather than an identifier, so SQL that refers to
            /// it needs a quoted name.
            /// </summary>
            public static class StorLocCode {
                public const string NAME = "Storage location code";
            }
        }
    }

}
