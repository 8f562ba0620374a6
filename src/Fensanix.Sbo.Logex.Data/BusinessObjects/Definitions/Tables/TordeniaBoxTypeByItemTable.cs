/*
 * Constants that define a user table whose rows pair an item code with a box type, a compartment
 * number, a divider type and a quantity. Each column is a nested static class that gives its field
 * name, description, field type, size and sub-type. The file holds only constants and no logic.
 * The BoxType column points at the box type table declared in
 * TordeniaBoxTypeWarehouseAutomationTable.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaBoxTypeByItemTable
    {
        public const string NAME = "@TORDENIA_BTIT";
        public const string DESCR = "Box type by item for WAS";

        public const string LOG_TABLE_NAME = "@APMX_BTIT";

        /// <summary>
        /// This class derives from SboUserTableMasterDataColumns, so any columns that base declares
        /// are reachable through this class along with the five U_ columns below.
        /// </summary>
        public class Columns : SboUserTableMasterDataColumns
        {

            #region BoxType

            public static class BoxType
            {
                /// <summary>
                /// This column has the same name, type and size as the BoxType column in
                /// TordeniaBoxesForWarehouseAutomationTable. A box type code longer than 50
                /// characters will not fit here.
                /// </summary>
                public const string NAME = "U_BoxType";
                public const string DESCR = "BoxType";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// This links to the same box type table that
                /// TordeniaBoxTypeWarehouseAutomationTable defines, so the two names must stay
                /// equal.
                /// </summary>
                public const string LINKED_TABLE = "@TORDENIA_BTWA";
            }

            #endregion BoxType

            #region CompartmentNr

            public static class CompartmentNr
            {
                public const string NAME = "U_CompartmentNr";
                public const string DESCR = "CompartmentNr";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                /// <summary>
                /// SIZE is 0 for this numeric column, while the alpha columns in this class give a
                /// character count.
                /// </summary>
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion CompartmentNr

            #region DividerType

            public static class DividerType
            {
                public const string NAME = "U_DividerType";
                public const string DESCR = "DividerType";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// At 30 characters, this column is narrower than the 50 allowed for BoxType and
                /// ItemCode.
                /// </summary>
                public const int SIZE = 30;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion DividerType

            #region ItemCode

            public static class ItemCode
            {
                public const string NAME = "U_ItemCode";
                public const string DESCR = "Item Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// This has the same 50-character width as BoxType, so both key-like columns of a
                /// row share one limit.
                /// </summary>
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion ItemCode

            #region Quantity

            public static class Quantity
            {
                public const string NAME = "U_Quantity";
                public const string DESCR = "Quantity";
                /// <summary>
                /// This is the only Float column in the table.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                /// <summary>
                /// This is the only column here whose sub-type is not None.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            #endregion Quantity
        }
    }
}
