/*
 * Adds one flag column to SboPaymentTermsTypeTable's definition. The Columns class hides the base
 * one and derives from it, so the inherited columns stay reachable next to AutoGenPicklist.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPaymentTermsTypeTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboPaymentTermsTypeTable
    {
        #region Public Properties

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboPaymentTermsTypeTable.Columns
        {
            /// <summary>
            /// Unlike most column classes in these files it is not static, so other types can
            /// derive from it.
            /// </summary>
            public class AutoGenPicklist
            {
                public const string NAME = "U_TORDENIA_AUTOGEN_PL";
                public const string DESCR = "Auto. generate pick list";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// The default "N" fits the one-character width set by SIZE.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        } // Columns.

        #endregion Public Properties
    } // Table.
} // Namespace.
