using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.MiviRex.Generators.PickListRobot;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions
{
    public class TordeniaExtensionParameterCodesMiviRex
    {
        #region UPS

        /// <summary>
        /// Codes start with the four character prefix "L&amp;L/"; setup passes Substring(4) as the
        /// general parameter code, so "L&amp;L/UPS-AN" gives "UPS-AN". Changing the prefix length
        /// breaks those codes.
        /// </summary>
        public const string UPS_ACCOUNT_NUMBER = "L&L/UPS-AN";

        public const string UPS_SERVICE_CODE = "L&L/UPS-SC";

        /// <summary>
        /// The first, last and next PTN codes are set up together as integer parameters for the
        /// range of parcel tracking numbers.
        /// </summary>
        public const string UPS_FIRST_PTN = "L&L/UPS-FPTN";

        public const string UPS_LAST_PTN = "L&L/UPS-LPTN";

        public const string UPS_NEXT_PTN = "L&L/UPS-NPTN";

        public const string UPS_XML_OUT_DIR = "L&L/UPS-XOD";

        #endregion

        #region PickListRobot

        //
        // Summary:
        //     View name of Sales Orders for creating Picklists
        public const string PICKLIST_ROBOT_VIEW_SALES_ORDERS = "PLR_VSO";
        //
        // Summary:
        //     View OrderBy of Sales Orders for creating Picklists
        public const string PICKLIST_ROBOT_VIEW_SALES_ORDERS_ORDER_BY = "PLR_VSOO";

        //
        // Summary:
        //     View name of Whs Transfer Requests for creating Picklists
        public const string PICKLIST_ROBOT_VIEW_WHS_TRANSFER_REQUESTS = "PLR_VWTR";
        //
        // Summary:
        //     View OrderBy of Whs Transfer Requests for creating Picklists
        public const string PICKLIST_ROBOT_VIEW_WHS_TRANSFER_REQUESTS_ORDER_BY = "PLR_VWTO";

        //
        // Summary:
        //     View name of Picklists for grouping by priority
        public const string PICKLIST_ROBOT_VIEW_GROUP_PICKLISTS_BY_PRIORITY = "PLR_GPP";
        //
        // Summary:
        //     View OrderBy of Picklists for grouping by priority
        public const string PICKLIST_ROBOT_VIEW_GROUP_PICKLISTS_BY_PRIORITY_ORDER_BY = "PLR_GPPO";

        //
        // Summary:
        //     View name of Picklists for grouping without priority
        public const string PICKLIST_ROBOT_VIEW_GROUP_PICKLISTS_NO_PRIORITY = "PLR_GPN";
        //
        // Summary:
        //     View OrderBy of Picklists for grouping without priority
        public const string PICKLIST_ROBOT_VIEW_GROUP_PICKLISTS_NO_PRIORITY_ORDER_BY = "PLR_GPNO";

        //
        // Summary:
        //     Picklist type for Whs Transfer Request Picklists
        public const string PICKLIST_ROBOT_PICKLIST_TYPE_FOR_WHS_TRANSFER_REQUEST_PICKLISTS = "PLR_PTWT";

        //
        // Summary:
        //     Max number of spaces for wave
        public const string PICKLIST_ROBOT_MAX_NUMBER_OF_SPACES_FOR_WAVE = "PLR_MNSW";

        #endregion
    }
}
