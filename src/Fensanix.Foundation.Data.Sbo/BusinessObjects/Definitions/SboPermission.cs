namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Permission of the connected user on a function, as SboHelper.GetSystemPermission reads it.
    /// </summary>
    public enum SboPermission
    {
        utInvalid,
        utReadWrite,
        utReadOnly,
        utWriteOnly,
        utNone
    }
}
