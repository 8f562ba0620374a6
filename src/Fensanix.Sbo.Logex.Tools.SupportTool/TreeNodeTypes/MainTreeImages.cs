namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
    /// <summary>
    /// The images of the tree's image list, by the node they are shown for; the order follows
    /// NodeImageIdx.
    /// </summary>
    public enum MainTreeImages
    {
        DBServer, SBODatabases, WmsExtraDatabaseGroup, Database, Registry, TableGroup, Table, ComponentRoot, ComponentGroup, Component,
        WatchedDirectoryRoot, WatchedDirectoryGroup, WatchedDirectory, DevSourceRoot, DevSource, RegistryDatabase, SboCommonDatabase,
        SboDatabase, WmsExtraDatabase, OtherDatabase, QueryGroup, Query,
        DevSourceNode = WatchedDirectoryGroup
    }
}
