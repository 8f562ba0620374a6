namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using Fensanix.Foundation.SboGui.Controls;

    /// <summary>
    /// Tab of the company designer for which changes are kept in the history tables. Written from its caller (OseCompanyDesigner): the
    /// designer sets ScreenLocalizer, calls LoadData, ValidateData and SaveData and listens to
    /// UserControlChanged, all of which BaseUserControl holds.
    /// </summary>
    public class HistoryConfigControl : BaseUserControl
    {
    }
}
