namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using Fensanix.Foundation.SboGui.Controls;

    /// <summary>
    /// Route planning screen of the add-on (menu TORDENIA_0054). Written from its caller, the
    /// add-on's form factory, which only names the type for the screen container to create.
    /// </summary>
    public class RoutePlanning : BaseUserControl
    {
    }
}
