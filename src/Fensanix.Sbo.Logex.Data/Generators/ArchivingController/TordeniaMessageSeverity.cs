namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    /// <summary>
    /// The number passed with an archiving progress message: 1 for a section's first report,
    /// 2 for the later ones that replace it (as Archive_SectionPartialSummary passes them).
    /// </summary>
    internal enum TordeniaMessageSeverity
    {
        Info = 1,
        Warning = 2
    }
}
