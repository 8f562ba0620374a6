/*
 * Declares what a business-object provider offers: create, fetch, update and delete operations,
 * plus checks that return error collections for an existing object, a new one, or one about to be
 * deleted.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public interface ISboBOProvider : ISboProvider
    {
        SboBusinessObject GetNewBaseBO();
        SboBusinessObject GetBaseBO(string key);
        void UpdateBaseBO(SboBusinessObject bo, bool onlyUpdateHeader, bool baseDocumentIsClosing);
        string AddBaseBO(SboBusinessObject bo);
        void DeleteBaseBO(SboBusinessObject bo);
        /// <summary>
        /// The three checks match update, add and delete respectively.
        /// </summary>
        Collection<FensanixError> IsBaseBOValid(SboBusinessObject bo);
        Collection<FensanixError> IsNewBaseBOValid(SboBusinessObject bo);
        Collection<FensanixError> IsDeleteBaseBOValid(SboBusinessObject bo);
    }
}
