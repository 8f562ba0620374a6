/*
 * Holds the names for the recursive location view: a plain NAME, the PARENT_NAME and CHILD_NAME
 * strings, and four column names.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaRecursiveLocationViewDefinition
    {
        /// <summary>
        /// NAME is Locations, not an upper-case TORDENIA_ name like the other definitions.
        /// PARENT_NAME and CHILD_NAME are further plain strings beside it.
        /// </summary>
        public const string NAME = "Locations";
        public const string PARENT_NAME = "Parent";
        public const string CHILD_NAME = "Child";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }

            /// <summary>
            /// Level and ParentCode are columns alongside Code and Name.
            /// </summary>
            public static class Level
            {
                public const string NAME = "Level";
            }

            public static class Name
            {
                public const string NAME = "Name";
            }

            public static class ParentCode
            {
                public const string NAME = "ParentCode";
            }
        }
    }
}
