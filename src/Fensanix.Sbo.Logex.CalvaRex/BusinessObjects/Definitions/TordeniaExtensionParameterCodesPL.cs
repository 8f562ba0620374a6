namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions
{
    /// <summary>
    /// Parameter codes for the replenishment generator and the pick list robot extensions. The
    /// values are stored identifiers, so renaming a value breaks existing configuration.
    /// </summary>
    public class TordeniaExtensionParameterCodesPL
    {
        /// <summary>
        /// Parameter for Replenishment Generator - Close Move Orders
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_OPEN_MOVE_ORDERS_TO_BE_CLOSED = "PL_ROMOC";

        /// <summary>
        /// Parameter for Replenishment Generator - Whse to Whse (Bulk to Rack Pick)
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_RACK_BULK_TO_RACK_PICK_LOCATION = "PL_RRBRP";

        /// <summary>
        /// Parameter for Replenishment Generator - Whse to Whse (Rack Pick to Dynamic)
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_RACK_PICK_TO_DYNAMIC_LOCATION = "PL_RRPDN";

        /// <summary>
        /// Parameter for Replenishment Generator - Whse to Whse (Rack Pick to Production)
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_RACK_PICK_TO_PRODUCTION = "PL_RRPTP";

        /// <summary>
        /// Parameter for Replenishment Generator - Consignment stock
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_CONSIGNMENT_STOCK = "PL_ROCS";

        /// <summary>
        /// Parameter for Replenishment Generator - specific warehouse for Fensanix
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_MAIN_TORDENIA_WHS = "PL_MPWHS";

        /// <summary>
        /// Parameter for Replenishment Generator - Consignment stock warehouse
        /// </summary>
        public const string REPLENISHMENT_GENERATOR_CONSIGNMENT_WHS = "PL_CWHS";

        /// <summary>
        /// Parameter for Picklist Robot - allow view of sales order lines
        /// </summary>
        public const string PICKLIST_ROBOT_VIEW_SALES_ORDER_LINES = "PL_VWSOL";

        /// <summary>
        /// Parameter for Picklist Robot - order by on sales order lines view
        /// </summary>
        public const string PICKLIST_ROBOT_VIEW_SALES_ORDER_ORDERBY = "PL_VWSOB";

        /// <summary>
        /// Parameter for Picklist Robot - allow view for proposals to picklists
        /// </summary>
        public const string PICKLIST_ROBOT_VIEW_PROPOSALS_TO_PICKLIST = "PL_VWPLP";

        /// <summary>
        /// Parameter to set the start number for Pick list export to Kardex
        /// </summary>
        public const string PICKLIST_ROBOT_KARDEX_BOX_PICKING_NUMBER = "PL_KXPNU";

        /// <summary>
        /// Parameter to set the start number for Pick list export to Dynamic
        /// </summary>
        public const string PICKLIST_ROBOT_DYNAMIC_BOX_PICKING_NUMBER = "PL_DYPNU";

        /// <summary>
        /// Parameter for Picklist Robot - allow to view the volumetric analysis
        /// </summary>
        public const string PICKLIST_ROBOT_VIEW_VOLUMETRIC_ANALYSIS = "PL_VWVAN";

        /// <summary>
        /// Parameter for Picklist Robot - allow to view the picklists for export
        /// </summary>
        public const string PICKLIST_ROBOT_VIEW_PICKLIST_FOR_EXPORT_KARDEX = "PL_VWEXK";

        /// <summary>
        /// Parameter for Picklist Robot - allow to view the proposal split up window
        /// </summary>
        public const string PICKLIST_ROBOT_VIEW_PROPOSAL_SPLIT_UP_PL = "PL_CPSU";
    }
}
