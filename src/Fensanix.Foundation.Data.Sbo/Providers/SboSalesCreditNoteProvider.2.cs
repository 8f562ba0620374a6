/*
 * Closes the generic sales credit note provider over SboSalesCreditNote and its line type and adds
 * only constructors. The connection overload sets the inherited Connection after the base
 * constructor runs.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSalesCreditNoteProvider : SboSalesCreditNoteProvider<SboSalesCreditNote, SboSalesCreditNoteLine>
    {
        public SboSalesCreditNoteProvider()
            : base()
        {
        }

        public SboSalesCreditNoteProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }
    }
}
