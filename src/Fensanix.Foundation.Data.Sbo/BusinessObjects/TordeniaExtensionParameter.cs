/*
 * Describes one parameter of an extension: its links to the extension, convertor and general
 * parameter codes, a default value kept as text, a sequence, a grouping and a parameter set. The
 * three code setters check the length of the new value against 8 through
 * Foundation.Validate.IsWithinLength. Because the constructor assigns through those setters, the
 * check applies both at construction and on later assignment. The Validate callback and the
 * Dependencies list are plain public fields with no column definition.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Parameter of a subject extension, that is able to be plugged-in dynamically.
    /// </summary>
    [SboObjectType("TORDENIA_EXPA")]
    [SboTableDefinition("TORDENIA_EXPA")]
    [SboBusinessObject(typeof(TordeniaExtensionParameterProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaExtensionParameter : TordeniaUserTableMasterData
    {
        public TordeniaExtensionParameter() {  }

        /// <summary>
        /// Assigns through the properties, so the three code arguments pass the length check.
        /// Sequence is left at 0 and ParameterSet at null; the caller sets them afterwards.
        /// </summary>
        public TordeniaExtensionParameter(
            string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, string grouping, Action<string, TordeniaDbConnection> validate = null)
        {
            Code = code;
            Name = name;

            ExtensionCode = extensionCode;
            ConvertorCode = convertorCode;
            GeneralParameterCode = generalParameterCode;
            DefaultValue = defaultValue;
            Grouping = grouping;
            this.Validate = validate;
        }

        private string m_extensionCode;
        /// <summary>
        /// Gets the relation to TordeniaExtension identifier.
        /// </summary>
        [SboColumnDefinition]
        public string ExtensionCode
        {
            get { return m_extensionCode; }
            set
            {
                // The full Foundation.Validate path is needed because the class's own Validate
                // field would otherwise hide that name. Values longer than 8 characters fail this
                // check.
                Foundation.Validate.IsWithinLength(value, "ExtensionCode", 8);
                m_extensionCode = value;
            }
        }

        private string m_convertorCode;
        /// <summary>
        /// Gets the relation to TordeniaConvertor identifier.
        /// </summary>
        [SboColumnDefinition]
        public string ConvertorCode
        {
            get { return m_convertorCode; }
            set
            {
                Foundation.Validate.IsWithinLength(value, "ConvertorCode", 8);
                m_convertorCode = value;
            }
        }
        
        private string m_defaultValue;
        /// <summary>
        /// Gets the default value of parameter in string format.
        /// </summary>
        [SboColumnDefinition]
        public string DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }
        
        private string m_generalParameterCode;
        /// <summary>
        /// The group identificator of the parameter.
        /// </summary>
        [SboColumnDefinition]
        public string GeneralParameterCode
        {
            get { return m_generalParameterCode; }
            set
            {
                Foundation.Validate.IsWithinLength(value, "GeneralParameterCode", 8);
                m_generalParameterCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the sequence of a parameter.
        /// </summary>
        [SboColumnDefinition]
        public int Sequence
        {
            get;
            set;
        }

        private string m_grouping;
        /// <summary>
        /// Gets or sets the grouping of a parameter.
        /// </summary>
        [SboColumnDefinition]
        public string Grouping
        {
            get { return m_grouping; }
            set { m_grouping = value; }
        }

        /// <summary>
        /// The column definition declares a default of "DEFAULT", a size of 100, and a mandatory,
        /// non-null value.
        /// </summary>
        [SboColumnDefinition(DefaultValue = "DEFAULT", IsMandatory = true, FieldSize = 100, CanBeNull = false)]
        public string ParameterSet
        {
            get;
            set;
        }

        /// <summary>
        /// Takes a string and a database connection. It is null unless supplied to the constructor,
        /// and nothing in this class invokes it.
        /// </summary>
        public Action<string, TordeniaDbConnection> Validate = null;
        /// <summary>
        /// Each instance starts with its own empty list, so the field is not null unless it is
        /// reassigned.
        /// </summary>
        public List<ExtensionParameterDependency> Dependencies = new List<ExtensionParameterDependency>();
    }
}
