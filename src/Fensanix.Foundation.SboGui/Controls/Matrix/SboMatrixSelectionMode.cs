/*
 * Lists four matrix selection modes, valued zero to three in declaration order.
 */
namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    public enum SboMatrixSelectionMode
    {
        None,
        Auto,
        Single,
        NotSupported
    }
}
