/*
 * Holds one internal string constant, UIAPrefix.
 */
namespace Fensanix.Foundation.WinGui
{
    internal class Constants
    {
        #region Properties
        internal const string UIAPrefix = "uia_";
        #endregion
    }
}
