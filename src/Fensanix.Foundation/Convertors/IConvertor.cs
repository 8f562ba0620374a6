using System;

namespace Fensanix.Foundation.Convertors
{
    /// <summary>
    /// Convert entity from/to string.
    /// </summary>
    public interface IConvertor
    {
        /// <summary>
        /// Gets the Type of the object that converter converts into and from.
        /// </summary>
        Type ObjectType { get; }

        /// <summary>
        /// Converts string representation of an object into an object instance.
        /// </summary>
        /// <param name="stringRepresentation">String representation of an object.</param>
        /// <returns>Object instance.</returns>
        object ConvertStringToObject(string stringRepresentation);

        /// <summary>
        /// Converts object instance into its string representation.
        /// </summary>
        /// <param name="obj">Object instance.</param>
        /// <returns>String representation of the object.</returns>
        string ConvertObjectToString(object obj);
    }
}
