/*
 * Node for one watched directory that the grid can browse into. The configured root stays in the
 * tooltip as PathName, while DefPath tracks the folder currently listed. AddDirToPath and
 * StepBackOnPath move DefPath down and up. PrepareForCollection resets it to the root on any
 * non-refresh load, and StartExplorer opens whatever DefPath holds.
 */
using System.Diagnostics;
using System.IO;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes
{
  public class WatchedDirNodeType : BaseNodeType
  {
    public string DefPath { get; private set; }

    public string PathName => TreeNode.ToolTipText;

    public WatchedDirNodeType(CPathName pNode)
    {
      TreeNode.Text = MainFormProvider.PathNameToNode(pNode.PathName.EndsWith(@"\") ? pNode.PathName : pNode.PathName + @"\");
      TreeNode.ToolTipText = pNode.PathName;
      TreeNode.ImageIndex = (int)MainTreeImages.WatchedDirectory;
      DataCollect = MainFormProvider.CollectDirectoryList;
      GridReWork = MainFormProvider.MakeWatchedDirGridReWork;
      MenuAction = MainFormProvider.Me.WatchedDir_MenuAction;
      DefPath = pNode.PathName;
    }

    public void AddDirToPath(string dirName)
    {
      if (".." == dirName)
      {
        StepBackOnPath();
        return;
      }
      DefPath = Path.Combine(DefPath, dirName);
    }

    public bool StepBackOnPath()
    {
      var path = Path.GetDirectoryName(DefPath);
      // A step up is allowed only while the parent is at least one character shorter than the
      // root, so browsing stops at the root. With root "C:\W\", going from "C:\W\a" to "C:\W"
      // passes (4+1>=5), but "C:\W" to "C:\" fails (3+1<5).
      if (path != null && path.Length + 1 >= PathName.Length)
      {
        DefPath = path;
        return true;
      }

      return false;
    }

    protected override void PrepareForCollection(bool refresh)
    {
      // A refresh keeps DefPath so the grid reloads the same subfolder; any other load starts
      // again at the root.
      if (!refresh)
        DefPath = TreeNode.ToolTipText;
    }

    public override void StartExplorer()
    {
      Process.Start("Explorer.exe", DefPath);
    }

    public override void RightClickMenus(int subNodes, ref string addOrEditSomethingText, ref string hideSomethingText)
    {
      hideSomethingText = "Hide the folder";
    }
  }
}
