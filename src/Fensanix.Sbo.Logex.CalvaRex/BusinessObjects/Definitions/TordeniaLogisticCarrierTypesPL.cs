/*
 * Lists the logistic carrier types as nested classes, each pairing a compact VALUE code with a
 * spaced DESCR label for display.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    public static class TordeniaLogisticCarrierTypesPL
    {
        public static class BIGBOX
        {
            /// <summary>
            /// VALUE has no space while DESCR does, so stored data must be compared against VALUE
            /// and never against DESCR.
            /// </summary>
            public const string VALUE = "BigBox";
            public const string DESCR = "Big Box";
        }

        public static class BIGENVELOPE
        {
            public const string VALUE = "BigEnvelope";
            public const string DESCR = "Big Envelope";
        }

        public static class SMALLBOX
        {
            public const string VALUE = "SmallBox";
            public const string DESCR = "Small Box";
        }

        public static class SMALLENVELOPE
        {
            public const string VALUE = "SmallEnvelope";
            public const string DESCR = "Small Envelope";

        }

    }
}
