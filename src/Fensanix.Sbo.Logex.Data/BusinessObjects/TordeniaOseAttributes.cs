/*
 * Holds one attribute value assigned to a location entity, as a row of TORDENIA_OSAV keyed through
 * TordeniaDataInternalKey. Each row pairs OseCode with AttributeCode and stores the value as text,
 * together with the name of its value convertor. Two flags record whether the attribute and the
 * value are inherited. All properties are plain field-backed accessors with no validation.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_OSAV")]
    [SboTableDefinition("TORDENIA_OSAV")]
    [SboBusinessObject(typeof(TordeniaOseAttributesProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaOseAttributes : TordeniaDataInternalKey
    {
        private string m_oseCode;
        private string m_attributeCode;
        private bool m_isInheritedAttribute;
        private string m_attributeValue;
        private bool m_isInheritedAttributeValue;
        private string m_valueConvertor;

        /// <summary>
        /// OseCode, AttributeCode and ValueConvertor are the columns flagged CanBeUpdated = false;
        /// the other columns carry no such flag.
        /// </summary>
        [SboColumnDefinition("OseCode", CanBeUpdated = false, CanBeNull = false)] 
        public string OseCode
        {
            get
            {
                return m_oseCode;
            }
            set
            {
                m_oseCode = value;
            }
        }

        [SboColumnDefinition("AttributeCode", CanBeUpdated = false, CanBeNull = false)] 
        public string AttributeCode
        {
            get
            {
                return m_attributeCode;
            }
            set
            {
                m_attributeCode = value;
            }
        }

        /// <summary>
        /// Stored through SboBooleanConvertor, as is IsInheritedAttributeValue, so the column holds
        /// that converter's encoding rather than a raw bool.
        /// </summary>
        [SboColumnDefinition("IsInheritedAttribute", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))] 
        public bool IsInheritedAttribute
        {
            get
            {
                return m_isInheritedAttribute;
            }
            set
            {
                m_isInheritedAttribute = value;
            }
        }

        /// <summary>
        /// The value is kept as a string whatever its type. ValueConvertor names how it is to be
        /// read, whereas the attribute type holds a typed TordeniaValueConvertor.
        /// </summary>
        [SboColumnDefinition("AttributeValue", CanBeNull = false)] 
        public string AttributeValue
        {
            get
            {
                return m_attributeValue;
            }
            set
            {
                m_attributeValue = value;
            }
        }

        [SboColumnDefinition("IsInheritedAttributeValue", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))] 
        public bool IsInheritedAttributeValue
        {
            get
            {
                return m_isInheritedAttributeValue;
            }
            set
            {
                m_isInheritedAttributeValue = value;
            }
        }

        [SboColumnDefinition("ValueConvertor", CanBeNull = false, CanBeUpdated = false)]
        public string ValueConvertor
        {
            get
            {
                return m_valueConvertor;
            }
            set
            {
                m_valueConvertor = value;
            }
        }
    }
}
