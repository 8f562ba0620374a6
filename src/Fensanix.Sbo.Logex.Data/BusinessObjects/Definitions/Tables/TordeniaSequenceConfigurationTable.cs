using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Sequence configuration table (@TORDENIA_SECO).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaSequenceConfigurationTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "@TORDENIA_SECO";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "Sequence configuration";

        /// <summary>
        /// Table name of history table.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_SECO";

        #endregion

        #region Nested Types

        ///<inheritdoc />
        public class Columns : SboUserTableMasterDataColumns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// The branch ID.
            /// </summary>
            public static class BranchID
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "U_BranchID";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Branch ID";

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;
                /// <summary>
                /// Size is zero because an integer user field takes no character length. Only
                /// alphanumeric fields in this table give a positive size. Changing this value does
                /// not widen the column; the field type decides its storage.
                /// </summary>
                public const Int32 SIZE = 0;

                /// <summary>
                /// The sub type of the field.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }

            /// <summary>
            /// The document type.
            /// </summary>
            public static class DocumentType
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "U_DocumentType";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Document Type";

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// The document type is kept as text up to twenty characters, not as a number.
                /// Codes that are longer than twenty characters will not fit, so widening this
                /// means changing the column in the database as well.
                /// </summary>
                public const Int32 SIZE = 20;

                /// <summary>
                /// The sub type of the field.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }

            /// <summary>
            /// The sequence code.
            /// </summary>
            public static class SequenceCode
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "U_SequenceCode";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Sequence Code";

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;
                /// <summary>
                /// Zero, for the same reason as the branch ID: an integer field has no length. The
                /// sequence code is stored as a number, so it can't hold leading zeros or letters.
                /// </summary>
                public const Int32 SIZE = 0;

                /// <summary>
                /// The sub type of the field.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }

            #endregion

        }
        #endregion

    }
}
