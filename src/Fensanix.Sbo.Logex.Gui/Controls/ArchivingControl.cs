namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using Fensanix.Foundation.SboGui.Controls;

    /// <summary>
    /// Tab of the company designer for archiving of old documents. Written from its caller (OseCompanyDesigner): the
    /// designer sets ScreenLocalizer and SboAddOn, calls LoadData and listens to
    /// UserControlChanged, all of which BaseUserControl holds.
    /// </summary>
    public class ArchivingControl : BaseUserControl
    {
    }
}
