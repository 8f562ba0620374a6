/*
 * Node for the registry's database table. It collects that table's rows and then reworks the grid,
 * and sets no right-click menu action.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class RegistryTableNodeType : BaseNodeType
  {
    public RegistryTableNodeType()
    {
      TreeNode.Text = "REG_DBS";
      TreeNode.ToolTipText = "Table of SBO databases registration";
      TreeNode.ImageIndex = 4;
      //Behaviors
      DataCollect = MainFormProvider.Me.CollectRegistryTableData;
      GridReWork = MainFormProvider.Me.MakeRegistryTableGridReWork;
    }
  }
}
