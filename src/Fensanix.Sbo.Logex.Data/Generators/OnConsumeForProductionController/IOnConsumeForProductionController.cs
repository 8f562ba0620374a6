using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.OnConsumeForProductionController
{
    /// <summary>
    /// Hooks around the issues made when picking for production; each hook returns a string.
    /// </summary>
    public interface IOnConsumeForProductionController : ISboProvider
    {
        /// <summary>
        /// This method is performed when picking is done for production, before any issues are made.
        /// It can change the items and the quantities if needed, but it shouldn't create any SAP objects or data in database.
        /// </summary>
        string BeforeCreatingIssues(int productionOrderDocEntry, IList<ConsumeItemInfo> consumeList);

        
        /// <summary>
        /// This method is performed after all the issues made a result of picking for production are saved in SAP DB.
        /// It should create the new issues and save them in DB, but the existing issues must not be changed.
        /// </summary>        
        string AfterCreatingIssues(TordeniaProductionOrderProvider.CreatedIssues issues);


    }
}
