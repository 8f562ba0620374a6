namespace Fensanix.Sbo.Logex.Solmeto
{
    /// <summary>
    /// SQL commands of the Solmeto extension. The setup program looks up the extension's embedded
    /// SQL scripts (Fensanix.Sbo.Logex.Solmeto.Scripts.*) in this class's assembly.
    /// </summary>
    public static class SboCommands
    {
    }
}
