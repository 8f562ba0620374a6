/*
 * Exposes the System.Transactions transaction behind a single-phase transaction object.
 */
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo
{
	internal interface ISinglePhaseTransaction
	{
		Transaction BaseTransaction { get; }
	}
}
