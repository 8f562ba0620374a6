namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// Interface containig single methods which return relevant XML filenames within XMLStorage system.
    /// </summary>
    public interface IXMLStorage
    {
        /// <summary>
        /// Returns the XML file name this storage item uses.
        /// </summary>
        string GetFilename();
    }
}
