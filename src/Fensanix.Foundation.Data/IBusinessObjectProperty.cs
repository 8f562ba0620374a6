namespace Fensanix.Foundation.Data
{
    /// <summary>
    /// Untyped access to a <see cref="BusinessObjectProperty{T}"/>, for code that walks the
    /// properties of a business object by reflection.
    /// </summary>
    public interface IBusinessObjectProperty
    {
        BOPropFlag Flags { get; }

        object OldValueAsObject { set; }

        object NewValueAsObject { get; }

        object ValueAsObject { get; }

        /// <summary>
        /// Makes the new value the old one, as after a save.
        /// </summary>
        void CommitNewValue();
    }
}
