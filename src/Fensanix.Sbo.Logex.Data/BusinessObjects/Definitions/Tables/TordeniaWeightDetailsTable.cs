using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Weight details table (TORDENIA_WDET).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaWeightDetailsTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "TORDENIA_WDET";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "Weight details";

        /// <summary>
        /// Inherited type.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// Archive table name.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_WDET";

        /// <summary>
        /// Table definition XML.
        /// </summary>
        public const string TableDefXml =
            @"<TableDefXml name=""TORDENIA_WDET"" objectName=""TordeniaWeightDetails"" descr=""Weight details"" archivable=""true"">" +
            @"<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
            @"<columnDef name=""ObjType"" type=""NVARCHAR"" length=""32"" propertyName=""ObjType"" descr=""Object type"" />" +
            @"<columnDef name=""DocEntry"" type=""INTEGER"" propertyName=""DocEntry"" descr=""Doc entry"" />" +
            @"<columnDef name=""LineNum"" type=""INTEGER"" nullable=""true"" propertyName=""LineNum"" descr=""Line number"" />" +
            @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Item code"" />" +
            @"<columnDef name=""ItriKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItriKey"" descr=""Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey"" />" +
            @"<columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity"" />" +
            @"<columnDef name=""Weight"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Weight"" descr=""Weight"" />" +
            @"<index>" +
            @"<column name=""DocEntry"" />" +
            @"</index>" +
            @"</TableDefXml>";

        #endregion

        #region Nested Types

        ///<inheritdoc />
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// Fieldtype redefinition.
            /// </summary>
            public new class ObjType
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ObjType";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Object type";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 32;

                #endregion
            }

            /// <summary>
            /// The doc entry.
            /// </summary>
            public class DocEntry
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "DocEntry";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Doc entry";

                #endregion
            }

            /// <summary>
            /// The line number.
            /// </summary>
            public class LineNum
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "LineNum";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Line number";

                #endregion
            }

            /// <summary>
            /// The code of the item. Reference to OITM.ItemCode
            /// </summary>
            public class ItemCode
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ItemCode";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Item code";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 50;

                #endregion
            }

            /// <summary>
            /// The reference to the storage location item transaction info (TORDENIA_ITRI.InternalKey).
            /// </summary>
            public class ItriKey //Reference to TORDENIA_ITRI.InternalKey
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ItriKey";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Item transactional information (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";

                #endregion
            }

            /// <summary>
            /// The quantity.
            /// </summary>
            public class Quantity
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Quantity";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Quantity";

                #endregion
            }

            /// <summary>
            /// The weight.
            /// </summary>
            public class Weight
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Weight";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Weight";

                #endregion
            }

            #endregion
        }
        #endregion
    }
}
