/*
 * Production order statuses numbered 0 to 3 with display text, matching SboProductionOrderStatus
 * member for member, so a cast between the two keeps the status.
 */
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum BoProductionOrderStatusEnum
    {
        [Description("Planned")]
        boposPlanned = 0,
        [Description("Released")]
        boposReleased = 1,
        [Description("Closed")]
        boposClosed = 2,
        [Description("Cancelled")]
        boposCancelled = 3
    }
}
