using System;

namespace Fensanix.Foundation.SlimScreen.Customization
{
    /// <summary>
    /// Applied to fields at most once each, and not inherited by derived classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class ControlCustomizationAttribute : Attribute
    {
        public string Name { get; private set; }
        /// <summary>
        /// Defaults to false when the constructor argument is omitted.
        /// </summary>
        public bool SingleInstance { get; }
        public ControlCustomizationAttribute(string name, bool singleInstance = false)
        {
            Name = name;
            SingleInstance = singleInstance;
        }
    }
}
