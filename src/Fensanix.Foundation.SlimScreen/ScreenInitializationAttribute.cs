namespace Fensanix.Foundation.SlimScreen
{
    using System;

    /// <summary>
    /// Indicates that a property is to be used a screen initialization parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class ScreenInitializationAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenInitializationAttribute"/> class.
        /// </summary>
        public ScreenInitializationAttribute()
        {
        }
    }
}
