/*
 * Two issue methods with display text; SboIssueMethod takes its member values from these.
 */
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum BoIssueMethod
    {
        [Description("Backflush")]
        im_Backflush = 0,

        [Description("Manual")]
        im_Manual = 1
    }
}
