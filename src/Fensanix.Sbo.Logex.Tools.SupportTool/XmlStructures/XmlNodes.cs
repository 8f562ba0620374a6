using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures
{
    /// <summary>
    /// What the user added to the tree: the groups of installed components and of watched
    /// folders, the table groups and tables of each database, and the stored state of the nodes.
    /// </summary>
    public class XmlNodes : IXMLStorage
    {
        public List<CGroup> ComponentGroups { get; set; } = new List<CGroup>();

        public List<CGroup> WatchedDirGroups { get; set; } = new List<CGroup>();

        public List<DbTableGroups> Databases { get; set; } = new List<DbTableGroups>();

        public List<NodeState> NodeStats { get; set; } = new List<NodeState>();

        public string GetFilename()
        {
            return "Nodes.xml";
        }

        /// <summary>
        /// The table groups of a database, created on first use.
        /// </summary>
        public DbTableGroups GetDatabase(string dbName)
        {
            DbTableGroups db = this.Databases.Find(d => d.DbName == dbName);
            if (db == null)
            {
                db = new DbTableGroups { DbName = dbName };
                this.Databases.Add(db);
            }
            return db;
        }
    }

    /// <summary>
    /// A named group of paths: installed assemblies or watched folders.
    /// </summary>
    public class CGroup
    {
        public string GroupName { get; set; }

        public List<CPathName> PathNames { get; set; } = new List<CPathName>();
    }

    /// <summary>
    /// The full path of an assembly or a folder.
    /// </summary>
    public class CPathName
    {
        public string PathName { get; set; }
    }

    /// <summary>
    /// The table groups of one database, and the tables added straight to it.
    /// </summary>
    public class DbTableGroups
    {
        public string DbName { get; set; }

        public List<TableGroup> TableGroups { get; set; } = new List<TableGroup>();

        public List<DbTable> Tables { get; set; } = new List<DbTable>();
    }

    /// <summary>
    /// A named group of tables of a database.
    /// </summary>
    public class TableGroup
    {
        public string TableGroupName { get; set; }

        public List<DbTable> Tables { get; set; } = new List<DbTable>();
    }

    /// <summary>
    /// The expand and selection state of a tree node, by its path in the tree.
    /// </summary>
    public class NodeState
    {
        public string FullPath { get; set; }

        public NodeStat Stat { get; set; }
    }

    /// <summary>
    /// The tables and views the user picked lately in the table and column selector.
    /// </summary>
    public class XmlSqlQueryHelper : IXMLStorage
    {
        public List<LastObject> LastObjects { get; set; } = new List<LastObject>();

        public string GetFilename()
        {
            return "SqlQueryHelper.xml";
        }
    }

    /// <summary>
    /// The hash of every warehouse stored procedure per release branch, kept like the workflow
    /// scripts' hashes.
    /// </summary>
    public class XmlStoredProcedures : XmlWorkFlowScripts, IXMLStorage
    {
        public new string GetFilename()
        {
            return "StoredProcedures.xml";
        }
    }
}
