/*
 * Provides purchase return documents with typed lines, taking every document operation from
 * SboDocumentProvider.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics {
    /// <summary>
    /// T is the return document over lines S; both need public parameterless constructors, as new()
    /// requires.
    /// </summary>
    public abstract class SboPurchaseReturnProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseReturn<S>, new()
        where S : SboPurchaseReturnLine, new()
    {
        protected SboPurchaseReturnProvider() {
        }
    }
}
