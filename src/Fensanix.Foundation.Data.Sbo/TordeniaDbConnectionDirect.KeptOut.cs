/*
 * Abstract subclass of TordeniaDbConnection that adds no state and has only a protected
 * constructor.
 */
namespace Fensanix.Foundation.Data.Sbo
{
    public abstract class TordeniaDbConnectionDirect : TordeniaDbConnection
    {
        protected TordeniaDbConnectionDirect()
        {
        }
    }
}
