/*
 * Maps one automated in/out location line of a master-data table: a location code, a direction and
 * a default flag. The LocationCode and Direction setters raise the IsChanged flag whenever the new
 * value differs from the old one. IsChanged is itself mapped to a column with the IsChanged field
 * function. Nothing in the class resets the flag to false, so once raised it stays raised until a
 * caller assigns it.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("TORDENIA_OSAL")]
    public class TordeniaOseAutomatedInOutLocation : TordeniaUserTableMasterDataLine, IXmlSerializable
    {
        private string m_locationCode;
        private TordeniaOseASRSBinDirectionType m_direction;
        private bool m_isDefault;

        public TordeniaOseAutomatedInOutLocation()
        {
        }
        
        /// <summary>
        /// The property maps the database column LocationCode.
        /// </summary>
        [SboColumnDefinition("LocationCode")]
        [System.ComponentModel.Description("The code of the item that is assigned to this storage location.")]
        public string LocationCode
        {
            get
            {
                return m_locationCode;
            }
            set
            {
                // String != compares by value, so assigning "A1" over "A1" leaves IsChanged as it
                // was, while going from "A1" to "B2" sets it true; the field is assigned either
                // way.
                if ((m_locationCode != value))
                {
                    IsChanged = true;
                }
                m_locationCode = value;
            }
        }

        /// <summary>
        /// The property maps the database column Direction.
        /// </summary>
        [SboColumnDefinition("Direction", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaOseASRSBinDirectionTypeConvertor))]
        [System.ComponentModel.Description("The code of the item that is assigned to this storage location.")]
        public TordeniaOseASRSBinDirectionType Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                // The same rule holds for the enum: only a different direction raises IsChanged.
                if ((m_direction != value))
                {
                    IsChanged = true;
                }
                m_direction = value;
            }
        }

        [SboColumnDefinition("IsDefault", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [System.ComponentModel.Description("Indicates whether this location is default.")]
        public bool IsDefault
        {
            get
            {
                return m_isDefault;
            }
            set
            {
                // No IsChanged update here, so changing only the default flag does not mark the
                // line changed.
                m_isDefault = value;
            }
        }

        /// <summary>
        /// Indicates whether the location code or the direction has been changed.
        /// </summary>
        [SboColumnDefinition("IsChanged", FieldFunctionType = Foundation.Data.Sbo.BusinessObjects.Definitions.TordeniaFieldFunctionType.IsChanged)]
        public bool IsChanged { get; set; }
    }
}
