/*
 * Describes TORDENIA_FEBA, which stores feedback as XML text in one nullable VARCHAR column, on
 * top of the V2 internal key columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaFeedbackTable
    {
        public const string NAME = "TORDENIA_FEBA";
        public const string DESCR = "Feedback data";
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_FEBA\" objectName=\"TordeniaFeedback\" descr=\"Feedback data\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"XmlData\" type=\"VARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"XmlData\" descr=\"Xml data\" /></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Xml data
            /// </summary>
            public class XmlData
            {
                public const string NAME = "XmlData";
                public const string DESCR = "Xml data";
                /// <summary>
                /// The -1 is copied from the XML length attribute and is not a character count, so
                /// code that checks or cuts values by LENGTH must handle it apart from positive
                /// lengths.
                /// </summary>
                public const int LENGTH = -1;
            }

        }

    }
}
