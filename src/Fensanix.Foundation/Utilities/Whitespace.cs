using System;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// This enumeration defines the different types of whitespace that
    /// can be removed.  A bitwise combination of these values can also
    /// be passed to specify which characters to remove for those functions
    /// that support such a thing.
    /// </summary>
    [Flags()]
    public enum Whitespace
    {
        /// <summary>
        /// Don't remove anything at all
        /// </summary>
        None = 0,

        /// <summary>
        /// Remove space characters. This is considered legal
        /// white space according to the XML Specification. (See 2.3 XML White Space)
        /// </summary>
        Space = 1 << 0,

        /// <summary>
        /// Remove tab characters.
        /// </summary>
        Tab = 1 << 1,

        /// <summary>
        /// Remove carriage return characters
        /// </summary>
        CarriageReturn = 1 << 2,

        /// <summary>
        /// Remove newline characters
        /// </summary>
        NewLine = 1 << 3,

        /// <summary>
        /// Remove hard spaces, which are space characters which cannot
        /// be taken out in a stream of whitespace because they are supposed
        /// to be there.
        /// </summary>
        HardSpace = 1 << 4,

        /// <summary>
        /// The following constant lets you clear all defined white-space
        /// characters.  You can use this to clear a white-space buffer,
        /// or pretty much any of the other functions takes an argument
        /// that takes this type as a bit-wise ormed set of bits.
        /// </summary>
        All = 0xFF
    }
}
