using SAPbobsCOM;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// This abstract class defines the base class for production issue provider of the standard business objects.
    /// </summary>
    /// <typeparam name="T">The type of the SbO business object.</typeparam>
    /// <typeparam name="S">The type of the SbO business object line.</typeparam>
    public abstract class SboProductionIssueProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboProductionIssue<S>, new()
        where S : SboProductionIssueLine, new()
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SboProductionIssueProvider&lt;T, S&gt;"/> class.
        /// </summary>
        protected SboProductionIssueProvider()
            : base() { }
    }
}
