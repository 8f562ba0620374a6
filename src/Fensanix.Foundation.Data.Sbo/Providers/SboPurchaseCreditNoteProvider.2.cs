/*
 * Closes the generic purchase credit note provider over SboPurchaseCreditNote and its line type
 * and adds only constructors. The connection overload sets the inherited Connection after the base
 * constructor runs.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseCreditNoteProvider : SboPurchaseCreditNoteProvider<SboPurchaseCreditNote, SboPurchaseCreditNoteLine>
    {
        public SboPurchaseCreditNoteProvider()
            : base()
        {
        }

        public SboPurchaseCreditNoteProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }
    }
}
