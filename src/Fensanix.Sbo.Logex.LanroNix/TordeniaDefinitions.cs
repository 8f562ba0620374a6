/*
 * Declares customer-specific user-field definitions on top of the shared table definitions. Each
 * nested static class describes one field by its database name, description, SBO field type,
 * subtype and size. The nested Columns classes use 'new' to hide the base Columns class and
 * inherit from it. Code that names TordeniaBusinessPartnerTableTT.Columns or
 * TordeniaSalesOrderTableTT.Columns therefore sees the inherited column classes plus these
 * additions. TordeniaDocumentLineColumnsTT adds its fields directly to the document-line column
 * class. Only constants are declared, and no logic.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.LanroNix
{
    namespace BusinessObjects.Definitions.Tables
    {
        /// <summary>
        /// Business-partner fields, all alpha with no subtype. They differ only in size, from 1 for
        /// CREDITAPPV to 20 for ShipFrequency.
        /// </summary>
        public class TordeniaBusinessPartnerTableTT : TordeniaBusinessPartnerTable
        {
            /// <summary>
            /// Inheriting from the base Columns keeps the shared column classes reachable through
            /// this derived name.
            /// </summary>
            public new class Columns : TordeniaBusinessPartnerTable.Columns
            {
                #region Custom columns
                public static class AsPossible
                {
                    public const string NAME = "U_EVBERA_AsPossible";
                    public const string DESCR = "As complete as possible";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 3;
                }
                public static class BOMin
                {
                    public const string NAME = "U_EVBERA_BO_Min";
                    public const string DESCR = "BO minimum";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 5;
                }
                public static class CREDITAPPV
                {
                    public const string NAME = "U_EVBERA_CREDITAPPV";
                    public const string DESCR = "Credit approval";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 1;
                }
                public static class Complete
                {
                    public const string NAME = "U_EVBERA_Complete";
                    public const string DESCR = "Complete";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 3;
                }
                public static class NotReqd
                {
                    public const string NAME = "U_EVBERA_NotReqd";
                    public const string DESCR = "Not required";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 3;
                }
                public static class ShipFrequency
                {
                    public const string NAME = "U_EVBERA_ShipFrequency";
                    public const string DESCR = "Shipping frequency";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 20;
                }
                #endregion
            }
        }


        /// <summary>
        /// Document-line fields for bolt count and bolt length. Unlike the other definitions here,
        /// these also carry a LONG_DESCR.
        /// </summary>
        public class TordeniaDocumentLineColumnsTT : TordeniaDocumentLineColumns
        {
            #region TT custom columns
            public static class BoltLngt
            {
                public const string NAME = "U_BOLTLNGT";
                public const string DESCR = "boltLngt";
                public const string LONG_DESCR = "BoltLngt";
                /// <summary>
                /// Declared as alpha text of at most 10 characters, so any numeric value is held as
                /// text in this field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const int SIZE = 10;
            }

            public static class NumBolt
            {
                public const string NAME = "U_NUMBOLT";
                public const string DESCR = "NumBolt";
                public const string LONG_DESCR = "NumBolt";
                /// <summary>
                /// Also alpha with size 10, so a count is held as text like the bolt length.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const int SIZE = 10;
            }
            #endregion
        }

        /// <summary>
        /// Sales-order extension with a single alpha field of up to 30 characters.
        /// </summary>
        public class TordeniaSalesOrderTableTT : TordeniaSalesOrderTable
        {
            /// <summary>
            /// Like the business-partner version, this hides the base Columns class and extends it.
            /// </summary>
            public new class Columns : TordeniaSalesOrderTable.Columns
            {
                #region Custom columns
                public static class Completion
                {
                    public const string NAME = "U_completion";
                    public const string DESCR = "Completion";
                    public const SboFieldType TYPE = SboFieldType.Alpha;
                    public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                    public const int SIZE = 30;
                }
                #endregion
            }
        }

    }
}
