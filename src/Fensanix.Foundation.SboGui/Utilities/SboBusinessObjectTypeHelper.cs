using Fensanix.Foundation.SboGui;
using SAPbobsCOM;

namespace Fensanix.Foundation.SboGui.Utilities
{
    /// <summary>
    /// Helper class for convert Business Object Types to string and back
    /// </summary>
    public static class SboBusinessObjectTypeHelper
    {
        /// <summary>
        /// Returns the Business Object Type as String of the given SboBusinessObjectType.
        /// </summary>
        /// <param name="type">The SboBusinessObjectType.</param>
        /// <returns></returns>
        public static string BusinessObjectTypeAsString(SboBusinessObjectType type)
        {
            return ((int)type).ToString();
        }
    }
}
