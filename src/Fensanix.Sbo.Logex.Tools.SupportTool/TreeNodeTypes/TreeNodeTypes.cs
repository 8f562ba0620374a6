/*
 * Declares tree-related enums. NodeImageIdx members take implicit values from 0 in declaration
 * order, so reordering them changes their numbers. DbTypes lists database kinds, and
 * DevSourceTypes lists trunk, branch and custom project sources.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using System.Windows.Forms;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
    public enum NodeImageIdx { ServerRoot, SboDbGroup, WmsDbGroup, OtherDbGroup, Registry, TableGroup, Table, ComponentRoot, ComponentGroup, Component
    , FolderRoot, FolderGroup, Folder, SourceRoot, SourceStruct, RegDb, SboCommonDb, SboDb, WmsDb, OtherDb, QueryGroup, Query };

    #region * * * * * * * * * * * DbTypes;
    public enum DbTypes { RegistryDb, SboCommonDb, SboDb, TordeniaDb, OtherDb }
    #endregion
    #region * * * * * * * * * * * DevTypes;
    public enum DevSourceTypes { DevTrunk, DevBranch, DevCustomProject }
    #endregion
}
