using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Defines the <see cref="BusinessObjects.TordeniaParameterValue"/> class.
    /// </summary>
    [SboObjectType("TORDENIA_PAVA")]
    [SboTableDefinition("TORDENIA_PAVA")]
    [SboBusinessObject(typeof(TordeniaParameterValueProvider), true, TordeniaBoStyleVersion = 2)]
    [Serializable]
    public class TordeniaParameterValue : TordeniaDataInternalKey
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found through reflection once per
        /// type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private object parameterValueObject;
        private string parameterValue;

        public TordeniaParameterValue()
        {

        }

        /// <summary>
        /// A constructor for convenience.
        /// </summary>
        public TordeniaParameterValue(string parameterCode, string generalParameterCode, object value, string parameterSet = null)
        {
            ParameterCode = parameterCode;
            GeneralParameterCode = generalParameterCode;
            ParameterValueObject = value;
            // Keeps the string column in step with the object value; a null value gives a null
            // string, even though the column is declared non-null.
            ParameterValue = value != null ? value.ToString() : null;
            ParameterSet = parameterSet;
        }

        /// <summary>
        /// Gets or sets the ParameterCode.
        /// </summary>
        /// <value>Gets or sets the ParameterCode.</value>
        [SboColumnDefinition("ParameterCode", CanBeNull = false)]
        public string ParameterCode { get; set; }

        /// <summary>
        /// Gets or sets the PropertyCode.
        /// </summary>
        /// <value>Gets or sets the PropertyCode.</value>
        [SboColumnDefinition("PropertyCode", CanBeNull = false)]
        public string PropertyCode { get; set; }

        /// <summary>
        /// Gets or sets the ParameterValue.
        /// </summary>
        /// <value>Gets or sets the ParameterValue.</value>
        [SboColumnDefinition("ParameterValue", CanBeNull = false)]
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

        /// <summary>
        /// Logs only when info logging is on and ParameterName is set, so parameters hidden from
        /// the user are not logged. Every getter call writes a line, so reading values in loops can
        /// produce a large log.
        /// </summary>
        private void LogInfoText(string title)
        {
            if (s_log.IsInfoEnabled && !string.IsNullOrEmpty(ParameterName)) //Only log parameters that are visible to the user
            {
                var resultText = title + " - ";
                resultText += "[PropertyCode: " + PropertyCode + "] ";
                resultText += "[ParameterCode: " + ParameterCode + "] ";
                resultText += "[GeneralParameterCode: " + GeneralParameterCode + "] ";
                resultText += "[parameterValue: " + parameterValue + "] ";
                resultText += $"[{nameof(parameterValueObject)}: {parameterValueObject}] ";
                resultText += "[ParameterName: " + ParameterName + "] ";
                resultText += "[ConvertorCode: " + ConvertorCode + "] ";
                resultText += "[ParameterSet: " + ParameterSet + "] ";
                s_log.Info(resultText);
            }
        }

        /// <summary>
        /// Gets or sets the ParameterName.
        /// </summary>
        /// <value>Gets or sets the ParameterName.</value>
        public string ParameterName { get; set; }

        /// <summary>
        /// Not mapped to a column; it holds the typed value next to its string form and is not kept
        /// in sync with ParameterValue when either is set later.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the ConverterCode.
        /// </summary>
        /// <value>Gets or sets the ConvertorCode.</value>
        public string ConvertorCode { get; set; }

        /// <summary>
        /// Gets or sets the GeneralParameterCode.
        /// </summary>
        /// <value>Gets or sets the GeneralParameterCode.</value>
        [SboColumnDefinition("GeneralParameterCode")]
        public string GeneralParameterCode { get; set; }

        /// <summary>
        /// Gets or sets the ParameterSet.
        /// </summary>
        /// <value>Gets or sets the ParameterSet.</value>
        [SboColumnDefinition("ParameterSet", CanBeNull = false, DefaultValue = "DEFAULT", FieldSize = 100, IsMandatory = true)]
        public string ParameterSet { get; set; }
    }
}
