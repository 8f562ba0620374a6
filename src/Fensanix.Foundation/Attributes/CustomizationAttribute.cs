/*
 * Tags a property, at most once and not inherited by overrides, with a name that only the
 * constructor can set.
 */
using System;

namespace Fensanix.Foundation.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class CustomizationAttribute : Attribute
    {
        public string Name { get; private set; }

        public CustomizationAttribute(string name)
        {
            this.Name = name;
        }
    }
}
