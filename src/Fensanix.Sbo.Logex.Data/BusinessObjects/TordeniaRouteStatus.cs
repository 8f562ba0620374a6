using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the status of a route
    /// </summary>
    [Flags]
    public enum TordeniaRouteStatus : int
    {
        /// <summary>
        /// PODPending (3) is sequential and shares bits with NotReleased and Released, so compare
        /// statuses by equality.
        /// </summary>
        NotReleased = 1,
        Released = 2,
        PODPending = 3,
        Closed = 4
    }
}
