using System;

namespace Fensanix.Foundation.Workflows
{
    /// <summary>
    /// Attribute that can be used on a flow object to mark it for customization /// copying of its files.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class FlowCustomizationAttribute : Attribute
    {
        /// <summary>
        /// Only one instance per class is allowed and it is not inherited, so a derived flow must
        /// carry its own attribute to be customized.
        /// </summary>
        public string Name { get; private set; }

        public FlowCustomizationAttribute(string name)
        {
            Name = name;
        }
    }
}
