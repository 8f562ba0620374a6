/*
 * Result listing the DocEntry values of the generated pick list proposals.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GeneratePickListProposalsForSalesOrdersResult : ResultBase
    {
        public Collection<int> DocEntries { get; set; }
    }
}
