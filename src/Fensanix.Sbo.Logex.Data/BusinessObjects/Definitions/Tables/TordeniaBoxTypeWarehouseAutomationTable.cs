/*
 * Constants for the box type user table. Its NAME is the text that the BoxType columns of
 * TordeniaBoxTypeByItemTable and TordeniaBoxesForWarehouseAutomationTable repeat as LINKED_TABLE.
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
    public class TordeniaBoxTypeWarehouseAutomationTable
    {
        /// <summary>
        /// Those two LINKED_TABLE values are separate literals, not references to this constant, so
        /// renaming it leaves them pointing at the old name.
        /// </summary>
        public const string NAME = "@TORDENIA_BTWA";
        public const string DESCR = "Box type for WAS";

        public const string LOG_TABLE_NAME = "@APMX_BTWA";

        public class Columns : SboUserTableMasterDataColumns
        {
            #region NumberOfCompartments

            public static class NumberOfCompartments
            {
                /// <summary>
                /// The field name U_Compartments differs from the class name. Like Sequence in the
                /// priority table, it declares no SIZE or SUB_TYPE.
                /// </summary>
                public const string NAME = "U_Compartments";
                public const string DESCR = "# Compartments";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            #endregion NumberOfCompartments
        }
    }
}
