/*
 * Extends SboWarehouse, built around a SAPbobsCOM IWarehouses object, with two yes/no user fields
 * that are read and written through the base class indexer. Each flag is stored as the text Y or N
 * and exposed as a bool. The constructor is protected internal, so instances can only be created
 * from this assembly or from subclasses.
 */
using System;
using System.ComponentModel;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;
using SboFieldType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType;
using SboFieldSubType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The Fensanix extended warehouse.
    /// </summary>
    /// <remarks>Production Use</remarks>
    [SboBusinessObject(typeof(Providers.TordeniaWarehouseProvider), false)]
    public class TordeniaWarehouse : SboWarehouse
    {
        /// <inheritdoc />
        [CLSCompliant(false)]
        protected internal TordeniaWarehouse(SAPbobsCOM.IWarehouses warehouse) : base(warehouse) { }

        /// <summary>
        /// Indicates whether this warehouse is managed by Fensanix.
        /// </summary>
        [Description("Indicates whether this warehouse is managed by Fensanix.")]
        [SboColumnDefinition("U_TORDENIA_IMBP", "Is managed by Fensanix?", SboFieldType.Alpha, 1, SboFieldSubType.None,
            DefaultValue = "Y", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsManagedByFensanix
        {
            // True only when the stored value equals the string "Y" exactly. Any other value,
            // including "N", a lowercase "y" or null, reads as false.
            get { return @"Y".Equals(this[@"U_TORDENIA_IMBP"]); }
            // The setter writes only "Y" or "N", the two forms the getter tells apart.
            set { this[@"U_TORDENIA_IMBP"] = value ? @"Y" : @"N"; }
        }

        /// <summary>
        /// Indicates whether this warehouse is a transit warehouse.
        /// </summary>
        [Description("Indicates whether this warehouse is a transit warehouse.")]
        [SboColumnDefinition("U_TORDENIA_ITWH", "Is transit WHS?", SboFieldType.Alpha, 1, SboFieldSubType.None,
            DefaultValue = "N", IsMandatory = true, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsTransitWarehouse
        {

            // Same exact-"Y" test as IsManagedByFensanix. Only the field name and the declared
            // default, "N", differ.
            get { return @"Y".Equals(this[@"U_TORDENIA_ITWH"]); }
            set { this[@"U_TORDENIA_ITWH"] = value ? @"Y" : @"N"; }
        }
    }
}
