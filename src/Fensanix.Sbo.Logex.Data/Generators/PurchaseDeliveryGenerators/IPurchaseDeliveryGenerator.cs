/*
 * Declares purchase delivery creation from a list of logistic units, with supplier, folio
 * numbering, storage location, container and quality data. The creation method takes both a
 * parameter dictionary and a separate overrule dictionary. A second member answers from parameters
 * alone whether all items go on one delivery.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PurchaseDeliveryGenerators
{
    public interface IPurchaseDeliveryGenerator
    {
        /// <summary>
        /// Write-only, so callers set it but cannot read it back.
        /// </summary>
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Create a purchase delivery for warehouse accepting list items
        /// </summary>
        /// <returns>
        /// returns back doc entry of created S0 purchase delivery
        /// </returns>
        KeyValuePair<Collection<DocumentRef>, Collection<int>> AddPurchaseDeliveryNoteListOfLogisticUnits(
                        IDictionary<string, TordeniaParameterValue> parameters,
                        string cardCode,
                        FolioNumbering folioNumbering,
                        string storageLocationCode,
                        Collection<LogisticUnitGoodsReceipt> logisticUnits,
                        string supplierRef,
                        int? containerDocEntry,
                        TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> listOfQualityValueInfos,
                        IDictionary<string, TordeniaParameterValue> overruleParameters,
                        bool reserveInvoicesAreAllowed);

        /// <summary>
        /// Decided from the parameter dictionary alone, since no connection argument is passed.
        /// </summary>
        bool ReceiveAllItemsOnOnePurchaseDelivery(TordeniaDictionary<string, TordeniaParameterValue> parameters);
    }
}
