/*
 * Declares only a write-only connection property for invoice handling.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.InvoiceController
{
    public interface IInvoiceController
    {
        TordeniaDbConnection Connection { set; }
    }
}
