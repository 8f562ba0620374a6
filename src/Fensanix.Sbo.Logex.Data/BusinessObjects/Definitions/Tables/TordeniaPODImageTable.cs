using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The POD Image table (TORDENIA_PDIM).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaPODImageTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "TORDENIA_PDIM";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "Images linked to POD";

        /// <summary>
        /// Inherited type.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// Table definition XML.
        /// </summary>
        public const string TableDefXml =
            @"<TableDefXml name=""TORDENIA_PDIM"" objectName=""TordeniaPODImage"" descr=""Images linked to POD"">" +
            @"<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
            @"<columnDef name=""ImagePath"" type=""NVARCHAR"" length=""254"" propertyName=""ImagePath"" descr=""The path to the image."" />" +
            @"<columnDef name=""BaseEntry"" type=""INTEGER"" propertyName=""BaseEntry"" descr=""The docentry of the POD."" />" +
            @"<columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the POD line. When this is NULL, it is linked to the header line."" />" +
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
            /// The path to the image.
            /// </summary>
            public class ImagePath
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ImagePath";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The path to the image.";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 254;

                #endregion
            }

            /// <summary>
            /// The docentry of the POD.
            /// </summary>
            public class BaseEntry
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "BaseEntry";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The docentry of the POD.";

                #endregion
            }

            /// <summary>
            /// The linenum of the POD line.
            /// </summary>
            public class BaseLine
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "BaseLine";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The linenum of the POD line. When this is NULL, it is linked to the header line.";

                #endregion
            }

            #endregion

        }
        #endregion
    }
}
