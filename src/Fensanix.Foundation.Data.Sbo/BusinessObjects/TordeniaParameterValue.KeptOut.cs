/*
 * Holds one stored parameter value. ParameterCode, PropertyCode, ParameterValue,
 * GeneralParameterCode and ParameterSet are mapped to columns. ParameterName, ConvertorCode and
 * ParameterValueObject have no column definition. The constructor keeps the raw object in
 * ParameterValueObject and its ToString text in ParameterValue. Reading either of those two
 * properties logs a snapshot of all fields at info level, but only when info logging is enabled
 * and ParameterName is not empty.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [Serializable]
    [SboObjectType("TORDENIA_PAVA")]
    [SboTableDefinition("TORDENIA_PAVA")]
    [SboBusinessObject(typeof(TordeniaParameterValueProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaParameterValue : TordeniaDataInternalKey
    {
        /// <summary>
        /// Runs in the static initializer, so the declaring type, and hence the logger, is
        /// TordeniaParameterValue.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string parameterValue;

        public TordeniaParameterValue() : base() { }
        public TordeniaParameterValue(string parameterCode, string generalParameterCode, object value, string parameterSet = null) : base()
        {
            ParameterCode = parameterCode;
            GeneralParameterCode = generalParameterCode;

            ParameterValueObject = value;
            // A null value stays null rather than becoming an empty string. Otherwise the text is
            // the object's own ToString, for example "42" for the int 42.
            ParameterValue = value != null ? value.ToString() : null;
            ParameterSet = parameterSet;
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string ParameterCode { get; set; }

        /// <summary>
        /// Declared non-null but not set by either constructor, so callers must assign it.
        /// </summary>
        [SboColumnDefinition(CanBeNull = false)]
        public string PropertyCode { get; set; }

        [SboColumnDefinition(CanBeNull = false)]
        public string ParameterValue 
        {
            get
            {
                LogInfoText("Get ParameterValue");
                return parameterValue;
            }
            set
            {
                parameterValue = value;
            }
        }

        private void LogInfoText(string title)
        {
            // A freshly constructed instance has no ParameterName, so its reads are not logged
            // until a name is assigned.
            if (s_log.IsInfoEnabled && !string.IsNullOrEmpty(ParameterName))
            {
                var info = title + " - ";
                info += "[PropertyCode: " + PropertyCode + "] ";
                info += "[ParameterCode: " + ParameterCode + "] ";
                info += "[GeneralParameterCode: " + GeneralParameterCode + "] ";
                // Reads the backing fields rather than the ParameterValue and ParameterValueObject
                // properties, because those getters call this method and would log again.
                info += "[parameterValue: " + parameterValue + "] ";
                info += string.Format("[{0}: {1}] ", "parameterValueObject", parameterValueObject);
                info += "[ParameterName: " + ParameterName + "] ";
                info += "[ConvertorCode: " + ConvertorCode + "] ";
                info += "[ParameterSet: " + ParameterSet + "] ";

                s_log.Info(info);
            }
        }

        public string ParameterName { get; set; }

        private object parameterValueObject;
        public object ParameterValueObject
        {
            get
            {
                LogInfoText("Get ParameterValueObject");
                return parameterValueObject;
            }
            set
            {
                parameterValueObject = value;
            }
        }

        public string ConvertorCode { get; set; }

        [SboColumnDefinition]
        public string GeneralParameterCode { get; set; }

        [SboColumnDefinition(DefaultValue = "DEFAULT", IsMandatory = true, FieldSize = 100, CanBeNull = false)]
        public string ParameterSet { get; set; }
    }
}
