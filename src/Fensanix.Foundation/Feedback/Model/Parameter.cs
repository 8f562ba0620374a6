using System;

namespace Fensanix.Foundation.Feedback.Model
{
    /// <summary>
    /// Value type enumeration.
    /// </summary>
    public enum ValueType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero matches no member.
        /// </summary>
        String = 1,
        Integer,
        Double,
        DateTime,
        Boolean
    }

    /// <summary>
    /// Submit paramater save operation types.
    /// </summary>
    public enum Operation
    {
        Overwrite = 1,
        Append = 2
    }
}
