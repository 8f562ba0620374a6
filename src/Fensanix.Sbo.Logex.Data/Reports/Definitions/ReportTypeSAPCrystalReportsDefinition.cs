/*
 * Holds document key and object id parameter names whose NAME puts the @ at the end rather than
 * the start. The NAME_HANA forms are P_ prefixed as elsewhere.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeSAPCrystalReportsDefinition
    {
        public static class Parameters
        {
            public static class DocEntry
            {
                public const string NAME = "DocKey@";
                public const string NAME_HANA = "P_DOCKEY";
            }

            public static class ObjectID
            {
                public const string NAME = "ObjectId@";
                public const string NAME_HANA = "P_OBJECTID";
            }
        }
    }
}
