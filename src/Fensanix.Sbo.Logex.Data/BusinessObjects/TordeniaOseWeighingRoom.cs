using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Describes weighing rooms, defining locations allowed to be used in weighing orders. Business objects are based off of SAP user tables, so use this class or related @TORDENIA_OSXX tables in SAP for direct operations.
    /// </summary>
    [SboObjectType("TORDENIA_OSWR")]
    [SboTableDefinition("TORDENIA_OSWR")]
    [SboBusinessObject(typeof(TordeniaOseWeighingRoomProvider), true)]
    public class TordeniaOseWeighingRoom : TordeniaOseStorageLocationBase
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public TordeniaOseWeighingRoom()
        {
        }

        /// <summary>
        /// Main location defined as input of the stock to be weighed.
        /// </summary>
        [System.ComponentModel.Description("Defines the location to use as input of the stock to be weighed")]
        [SboColumnDefinition("InputLocationCode", CanBeNull = true)]
        public string InputLocationCode { get; set; }

        /// <summary>
        /// Main location defined as output of the stock to be weighed.
        /// </summary>
        [System.ComponentModel.Description("Defines the location to move the weighed products to.")]
        [SboColumnDefinition("OutputLocationCode", CanBeNull = true)]
        public string OutputLocationCode { get; set; }

        /// <summary>
        /// Default weigh strategy of this weighing room.
        /// </summary>
        [SboColumnDefinition("DefaultWeighStrategy", CanBeNull = false, SboBOColumnConverterType = typeof(Convertors.TordeniaWeighStrategyConvertor))]
        public TordeniaWeighStrategy DefaultWeighStrategy { get; set; }
    }
}
