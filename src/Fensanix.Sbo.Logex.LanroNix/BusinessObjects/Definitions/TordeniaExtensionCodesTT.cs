/*
 * Short codes for the pick list robot extension and its five parameters; the setup program
 * registers each parameter under PICKLIST_ROBOT and reuses its code as the general parameter code.
 */
namespace Fensanix.Sbo.Logex.LanroNix.BusinessObjects.Definitions {
    public static class TordeniaExtensionCodesTT {
        public const string PICKLIST_ROBOT = "TT_PLRB";
        public const string PICKLIST_ROBOT_OPEN_SALES_ORDER_LINES_VIEW_NAME = "PR-OSOLV";
        public const string PICKLIST_ROBOT_OPEN_SALES_ORDER_LINES_ORDER_BY = "PR-OSOLO";
        public const string PICKLIST_ROBOT_SALES_ORDER_LINES_TO_CLOSE = "PR-SOLTC";
        public const string PICKLIST_ROBOT_MOVE_PARTIAL_QUANTITY = "PR-MPQ";
        public const string PICKLIST_ROBOT_CREATE_PICK_LISTS = "PR-CPL";
    }
}
