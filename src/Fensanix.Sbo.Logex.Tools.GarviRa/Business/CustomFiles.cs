/*
 * Groups custom files under one shared root folder with paths relative to it.
 */
namespace Fensanix.Sbo.Logex.Tools.GarviRa.Business
{
    using System.Collections.Generic;

    public class CustomFiles
    {
        public string RootPath;
        public IList<string> RelativeFilePaths;
    }
}
