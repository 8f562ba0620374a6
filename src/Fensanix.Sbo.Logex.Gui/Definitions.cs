/*
 * Holds the fallback icon's image-list key and the code and name that both root nodes use.
 */
namespace Fensanix.Sbo.Logex.Gui
{
    partial class OseTreeView
    {
        public static class Definitions
        {
            public const string DEFAULT_ICON_KEY = "DefaultIcon";
            public const string ROOT_NODE_KEY = "RootNode";
        }
    }
}
