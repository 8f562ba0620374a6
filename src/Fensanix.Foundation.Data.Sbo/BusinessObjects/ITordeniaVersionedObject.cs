namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// A business object whose version column is checked before an update; VersionHashed holds
    /// the hash of the version read with it.
    /// </summary>
    public interface ITordeniaVersionedObject
    {
        string VersionHashed { get; set; }
    }
}
