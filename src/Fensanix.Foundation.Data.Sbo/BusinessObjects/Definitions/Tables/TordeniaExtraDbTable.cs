/*
 * Describes TORDENIA_EXDB, a list of extra databases in which each row holds one catalog name of
 * up to 128 characters, on top of the internal key columns inherited from
 * TordeniaDataInternalKeyColumnsV1.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaExtraDbTable
    {
        public const string NAME = "TORDENIA_EXDB";
        public const string DESCR = "<void>";
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_EXDB\" objectName=\"TordeniaExtraDb\" descr=\"List of extra databases\"><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=\"ExtraDb\" type=\"NVARCHAR\" length=\"128\" propertyName=\"ExtraDb\" descr=\"The catalog name of the extra db\" /></TableDefXml>";

        /// <summary>
        /// Names the same base as the &lt;inherits&gt; element, so the key columns come from
        /// TordeniaDataInternalKeyColumnsV1 and are not listed in TableDefXml.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            /// <summary>
            /// The catalog name of the extra db
            /// </summary>
            public class ExtraDb
            {
                public const string NAME = "ExtraDb";
                public const string DESCR = "The catalog name of the extra db";
            }

        }

    }
}
