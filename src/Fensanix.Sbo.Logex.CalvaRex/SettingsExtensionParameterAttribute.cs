using System;

namespace Fensanix.Sbo.Logex.CalvaRex
{
    /// <summary>
    /// Describes an extension parameter constant for the settings: the group it is shown in, the
    /// picking kinds it applies to, and the values or stored procedure name it accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class SettingsExtensionParameterAttribute : Attribute
    {
        /// <summary>
        /// Name of the settings group the parameter is listed under.
        /// </summary>
        public string GroupingName { get; set; }

        /// <summary>
        /// The picking kinds the parameter applies to: a value (or combination) of the controller's
        /// own ExtensionParameterType enum.
        /// </summary>
        public object ExtensionParameterType { get; set; }

        /// <summary>
        /// The values the parameter accepts, separated by commas; null when any value is accepted.
        /// </summary>
        public string ValidValues { get; set; }

        /// <summary>
        /// True when the value names a stored procedure.
        /// </summary>
        public bool ValidSPName { get; set; }
    }
}
