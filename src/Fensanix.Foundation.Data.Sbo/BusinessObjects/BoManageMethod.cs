/*
 * Two item manage methods, each with display text; SboItemManageMethod takes its values from these
 * members.
 */
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum BoManageMethod
    {           
        [Description("OnEveryTransaction ")]
        bomm_OnEveryTransaction = 0,

        [Description("OnReleaseOnly")]
        bomm_OnReleaseOnly = 1
    }
}
