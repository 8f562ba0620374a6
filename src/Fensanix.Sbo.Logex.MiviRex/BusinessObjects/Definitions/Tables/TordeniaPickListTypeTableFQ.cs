/*
 * Lists the column names, descriptions, field types, sizes and subtypes for the fields added to
 * the pick list type table. They are nested under Columns so that they extend the base table's
 * column list. TordeniaPickListTypeFQ reads NAME, DESCR and SIZE from these classes in its column
 * attributes, but writes the type and subtype as literals rather than reading TYPE and SUB_TYPE
 * from here.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// @TORDENIA_PLTY UFD definition
    /// </summary>
    /// 
    [SboCertificationDocGenColumnDescrAttribute(typeof(Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns))]
    public class TordeniaPickListTypeTableFQ : TordeniaPickListTypeTable
    {
        /// <summary>
        /// Inherits the base table's column classes, so one Columns path reaches both the base
        /// columns and the FQ columns.
        /// </summary>
        public class Columns : TordeniaPickListTypeTable.Columns
        {
            /// <summary>
            /// MaxVolume and the three dimension columns share Float with subtype Measurement and
            /// SIZE 1; each name starts with U_TORDENIA_FQ_ followed by four letters.
            /// </summary>
            public static class MaxVolume
            {
                public const string NAME = "U_TORDENIA_FQ_MAVO";
                public const string DESCR = "Max volume";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Measurement;
            }

            public static class WidthInMeter
            {
                public const string NAME = "U_TORDENIA_FQ_WIIM";
                public const string DESCR = "Width in meter";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Measurement;
            }

            public static class HeightInMeter
            {
                public const string NAME = "U_TORDENIA_FQ_HEIM";
                public const string DESCR = "Height in meter";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Measurement;
            }

            public static class DepthInMeter
            {
                public const string NAME = "U_TORDENIA_FQ_DEIM";
                public const string DESCR = "Depth in meter";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Measurement;
            }

            /// <summary>
            /// NumberOfPlacesInCart is the only Numeric column, and TordeniaPickListTypeFQ maps it
            /// to an int property.
            /// </summary>
            public static class NumberOfPlacesInCart
            {
                public const string NAME = "U_TORDENIA_FQ_NPIC";
                public const string DESCR = "Number of places in cart";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// AllowToGroup is a one-character Alpha column holding a flag, which
            /// TordeniaPickListTypeFQ reads into a bool.
            /// </summary>
            public static class AllowToGroup
            {
                public const string NAME = "U_TORDENIA_FQ_ATGR";
                public const string DESCR = "Allow to group";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// TordeniaPickListTypeFQ writes "Y" as a literal in its attribute and does not
                /// read DEFAULT_VALUE, so a change here alone does not reach the column definition.
                /// </summary>
                public const string DEFAULT_VALUE = "Y";
            }

        }
    }
}
