/*
 * Adds header-level user-defined fields to the sales delivery note table, as static classes of
 * constants nested in a Columns class that derives from the base table's Columns. Each Alpha field
 * class gives a name, a description, a type, a size and a subtype. The two flag fields also carry
 * a default of "N", while the numeric and date fields declare only name, description and type.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using SAPbobsCOM;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    public class TordeniaSalesDeliveryNoteTable : SboSalesDeliveryNoteTable {

        public class Columns : SboSalesDeliveryNoteTable.Columns {
            public Columns() {

            }

            /// <summary>
            /// Text field limited to 20 characters; any longer CMR number does not fit.
            /// </summary>
            public static class CMRNumber {
                public const string NAME = "U_TORDENIA_CMRN";
                public const string DESCR = "The CMR number";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The driver name, license plate and trailer number fields are all Alpha fields of 100
            /// characters.
            /// </summary>
            public static class DriverName {
                public const string NAME = "U_TORDENIA_DRNA";
                public const string DESCR = "The name of the driver";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// One-character flag defaulting to "N", so a delivery note is included in the
            /// calculation unless this is set.
            /// </summary>
            public static class ExcludeFromThreePLCalculation {
                public const string NAME = "U_TORDENIA_EX3P";
                public const string DESCR = "Exclude from 3PL calculation?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Another one-character flag with a default of "N", following the same pattern as the
            /// exclusion flag above.
            /// </summary>
            public static class IsInterfaced {
                public const string NAME = "U_TORDENIA_INFC";
                public const string DESCR = "Is the order interfaced?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class LicensePlate {
                public const string NAME = "U_TORDENIA_LIPL";
                public const string DESCR = "The license plate";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// A Numeric field with no SIZE or SUB_TYPE, so it exposes only its name, description
            /// and type.
            /// </summary>
            public static class TordeniaSalesShippingDocEntry {
                public const string NAME = "U_TORDENIA_PSSD";
                public const string DESCR = "The TORDENIA sales shipping number";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            /// <summary>
            /// Declares only name, description and a Date type, without size, subtype or default.
            /// </summary>
            public static class ReturnDate {
                public const string NAME = "U_TORDENIA_REDA";
                public const string DESCR = "Return date";
                public const SboFieldType TYPE = SboFieldType.Date;
            }

            public static class TrailerNumber {
                public const string NAME = "U_TORDENIA_TRNR";
                public const string DESCR = "The trailer number";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
