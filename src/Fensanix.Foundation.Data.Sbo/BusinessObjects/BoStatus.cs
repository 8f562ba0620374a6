/*
 * Document statuses numbered 0 to 3, each with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum BoStatus
    {
        [Description("Open")]
        bost_Open = 0,
        [Description("Closed")]
        bost_Close = 1,
        [Description("Paid")]
        bost_Paid = 2,
        [Description("Deliverd")]
        bost_Delivered = 3
    }
}
