namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles
{
    /// <summary>
    /// Marks a class whose public properties, each carrying a BatchFileArgumentSwitchAttribute,
    /// make up the switches of a batch file read and written by BatchFileManager.
    /// </summary>
    public interface IBatchFile
    {
    }
}
