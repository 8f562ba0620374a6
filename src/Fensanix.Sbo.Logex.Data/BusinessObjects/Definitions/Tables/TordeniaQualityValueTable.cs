/*
 * Describes the TORDENIA_QUVA table, where each row stores one captured quality value. A row holds
 * the quality type code, the moment of capture, the value text with its convertor, and an optional
 * link to a document by type and entry. Its key columns come from TordeniaDataInternalKeyColumnsV2
 * through the inherits element, InheritedType and the base of Columns. TableDefXml and the Columns
 * constants describe the same columns and must agree in names, lengths and defaults.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaQualityValueTable
    {
        public const string NAME = "TORDENIA_QUVA";

        public const string DESCR = "Quality values";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// BaseType and BaseEntry are both nullable, so a quality value can be stored with no
        /// linked document. When the link is set, the pair names a document by its type code and
        /// its DocEntry.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_QUVA"" objectName=""TordeniaQualityValue"" descr=""Quality values"">" +
	@"<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
	@"<columnDef name=""QualityTypeCode"" type=""NVARCHAR"" length=""50"" propertyName=""QualityTypeCode"" descr=""Reference to @TORDENIA_QUTY.Code"" />" +
	@"<columnDef name=""MomentOfCapture"" type=""NVARCHAR"" length=""8"" default=""N"" propertyName=""MomentOfCapture"" descr=""The moment of capture"" />" +
	@"<columnDef name=""QualityValue"" type=""NVARCHAR"" length=""254"" propertyName=""QualityValue"" descr=""The quality value"" />" +
	@"<columnDef name=""ValueConvertor"" type=""NVARCHAR"" length=""8"" propertyName=""ValueConvertor"" descr=""The value convertor"" />" +
	@"<columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" />" +
	@"<columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" />" +
@"</TableDefXml>";

        public new class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class QualityTypeCode
            {
                public const string NAME = "QualityTypeCode";

                public const string DESCR = "Reference to @TORDENIA_QUTY.Code";

                public const int LENGTH = 50;
            }

            public class MomentOfCapture
            {
                public const string NAME = "MomentOfCapture";

                public const string DESCR = "The moment of capture";

                public const int LENGTH = 8;

                public const string DEFAULT_VALUE = "N";
            }

            public class QualityValue
            {
                public const string NAME = "QualityValue";

                public const string DESCR = "The quality value";

                public const int LENGTH = 254;
            }

            public class ValueConvertor
            {
                public const string NAME = "ValueConvertor";

                public const string DESCR = "The value convertor";

                public const int LENGTH = 8;
            }

            public class BaseType
            {
                public const string NAME = "BaseType";

                public const string DESCR = "The type of the document this line is linking to.";

                public const int LENGTH = 20;
            }

            public class BaseEntry
            {
                /// <summary>
                /// BaseEntry has no LENGTH constant because it is an INTEGER column; in this table
                /// only the text columns carry one.
                /// </summary>
                public const string NAME = "BaseEntry";

                public const string DESCR = "The docentry of the document this line is linking to.";
            }
        }
    }
}
