/*
 * Contract for turning sales documents, warehouse transfer requests and production orders into
 * pick-list proposals, and for creating inventory transfer requests for production orders. Each of
 * these returns a collection of ints. Unlike most contracts here, parameters are an IDictionary
 * rather than a TordeniaDictionary. Progress is published through a standard ProgressChanged
 * event.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public interface IPickListProposalGenerator
    {
        /// <summary>
        /// Only the sales variant reports failures, through an out collection of the sales document
        /// references in error.
        /// </summary>
        Collection<int> GeneratePickListProposalsForSalesDocs(IDictionary<string, TordeniaParameterValue> parameters,
                                                               Collection<DocumentRef> salesDocRefs,
                                                               List<DocumentLineRef> salesDocLines,
                                                               string warehouse,
                                                               string loadingDock, out Collection<DocumentRef> salesDocumentsInError);

        /// <summary>
        /// Like the sales variant, the transfer-request variant takes line references as well as
        /// document references.
        /// </summary>
        Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(IDictionary<string, TordeniaParameterValue> parameters,
                                                               Collection<DocumentRef> whsTranferRequests,
                                                               List<DocumentLineRef> whsTransferRequestLines,
                                                               string warehouse,
                                                               string loadingDock);

        /// <summary>
        /// The production variants take a production line instead of a loading dock, and they take
        /// no line references.
        /// </summary>
        Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters,
                                                                      Collection<DocumentRef> productionOrders,
                                                                      string warehouse, string productionLine);

        Collection<int> GenerateInventoryTransferRequestForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters,
                                                                              Collection<DocumentRef> productionOrders,
                                                                              string warehouse, string productionLine);
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Subscribers receive ProgressChangedEventArgs, which carries a percentage and an optional
        /// user state.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;
    }
}
