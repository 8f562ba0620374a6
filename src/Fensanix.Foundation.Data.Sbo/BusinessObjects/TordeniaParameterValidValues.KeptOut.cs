/*
 * Stores one allowed value for a parameter, made up of the parameter code, the value itself and
 * its description. All three columns are declared non-null. The three-argument constructor simply
 * assigns them through the plain properties.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Represents valid values for BO-properties. Can be used for advanced validations.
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

        public TordeniaParameterValidValues() : base() { }
        /// <summary>
        /// Performs no checks, so null or empty arguments are stored as given here. The non-null
        /// rule in the column definitions is the only constraint declared.
        /// </summary>
        public TordeniaParameterValidValues(string parameterCode, string parameterValidValue, string parameterValidValueDescription) : base()
        {
            ParameterCode = parameterCode;
            ParameterValidValue = parameterValidValue;
            ParameterValidValueDescription = parameterValidValueDescription;
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string ParameterCode
        {
            get { return m_parameterCode; }
            set { m_parameterCode = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string ParameterValidValue 
        {
            get { return m_parameterValidValue; }
            set { m_parameterValidValue = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string ParameterValidValueDescription 
        {
            get { return m_parameterValidValueDescription; }
            set { m_parameterValidValueDescription = value; }
        }
    }
}
