/*
 * Defines, as constants, the stored name and description of the pick list type user table, the
 * name of a separate log table, and the layout of each column. Every nested class under Columns
 * describes one field by its stored NAME, DESCR, field TYPE and SIZE, and usually a SUB_TYPE. Some
 * also add a default. Other code, such as the sales invoice PickListType column whose LINKED_TABLE
 * points at NAME, reads these constants instead of repeating literals. The classes hold no state,
 * and their constructors do nothing.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Tordenia pick list type table.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaPickListTypeTable
    {
        /// <summary>
        /// The @ is part of the stored name, so LINKED_TABLE on the sales invoice takes this string
        /// whole. LOG_TABLE_NAME below is a separate literal and does not change when this one
        /// does.
        /// </summary>
        public const string NAME = "@TORDENIA_PLTY";
        /// <summary>
        /// Text only; changing it leaves the stored name in NAME untouched.
        /// </summary>
        public const string DESCR = "Fensanix PickList types.";

        /// <summary>
        /// The Fensanix pick list type log table.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_PLTY";

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPickListTypeTable"/> class.
        /// </summary>
        public TordeniaPickListTypeTable()
        {
        }

        /// <summary>
        /// The columns.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Columns"/> class.
            /// </summary>
            public Columns()
            {
            }

            /// <summary>
            /// The use for picking.
            /// </summary>
            public class UseForPicking
            {
                /// <summary>
                /// Flag columns here are Alpha of SIZE 1, so each holds one character. Every
                /// default shown for them is Y or N.
                /// </summary>
                public const string NAME = "U_UseForPicking";
                public const string DESCR = "Use for picking";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// The four picking-mode flags all default to Y. PrintAfterItemPicked and the two
                /// UseFor flags at the end default to N.
                /// </summary>
                public const string DEFAULT_VALUE = "Y";
            }

            /// <summary>
            /// The use for zone picking.
            /// </summary>
            public class UseForZonePicking
            {
                /// <summary>
                /// Same shape as UseForPicking but a separate field, so each picking mode is
                /// switched on its own.
                /// </summary>
                public const string NAME = "U_UseForZonePicking";
                public const string DESCR = "Use for Zone Picking";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "Y";
            }

            /// <summary>
            /// The use for multi picking.
            /// </summary>
            public class UseForMultiPicking
            {
                /// <summary>
                /// Multi picking gets its own Y-default flag, separate from zone and ad hoc
                /// picking.
                /// </summary>
                public const string NAME = "U_UseForMultiPicking";
                public const string DESCR = "Use for Multi Picking";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "Y";
            }

            /// <summary>
            /// The use for ad hoc picking.
            /// </summary>
            public class UseForAdHocPicking
            {
                /// <summary>
                /// Ad hoc picking flag, with the same Alpha, SIZE 1, default Y layout.
                /// </summary>
                public const string NAME = "U_UseForAdHocPicking";
                public const string DESCR = "Use for Ad hoc Picking";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "Y";
            }

            /// <summary>
            /// The number of pallets.
            /// </summary>
            public class NumberOfPallets
            {
                /// <summary>
                /// Numeric of SIZE 10. DEFAULT_VALUE is still the string 0, because every default
                /// in this file is given as text, even for a numeric field.
                /// </summary>
                public const string NAME = "U_NumberOfPallets";
                public const string DESCR = "Number of pallets";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 10;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// The print after item picked.
            /// </summary>
            public class PrintAfterItemPicked
            {
                /// <summary>
                /// The stored name shortens After to Aft, so it does not match the class name;
                /// refer to the field through this constant.
                /// </summary>
                public const string NAME = "U_PrintAftItemPicked";
                public const string DESCR = "Print after item picked";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The split up based on item pick type.
            /// </summary>
            public static class AllowSplitUpBasedOnItemPickType
            {
                /// <summary>
                /// This flag has no default constant, like AlwaysSetToStatusPickedAfterPicking and
                /// the four main Ask flags. From here on the column classes are static, while those
                /// above are not; either way their constants are read the same way through the
                /// class name.
                /// </summary>
                public const string NAME = "U_TORDENIA_ASUP";
                public const string DESCR = "Split PL on item pick type?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The split up based on item pick type 2.
            /// </summary>
            public static class AllowSplitUpBasedOnItemPickType2
            {
                /// <summary>
                /// A second, separate flag with its own stored name; it does not alter the first.
                /// </summary>
                public const string NAME = "U_TORDENIA_ASU2";
                public const string DESCR = "Split PL on item pick type 2?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The always set to status Picked after picking.
            /// </summary>
            public static class AlwaysSetToStatusPickedAfterPicking
            {
                /// <summary>
                /// Alpha of SIZE 1 like the other flags, with no default constant.
                /// </summary>
                public const string NAME = "U_TORDENIA_ASSP";
                public const string DESCR = "Always status picked?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The ask height.
            /// </summary>
            public static class AskHeight
            {
                /// <summary>
                /// Each Ask flag pairs with a Sub SSCC variant that has its own stored name. The
                /// main flag has no default, and the variant defaults to N.
                /// </summary>
                public const string NAME = "U_TORDENIA_AHEI";
                public const string DESCR = "Ask height?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The ask height for sub SSCC.
            /// </summary>
            public static class AskHeightSubSSCC
            {
                public const string NAME = "U_TORDENIA_AHES";
                public const string DESCR = "Ask height Sub SSCC?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// The default sits in a constant named DEFAULT, not DEFAULT_VALUE as in the
                /// columns above, so code reading it must use this name. The same holds for the
                /// other Sub SSCC flags.
                /// </summary>
                public const string DEFAULT = "N";
            }

            /// <summary>
            /// The ask length.
            /// </summary>
            public static class AskLength
            {
                /// <summary>
                /// Length counterpart of AskHeight, with the same field type and size and likewise
                /// no default.
                /// </summary>
                public const string NAME = "U_TORDENIA_ALEN";
                public const string DESCR = "Ask length?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The ask length for sub SSCC.
            /// </summary>
            public static class AskLengthSubSSCC
            {
                public const string NAME = "U_TORDENIA_ALES";
                public const string DESCR = "Ask length Sub SSCC?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// Named DEFAULT, as for AskHeightSubSSCC.
                /// </summary>
                public const string DEFAULT = "N";
            }

            /// <summary>
            /// The ask weight.
            /// </summary>
            public static class AskWeight
            {
                /// <summary>
                /// Weight counterpart of AskHeight, again without a default.
                /// </summary>
                public const string NAME = "U_TORDENIA_AWGT";
                public const string DESCR = "Ask weight?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The ask weight for sub SSCC.
            /// </summary>
            public static class AskWeightSubSSCC
            {
                public const string NAME = "U_TORDENIA_AWGS";
                public const string DESCR = "Ask weight Sub SSCC?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT = "N";
            }

            /// <summary>
            /// The ask width.
            /// </summary>
            public static class AskWidth
            {
                /// <summary>
                /// Width counterpart of AskHeight; its Sub SSCC variant follows.
                /// </summary>
                public const string NAME = "U_TORDENIA_AWID";
                public const string DESCR = "Ask width?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The ask width for sub SSCC.
            /// </summary>
            public static class AskWidthSubSSCC
            {
                public const string NAME = "U_TORDENIA_AWIS";
                public const string DESCR = "Ask width Sub SSCC?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT = "N";
            }
            
            /// <summary>
            /// The code.
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Code and Name carry no U_ prefix and no SUB_TYPE, unlike the added fields.
                /// Code's SIZE of 50 matches the two split pick list type fields here and the sales
                /// invoice PickListType field, so a code longer than 50 characters cannot be held
                /// in them.
                /// </summary>
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
            }

            /// <summary>
            /// The name.
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// Name allows 100 characters, twice the Code size.
                /// </summary>
                public const string NAME = "Name";
                public const string DESCR = "Name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
            }
            
            /// <summary>
            /// The number of PL per wave.
            /// </summary>
            public static class NumOfPlPerWave
            {
                /// <summary>
                /// Numeric of SIZE 10 with the text default 0, the same as NumberOfPallets.
                /// </summary>
                public const string NAME = "U_NumOfPlPerWave";
                public const string DESCR = "Num of PL per Wave";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 10;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// The split picklist - full-pallet picklist type.
            /// </summary>
            public static class SplitPickListFullPalletPickListType
            {
                /// <summary>
                /// Its DESCR marks it as a pick list type, and its Alpha SIZE of 50 matches Code.
                /// The 50 is a literal, so a change to Code.SIZE must be repeated here and in the
                /// item-pick field below.
                /// </summary>
                public const string NAME = "U_TORDENIA_FullPalletPLTY";
                public const string DESCR = "Full-pallet PickList Type (split picklist)";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The split picklist - item-pick picklist type.
            /// </summary>
            public static class SplitPickListItemPickPickListType
            {
                /// <summary>
                /// Item-pick counterpart of the full-pallet field above, with the same type and
                /// size and no default.
                /// </summary>
                public const string NAME = "U_TORDENIA_ItemPickPLTY";
                public const string DESCR = "Item-pick PickList Type (split picklist)";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The use for cash register packing.
            /// </summary>
            public static class UseForCashRegisterPacking
            {
                /// <summary>
                /// Single-character flag defaulting to N, like PrintAfterItemPicked.
                /// </summary>
                public const string NAME = "U_TORDENIA_UCRP";
                public const string DESCR = "Use for Cash register packing?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The use for production.
            /// </summary>
            public static class UseForProduction
            {
                /// <summary>
                /// Last of the Y/N flags; it also defaults to N.
                /// </summary>
                public const string NAME = "U_TORDENIA_PROD";
                public const string DESCR = "Use for Production?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
