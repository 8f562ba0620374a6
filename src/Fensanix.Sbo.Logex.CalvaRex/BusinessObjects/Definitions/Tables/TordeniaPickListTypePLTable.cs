/*
 * Extends the pick list type table definition and its Columns with one more user-defined column.
 * The column is described only by constants for its name, description, type, size, subtype and
 * default.
 */
using PBOTable = Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
    public class TordeniaPickListTypePLTable : PBOTable.TordeniaPickListTypeTable
    {
        public class Columns : PBOTable.TordeniaPickListTypeTable.Columns
        {
            #region Additional user defined fields

            /// <summary>
            /// Must stay in step with the SboColumnDefinition on
            /// TordeniaPickListTypePL.WaveSplittingCount: same name, type, size and default.
            /// </summary>
            public static class NumOfPlPerWave
            {
                public const string NAME = "U_NumOfPlPerWave";
                public const string DESCR = "Num of PL per Wave";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 10;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// The default is given as the text "0", a string, even though the field type is
                /// numeric.
                /// </summary>
                public const string DEFAULT_VALUE = "0";
            }
            #endregion
        }
    }
}
