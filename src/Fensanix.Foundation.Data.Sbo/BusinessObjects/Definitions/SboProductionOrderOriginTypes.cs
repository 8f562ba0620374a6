/*
 * Production order origins, each with display text.
 */
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    public enum SboProductionOrderOriginTypes
    {
        [Description("Manual")]
        Manual = 0,
        [Description("From MRP")]
        MRP = 1,
        [Description("From Sales order")]
        SalesOrder = 2,
        /// <summary>
        /// The origin converter has no case for this member and writes it to the column as "M".
        /// </summary>
        [Description("From Bill of materials")]
        BillOfMaterials = 3
    }
}
