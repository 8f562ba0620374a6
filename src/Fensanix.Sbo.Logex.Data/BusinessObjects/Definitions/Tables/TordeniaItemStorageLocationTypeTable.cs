using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Item storage location table (@TORDENIA_ISLT).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaItemStorageLocationTypeTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "@TORDENIA_ISLT";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "Item storage location type";

        /// <summary>
        /// Table name of history table.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_ISLT";

        #endregion

        #region Nested Types

        ///<inheritdoc />
        public class Columns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// Canceled.
            /// </summary>
            public static class Canceled
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Canceled";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Canceled";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 SIZE = 1;

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                #endregion
            }

            /// <summary>
            /// Code.
            /// </summary>
            public static class Code
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Code";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Code";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 SIZE = 50;

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                #endregion
            }

            /// <summary>
            /// Name.
            /// </summary>
            public static class Name
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Name";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Name";

                /// <summary>
                /// Type of field.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                #endregion
            }

            #endregion
        }
        #endregion
    }
}
