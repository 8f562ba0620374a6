/*
 * Extends the pick list type table with SOLMEREX settings, each declared with name, description,
 * type, size and subtype. They cover auto pick list creation, the SSCC double check, a minimum
 * wave value, one flag for each day from Monday to Sunday, a priority code linked to
 * @TORDENIA_PRIO, and flags for use in export and special operations zones. Columns derives from
 * and hides the base Columns, so base column classes stay reachable through it.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute takes the type SboUserTableMasterDataColumns. The priority and sales order
    /// table definitions carry the same attribute.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaPickListTypeTableSOLMEREX : TordeniaPickListTypeTable
    {
        #region Columns

        public new class Columns : TordeniaPickListTypeTable.Columns
        {
            #region AutoPickListCreation
            public static class AutoPickListCreation
            {
                /// <summary>
                /// AutoCreatePickList on the sales order table uses the same NAME, but the two are
                /// separate fields on different tables, so renaming one does not rename the other.
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_APLC";
                public const string DESCR = "Auto pick list creation?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// SIZE 1 holds one flag character, and no DEFAULT_VALUE is declared, unlike
                /// UseForSpecialOperationsZone.
                /// </summary>
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            #endregion

            #region DoubleCheckSSCC
            public static class DoubleCheckSSCC
            {
                /// <summary>
                /// Turns on the SSCC double check. Units on such pick lists are the ones recorded
                /// in TORDENIA_SOLMEREX_DCSS.
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_DCSS";
                /// <summary>
                /// The link to the double check table rests only on the shared DCSS suffix, since
                /// neither constant refers to the other. Renaming either one breaks that link.
                /// </summary>
                public const string DESCR = "Double check SSCC?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            #endregion

            #region MinimumWaveValue

            public static class MinimumWaveValue
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_MWV";
                public const string DESCR = "Minimum wave value";
                /// <summary>
                /// Float with the Price subtype, unlike the one-character alpha flags around it.
                /// SIZE 11 is the declared width.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
            }

            #endregion

            #region Monday

            public static class Monday
            {
                /// <summary>
                /// The seven day flags share one pattern: alpha, size 1, no default, and a name
                /// made of U_TORDENIA_SOLMEREX_ plus a three-letter day. Their regions follow
                /// alphabetical order, not weekday order.
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_MON";
                public const string DESCR = "Monday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Friday

            public static class Friday
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_FRI";
                public const string DESCR = "Friday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Priority

            public static class Priority
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_PRIO";
                public const string DESCR = "Priority";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 30;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_PRIO";
            }

            #endregion

            #region Saturday

            public static class Saturday
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_SAT";
                public const string DESCR = "Saturday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Sunday
            
            public static class Sunday
            {
                /// <summary>
                /// All seven day classes have identical type, size and subtype, so a day is added
                /// or removed by copying or dropping one class.
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_SUN";
                public const string DESCR = "Sunday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Thursday

            public static class Thursday
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_THU";
                public const string DESCR = "Thursday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region Tuesday

            public static class Tuesday
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_TUE";
                public const string DESCR = "Tuesday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region UseForExportZone

            public static class UseForExportZone
            {
                /// <summary>
                /// This export zone flag has no DEFAULT_VALUE, while the special operations zone
                /// flag below defaults to 'N'.
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_UFEZ";
                public const string DESCR = "Use for export zone?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            #region UseForSpecialOperationsZone

            public static class UseForSpecialOperationsZone
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_UFSZ";
                public const string DESCR = "Use for special operations zone?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// 'N' fills the flag for rows where no value is given.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            #endregion

            #region Wednesday

            public static class Wednesday
            {
                public const string NAME = "U_TORDENIA_SOLMEREX_WED";
                public const string DESCR = "Wednesday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion
        }

        #endregion
    }
}
