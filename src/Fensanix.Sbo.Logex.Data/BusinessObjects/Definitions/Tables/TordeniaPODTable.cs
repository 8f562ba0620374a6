using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The POD table (TORDENIA_PDHE).
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocument2Table.Columns))]
    public class TordeniaPODTable
    {
        #region Static Fields

        /// <summary>
        /// Name.
        /// </summary>
        public const string NAME = "TORDENIA_PDHE";

        /// <summary>
        /// Description.
        /// </summary>
        public const string DESCR = "POD";

		/// <summary>
		/// Inherited type.
		/// </summary>
		public static Type InheritedType = typeof(TordeniaDocument2Table);

        /// <summary>
        /// Archive table name.
        /// </summary>
        public const string ARCHIVE_NAME = "TORDENIA_AR_PDHE";

        /// <summary>
        /// Table definition XML.
        /// </summary>
        public const string TableDefXml =
            @"<TableDefXml name=""TORDENIA_PDHE"" objectName=""TordeniaPOD"" descr=""POD"" archivable=""true"">" +
            @"<inherits>TordeniaDocument2</inherits>" +
            @"<columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" />" +
            @"<columnDef name=""PODJobSequence"" type=""INTEGER"" propertyName=""PODJobSequence"" descr=""Job sequence number for the POD."" />" +
            @"<columnDef name=""RouteDocEntry"" type=""INTEGER"" propertyName=""RouteDocEntry"" descr=""The route this POD belongs to. Reference to TORDENIA_RTHE.DocEntry"" />" +
            @"<columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" nullable=""true"" propertyName=""CardCode"" descr=""The code of the customer. Reference to OCRD.CardCode"" />" +
            @"<columnDef name=""CardName"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""CardName"" descr=""The name of the customer."" />" +
            @"<columnDef name=""Address"" type=""NVARCHAR"" length=""255"" nullable=""true"" propertyName=""Address"" descr=""The address"" />" +
            @"<columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" />" +
            @"<foreignKey referencedTable=""TORDENIA_RTHE"" flags=""Default"">" +
            @"<column from=""RouteDocEntry"" to=""DocEntry"" />" +
            @"</foreignKey>" +
            @"<index>" +
            @"<column name=""RouteDocEntry"" />" +
            @"</index>" +
            @"</TableDefXml>";

        #endregion

        #region Nested Types

        ///<inheritdoc />
        public class Columns : TordeniaDocument2Table.Columns
        {
            #region Class Methods

            #endregion

            #region Nested Types

            /// <summary>
            /// The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)
            /// </summary>
            public class ObjType
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "ObjType";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 20;

                #endregion
            }

            /// <summary>
            /// Job sequence number for the POD.
            /// </summary>
            public class PODJobSequence
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "PODJobSequence";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "Job sequence number for the POD.";

                #endregion
            }

            /// <summary>
            /// The route this POD belongs to.
            /// </summary>
            public class RouteDocEntry
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "RouteDocEntry";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The route this POD belongs to. Reference to TORDENIA_RTHE.DocEntry";

                #endregion
            }

            /// <summary>
            /// The code of the customer. Reference to OCRD.CardCode
            /// </summary>
            public class CardCode
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "CardCode";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The code of the customer. Reference to OCRD.CardCode";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 15;

                #endregion
            }

            /// <summary>
            /// The name of the customer.
            /// </summary>
            public class CardName
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "CardName";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The name of the customer.";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 100;

                #endregion
            }

            /// <summary>
            /// The address
            /// </summary>
            public class Address
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "Address";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The address";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 255;

                #endregion
            }

            /// <summary>
            /// The status of the document. O - Open, C - Closed
            /// </summary>
            public class DocStatus
            {
                #region Static Fields

                /// <summary>
                /// Name.
                /// </summary>
                public const string NAME = "DocStatus";

                /// <summary>
                /// Description.
                /// </summary>
                public const string DESCR = "The document status. O - Open, C - Closed";

                /// <summary>
                /// Length.
                /// </summary>
                public const Int32 LENGTH = 1;

                /// <summary>
                /// Default value.
                /// </summary>
                public const String DEFAULT_VALUE = "O";

                #endregion
            }

            #endregion
        }
        #endregion
    }
}
