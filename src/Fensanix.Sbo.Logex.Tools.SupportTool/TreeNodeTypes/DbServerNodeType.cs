/*
 * Root node for the database server, labelled with the server name. Its grid data, menu action and
 * grid rework are wired to the shared MainFormProvider instance, and LoadNeeded is cleared.
 */
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class DbServerNodeType : BaseNodeType
  {
    public DbServerNodeType(string serverName)
    {
      TreeNode.Text = "Database Server (" + serverName + ")";
      TreeNode.ImageIndex = (int)MainTreeImages.DBServer;
      DataCollect = MainFormProvider.Me.CollectDbServerData;
      MenuAction = MainFormProvider.Me.DbServer_MenuAction;
      GridReWork = MainFormProvider.MakeSboDbGridReWork;
      LoadNeeded = false;
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      // The add entry appears only in dev mode, when no registry exists yet and a server name is
      // known; otherwise the menu text stays as passed in.
      if (!MainFormProvider.Me.DoesRegistryExist && MainFormProvider.Me.IsDevMode && !string.IsNullOrEmpty(DbConn.ServerName))
        addOrEditSomethingText = "Add registration for SBO databases";
    }
  }
}
