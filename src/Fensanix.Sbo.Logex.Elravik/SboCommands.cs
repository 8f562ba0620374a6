namespace Fensanix.Sbo.Logex.Elravik
{
    /// <summary>
    /// Queries of the Elravik extension. The setup program finds this assembly, and the SQL scripts
    /// embedded in it, through this class.
    /// </summary>
    public static class SboCommands
    {
    }
}
