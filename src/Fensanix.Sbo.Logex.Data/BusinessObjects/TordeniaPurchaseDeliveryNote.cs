using System;
using System.ComponentModel;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The document stores its flag in U_TORDENIA_EX3P, the same field as TordeniaPurchaseDeliveryNoteLine,
    /// so the header and each line hold separate values.
    /// </summary>
    [SboBusinessObjectAttribute(typeof(TordeniaPurchaseDeliveryNoteProvider), false)]
    public class TordeniaPurchaseDeliveryNote : SboPurchaseDeliveryNote<TordeniaPurchaseDeliveryNoteLine>
    {
        /// <summary>
        /// Exclude from 3PL calculation?
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_EX3P",
            "Exclude from 3PL calculation?",
            SboFieldType.Alpha,
            1,
            SboFieldSubType.None,
            DefaultValue = "N",
            SboBOColumnConverterType = typeof(SboBooleanConvertor),
            IsMandatory = true)]
        public Boolean ExcludeFromThreePLCalculation
        {
            // Only an exact "Y" reads as true. "N", null, lower-case "y" and any other stored
            // value all read as false.
            get { return "Y".Equals(this["U_TORDENIA_EX3P"]) ? true : false; }
            set { this["U_TORDENIA_EX3P"] = value ? "Y" : "N"; }
        }
    }
}
