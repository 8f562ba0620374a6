/*
 * Checks whether a directory or file exists at a path by reading Exists on a new DirectoryInfo or
 * FileInfo, which is false when nothing is there.
 */
using System.IO;

namespace Fensanix.Foundation.Utilities
{
    public static class IOHelper
    {
        public static bool ExistsScriptDirectory(string directoryPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
            return directoryInfo.Exists;
        }

        public static bool ExistsScriptFile(string scriptFileWithLocation)
        {
            FileInfo fileInfo = new FileInfo(scriptFileWithLocation);
            return fileInfo.Exists;
        }
    }
}
