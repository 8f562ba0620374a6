namespace Fensanix.Sbo.Logex.IxneTor
{
    /// <summary>
    /// Queries of the IxneTor extension. The setup program finds this assembly, and the SQL scripts
    /// embedded in it, through this class.
    /// </summary>
    public static class SboCommands
    {
    }
}
