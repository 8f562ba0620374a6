/*
 * Names the TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO view with NAME and DESCR and lists its four
 * column names as nested constant classes under Columns. The value "ReasonName" is the same string
 * used for the Reason column of the status-change traceability definition.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaTraceabilityDocumentLineInfo {
        public const string NAME = "TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO";
        public const string DESCR = "The Tordenia document line info for traceability";

        public static class Columns {
            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class LineNum {
                public const string NAME = "LineNum";
            }

            public static class ReasonName {
                public const string NAME = "ReasonName";
            }

            public static class ObjType {
                public const string NAME = "ObjType";
            }
        }
    }
}
