/*
 * Extends the sales order table with three fields: an allow-back-order field, an
 * auto-create-pick-list flag and a MG2S_Grpmt field. Only AutoCreatePickList declares size and
 * subtype; the other two give name, description and type alone. Columns derives from and hides the
 * base Columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaSalesOrderTableSOLMEREX : TordeniaSalesOrderTable
    {
        #region Columns

        public new class Columns : TordeniaSalesOrderTable.Columns
        {
            #region Allow back order

            public static class AllowBackOrders
            {
                /// <summary>
                /// Only NAME, DESCR and TYPE are set, with no SIZE or SUB_TYPE, so this class does
                /// not give the field's full definition.
                /// </summary>
                public const string NAME = "U_MRELIQUAT";
                public const string DESCR = "Allow back order?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            #endregion

            #region Auto create pick list

            public static class AutoCreatePickList
            {
                /// <summary>
                /// AutoPickListCreation on the pick list type table uses the same NAME, but this is
                /// a separate field on the sales order table.
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_APLC";
                public const string DESCR = "Auto create pick list?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Grpmt
            public static class MG2S_Grpmt
            {
                public const string NAME = "U_MG2S_Grpmt";
                public const string DESCR = "MG2S_Grpmt";
                /// <summary>
                /// MG2S_Grpmt likewise gives no SIZE or SUB_TYPE, only name, description and alpha
                /// type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
            #endregion
        }

        #endregion
    }
}
