/*
 * Contract for pick list proposals: generating them for sales orders and closing one or all of
 * them. Every method takes ConnectionParams first, and only generation returns a result.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaPickListProposalProvider
    {
        void ClosePickListProposal(ConnectionParams connectionParams, ClosePickListProposalParams closePickListProposalParams);

        void CloseAllPickListProposals(ConnectionParams connectionParams);

        GeneratePickListProposalsForSalesOrdersResult GeneratePickListProposalsForSalesOrders(ConnectionParams connectionParams, GeneratePickListProposalsForSalesOrdersParams generatePickListProposalsForSalesOrdersParams);
    }
}
