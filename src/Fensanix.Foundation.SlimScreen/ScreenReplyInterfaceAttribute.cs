namespace Fensanix.Foundation.SlimScreen
{
    using System;

    /// <summary>
    /// Indicates that a property is part of the screen reply interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class ScreenReplyInterfaceAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenReplyInterfaceAttribute"/> class.
        /// </summary>
        public ScreenReplyInterfaceAttribute()
        {
        }
    }
}
