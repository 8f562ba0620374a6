/*
 * Serializable record of one allowed value for a parameter, holding a parameter code, the value
 * and its description. Each value sits in a field and is mapped to a column by attribute. The
 * class has no logic beyond storing and returning these values.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Serializable BO that represents parameter value within SBO that are allowed fo given parameters.
    /// Valid values for specific parameter
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_PAVV")]
    [SboTableDefinition("TORDENIA_PAVV")]
    [SboBusinessObject(typeof(TordeniaParameterValidValuesProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaParameterValidValues : TordeniaDataInternalKey
    {
        private string m_parameterCode;
        private string m_parameterValidValue;
        private string m_parameterValidValueDescription;

        /// <summary>
        /// Leaves all three values null.
        /// </summary>
        public TordeniaParameterValidValues()
        {

        }

        /// <summary>
        /// Assigns through the properties, whose setters store values as given. Nothing in this
        /// class rejects null, even though the columns are marked CanBeNull = false.
        /// </summary>
        public TordeniaParameterValidValues(string parameterCode, string parameterValidValue, string parameterValidValueDescription)
        {
            ParameterCode = parameterCode;
            ParameterValidValue = parameterValidValue;
            ParameterValidValueDescription = parameterValidValueDescription;
        }

        [SboColumnDefinition("ParameterCode", CanBeNull = false)]
        public string ParameterCode
        {
            get { return m_parameterCode; }
            set { m_parameterCode = value; }
        }

        [SboColumnDefinition("ParameterValidValue", CanBeNull = false)]
        public string ParameterValidValue
        {
            get { return m_parameterValidValue; }
            set { m_parameterValidValue = value; }
        }

        [SboColumnDefinition("ParameterValidValueDescription", CanBeNull = false)]
        public string ParameterValidValueDescription
        {
            get { return m_parameterValidValueDescription; }
            set { m_parameterValidValueDescription = value; }
        }
    }
}
