using System;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Scale definition.
    /// </summary>
    [SboObjectType("TORDENIA_OSSC")]
    [SboTableDefinition("TORDENIA_OSSC")]
    [SboBusinessObject(typeof(TordeniaOseScaleProvider), true)]
    [TordeniaOse(false, false, false)]
    [Serializable]
    public class TordeniaOseScale : TordeniaOseBase
    {
        /// <summary>
        /// Command lines owned by this scale. The collection type is disposable, so disposing it
        /// releases the commands as well.
        /// </summary>
        private CollectionWithDispose<TordeniaOseScaleCommand> m_scaleCommands;

        /// <summary>
        /// The collection is created here and has no setter, so it is never null and never
        /// replaced.
        /// </summary>
        public TordeniaOseScale()
        {
            m_scaleCommands = new CollectionWithDispose<TordeniaOseScaleCommand>();
        }

        /// <summary>
        /// Defines if the scale is active.
        /// </summary>
        [SboColumnDefinition("IsActive", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Active { get; set; }

        /// <summary>
        /// Defines the scale accuracy.
        /// </summary>
        [SboColumnDefinition("Accurracy", CanBeNull = false)]
        public double Accuracy { get; set; }

        /// <summary>
        /// Defines the minimum weight required by the scalle. Product weighings with values less than this value are not approved by assistants.
        /// </summary>
        [SboColumnDefinition("MinWeight", CanBeNull = false)]
        public double MinWeight { get; set; }

        /// <summary>
        /// Defines the maximum weight required by the scale. Product weighings with values greater than this value are not approved by assistants. -1 means the value is not set.
        /// </summary>
        [SboColumnDefinition("MaxWeight", CanBeNull = false)]
        public double MaxWeight { get; set; }

        /// <summary>
        /// Defines any related scale definitions. For the moment not used, reserved for future use.
        /// </summary>
        [SboColumnDefinition("ScaleDefinition", CanBeNull = true)]
        public string ScaleDefinition { get; set; }

        /// <summary>
        /// Defines the unit of measure of weighings made by this scale. The purpose of this attribute is to avoid excessive database calls, when gathering measurement weighings. Does not work in case the weighingsm are done in a UoM containing decimal parts of the base UoM. In this case 0 is used to specify that no UoM is set.
        /// </summary>
        [SboColumnDefinition("UomEntry", CanBeNull = false)]
        public int UomEntry { get; set; }

        /// <summary>
        /// Scale commands assigned to this scale.
        /// </summary>
        [TordeniaLines]
        public CollectionWithDispose<TordeniaOseScaleCommand> ScaleCommands
        {
            get
            {
                return m_scaleCommands;
            }
        }
        
        /// <summary>
        /// No CanBeNull setting is given here, unlike most columns; the value is stored through the
        /// Boolean convertor.
        /// </summary>
        [SboColumnDefinition("UseAsService", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseAsService { get; set; }
    }
}
