/*
 * Declares archiving into a named database and a check of archive table structure. Both report
 * progress through a callback taking a string, a flag and a number.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    /// <summary>
    /// Inherits IDisposable, so whoever owns an instance should dispose it, for example with a
    /// using block.
    /// </summary>
    public interface IArchivingController : IDisposable
    {
        TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        void ExecuteArchiving(string archiveDatabase, int daysToKeepLive, Action<String, bool, int> progressReport);

        void VerifyArchiveTablesStructure(String archiveDatabase, TordeniaDictionary<String, ArchiveTableAction> tablesToCreate, TordeniaDictionary<string, System.Collections.Generic.List<ArchiveTableAction>> tablesToUpdate, Action<String, bool, int> progressReport);
    }
}
