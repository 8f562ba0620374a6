using System;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Which tables a query reads: the live tables, the archive tables or both. The callers name
    /// the same flag in several ways; a name that reads both (e.g. TraceabilityLog) holds both flags.
    /// </summary>
    [Flags]
    public enum ArchiveUse
    {
        None = 0,

        /// <summary>
        /// The live (active, original) tables.
        /// </summary>
        Live = 1,
        StandardOnly = Live,
        NonArchivedOnly = Live,
        OriginalDb = Live,
        ActiveTables = Live,

        /// <summary>
        /// The archive tables (TORDENIA_AR_*, behind ArchivingInfo.TablePrefix).
        /// </summary>
        Archive = 2,
        ArchiveOnly = Archive,
        ArchiveDb = Archive,
        ArchivedTables = Archive,
        IncludeArchiveData = Archive,
        ArchiveTablesAvailableForSelect = Archive,
        ScanForArchivedDocuments = Archive,
        AggregatingReports = Archive,
        Queries = Archive,
        Reading = Archive,
        Read = Archive,
        SAP = Archive,

        /// <summary>
        /// Live and archive tables: the archived traceability log is read beside the live one.
        /// </summary>
        TraceabilityLog = Live | Archive,

        /// <summary>
        /// The company's archiving without its general look-up (ARCHCTRL.AR-GLA): the forms read the live tables.
        /// </summary>
        HeaderOnly = Live,

        /// <summary>
        /// With the general look-up: documents are looked for in the live tables, then in the archive.
        /// </summary>
        HeaderAndLine = Live | Archive
    }

    public static class ArchiveUseExtensions
    {
        /// <summary>
        /// True when every flag of <paramref name="flag"/> is set in <paramref name="use"/>.
        /// </summary>
        public static bool Has(this ArchiveUse use, ArchiveUse flag)
        {
            return (use & flag) == flag;
        }
    }
}
