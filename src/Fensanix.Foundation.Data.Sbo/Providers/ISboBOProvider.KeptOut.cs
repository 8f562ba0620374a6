/*
 * Provider contract for reading, adding, updating and deleting base business objects over the
 * Connection inherited from ISboProvider, with validation methods that return error collections.
 */
using System.Collections.ObjectModel;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for sbo business objects.
    /// </summary>
    public interface ISboBOProvider : ISboProvider
    {
        SboBusinessObject GetNewBaseBO();

        SboBusinessObject GetBaseBO(string key);

        void UpdateBaseBO(SboBusinessObject bo, bool onlyUpdateHeader, bool baseDocumentIsClosing);

        /// <summary>
        /// Returns a string, the same type that GetBaseBO takes as its key.
        /// </summary>
        string AddBaseBO(SboBusinessObject bo);

        void DeleteBaseBO(SboBusinessObject bo);

        Collection<FensanixError> IsBaseBOValid(SboBusinessObject bo);

        Collection<FensanixError> IsNewBaseBOValid(SboBusinessObject bo);

        Collection<FensanixError> IsDeleteBaseBOValid(SboBusinessObject bo);
    }
}
