/*
 * Holds parameter names for logistic unit reports: luid, master luid and wave key, each with an
 * all lower-case NAME and a P_ NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeLogisticUnitDefinition
    {
        public static class Parameters
        {
            public static class LUID
            {
                public const string NAME = "@luid";
                public const string NAME_HANA = "P_LUID";
            }

            /// <summary>
            /// MasterLUID is a separate parameter from LUID, with its own pair of names.
            /// </summary>
            public static class MasterLUID
            {
                public const string NAME = "@masterluid";
                public const string NAME_HANA = "P_MASTERLUID";
            }

            public static class WaveKey
            {
                public const string NAME = "@wavekey";
                public const string NAME_HANA = "P_WAVEKEY";
            }
        }
    }
}
