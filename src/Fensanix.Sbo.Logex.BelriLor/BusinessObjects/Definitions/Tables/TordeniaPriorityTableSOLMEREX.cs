/*
 * Extends the priority table with two fields: a two-digit numeric Easy WMS priority, and a
 * one-character flag for using a priority on the pick list robot for back orders. It carries the
 * same column-description attribute as the pick list type table, and its Columns derives from and
 * hides the base Columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaPriorityTableSOLMEREX : TordeniaPriorityTable
    {
        #region Columns class

        public new class Columns : TordeniaPriorityTable.Columns
        {
            #region Easy WMS Priority

            public static class EasyWMSPriority
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_WMS";
                public const string DESCR = "Easy WMS priority. From 0-10, 0 being the highest priority, default 5.";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                /// <summary>
                /// SIZE 2 holds every value in the 0 to 10 range given in DESCR: 10 needs both
                /// digits, so SIZE 1 would not fit it. Nothing here limits values to that range.
                /// </summary>
                public const int SIZE = 2;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region UseOnPickListForBackOrder

            public static class UseOnPickListRobotForBackOrder
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_URBO";
                public const string DESCR = "Use on pick list robot for back order";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion
        }

        #endregion
    }
}
