using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the delivery type of a container
    /// </summary>
    [Flags]
    public enum TordeniaContainerDeliveryType : int
    {
        /// <summary>
        /// Values are stored as codes, so do not renumber existing members.
        /// </summary>
        Normal = 1,
        Express = 2
    }
}
