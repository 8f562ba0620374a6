/*
 * Four container states, each a one-letter string VALUE with a display DESCR. The letters are
 * distinct, so a stored code maps back to exactly one state.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaContainerStatusColumnValues
    {
        public static class Closed
        {
            public const string VALUE = "C";
            public const string DESCR = "Closed";
        }
        public static class Delivered
        {
            public const string VALUE = "D";
            public const string DESCR = "Delivered";
        }
        public static class InTransit
        {
            /// <summary>
            /// Unlike the other three states, this code is not the caption's first letter: "In
            /// transit" is stored as "T".
            /// </summary>
            public const string VALUE = "T";
            public const string DESCR = "In transit";
        }
        public static class Open
        {
            public const string VALUE = "O";
            public const string DESCR = "Open";
        }
    }
}
