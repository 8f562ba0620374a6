/*
 * Declares the user master-data table of transporters and its one added column as constants: the
 * table name and description, and the Active field's name, type, size, default value and subtype.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables {

    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaTransporterTable {
        public const string NAME = "@TORDENIA_SOLMEREX_TRANS";
        public const string DESCR = "Transporteurs";

        public class Columns : SboUserTableMasterDataColumns {
            public Columns() {

            }

            /// <summary>
            /// Active flag: a one-character alpha field that defaults to Y when no value is given.
            /// </summary>
            public static class Active {
                public const string NAME = "U_TORDENIA_SOLMEREX_ACTI";
                public const string DESCR = "Active?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const string DEFAULT_VALUE = "Y";
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
