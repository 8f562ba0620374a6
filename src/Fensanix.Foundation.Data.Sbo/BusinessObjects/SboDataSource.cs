/*
 * Data source kinds with implicit values 0 to 7; inserting a member renumbers every one after it.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum SboDataSource
    {
        ThroughUI,
        ByObserver,
        ByImplementationDll,
        Upgrade,
        Import,
        AutoSummary,
        DataDocument,
        Unknown
    }
}
