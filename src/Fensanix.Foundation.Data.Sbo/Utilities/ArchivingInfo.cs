using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Where the archive tables are read: TablePrefix is put before an archive table name, e.g.
    /// the name of an archive database with its separator; empty when the archive tables stand in
    /// the company database. Use tells which tables (live, archive or both) a query reads.
    /// </summary>
    public class ArchivingInfo
    {
        public static readonly ArchivingInfo GI = new ArchivingInfo();

        private string m_tablePrefix = string.Empty;

        public string TablePrefix
        {
            get { return m_tablePrefix; }
            set { m_tablePrefix = value ?? string.Empty; }
        }

        /// <summary>
        /// Live tables only until the archiving settings are read.
        /// </summary>
        public ArchiveUse Use { get; set; } = ArchiveUse.Live;

        /// <summary>
        /// Sets TablePrefix for an archive database (SQL Server, schema dbo) or schema (HANA); null
        /// or empty means the archive tables stand in the company database.
        /// </summary>
        public void Set(string archiveDb, DbTool dbTool)
        {
            string prefix = null;
            if (!string.IsNullOrEmpty(archiveDb))
            {
                var sql = dbTool.GetQueryBuilder(false);
                prefix = dbTool.DbServerType == DbServerType.HANA ? sql.AsIdentifier(archiveDb) + "." : sql.AsIdentifier(archiveDb) + ".dbo.";
            }
            TablePrefix = prefix;
        }

        /// <summary>
        /// A copy reading the same archive location with another use.
        /// </summary>
        public ArchivingInfo Derive(ArchiveUse use)
        {
            return new ArchivingInfo { TablePrefix = TablePrefix, Use = use };
        }
    }
}
