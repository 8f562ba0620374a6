namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Marks the provider that prints reports for the print events; callers hold the provider
    /// itself, so the interface names no members.
    /// </summary>
    public interface ITordeniaPrintReportProvider
    {
    }
}
