/*
 * Extends the business-object provider contract with a call that returns a new line added to a
 * given document.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    [System.CLSCompliant(false)]
    public interface ISboDocumentProvider: ISboBOProvider, ISboProvider
    {
        [System.CLSCompliant(false)]
        SboDocumentLine GetNewAddedBaseDocumentLine(ISboDocument doc);
    }
}
