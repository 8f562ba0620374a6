namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using Fensanix.Foundation.SboGui.Controls;

    /// <summary>
    /// Tab of the company designer for the production add-on integration. Written from its caller
    /// (OseCompanyDesigner), which only places it on its tab page and always removes that page.
    /// </summary>
    public class BeasControl : BaseUserControl
    {
    }
}
