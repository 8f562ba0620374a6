/*
 * Contract for handling a Beas request. It takes connection data and request parameters and
 * returns a ProcessBeasRequestResult.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;
using Fensanix.Sbo.Logex.Shared.DataObjects.Beas;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaBeasIntegrationProvider
    {
        ProcessBeasRequestResult ProcessBeasRequest(ConnectionParams connectionParams,  ProcessBeasRequestParams processBeasRequestParams);
    }
}
