/*
 * Constants for a user table of boxes. Besides whatever SboUserTableMasterDataColumns supplies,
 * its only declared column is BoxType, which links to the box type table of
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
    public class TordeniaBoxesForWarehouseAutomationTable
    {
        public const string NAME = "@TORDENIA_BFWA";
        public const string DESCR = "Box for WAS";

        public const string LOG_TABLE_NAME = "@APMX_BFWA";

        public class Columns : SboUserTableMasterDataColumns
        {
            #region BoxType

            public static class BoxType
            {
                public const string NAME = "U_BoxType";
                public const string DESCR = "BoxType";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// This repeats TordeniaBoxTypeWarehouseAutomationTable.NAME as a literal, so a
                /// rename there has to be copied here by hand, as in TordeniaBoxTypeByItemTable.
                /// </summary>
                public const string LINKED_TABLE = "@TORDENIA_BTWA";
            }

            #endregion BoxType
        }
    }
}
