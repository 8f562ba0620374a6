using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// The released warehouse versions, oldest first.
    /// </summary>
    public class XmlWmsVersions : IXMLStorage
    {
        public List<WmsVersion> Versions { get; set; } = new List<WmsVersion>();

        public string GetFilename()
        {
            return "WmsVersions.xml";
        }
    }

    /// <summary>
    /// A released version, e.g. "10.1", with the database and branch version numbers it sets.
    /// </summary>
    public class WmsVersion
    {
        public string Name { get; set; }

        public string DbVersion { get; set; }

        public string BranchVersion { get; set; }
    }

    /// <summary>
    /// A query of the tree: either its SQL command or the file holding it, with the tables and
    /// fields it needs and the row limit, filter and order its grid gets.
    /// </summary>
    public class Query
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string RequiredTables { get; set; }

        public string Fields { get; set; }

        public string Top { get; set; }

        public string Where { get; set; }

        public string OrderBy { get; set; }

        public string FileName { get; set; }

        public string SqlCommand { get; set; }
    }
}
