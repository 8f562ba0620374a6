/*
 * Contract for closing stock transfer requests, either one named by the DocEntry in
 * CloseStockTransferRequestParams or all of them.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaStockTransferRequestProvider
    {
        void CloseStockTransferRequest(ConnectionParams connectionParams, CloseStockTransferRequestParams closeStockTransferRequestParams);

        void CloseAllStockTransferRequests(ConnectionParams connectionParams);
    }
}
