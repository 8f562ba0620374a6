/*
 * Provides the view name, a description and five column names for the reception line remarks view.
 * The reference columns DocEntry, ObjType and LineNum sit alongside ItemCode and FreeTxt.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaReceptionLineRemarksViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_RECEPTION_LINE_REMARKS";
        public const string DESCR = "The Tordenia reception puchase line remarks";

        public static class Columns
        {
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// FreeTxt keeps its abbreviated spelling. It is the only text column this view names.
            /// </summary>
            public static class FreeTxt
            {
                public const string NAME = "FreeTxt";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }
        }
    }
}
