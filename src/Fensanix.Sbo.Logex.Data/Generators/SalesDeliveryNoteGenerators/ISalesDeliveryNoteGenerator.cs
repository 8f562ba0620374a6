/*
 * Declares sales delivery note creation from pick list entries on an optional route or wave, and
 * from bulk shipping items. Each returns an array of document references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.SalesDeliveryNoteGenerators
{
    public interface ISalesDeliveryNoteGenerator
    {
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// listOfErrors is passed by ref, so the method may replace the caller's list and not only
        /// add to it; throwException is a separate flag.
        /// </summary>
        DocumentRef[] AddSalesDeliveryNote(TordeniaDictionary<string, TordeniaParameterValue> parameters, int? routeEntry, int? waveKey, Collection<int> pickListEntries, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate, bool throwException, ref List<Exception> listOfErrors);
        
        DocumentRef[] AddSalesDeliveryNoteForBulkShipping(TordeniaDictionary<string, TordeniaParameterValue> parameters, int? docEntry, List<BulkShipItemInfo> bulkShipItemInfos, ReasonInfo reasonInfo, TordeniaDictionary<string, object> deliveryHeaderData, DateTime? returnDate);
    }
}
