using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Called when a set of exported files is complete.
    /// </summary>
    /// <param name="listOfFiles">Exported files.</param>
    public delegate void MultipleFileCompleteDelegate(TordeniaDictionary<string, byte[]> listOfFiles);
}
