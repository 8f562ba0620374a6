/*
 * Lists four grid selection modes, valued zero to three in declaration order.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    public enum SboGridSelectionMode
    {
        None,
        Auto,
        Single,
        NotSupported
    }
}
