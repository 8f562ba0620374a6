using System.Data;
using System.Data.Common;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// A transaction of the DI API company behind an SBO connection: it is started when the object
    /// is made and ended by Commit or Rollback.
    /// </summary>
    public class SboTransaction : DbTransaction
    {
        private readonly SboConnection m_connection;

        public SboTransaction(SboConnection connection)
        {
            m_connection = connection;
            m_connection.Company.StartTransaction();
        }

        public override void Commit()
        {
            m_connection.Company.EndTransaction(BoWfTransOpt.wf_Commit);
        }

        public override void Rollback()
        {
            m_connection.Company.EndTransaction(BoWfTransOpt.wf_RollBack);
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
        }

        /// <summary>
        /// The DI API sets no isolation level of its own.
        /// </summary>
        public override IsolationLevel IsolationLevel
        {
            get { return IsolationLevel.Unspecified; }
        }
    }
}
