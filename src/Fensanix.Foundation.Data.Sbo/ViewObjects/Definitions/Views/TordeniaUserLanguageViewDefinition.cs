/*
 * Holds the OLNG table name and its column names as constants in nested classes, one class per
 * column, each exposing its name through NAME. CultureName is the only column whose name carries a
 * prefix.
 */
namespace Fensanix.Foundation.Data.Sbo.ViewObjects.Definitions.Views
{
    public class TordeniaUserLanguageViewDefinition
    {
        public const string NAME = "OLNG";
        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }
            public static class CultureName
            {
                public const string NAME = "U_TORDENIA_CULT";
            }
            public static class Name
            {
                public const string NAME = "Name";
            }
            public static class ShortName
            {
                public const string NAME = "ShortName";
            }
        }
    }
}
