using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Link location - Put away zone table (TORDENIA_LLPZ).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
    public class TordeniaLinkLocationPutAwayZoneTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "TORDENIA_LLPZ";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "Link location - Put away zone";

        /// <summary>
        /// Inherited type.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);

        /// <summary>
        /// Table definition XML.
        /// </summary>
        public const string TableDefXml =
            @"<TableDefXml name=""TORDENIA_LLPZ"" objectName=""TordeniaLinkLocationPutAwayZone"" descr=""Link location - Put away zone"">" +
            @"<inherits>TordeniaUserTableMasterDataLine</inherits>" +
            @"<columnRedef name=""ParentCode"" length=""50"" descr=""Reference to TORDENIA_OSSL.Code"" />" +
            @"<columnDef name=""PutAwayZone"" type=""NVARCHAR"" length=""50"" propertyName=""PutAwayZone"" descr=""Reference to @TORDENIA_PAZO.Code"" />" +
            @"<columnDef name=""SortPickSequenceDescending"" type=""CHAR"" length=""1"" default=""N"" propertyName=""SortPickSequenceDescending"" descr=""Specifies whether to sort Descending. N - Ascending, Y - Descending"" />" +
            @"<columnDef name=""Sequence"" type=""INTEGER"" propertyName=""Sequence"" descr=""The sequence for the put away zone, linked to the location."" />" +
            @"<columnDef name=""BelongsTo"" type=""CHAR"" length=""1"" default=""N"" propertyName=""BelongsTo"" descr=""Specifies whether the location belongs to the put away zone."" />" +
            @"<foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default"">" +
            @"<column from=""ParentCode"" to=""Code"" />" +
            @"</foreignKey>" +
            @"</TableDefXml>";

        #endregion

        #region Nested Types

        ///<inheritdoc />
        public class Columns : TordeniaUserTableMasterDataLineTable.Columns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// Code of StorageLocation. Reference to TORDENIA_OSSL.Code
            /// </summary>
            public new class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
            {
                #region Static Fields

                /// <summary>
                /// Description.
                /// </summary>
        		public new const string DESCR = "Reference to TORDENIA_OSSL.Code";

                /// <summary>
                /// Length.
                /// </summary>
        		public new const int LENGTH = 50;

                #endregion
            }

            /// <summary>
            /// Code of PutAwayZone. Reference to @TORDENIA_PAZO.Code
            /// </summary>
            public class PutAwayZone
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "PutAwayZone";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Reference to @TORDENIA_PAZO.Code";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 50;

                #endregion
            }

            /// <summary>
            /// Determines whether to sort Descending.
            /// </summary>
            public class SortPickSequenceDescending
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "SortPickSequenceDescending";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Specifies whether to sort Descending. N - Ascending, Y - Descending";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 1;

                /// <summary>
                /// Default value.
                /// </summary>
                public const String DEFAULT_VALUE = "N";

                #endregion
            }

            /// <summary>
            /// Sequence.
            /// </summary>
            public class Sequence
            {
                #region Static Fields

                /// <summary>
                /// Name
                /// </summary>
                public const string NAME = "Sequence";

                /// <summary>
                /// Description
                /// </summary>
                public const string DESCR = "The sequence for the put away zone, linked to the location.";

                #endregion
            }

            /// <summary>
            /// Describes whether the location belongs to the put away zone visually on the grid or not.
            /// </summary>
            public class BelongsTo
            {
                #region Static Fields

                /// <summary>
                /// Name
                /// </summary>
                public const string NAME = "BelongsTo";

                /// <summary>
                /// Description
                /// </summary>
                public const string DESCR = "Specifies whether the location belongs to the put away zone.";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 1;

                /// <summary>
                /// Default value.
                /// </summary>
                public const String DEFAULT_VALUE = "N";

                #endregion
            }

            #endregion
        }
        #endregion
    }
}
