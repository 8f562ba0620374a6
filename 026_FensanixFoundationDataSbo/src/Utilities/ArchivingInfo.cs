namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Where the archive tables are read: TablePrefix is put before an archive table name, e.g.
    /// the name of an archive database with its separator; empty when the archive tables stand in
    /// the company database.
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
    }
}
