/*
 * Holds two integers, DbVersion and BranchVersion, as a user-table record mapped to TORDENIA_DBVE,
 * with TordeniaDbVersionProvider named in its attributes. Both properties only store and return
 * their backing fields, with no validation or range checks, and both default to 0.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects {
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.Providers;


    [SboObjectType("TORDENIA_DBVE")]
    [SboTableDefinition("TORDENIA_DBVE")]
    [SboBusinessObject(typeof(TordeniaDbVersionProvider), true)]
    public class TordeniaDbVersion : TordeniaUserTableMasterData {

        private int m_dbVersion;

        private int m_branchVersion;
        public TordeniaDbVersion()
        {
        }

        [SboColumnDefinition("DbVersion")]
        public int DbVersion
        {
            get { return m_dbVersion; }
            set { m_dbVersion = value; }
        }

        [SboColumnDefinition("BranchVersion")]
        public int BranchVersion
        {
            get { return m_branchVersion; }
            set { m_branchVersion = value; }
        }
    }
}
