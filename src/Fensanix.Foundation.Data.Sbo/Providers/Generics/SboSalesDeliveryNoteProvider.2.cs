using SAPbobsCOM;

using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// This abstract class defines the base class for sales delivery note provider of the standard business objects.
    /// </summary>
    /// <typeparam name="T">The type of the SbO business object.</typeparam>
    /// <typeparam name="S">The type of the SbO business object line.</typeparam>
    public abstract class SboSalesDeliveryNoteProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboSalesDeliveryNote<S>, new()
        where S : SboSalesDeliveryNoteLine, new()
    {
        /// <summary>
        /// Initializes a new instance of the &lt;SboSalesDeliveryNoteProvider&lt;T, S&gt;&gt; class.
        /// </summary>		
        protected SboSalesDeliveryNoteProvider()
            : base() { }
    }
}
