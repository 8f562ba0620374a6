/*
 * Describes TORDENIA_UFLN, a table of feedback link URLs. It inherits only the internal key
 * columns and adds one Url column. TORDENIA_UFRC records point at a link through its InternalKey.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Descriptions of the inherited internal key columns come from
    /// TordeniaDataInternalKeyColumnsV2Table.Columns.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaUserFeedbackLinkTable
    {
        /// <summary>
        /// Referenced by name from the foreign key in TORDENIA_UFRC. Renaming it requires changing that
        /// reference too.
        /// </summary>
        public const string NAME = "TORDENIA_UFLN";
        public const string DESCR = "TORDENIA user feedback links";
        /// <summary>
        /// Marked not archivable, and Url is non-nullable, so every link row has to carry a URL.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_UFLN\" objectName=\"TordeniaUserFeedbackLink\" descr=\"TORDENIA user feedback links\" archivable=\"false\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"Url\" type=\"VARCHAR\" length=\"-1\" propertyName=\"Url\" descr=\"The feedback link\" /></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The user feedback link URL
            /// </summary>
            public class Url
            {
                public const string NAME = "Url";
                public const string DESCR = "The feedback link";
                /// <summary>
                /// Copies the XML length="-1" of this VARCHAR column.
                /// </summary>
                public const int LENGTH = -1;
            }
        }
    }
}
