/*
 * Declares a hook that takes pick list entries, an item info cache keyed by string and the
 * delivery note's document info. It returns document info.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OnSalesDeliveryCreationController
{
    public interface IOnSalesDeliveryCreationController
    {
        TordeniaDbConnection Connection { set; }

        DocumentInfo PerformActions(List<int> pickListEntries, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, DocumentInfo delNoteDocumentInfo);
    }
}
