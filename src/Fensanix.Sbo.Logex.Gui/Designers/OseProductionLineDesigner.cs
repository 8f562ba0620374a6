namespace Fensanix.Sbo.Logex.Gui.Designers
{
    /// <summary>
    /// Designer of a production line element of the organizational structure. Written from its
    /// caller: the tree view compares node designer types with it to give production lines of the
    /// production add-on their own icon; it shows the element as the base designer does.
    /// </summary>
    public class OseProductionLineDesigner : OseBaseDesigner
    {
    }
}
