/*
 * Maps one record per item code and UDF name to the TORDENIA_ITUL table, with five non-null
 * boolean columns flagging ad hoc moves, cycle count, picking, put-away and reception. The item
 * code is declared not updatable, while the UDF name and the five flags may change.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("TORDENIA_ITUL")]
    [SboObjectType("TORDENIA_ITUL")]
    [SboBusinessObject(typeof(TordeniaItemUdfAvailabilityProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaItemUdfAvailability : TordeniaDataInternalKey
    {
        /// <summary>
        /// Limited to 50 characters, as is UdfName below.
        /// </summary>
        [SboColumnDefinition("ItemCode", FieldSize = 50, CanBeUpdated = false, CanBeNull = false)]
        public string ItemCode { get; set; }

        [SboColumnDefinition("UDFName", FieldSize = 50, CanBeUpdated = true, CanBeNull = false)]
        public string UdfName { get; set; }

        /// <summary>
        /// Each flag is a one-character column converted to and from bool by SboBooleanConvertor;
        /// the four columns that follow repeat this exact mapping.
        /// </summary>
        [SboColumnDefinition("AdHocMoves", FieldSize = 1, CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AdHocMoves { get; set; }

        [SboColumnDefinition("CycleCount", FieldSize = 1, CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CycleCount { get; set; }

        [SboColumnDefinition("Picking", FieldSize = 1, CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Picking { get; set; }

        [SboColumnDefinition("PutAway", FieldSize = 1, CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool PutAway { get; set; }

        [SboColumnDefinition("Reception", FieldSize = 1, CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Reception { get; set; }
    }
}
