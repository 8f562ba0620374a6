namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Marks an object that hands out the database connections for the objects it serves, as
    /// TordeniaDbConnectionMgr does.
    /// </summary>
    public interface ITordeniaDbConnectionProvider
    {
    }
}
