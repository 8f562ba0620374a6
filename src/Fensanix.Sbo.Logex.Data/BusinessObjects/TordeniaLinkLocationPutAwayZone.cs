/*
 * Links a location to a put-away zone in table TORDENIA_LLPZ as a master data line, with an
 * ordering sequence and two flags.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    ///     TORDENIA_LLPZ
    ///     Link put away zone with location
    /// </summary>
    [SboObjectType("TORDENIA_LLPZ")]
    [SboTableDefinition("TORDENIA_LLPZ")]
    public class TordeniaLinkLocationPutAwayZone : TordeniaUserTableMasterDataLine
    {
        [SboColumnDefinition(XmlNames.PutAwayZone, CanBeNull = false)]
        public string PutAwayZone { get; set; }

        [SboColumnDefinition("Sequence", CanBeNull = false)]
        public int Sequence { get; set; }

        /// <summary>
        /// Both flags are declared with SboBooleanConvertor, which converts between the bool
        /// property and the stored column value, and neither column may be null.
        /// </summary>
        [SboColumnDefinition("SortPickSequenceDescending", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool SortPickSequenceDescending { get; set; }

        [SboColumnDefinition("BelongsTo", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool BelongsTo { get; set; }
    }
}
