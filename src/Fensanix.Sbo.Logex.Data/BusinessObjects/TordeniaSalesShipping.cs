using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
#pragma warning disable CS1574 // XML comment has cref attribute that could not be resolved
    /// <summary>
    ///     Tordenia sale shipping BO class.
    /// </summary>
    [SboObjectType("TORDENIA_SSHH")]
    [SboTableDefinition("TORDENIA_SSHH")]
    [SboBusinessObject(typeof(TordeniaSalesShippingProvider),
        true, TordeniaBoStyleVersion = 2)]

    public class TordeniaSalesShipping : TordeniaDocument<TordeniaSalesShippingLine>
    {
        /// <summary>
        /// Create a new Tordenia sales shipping 
        /// </summary>
        public TordeniaSalesShipping()
        {
        }

        /// <summary>
        /// The card code
        /// </summary>
        [SboColumnDefinition("CardCode")]
        public string CardCode { get; set; }

        /// <summary>
        /// The license plate
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LIPL", CanBeNull = true)]
        public string LicensePlate { get; set; }

        /// <summary>
        /// The Trailer number
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_TRNR", CanBeNull = true)]
        public string TrailerNumber { get; set; }

        /// <summary>
        /// The Driver name
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_DRNA", CanBeNull = true)]
        public string DriverName { get; set; }

        /// <summary>
        /// The track number
        /// </summary>
        [SboColumnDefinition("TrackNo", CanBeNull = true)]
        public string TrackNo { get; set; }
    }
}
