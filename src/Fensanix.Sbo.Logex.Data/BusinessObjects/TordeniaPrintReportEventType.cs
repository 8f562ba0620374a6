/*
 * Enumerates the events that can trigger a print report, each with a Description attribute holding
 * its readable text. Values are grouped by hundreds per area: reception 100s, picking 200s,
 * shipping 300s, production 400s, packing 500s, sales order 600, warehouse 700s and invoices 800.
 * A custom event sits at 1001 and a reprint entry at 2000. No member is zero, so a default value
 * is not a valid event.
 */
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Contains the EventCode possibilies
    /// </summary>
    public enum TordeniaPrintReportEventType : int
    {
        /// <summary>
        /// Reception block. Keeping the hundreds grouping, a new reception event would take 102.
        /// </summary>
        [Description("When a purchase delivery note is added")]
        ReceptionPurchaseDeliveryNoteCreated = 100,

        [Description("When a new logistic unit is identified during reception")]
        ReceptionNewLogisticUnitIdentified = 101,

        /// <summary>
        /// Picking block, running from 200 to 205 with no gaps. The first two pair with the packing
        /// codes 500 and 501.
        /// </summary>
        [Description("When a logistic unit is full during picking when making the last pick")]
        PickingNewLogisticUnitFull = 200,

        [Description("When a logistic unit is full during picking for production when making the last pick")]
        PickingForProductionNewLogisticUnitFull = 201,

        [Description("After a wave is completed packed (to connect to commissioning systems)")]
        PickingAfterWavePacked = 202,

        [Description("SSCC is created for the prepare cart process")]
        PickingPrepareCartNewSSCCCreated = 203,

        [Description("When an item is picked")]
        PickingAfterItemIsPicked = 204,

        [Description("When a picklist is confirmed")]
        ConfirmPicklist = 205,

        /// <summary>
        /// Shipping block, running from 300 to 304 with no gaps.
        /// </summary>
        [Description("When a sales delivery note is added")]
        ShippingSalesDeliveryNoteCreated = 300,

        [Description("When a route is closed")]
        ShippingRouteShipped = 301,

        [Description("When a picklist is shipped")]
        ShippingPicklistShipped = 302,

        [Description("When tordenia sales shipping is created")]
        ShippingTordeniaSalesShippingCreated = 303,

        [Description("When a sales delivery is created from a sales shipping ready for shipping")]
        AfterSalesShippingCreationFromReadyForShipping = 304,

        /// <summary>
        /// Production block, holding 400 and 401.
        /// </summary>
        [Description("New logistic unit is created by production")]
        ProductionLogisticUnitProduced = 400,

        [Description("New logistic unit is created by production")]
        AfterPickingForProduction = 401,

        /// <summary>
        /// Packing block: 500 covers sales and 501 covers production, mirroring picking 200 and
        /// 201.
        /// </summary>
        [Description("When a logistic unit is full during packing for sales")]
        PackingFinishedLogisticUnit = 500,

        [Description("When a logistic unit is full during packing for production")]
        PackingForProductionFinishedLogisticUnit = 501,

        /// <summary>
        /// The sales order area holds a single event at 600.
        /// </summary>
        [Description("When a sales order is added")]
        SalesOrderHasBeenAdded = 600,

        /// <summary>
        /// Warehouse block, running from 700 to 702.
        /// </summary>
        [Description("When warehouse create a new logistic unit")]
        WarehouseCreatedLogisticUnit = 700,

        [Description("When a warehouse move is added")]
        WarehouseMoveAdded = 701,

        [Description("When warehouse move creates a new master logistic unit")]
        WarehouseCreatedMasterLogisticUnit = 702,

        [Description("When a sales invoice is added")]
        SalesInvoicesAdded = 800,

        /// <summary>
        /// Outside the area blocks, 1001 holds a custom event, and 1000 is unused.
        /// </summary>
        [Description("Custom print report event 1")]
        CustomPrintReportEvent1 = 1001,

        /// <summary>
        /// At 2000, this entry sits well apart from the event blocks.
        /// </summary>
        [Description("Sales reprint logistics label (for creating print report)")]
        SalesReprintLogisticsLabel = 2000
    }
}
