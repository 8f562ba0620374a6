/*
 * Holds column definitions for document fields that stand on their own rather than nesting under a
 * table's Columns class. Each nested static class bundles a field's name, description and type as
 * compile-time constants. The text fields also carry a width and subtype.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Derives from no table definition and has no NAME of its own, so it only groups these field
    /// classes.
    /// </summary>
    public class TordeniaDocumentColumnDefinitions
    {
        public static class CMRNumber
        {
            public const string NAME = "U_TORDENIA_CMRN";
            public const string DESCR = "The CMR number";
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// The CMR number is 20 characters wide, narrower than the 100 used for driver name,
            /// license plate and trailer number.
            /// </summary>
            public const int SIZE = 20;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        public static class DriverName
        {
	        public const string NAME = "U_TORDENIA_DRNA";
	        public const string DESCR = "The name of the driver";
            public const SboFieldType TYPE = SboFieldType.Alpha;
	        public const int SIZE = 100;
	        public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        public static class LicensePlate
        {
	        public const string NAME = "U_TORDENIA_LIPL";
	        public const string DESCR = "The license plate";
            public const SboFieldType TYPE = SboFieldType.Alpha;
	        public const int SIZE = 100;
	        public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        public static class TordeniaSalesShippingDocEntry
        {
            public const string NAME = "U_TORDENIA_PSSD";
            public const string DESCR = "The TORDENIA sales shipping number";
            /// <summary>
            /// This Numeric field is declared without SIZE or SUB_TYPE, so the class has only NAME,
            /// DESCR and TYPE.
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Numeric;
        }

        public static class TrailerNumber
        {
            public const string NAME = "U_TORDENIA_TRNR";
            public const string DESCR = "The trailer number";
            public const SboFieldType TYPE = SboFieldType.Alpha;
            public const int SIZE = 100;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }
    }
}
