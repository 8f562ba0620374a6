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
        /// <summary>
        /// False for a control whose width must stay as designed; defaults to true.
        /// </summary>
        public bool IsWidthCustomizable { get; }
        /// <summary>
        /// False for a control that is hidden by design; defaults to true.
        /// </summary>
        public bool Visible { get; }
        public ControlCustomizationAttribute(string name, bool singleInstance = false, bool isWidthCustomizable = true, bool Visible = true)
        {
            Name = name;
            SingleInstance = singleInstance;
            IsWidthCustomizable = isWidthCustomizable;
            this.Visible = Visible;
        }
    }
}
