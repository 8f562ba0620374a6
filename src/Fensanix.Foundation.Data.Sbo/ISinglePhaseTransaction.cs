using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Transaction participant that exposes its underlying system transaction.
    /// </summary>
    internal interface ISinglePhaseTransaction
    {
        /// <summary>
        /// Gets the underlying transaction.
        /// </summary>
        Transaction BaseTransaction { get; }
    }
}
