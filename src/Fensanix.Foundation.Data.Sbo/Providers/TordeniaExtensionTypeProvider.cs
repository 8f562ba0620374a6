/*
 * Provides master-data access for extension types stored in a user table, adding one validation
 * rule to the inherited checks.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using System.Collections.ObjectModel;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaExtensionTypeProvider :
        TordeniaUserTableMasterDataProvider<TordeniaExtensionType>
    {
        public TordeniaExtensionTypeProvider()
        {
        }
        
        public TordeniaExtensionTypeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       
        /// <summary>
        /// Base checks run first, so their errors come before this one. An empty InterfaceType adds
        /// an error instead of throwing, which leaves the caller to act on the collected list.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaExtensionType bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            //Required fields
            if (string.IsNullOrEmpty(bo.InterfaceType))
            {
                errors.Add(FensanixErrors.InterfaceTypeNotFilledIn(s_log));
            }
        }
    }
}
