using System;

namespace Fensanix.Foundation.CommandLine {
    /// <summary>
    /// This attribute is required if you want your CommandLineParser to be able to fill your class with command line arguments.
    /// It defines information about your field.
    /// </summary>    
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultArgumentAttribute : ArgumentAttribute {
        public DefaultArgumentAttribute(ArgumentTypes type) : base(type) { }        
    }
}
