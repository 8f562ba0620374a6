/*
 * Abstract base for direct connections; it adds only a protected constructor.
 */
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo
{
    public abstract class TordeniaDbConnectionDirect : TordeniaDbConnection
    {
        protected TordeniaDbConnectionDirect()
        {
        }
    }
}
