namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    /// <summary>
    /// Represents the state of a customization.
    /// </summary>
    public enum CustomizationState
    {
        /// <summary>
        /// Normal is 0, so a freshly created value counts as unchanged.
        /// </summary>
        Normal = 0,
        Inserted = 1,
        Updated = 2,
        Deleted = 3
    }
}
