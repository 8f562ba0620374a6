/*
 * Declares the link between the data layer and warehouse automation: importing messages for an
 * optional interface log entry, and exporting pick lists, moves, move orders and cycle count
 * requests. Each export takes a parameter dictionary, a database connection and a
 * FileCompleteDelegate, and returns a bool.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Data.Generators.WarehouseAutomationController
{
    public interface IWarehouseAutomationController
    {
        void ImportMessages(int? intfLogDocEntry, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn);
        bool ExportPickList(int? pickListDocEntry, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection dbConn, FileCompleteDelegate fileCompleteDelegate);
        /// <summary>
        /// Unlike ExportPickList, which takes one optional pick list entry, this variant takes a
        /// list of entries together with a warehouse automation code.
        /// </summary>
        bool ExportPickListsForWarehouseAutomation(List<int> pickListDocEntries, string warehouseAutomationCode, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection dbConn, FileCompleteDelegate fileCompleteDelegate);
        /// <summary>
        /// Moves here, and move orders below, are passed as dictionaries keyed by DocumentRef, with
        /// one string value per document.
        /// </summary>
        bool ExportMoves(IDictionary<DocumentRef, string> moves, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
        bool ExportMoveOrders(IDictionary<DocumentRef, string> moveOrders, IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
        bool ExportCycleCountRequest(IDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
    }
}
