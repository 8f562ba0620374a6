/*
 * Declares an attribute that tags a property with a name, set once by the constructor and read
 * back through Name.
 */
namespace Fensanix.Foundation.Attributes
{
    using System;

    /// <summary>
    /// A property can carry at most one instance, and overriding properties in derived classes
    /// don't inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class CustomizationAttribute : Attribute
    {
        public string Name { get; private set; }
        // This is a positional argument
        public CustomizationAttribute(string name)
        {
            this.Name = name;
        }
    }
}
