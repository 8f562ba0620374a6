using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Implements Packages level information in Sales Delivery DLN7 table, that keeps record of packages numbers
    /// </summary>
    [SboTableDefinitionAttribute("DLN7")]
    public class TordeniaSalesDeliveryPackages : Fensanix.Foundation.Data.Sbo.BusinessObjects.SboBusinessObject
    {

        /// <summary>
        /// Construction is kept inside this assembly, so these extra Sales Delivery package fields
        /// are reached only through the framework that maps the DLN7 table and never built freely
        /// by callers.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaSalesDeliveryPackages()
        {
        }

        /// <summary>
        /// Gets or sets the master SSCC.
        /// </summary>
        /// <value>
        /// The master SSCC.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_MSSC", "The master SSCC", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 18, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        public string MasterSSCC { get; set; }


        /// <summary>
        /// Gets or sets the SSCC.
        /// </summary>
        /// <value>
        /// The SSCC.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_SSCC", "The SSCC", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 18, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        public string SSCC { get; set; }
    }
}
