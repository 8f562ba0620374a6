namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using Fensanix.Foundation.SboGui.Controls;

    /// <summary>
    /// Tab of the company designer for the workflows of the company. Written from its caller (OseCompanyDesigner): the
    /// designer sets ScreenLocalizer, calls LoadData and listens to
    /// UserControlChanged, all of which BaseUserControl holds.
    /// </summary>
    public class WorkflowsControl : BaseUserControl
    {
    }
}
