using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Represents an single process transaction in the SBO database.
    /// </summary>
    internal class SboEnlistmentTransaction : ISinglePhaseNotification, ISinglePhaseTransaction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Local copy to not have to convert every time.
        /// </summary>
        private SboConnection m_connection;

        /// <summary>
        /// Store the base transaction to be able to return it as the base.
        /// </summary>
        private Transaction m_baseTransaction;

        /// <summary>
        /// Local copy of the transaction;
        /// </summary>
        private SboTransaction m_transaction;

        #region Private functions

        /// <summary>
        /// Commits the transaction on the Core SBO API addon and return the connection to the pool.
        /// </summary>        
        private void Commit()
        {
            // Runs during the commit phase or SinglePhaseCommit; the connection is released in the finally
            // block even if the commit throws.
            s_log.Debug("Commiting the transaction.");

            try
            {
                m_transaction.Commit();
            }
            finally
            {
                // Pooled connections go back to the pool; others just drop the transaction link so
                // they can start another one.
                if (m_connection.IsPoolingConnection)
                {
                    // return the connection (and rollback if required)
                    SboConnectionPool.ReturnConnection(m_connection);
                }
                else
                {
                    // the connection was not in the pool
                    m_connection.TransactionIdentifier = null;
                    m_connection.CurrentTransaction = null;    
                }
            }

            s_log.Debug("The connection is returned to the pool.");
        }

        /// <summary>
        /// Rolls the transaction back on the Core SBO API addon and return the connection to the pool.
        /// </summary>        
        private void Rollback()
        {
            s_log.Debug("Rolling back the transaction.");

            // Unlike Commit there is no finally here, so if the rollback throws the connection
            // keeps its transaction state.
            m_transaction.Rollback();

            if (m_connection.IsPoolingConnection)
            {
                // return the connection and perform a rollback
                SboConnectionPool.ReturnConnection(m_connection, true);
            }
            else
            {
                // the connection was not in the pool
                m_connection.TransactionIdentifier = null;
                m_connection.CurrentTransaction = null;
            }

            s_log.Warn("Transaction is rolled back.");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SboEnlistmentTransaction"/> class.
        /// </summary>
        /// <param name="conn">The SBO connection.</param>
        /// <param name="transaction">The transaction.</param>
        public SboEnlistmentTransaction(SboConnection conn, Transaction transaction)
        {
            s_log.Debug("Creating enlistment transaction. Trying to start a new transaction now.");
            m_baseTransaction = transaction;

            // The connection always starts the transaction with the association of this AddOn.
            // This class is used by the TransactionScope open so we need to make this work without
            // the people having access to the SboTransaction.
            m_connection = conn;
            // The transaction starts as soon as the enlistment is created, so work on the
            // connection afterwards is part of it.
            m_transaction = (SboTransaction)m_connection.BeginTransaction();

            s_log.Debug("The transaction is enlisted and started");
        }

        #endregion

        #region IEnlistmentNotification Members

        /// <summary>
        /// Flags that we are commiting the transaction.
        /// </summary>
        /// <param name="enlistment">The enlistment.</param>
        public void Commit(Enlistment enlistment)
        {
            // The real commit runs here, once every participant has prepared.
            try
            {
                Commit();
            }
            catch (System.Exception ex)
            {
                s_log.Error("Error committing ", ex);
            }
            enlistment.Done(); // Do the housekeeping if needed.
        }

        /// <summary>
        /// Called when the outcome of the transaction is in doubt.
        /// </summary>
        /// <param name="enlistment">The enlistment.</param>
        public void InDoubt(Enlistment enlistment)
        {
            enlistment.Done(); // Do the housekeeping if needed.
        }
        
        /// <summary>
        /// Prepares the specified preparing enlistment.
        /// </summary>
        /// <param name="preparingEnlistment">The preparing enlistment.</param>
        public void Prepare(PreparingEnlistment preparingEnlistment)
        {
            try
            {
                // Work is committed in the commit phase, so a later failure in another
                // participant can still roll it back.
                preparingEnlistment.Prepared(); // Flag that we are ready.
            }
            catch (System.Exception ex)
            {              
                s_log.Error("Error preparing ", ex);
                
                // A failure here is reported to the coordinator by forcing the whole transaction
                // to roll back instead of throwing.
                preparingEnlistment.ForceRollback(ex);
            }
        }

        /// <summary>
        /// Rollbacks the specified enlistment.
        /// </summary>
        /// <param name="enlistment">The enlistment.</param>
        public void Rollback(Enlistment enlistment)
        {
            Rollback();
            enlistment.Done(); // Do the housekeeping if needed.
        }

        /// <summary>
        /// Singles the phase commit.
        /// </summary>
        /// <param name="singlePhaseEnlistment">The single phase enlistment.</param>
        public void SinglePhaseCommit(SinglePhaseEnlistment singlePhaseEnlistment)
        {
            try
            {
                Commit();
                singlePhaseEnlistment.Committed();
            }
            catch (System.Exception ex)
            {                
                s_log.Error("Error SinglePhaseCommit ", ex);

                // Failure is reported as aborted to the transaction manager rather than thrown to
                // the caller.
                singlePhaseEnlistment.Aborted(ex);
            }
        }

        #endregion

        #region ISinglePhaseTransaction Members

        /// <summary>
        /// Gets the base transaction.
        /// </summary>
        /// <value>The base transaction.</value>
        Transaction ISinglePhaseTransaction.BaseTransaction
        {
            get
            {
                return m_baseTransaction;
            }
        }

        #endregion
    }
}
