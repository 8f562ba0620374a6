namespace Fensanix.Foundation.SlimScreen
{
    using System;

    /// <summary>
    /// Indicates that an interface is a screen
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class ScreenAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenAttribute"/> class.
        /// </summary>
        public ScreenAttribute()
        {
        }
    }
}
