/*
 * Provides the view name, a description and two column names, DocEntry and ObjType, for the
 * reception remarks view. Unlike the line remarks view, it has no LineNum.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaReceptionRemarksViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_RECEPTION_REMARKS";
        public const string DESCR = "The Tordenia reception Remarks";

        public static class Columns
        {
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

        }
    }
}
