namespace Fensanix.Sbo.Logex.Shared.DataObjects
{

    /// <summary>
    /// Value is an object, so its run-time type must match the target user field. Json.NET gives
    /// numbers back as long or double.
    /// </summary>
    public class UserField
    {
        /// <summary>
        /// Gets or sets the user field name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user field value.
        /// </summary>
        public object Value { get; set; }
    }
}
