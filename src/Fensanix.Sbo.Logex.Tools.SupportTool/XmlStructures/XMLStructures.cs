/*
 * Declares small enums: object kinds for existence and row checks, and four node states.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures 
{
    public enum ExistenceObjectType { DbTable, }
    public enum RowObjectType { TableField, TableDateAndTimeField, StoredProcedure, File, }
    public enum NodeStat { Collapsed, CollapsedAndSelected, Expanded, ExpandedAndSelected }
}
