namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles
{
    using System;

    /// <summary>
    /// Marks a property as a command line switch of a batch file, with its default value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class BatchFileArgumentSwitchAttribute : Attribute
    {
        /// <summary>
        /// DefaultValue can be a string, bool, int or string array, depending on the property's
        /// type.
        /// </summary>
        public BatchFileArgumentSwitchAttribute(string argumentSwitch, object defaultValue)
        {
            this.ArgumentSwitch = argumentSwitch;
            this.DefaultValue = defaultValue;
        }

        public string ArgumentSwitch { get; set; }

        public object DefaultValue { get; set; }
    }
}
